/*
 * Shared base for the form tests. Its constructor sends Console output into a buffer, deletes the
 * settings file and resets the Globals folders and settings, and Dispose closes the form and
 * restores the console. Tests call Open to show FormMain, drive it with Click and Find, wait with
 * Pump, and read effects back with Said, Tag and the files. Test parallelization is turned off for
 * the assembly because every test shares Console, Globals and the settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using XPression;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Soccer.Tests
{
    /// <summary>
    /// Opens FormMain as the program does, with the data copied beside the tests, and reads what
    /// the XPression stand-in writes to standard output.
    /// </summary>
    public abstract class FormMainTest : IDisposable
    {
        /// <summary>
        /// Trailing separators are trimmed so the folder names appended below get exactly one
        /// separator.
        /// </summary>
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        protected static readonly string DataPath = BLSoft.Utilities.BaseCommonAppPath();
        protected static readonly string IniPath = DataPath + "/settings.ini";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty buffer and
        /// console redirection.
        /// </summary>
        protected readonly StringWriter Output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        protected FormMain Main;

        protected FormMainTest()
        {
            Console.SetOut(Output);
            // Deleting the settings makes each Open start from defaults, and the tests later read
            // back what the form saves there.
            File.Delete(IniPath);
            // The program's folders hang off its start-up path, which here is the test host's.
            Globals.LeaguesDir = Bin + @"\Leagues";
            Globals.GraphicsDir = Bin + @"\Graphics";
            Globals.SponsorsDir = Globals.GraphicsDir + @"\images\sponsor";
            Globals.FlagsDir = Bin + @"\graphics\video";
            Globals.HFlagsDir = Globals.FlagsDir + @"\home";
            Globals.VFlagsDir = Globals.FlagsDir + @"\visitor";
            Globals.League = "FIFA";
            Globals.VTeam = Globals.HTeam = string.Empty;
            Globals.Channel = Globals.Layer = Globals.VAdjust = Globals.HAdjust = 0;
        }

        protected void Open()
        {
            Main = new FormMain();
            Main.Show();
            // One message pass lets the form finish showing and loading before the test asserts.
            Pump(0);
        }

        protected T Find<T>(string name) where T : Control
        {
            // Searches nested controls too. Single throws when the name matches no control or more
            // than one.
            return (T)Main.Controls.Find(name, true).Single();
        }

        protected ToolStripItem MenuItem(string name)
        {
            // Searches only the drop-down items of the top-level menus, so items in deeper
            // submenus are not found.
            return Main.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).Single(item => item.Name == name);
        }

        protected void Click(string name)
        {
            // Buttons are tried first and menu items otherwise, so tests click both by name alone.
            if (Main.Controls.Find(name, true).Length > 0)
                Find<Button>(name).PerformClick();
            else
                MenuItem(name).PerformClick();
            Pump(0);
        }

        protected static void Pump(int milliseconds)
        {
            // The do-while runs DoEvents at least once even for 0 ms, sleeping 10 ms per pass.
            // Pump(100) makes about ten passes.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// The stand-in's lines since the last call, without their "XPression: ".
        /// </summary>
        protected List<string> Said()
        {
            string text = Output.ToString();
            // Clearing the buffer makes each call return only lines written since the previous
            // one. 11 is the length of "XPression: ".
            Output.GetStringBuilder().Clear();
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.StartsWith("XPression: ")).Select(l => l.Substring(11)).ToList();
        }

        /// <summary>
        /// A tag's text, read back through a new engine as another client of it would.
        /// </summary>
        protected static string Tag(string name)
        {
            xpProject project;
            xpScene scene;
            xpBaseObject tag;
            // Uses the project "soccer" and its scene "^scorebug". The cast throws if the named
            // object is not a text object.
            new xpEngineClass().GetProjectByName("soccer", out project);
            project.GetSceneByName("^scorebug", out scene, false);
            scene.GetObjectByName(name, out tag);
            return ((xpTextObject)tag).Text;
        }

        /// <summary>
        /// Runs action on the next modal dialog, a message box included, once it is open.
        /// </summary>
        protected static void OnDialog(Action<Form> action)
        {
            // A Windows Forms timer ticks on the UI thread while messages are pumped, which
            // includes the modal dialog's own loop. Every 50 ms it looks for the first open modal
            // form. It is disposed before the action runs, so the action runs once; if no modal
            // form ever opens, it keeps ticking.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Dispose();
                    action(dialog);
                }
            };
            timer.Start();
        }

        protected static string TempDir()
        {
            // A GUID without hyphens gives a fresh folder name for each call. The folders are left
            // in place after the test.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            // The form may already be disposed, as when start-up closes it because the project is
            // missing.
            if (Main != null && !Main.IsDisposed)
                Main.Close();
            Pump(0);
            Console.SetOut(m_console);
        }
    }
}
