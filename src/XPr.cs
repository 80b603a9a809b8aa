/*
 * Drives the score bug in an XPression project. InitXPR loads soccer.xpf from the graphics folder,
 * finds the scorebug scene and its named scene directors, and wires handlers to the bug on and bug
 * off directors. Property setters push scores, clock and added time into the scene's text objects.
 * They play the on/off animations only while m_bugOn is true. BugOn sends the teams and flags,
 * offsets the Main group and puts the scene online. Its ACTIVE handler then sets m_bugOn and
 * replays any states changed off air. UpdateClock splits the display into a frozen regulation
 * clock plus an added-time clock once minutes pass 45, 90, 105 or 120.
 */
using System;
using System.Windows.Forms;
using XPression;
using BLSoft;

namespace Soccer
{

    public partial class XPr
    {
        #region XPression Constants

        /// <summary>
        /// InitXPR opens "&lt;GraphicsDir&gt;\soccer.xpf" and then finds the loaded project under
        /// this name.
        /// </summary>
        private const string XPF = "soccer";

        /// <summary>
        /// These names of scene directors in the scorebug scene must match the project exactly.
        /// InitXPR looks each one up, and a name not found leaves its director field unassigned.
        /// </summary>
        private const string BUG_ON = "^bugOn";
        private const string BUG_OFF = "^bugOff";

        private const string SPONSOR_ON = "^sponsorOn";
        private const string SPONSOR_OFF = "^sponsorOff";

        private const string ET_ON = "^etOn";
        private const string ET_OFF = "^etOff";

        private const string ADDED_TIME_ON = "^addedTimeOn";
        private const string ADDED_TIME_OFF = "^addedTimeOff";

        private const string ADDED_TIME_MINUTES_ON = "^addedTimeMinutesOn";
        private const string ADDED_TIME_MINUTES_OFF = "^addedTimeMinutesOff";

        private const string SCENE = "^scorebug";

        private const string VLOGO = "^vflag";
        private const string HLOGO = "^hflag";

        /// <summary>
        /// These are names of text objects in the scene whose Text SetTag replaces.
        /// </summary>
        private const string VTEAM = "^vteam";
        private const string HTEAM = "^hteam";
        private const string VSCORE = "^vscore";
        private const string HSCORE = "^hscore";
        private const string CLOCK = "^clock";
        private const string ET = "^extraTime";
        private const string ADDED_TIME = "^addedTime";
        private const string ADDED_TIME_MINUTES = "^addedTimeMinutes";

        private const string SPONSOR = "^sponsor";

        /// <summary>
        /// This group holds the whole bug. InitXPR saves its loaded position, and BugOn moves it
        /// from there.
        /// </summary>
        private const string MainGroup = "Main";

        #endregion

        /// <summary>
        /// Cached display values. Most setters compare against these, so an unchanged value sends
        /// nothing to the scene.
        /// </summary>
        private string m_vteam = String.Empty;
        private string m_hteam = String.Empty;
        private int m_vscore = 0;
        private int m_hscore = 0;
        /// <summary>
        /// The clock is kept as "m:ss" with minutes that may pass 59, for example "93:12".
        /// UpdateClock parses it by splitting on ':'.
        /// </summary>
        private string m_clock = "0:00";
        private int m_addedTime = 0;
        private string m_sponsor = String.Empty;

        private bool m_firstHalf = true;
        private bool m_clockStopped = true;
        private bool m_extraTime = false;
        /// <summary>
        /// This flag is set true only by the bug on director's ACTIVE handler and false at the end
        /// of BugOff. While it is false, the setters store values or set text but play no
        /// animations.
        /// </summary>
        private bool m_bugOn = false;

        private bool m_addedTimeOn = false;
        /// <summary>
        /// True while the added-time clock is shown beside the regulation clock frozen at its
        /// period limit.
        /// </summary>
        private bool m_2clocksOn = false;

        private int m_outputFrameBufferCount = 1;

        /// <summary>
        /// The Main group's loaded position. Repeated BugOn calls offset from this same base, so
        /// adjustments don't pile up.
        /// </summary>
        private int m_x;
        private int m_y;

        private xpEngine m_engine;
        private xpProject m_project;
        private xpScene m_scene;
        private xpSceneDirector m_sdBugOn;
        private xpSceneDirector m_sdBugOff;

        private xpSceneDirector m_sdEtOn;
        private xpSceneDirector m_sdEtOff;

