// XPression stand-in: a plain stand-in for the XPression engine's API. The engine is a renderer and
// host program that can't be had here. This holds the members that the program calls, reads a
// project file in a plain text form of its own (one item a line, see AddProject), and writes each
// change that would reach the screen to standard output as one line, e.g. "XPression: ^clock = 45:00".
using System;
using System.Collections.Generic;
using System.IO;

namespace XPression
{
    public enum SceneDirectorState
    {
        ACTIVE
    }

    public delegate void SceneDirectorStateChangeHandler(xpSceneDirector Director, SceneDirectorState State);

    public interface xpEngine
    {
        int ProjectCount { get; }
        int OutputFrameBufferCount { get; }
        bool GetProjectByName(string Name, out xpProject Project);
        bool AddProject(string FileName, bool Option);
        void RemoveProject(xpProject Project);
        void CloseProject();
        void GetVersionInformation(out int Major, out int Minor, out int Build, out string Detail);
    }

    public class xpEngineClass : xpEngine
    {
        // One engine on the machine: every instance sees the same loaded projects.
        private static readonly Dictionary<string, xpProject> s_projects = new Dictionary<string, xpProject>();

        internal static void Show(string format, params object[] args)
        {
            Console.WriteLine("XPression: " + format, args);
        }

        public int ProjectCount
        {
            get { return s_projects.Count; }
        }

        public int OutputFrameBufferCount
        {
            get { return 4; }
        }

        public bool GetProjectByName(string Name, out xpProject Project)
        {
            return s_projects.TryGetValue(Name, out Project);
        }