        private xpSceneDirector m_sdAddedTimeMinutesOn;
        private xpSceneDirector m_sdAddedTimeMinutesOff;

        private xpSceneDirector m_sdSponsorOn;
        private xpSceneDirector m_sdSponsorOff;

        private xpSceneDirector m_sdAddedTimeOn;
        private xpSceneDirector m_sdAddedTimeOff;

        //Accessors

        public string vteam
        {
            // The team names only go to the scene when BugOn next runs, together with the flags.
            get { return m_vteam; }
            set { m_vteam = value; }
        }

        public string hteam
        {
            get { return m_hteam; }
            set { m_hteam = value; }
        }

        public int vscore
        {
            get { return m_vscore; }
            set
            {
                // The text object is set before the cache is updated; an equal value sends
                // nothing.
                if (value != m_vscore)
                {
                    SetTag(VSCORE, value);
                    m_vscore = value;
                }
            }
        }

        public int hscore
        {
            get { return m_hscore; }
            set
            {
                if (value != m_hscore)
                {
                    SetTag(HSCORE, value);
                    m_hscore = value;
                }
            }
        }

        public bool clockStopped
        {
            get { return m_clockStopped; }
            set
            {
                // A change recomputes the display. For example, stopping the clock during added
                // time removes the second clock.
                if (m_clockStopped != value)
                {
                    m_clockStopped = value;
                    UpdateClock();
                }
            }
        }

        public string clock
        {
            get { return m_clock; }
            set
            {
                // Unlike the other setters this has no equality check, so every assignment reruns
                // UpdateClock.
                m_clock = value;
                UpdateClock();
            }
        }

        public string sponsor
        {
            get { return m_sponsor; }
            set
            {
                if (!m_sponsor.Equals(value))
                {
                    m_sponsor = value;
                    // For NoSponsor no image is loaded, and UpdateSponsor then plays the sponsor
                    // off animation if the bug is on air.
                    if (value != Globals.NoSponsor)
                    {
                        SetSponsor();
                    }

                    UpdateSponsor();
                }
            }
        }

        public bool firstHalf
        {
            get { return m_firstHalf; }
            set
            {
                // This setter does not refresh the display. The new half applies on the next clock
                // or clockStopped change.
                m_firstHalf = value;
            }
        }

        public bool extraTime
        {
            get { return m_extraTime; }
            set
            {
                if (value != m_extraTime)
                {
                    m_extraTime = value;
                    // Off air only the flag changes. The bug on handler plays the extra time on
                    // animation later if the flag is still set.
                    if (m_bugOn)
                    {
                        if (value)
                        {
                            m_sdEtOn.Position = 0;
                            m_sdEtOn.Play(false);
                        }
                        else
                        {
                            m_sdEtOff.Position = 0;
                            m_sdEtOff.Play(false);
                        }
                    }
                }
            }
        }

        public bool addedTimeOn
        {
            get { return m_addedTimeOn; }
            set
            {
                if (m_addedTimeOn != value)
                {
                    m_addedTimeOn = value;
                    // The same pattern as extraTime: animations play only on air, and the bug on
                    // handler replays the on state later.
                    if (m_bugOn)
                    {
                        if (m_addedTimeOn)
                        {
                            m_sdAddedTimeMinutesOn.Position = 0;
                            m_sdAddedTimeMinutesOn.Play(false);
                        }
                        else
                        {
                            m_sdAddedTimeMinutesOff.Position = 0;
                            m_sdAddedTimeMinutesOff.Play(false);
                        }
                    }
                }
            }
        }

        public int addedTime
        {
            get { return m_addedTime; }
            set
            {
                if (value != m_addedTime)
                {
                    // The text gets a minute mark, for example 3 becomes "3'".
                    SetTag(ADDED_TIME_MINUTES, string.Format("{0}'", value));
                    m_addedTime = value;
                }
            }
        }

        public int outputFrameBufferCount
        {
            get { return m_outputFrameBufferCount; }
            set { m_outputFrameBufferCount = value; }
        }