        /// <summary>
        /// Reads a project of lines "scene NAME", then the scene's "text NAME FIRST TEXT",
        /// "group NAME X Y" and "director NAME"; and "material NAME". Blank lines and lines
        /// starting with # are skipped. The project is named after the file.
        /// </summary>
        public bool AddProject(string FileName, bool Option)
        {
            xpProject project = new xpProject();
            xpScene scene = null;
            try
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    if (line.Trim().Length == 0 || line.Trim().StartsWith("#"))
                        continue;

                    string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
                    string name = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                    switch (parts[0])
                    {
                        case "scene":
                            scene = new xpScene(name);
                            project.Scenes[name] = scene;
                            break;
                        case "material":
                            project.Materials[name] = new xpMaterial(name);
                            break;
                        case "text":
                            parts = name.Split(new char[] { ' ' }, 2);
                            scene.Objects[parts[0]] = new xpTextObject(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
                            break;
                        case "group":
                            parts = name.Split(' ');
                            scene.Objects[parts[0]] = new xpBaseObject(parts[0], float.Parse(parts[1]), float.Parse(parts[2]));
                            break;
                        case "director":
                            scene.Directors[name] = new xpSceneDirector(name);
                            break;
                        default:
                            return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            project.Name = Path.GetFileNameWithoutExtension(FileName.Replace('\\', '/'));
            s_projects[project.Name] = project;
            Show("project {0} loaded from {1}", project.Name, FileName);
            return true;
        }

        public void RemoveProject(xpProject Project)
        {
            s_projects.Remove(Project.Name);
            Show("project {0} unloaded", Project.Name);
        }

        public void CloseProject()
        {
            foreach (string name in s_projects.Keys)
            {
                Show("project {0} unloaded", name);
            }

            s_projects.Clear();
        }

        public void GetVersionInformation(out int Major, out int Minor, out int Build, out string Detail)
        {
            Major = 5;
            Minor = 0;
            Build = 2205;
            Detail = "XPression stand-in";
        }
    }

    public class xpProject
    {
        internal string Name;
        internal readonly Dictionary<string, xpScene> Scenes = new Dictionary<string, xpScene>();
        internal readonly Dictionary<string, xpMaterial> Materials = new Dictionary<string, xpMaterial>();

        public bool SceneExistsByName(string Name)
        {
            return Scenes.ContainsKey(Name);
        }

        /// <summary>
        /// The stand-in holds one instance of each scene; the flag changes nothing here.
        /// </summary>
        public bool GetSceneByName(string Name, out xpScene Scene, bool Flag)
        {
            return Scenes.TryGetValue(Name, out Scene);
        }

        public bool GetMaterialByName(string Name, out xpMaterial Material)
        {
            return Materials.TryGetValue(Name, out Material);
        }
    }

    public class xpScene
    {
        private readonly string m_name;
        internal readonly Dictionary<string, xpBaseObject> Objects = new Dictionary<string, xpBaseObject>();
        internal readonly Dictionary<string, xpSceneDirector> Directors = new Dictionary<string, xpSceneDirector>();

        internal xpScene(string name)
        {
            m_name = name;
            SceneDirector = new xpSceneDirector(name);
        }

        /// <summary>
        /// The scene's own timeline.
        /// </summary>
        public xpSceneDirector SceneDirector { get; private set; }

        public bool GetObjectByName(string Name, out xpBaseObject Object)
        {
            return Objects.TryGetValue(Name, out Object);
        }

        public bool GetSceneDirectorByName(string Name, out xpSceneDirector Director)
        {
            return Directors.TryGetValue(Name, out Director);
        }

        public void SetOnline(int Channel, int Layer)
        {
            xpEngineClass.Show("{0} online on output {1} layer {2}", m_name, Channel, Layer);
        }

        /// <summary>
        /// Takes the scene off every output it is on; the stand-in has no output objects, so
        /// the argument is not read.
        /// </summary>
        public void SetOffline(object Output)
        {
            xpEngineClass.Show("{0} offline", m_name);
        }
    }

    public class xpBaseObject
    {
        internal readonly string Name;

        internal xpBaseObject(string name, float x, float y)
        {
            Name = name;
            Position = new xpVector(name, x, y);
        }

        public xpVector Position { get; private set; }
    }

    public class xpVector
    {
        private readonly string m_owner;
        private float m_x;
        private float m_y;

        internal xpVector(string owner, float x, float y)
        {
            m_owner = owner;
            m_x = x;
            m_y = y;
        }

        public float x
        {
            get { return m_x; }
            set { m_x = value; xpEngineClass.Show("{0} x = {1}", m_owner, value); }
        }

        public float y
        {
            get { return m_y; }
            set { m_y = value; xpEngineClass.Show("{0} y = {1}", m_owner, value); }
        }
    }

    public class xpTextObject : xpBaseObject
    {
        private string m_text;

        internal xpTextObject(string name, string text) : base(name, 0, 0)
        {
            m_text = text;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; xpEngineClass.Show("{0} = {1}", Name, value); }
        }
    }

    public class xpSceneDirector
    {
        private readonly string m_name;

        internal xpSceneDirector(string name)
        {
            m_name = name;
        }

        public event SceneDirectorStateChangeHandler OnStateChange;

        public int Position { get; set; }

        public bool AutoStop { get; set; }

        /// <summary>
        /// Plays from Position and raises ACTIVE to the handlers on the calling thread.
        /// </summary>
        public void Play(bool Option)
        {
            xpEngineClass.Show("{0} played from {1}", m_name, Position);
            if (OnStateChange != null)
            {
                OnStateChange(this, SceneDirectorState.ACTIVE);
            }
        }
    }

    public class xpMaterial
    {
        private readonly xpBaseShader m_shader;

        internal xpMaterial(string name)
        {
            m_shader = new xpBaseShader(name);
        }

        /// <summary>
        /// Each material of the stand-in has one shader, at index 0.
        /// </summary>
        public bool GetShader(int Index, out xpBaseShader Shader)
        {
            Shader = Index == 0 ? m_shader : null;
            return Shader != null;
        }
    }

    public class xpBaseShader
    {
        private readonly string m_material;

        internal xpBaseShader(string material)
        {
            m_material = material;
        }

        public void SetFileName(string FileName)
        {
            xpEngineClass.Show("{0} file = {1}", m_material, FileName);
        }
    }
}