        /// <summary>
        /// InitXPR returns false after showing a message when the .xpf file is missing, the project
        /// fails to open, or the scorebug scene is absent. A missing Main group or director does
        /// not stop it.
        /// </summary>
        public bool InitXPR()
        {
            string fileName = String.Format(@"{0}\{1}.xpf", Globals.GraphicsDir, XPF);
            if (System.IO.File.Exists(fileName))
            {
                m_engine = new xpEngineClass();
                xpProject xp;
                // A project already open under this name is removed first, or the engine's project
                // is closed when it is the only one, so AddProject loads a fresh copy from disk.
                if (m_engine.GetProjectByName(XPF, out xp))
                {
                    if (m_engine.ProjectCount > 1)
                    {
                        m_engine.RemoveProject(xp);
                    }
                    else
                    {
                        m_engine.CloseProject();
                    }
                }

                if (m_engine.AddProject(fileName, false))
                {
                    m_engine.GetProjectByName(XPF, out m_project);
                }
                else
                {
                    MessageBox.Show(@"Error opening XPression Project");
                    return false;
                }

                outputFrameBufferCount = m_engine.OutputFrameBufferCount;

                if (m_project.SceneExistsByName(SCENE))
                {
                    m_project.GetSceneByName(SCENE, out m_scene, true);
                }
                else
                {
                    MessageBox.Show(String.Format("Could not find score bug scene in the XPression project file: {0}", SCENE));
                    return false;
                }

                xpBaseObject mainGroup = null;
                if (m_scene.GetObjectByName(MainGroup, out mainGroup))
                {
                    // The position is cast to int, so any fractional part of the group's position
                    // is dropped from the saved base.
                    m_x = (int)mainGroup.Position.x;
                    m_y = (int)mainGroup.Position.y;
                }

                // The scene's own director is rewound so the scene starts from its first frame.
                m_scene.SceneDirector.Position = 0;

                if (m_scene.GetSceneDirectorByName(BUG_ON, out m_sdBugOn))
                {
                    // Only the bug on and bug off directors get state handlers. The others are
                    // just set to stop automatically and are played directly by the setters and
                    // UpdateClock.
                    m_sdBugOn.AutoStop = true;
                    m_sdBugOn.OnStateChange += OnSceneDirectorStateForBugOn;
                }

                if (m_scene.GetSceneDirectorByName(BUG_OFF, out m_sdBugOff))
                {
                    m_sdBugOff.AutoStop = true;
                    m_sdBugOff.OnStateChange += OnSceneDirectorStateForBugOff;
                }

                if (m_scene.GetSceneDirectorByName(ET_ON, out m_sdEtOn))
                {
                    m_sdEtOn.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(ET_OFF, out m_sdEtOff))
                {
                    m_sdEtOff.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(ADDED_TIME_MINUTES_ON, out m_sdAddedTimeMinutesOn))
                {
                    m_sdAddedTimeMinutesOn.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(ADDED_TIME_MINUTES_OFF, out m_sdAddedTimeMinutesOff))
                {
                    m_sdAddedTimeMinutesOff.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(ADDED_TIME_ON, out m_sdAddedTimeOn))
                {
                    m_sdAddedTimeOn.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(ADDED_TIME_OFF, out m_sdAddedTimeOff))
                {
                    m_sdAddedTimeOff.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(SPONSOR_ON, out m_sdSponsorOn))
                {
                    m_sdSponsorOn.AutoStop = true;
                }

                if (m_scene.GetSceneDirectorByName(SPONSOR_OFF, out m_sdSponsorOff))
                {
                    m_sdSponsorOff.AutoStop = true;
                }
            }
            else
            {
                MessageBox.Show(@"Could not find XPression graphics");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unloads the project the same way InitXPR clears an existing one. Any exception is
        /// swallowed, for example when InitXPR returned before m_engine was created.
        /// </summary>
        public void Close()
        {
            try
            {
                if (m_engine.ProjectCount > 1)
                {
                    m_engine.RemoveProject(m_project);
                }
                else
                {
                    m_engine.CloseProject();
                }
            }
            catch { }
        }

        private delegate void OnSceneDirectorStateForBugOnDelegate(xpSceneDirector Director, SceneDirectorState State);
        private void OnSceneDirectorStateForBugOn(xpSceneDirector Director, SceneDirectorState State)
        {
            // When the event arrives off the form's thread, the same handler is queued on the form
            // with BeginInvoke. The state changes below then run on the UI thread alongside the
            // property setters.
            if (Globals.formMain.InvokeRequired)
            {
                OnSceneDirectorStateForBugOnDelegate stateChanged = new OnSceneDirectorStateForBugOnDelegate(OnSceneDirectorStateForBugOn);
                Globals.formMain.BeginInvoke(stateChanged, Director, State);
            }
            else
            {
                try
                {
                    switch (State)
                    {
                        // Only the ACTIVE state is acted on; other states fall through the switch.
                        case SceneDirectorState.ACTIVE:
                            m_bugOn = true;

                            // With m_bugOn now true, UpdateClock takes its on-air path and may
                            // bring up the added-time clock straight away.
                            UpdateClock();

                            // States set while off air are replayed here, because their setters
                            // played nothing then.
                            if (extraTime)
                            {
                                m_sdEtOn.Position = 0;
                                m_sdEtOn.Play(false);
                            }

                            if (addedTimeOn)
                            {
                                m_sdAddedTimeMinutesOn.Position = 0;
                                m_sdAddedTimeMinutesOn.Play(false);
                            }

                            if (!(sponsor.Equals(Globals.NoSponsor)))
                            {
                                UpdateSponsor();
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.Log("XPr OnSceneDirectorStateForBugOn: " + ex.Message);
                }
            }
        }

        private delegate void OnSceneDirectorStateForBugOffDelegate(xpSceneDirector Director, SceneDirectorState State);
        private void OnSceneDirectorStateForBugOff(xpSceneDirector Director, SceneDirectorState State)
        {
            if (Globals.formMain.InvokeRequired)
            {
                OnSceneDirectorStateForBugOffDelegate stateChanged = new OnSceneDirectorStateForBugOffDelegate(OnSceneDirectorStateForBugOff);
                Globals.formMain.BeginInvoke(stateChanged, Director, State);
            }
            else
            {
                try
                {
                    switch (State)
                    {
                        // Only the ACTIVE state of the bug off director is handled.
                        case SceneDirectorState.ACTIVE:
                            if (extraTime)
                            {
                                m_sdEtOn.Position = 0;
                                m_sdEtOn.Play(false);
                            }

                            if (!(sponsor.Equals(Globals.NoSponsor)))
                            {
                                UpdateSponsor();
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.Log("XPr OnSceneDirectorStateForBugOff: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// BugOn refreshes team names and flags, positions the Main group, puts the scene online on
        /// Globals.Channel and Globals.Layer, and starts the bug on director. Exceptions are
        /// logged, not thrown.
        /// </summary>
        public void BugOn()
        {
            try
            {
                // The teams and flags stored while off air are sent before the bug animates in.
                SetTag(VTEAM, vteam);
                SetTag(HTEAM, hteam);
                SetFlags();

                // The Main group is moved from its start by the output adjustments.
                xpBaseObject mainGroup = null;
                if (m_scene.GetObjectByName(MainGroup, out mainGroup))
                {
                    // The position is rebuilt from m_x and m_y each time, so changing HAdjust from
                    // 0 to 10 and calling BugOn twice moves the group 10 once, not 20.
                    mainGroup.Position.x = m_x + Globals.HAdjust;
                    mainGroup.Position.y = m_y + Globals.VAdjust;
                }

                m_scene.SetOnline(Globals.Channel, Globals.Layer);

                // The bug-on handler marks the bug on and replays what changed off air.
                m_sdBugOn.Position = 0;
                m_sdBugOn.Play(false);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Exception, "BugOn failed. Reason: " + ex.Message);
            }
        }

        public void BugOff()
        {
            // Nothing is done when the bug is not on air, so a second BugOff is a no-op.
            if (!m_bugOn) return;

            try
            {
                // Each element that is showing gets its own off animation before the bug itself
                // goes off.
                if (extraTime)
                {
                    //Only Play Off
                    m_sdEtOff.Position = 0;
                    m_sdEtOff.Play(false);
                }

                if (addedTimeOn)
                {
                    //Only Play Off
                    m_sdAddedTimeMinutesOff.Position = 0;
                    m_sdAddedTimeMinutesOff.Play(false);
                }

                if (!(sponsor.Equals(Globals.NoSponsor)))
                {
                    //Only Play Off
                    m_sdSponsorOff.Position = 0;
                    m_sdSponsorOff.Play(false);
                }

                if (m_2clocksOn)
                {
                    //Only Play Off
                    m_sdAddedTimeOff.Position = 0;
                    m_sdAddedTimeOff.Play(false);

                    m_2clocksOn = false;
                }

                //Update Clock
                SetTag(CLOCK, clock);

                // This 200 ms pause on the calling thread comes between the element off animations
                // and the bug off animation.
                System.Threading.Thread.Sleep(200);

                m_sdBugOff.Position = 0;
                m_sdBugOff.Play(true);

                // The scene is taken off its output after the bug off director has been started.
                m_scene.SetOffline(null);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ErrorLogType.Exception, "BugOff failed. Reason: " + ex.Message);
            }

            // The flag is cleared even when the steps above threw, so later setters take their
            // off-air path.
            m_bugOn = false;
        }

        private void UpdateSponsor()
        {
            // Off air nothing plays. The bug on handler calls this again once the bug is up.
            if (m_bugOn)
            {
                if (sponsor.Equals(Globals.NoSponsor))
                {
                    //Play Off
                    m_sdSponsorOff.Position = 0;
                    m_sdSponsorOff.Play(false);
                }
                else
                {
                    //Only Play On
                    m_sdSponsorOn.Position = 0;
                    m_sdSponsorOn.Play(false);
                }
            }
        }

        /// <summary>
        /// Integer values are sent as their plain decimal text.
        /// </summary>
        private void SetTag(string tag, int value)
        {
            SetTag(tag, value.ToString());
        }

        /// <summary>
        /// Sets the text of the scene's text object named tag. With no scene loaded (InitXPR
        /// failed) there is nothing to set.
        /// </summary>
        private void SetTag(string tag, string value)
        {
            xpBaseObject tagObject;
            // With no scene loaded (InitXPR failed) or no object of that name, the call does
            // nothing. The object found is cast to xpTextObject.
            if (m_scene != null && m_scene.GetObjectByName(tag, out tagObject))
            {
                ((xpTextObject)tagObject).Text = value;
            }
        }

        /// <summary>
        /// Build returns only the build part of the engine's version information and needs m_engine
        /// from InitXPR.
        /// </summary>
        public int Build()
        {
            int major, minor, build;
            string detail;
            m_engine.GetVersionInformation(out major, out minor, out build, out detail);

            return build;
        }

        private void SetSponsor()
        {
            xpMaterial material;
            if (m_project.GetMaterialByName(@"Sponsor", out material))
            {
                xpBaseShader shader = null;
                if (material.GetShader(0, out shader))
                {
                    // The sponsor value is used as a file name under SponsorsDir, so it must
                    // include its extension. If the file is missing, the material keeps its
                    // previous image.
                    string fileName = String.Format(@"{0}\{1}", Globals.SponsorsDir, sponsor);
                    if (System.IO.File.Exists(fileName))
                    {
                        shader.SetFileName(fileName);
                    }
                }
            }
        }

        private void SetFlags()
        {
            xpMaterial homeMaterial;
            xpMaterial visitorMaterial;

            // Flags are set only when both materials exist. Home goes to "Logo L" and visitor to
            // "Logo R", each from "<team>.avi" in its folder.
            if (m_project.GetMaterialByName(@"Logo L", out homeMaterial) &&
                m_project.GetMaterialByName(@"Logo R", out visitorMaterial))
            {
                xpBaseShader shader = null;

                if (homeMaterial.GetShader(0, out shader))
                {
                    string fileName = String.Format(@"{0}\{1}.avi", Globals.HFlagsDir, hteam);
                    if (System.IO.File.Exists(fileName))
                    {
                        shader.SetFileName(fileName);
                    }
                }

                if (visitorMaterial.GetShader(0, out shader))
                {
                    string fileName = String.Format(@"{0}\{1}.avi", Globals.VFlagsDir, vteam);
                    if (System.IO.File.Exists(fileName))
                    {
                        shader.SetFileName(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Off air only the clock text is set. On air, "47:05" parses to mins 47 and secs 5. A
        /// value without exactly one ':' changes nothing, and a part that is not a number reads as
        /// 0.
        /// </summary>
        private void UpdateClock()
        {
            if (!m_bugOn)
            {
                SetTag(CLOCK, clock);
                return;
            }

            int mins = 0;
            int secs = 0;
            string[] tokens = clock.Split(new char[] { ':' });
            if (tokens.Length == 2)
            {
                int.TryParse(tokens[0], out mins);
                int.TryParse(tokens[1], out secs);
            }
            else
            {
                return;
            }

            //Clock is Stopped
            if (clockStopped)
            {
                // With the clock stopped, any added-time clock is taken off and the full clock
                // text is shown, for example "93:12".
                if (m_2clocksOn)
                {
                    //Only Play Off
                    m_sdAddedTimeOff.Position = 0;
                    m_sdAddedTimeOff.Play(false);

                    m_2clocksOn = false;
                }

                SetTag(CLOCK, clock);
            }
            //Clock is Playing
            else
            {
                // With two clocks showing, the main clock stays at the period limit and the
                // remainder goes to ADDED_TIME. In the second half of normal time, "93:07" shows
                // "90:00" and "+3:07". If minutes fall back under the limit, the second clock goes
                // off and the plain clock returns.
                if (m_2clocksOn)
                {
                    //If First Half
                    if (firstHalf)
                    {
                        //Extra Time
                        if (extraTime)
                        {
                            // In the first half of extra time the limit is 105 minutes, so
                            // "106:30" shows "105:00" and "+1:30".
                            if (mins >= 105)
                            {
                                SetTag(CLOCK, "105:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 105), secs));
                            }
                            else
                            {
                                m_sdAddedTimeOff.Position = 0;
                                m_sdAddedTimeOff.Play(false);

                                m_2clocksOn = false;
                                SetTag(CLOCK, clock);
                            }
                        }
                        //Normal Time
                        else
                        {
                            if (mins >= 45)
                            {
                                SetTag(CLOCK, "45:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 45), secs));
                            }
                            else
                            {
                                m_sdAddedTimeOff.Position = 0;
                                m_sdAddedTimeOff.Play(false);

                                m_2clocksOn = false;
                                SetTag(CLOCK, clock);
                            }
                        }
                    }
                    //Second Half
                    else
                    {
                        //Extra Time
                        if (extraTime)
                        {
                            // In the second half of extra time the limit is 120 minutes.
                            if (mins >= 120)
                            {
                                SetTag(CLOCK, "120:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 120), secs));
                            }
                            else
                            {
                                m_sdAddedTimeOff.Position = 0;
                                m_sdAddedTimeOff.Play(false);

                                m_2clocksOn = false;
                                SetTag(CLOCK, clock);
                            }
                        }
                        //Normal Time
                        else
                        {
                            if (mins >= 90)
                            {
                            SetTag(CLOCK, "90:00");
                            SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 90), secs));
                            }
                            else
                            {
                                m_sdAddedTimeOff.Position = 0;
                                m_sdAddedTimeOff.Play(false);

                                m_2clocksOn = false;
                                SetTag(CLOCK, clock);
                            }
                        }
                    }
                }
                //Single Clock
                else
                {
                    //If First Half
                    if (firstHalf)
                    {
                        //Extra Time
                        if (extraTime)
                        {
                            if (mins >= 105)
                            {
                                SetTag(CLOCK, "105:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 105), secs));

                                m_sdAddedTimeOn.Position = 0;
                                m_sdAddedTimeOn.Play(false);

                                m_2clocksOn = true;
                            }
                            else
                            {
                                SetTag(CLOCK, clock);
                            }
                        }
                        //Normal Time
                        else
                        {
                            // In the first half of normal time the limit is 45 minutes, and the
                            // seconds are always padded to two digits by {1:00}.
                            if (mins >= 45)
                            {
                                SetTag(CLOCK, "45:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 45), secs));

                                m_sdAddedTimeOn.Position = 0;
                                m_sdAddedTimeOn.Play(false);

                                m_2clocksOn = true;
                            }
                            else
                            {
                                SetTag(CLOCK, clock);
                            }
                        }
                    }
                    //Second Half
                    else
                    {
                        //Extra Time
                        if (extraTime)
                        {
                            if (mins >= 120)
                            {
                                SetTag(CLOCK, "120:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 120), secs));

                                m_sdAddedTimeOn.Position = 0;
                                m_sdAddedTimeOn.Play(false);

                                m_2clocksOn = true;
                            }
                            else
                            {
                                SetTag(CLOCK, clock);
                            }
                        }
                        //Normal Time
                        else
                        {
                            // In the second half of normal time the limit is 90 minutes. Below it
                            // the clock text is shown unchanged.
                            if (mins >= 90)
                            {
                                SetTag(CLOCK, "90:00");
                                SetTag(ADDED_TIME, String.Format("+{0}:{1:00}", (mins - 90), secs));

                                m_sdAddedTimeOn.Position = 0;
                                m_sdAddedTimeOn.Play(false);

                                m_2clocksOn = true;
                            }
                            else
                            {
                                SetTag(CLOCK, clock);
                            }
                        }
                    }
                }
            }
        }
    }
}
