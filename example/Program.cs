using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: does the host's part. It builds the scene as the game's one scene held it, then runs
    /// the player loop on commands read one a line (click, type, key, wait, show, quit).
    /// </summary>
    public static class GameStart
    {
        // The panels that the scene held from the start, in their order under the Canvas.
        static readonly string[] ScenePanels = { "PlayerHandPanel", "WeatherEffectPanel", "AudioPanel", "GameHintPanel", "GuidePanel" };
        // The scripts on the scene object that code reaches through their Me.
        static readonly Type[] SceneScripts = { typeof(MainApp), typeof(TimeSchedule), typeof(ListenMouseClick), typeof(Android_MI), typeof(Android_Oppo), typeof(Android_Vivo), typeof(Android_YYB), typeof(IAPExample) };

        public static int Main(string[] args)
        {
            Configure(args);
            BuildScene();
            Run(Console.In, Console.Out);
            return 0;
        }

        /// <summary>
        /// Settings from the command line or the environment: --saves DIR, --platform NAME, --data DIR,
        /// --ftp URL (the bug-report and GM server), --cloud DIR (the iCloud drive's folder),
        /// --time-url URL (the web server asked for the date; by default one the start serves here).
        /// </summary>
        public static void Configure(string[] args)
        {
            string saves = Environment.GetEnvironmentVariable("GAME_SAVES");
            string platform = Environment.GetEnvironmentVariable("GAME_PLATFORM");
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            string ftp = Environment.GetEnvironmentVariable("GAME_FTP");
            string cloud = Environment.GetEnvironmentVariable("GAME_CLOUD");
            string timeUrl = Environment.GetEnvironmentVariable("GAME_TIME_URL");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--saves") saves = args[i + 1];
                else if (args[i] == "--platform") platform = args[i + 1];
                else if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--ftp") ftp = args[i + 1];
                else if (args[i] == "--cloud") cloud = args[i + 1];
                else if (args[i] == "--time-url") timeUrl = args[i + 1];
            }
            if (!string.IsNullOrEmpty(ftp)) FtpTest.ServerUrl = ftp;
            if (!string.IsNullOrEmpty(cloud)) CloudDrive.Folder = Path.GetFullPath(cloud);
            TimeFormat.TimeServerUrl = !string.IsNullOrEmpty(timeUrl) ? timeUrl : LocalTimeServer();
            if (!string.IsNullOrEmpty(saves)) Application.persistentDataPath = Path.GetFullPath(saves);
            // Only the two store builds: on any other platform the shop grants a purchase unpaid.
            if (!string.IsNullOrEmpty(platform) && platform != "Android" && platform != "IPhonePlayer") throw new ArgumentException("platform is Android or IPhonePlayer");
            Application.platform = platform == "IPhonePlayer" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
            Application.dataPath = !string.IsNullOrEmpty(data) ? Path.GetFullPath(data) : FindDataFolder();
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        static string timeServer;

        /// <summary>A web server on this machine whose answers carry the Date header that the game reads.</summary>
        static string LocalTimeServer()
        {
            if (timeServer != null) return timeServer;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread serve = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
                    context.Response.Close();
                }
            });
            serve.IsBackground = true;
            serve.Start();
            timeServer = "http://127.0.0.1:" + port + "/";
            return timeServer;
        }

        /// <summary>The folder holding Resources/, looked for upwards from the program.</summary>
        static string FindDataFolder()
        {
            for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
                if (Directory.Exists(Path.Combine(dir, "Resources"))) return dir;
            return Directory.GetCurrentDirectory();
        }

        public static void BuildScene()
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            GameObject main = new GameObject("Main");
            // MainApp loads the tables and the save in its Start, before the panels' Starts read them.
            foreach (Type script in SceneScripts) main.AddComponent(script);
            new GameObject("EventSystem").AddComponent<EventSystem>();
            GameObject canvas = new GameObject("Canvas");
            canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1334, 750);
            // The guide waits hidden in the scene until a new game opens it; LoadPanel then makes one.
            GameObject hidden = new GameObject("hidden");
            hidden.SetActive(false);
            foreach (string name in ScenePanels)
            {
                GameObject panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIPanel/" + name), name == "GuidePanel" ? hidden.transform : canvas.transform);
                panel.name = name;
                if (name == "GuidePanel")
                {
                    panel.SetActive(false);
                    panel.transform.SetParent(canvas.transform);
                }
            }
            UnityEngine.Object.Destroy(hidden);
            EngineHost.Frame();
        }

        /// <summary>Runs the commands until quit or the end of the input, then sends OnApplicationQuit.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!Application.isQuitting && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                if (command == "quit") break;
                try
                {
                    Execute(command, rest, output);
                }
                catch (Exception e)
                {
                    output.WriteLine("! " + e.Message);
                }
            }
            EngineHost.Quit();
        }

        public static void Execute(string command, string rest, TextWriter output)
        {
            string[] words = rest.Split(' ');
            switch (command)
            {
                case "click":
                    bool offset = words.Length > 2 && IsNumber(words[words.Length - 1]) && IsNumber(words[words.Length - 2]);
                    Touch(Locate(offset ? string.Join(" ", words, 0, words.Length - 2) : rest), offset ? Point(words, words.Length - 2) : Vector2.zero, Vector2.zero, 0);
                    break;
                case "drag":
                    bool timed = words.Length > 3 && IsNumber(words[words.Length - 3]);
                    int at = words.Length - (timed ? 3 : 2);
                    Touch(Locate(string.Join(" ", words, 0, at)), Vector2.zero, Point(words, at), timed ? Number(words[words.Length - 1]) : 0.5f);
                    break;
                case "hold":
                    Touch(Locate(string.Join(" ", words, 0, words.Length - 1)), Vector2.zero, Vector2.zero, Number(words[words.Length - 1]));
                    break;
                case "type":
                    int space = rest.IndexOf(' ');
                    string path = space < 0 ? rest : rest.Substring(0, space);
                    string text = space < 0 ? "" : rest.Substring(space + 1);
                    GameObject target = Locate(path);
                    // A slider takes a value as an input field takes its text, and tells its onValueChanged.
                    if (target.GetComponents<Slider>().Length > 0) target.GetComponent<Slider>().value = Number(text);
                    else
                    {
                        InputField field = target.GetComponent<InputField>();
                        field.text = text;
                        field.onEndEdit.Invoke(text);
                    }
                    EngineHost.Frame();
                    break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                    EngineHost.Frame();
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(rest), Input.acceleration.y, Input.acceleration.z);
                    break;
                case "pause":
                    EngineHost.Pause(true);
                    EngineHost.Pause(false);
                    break;
                case "wait":
                    Wait(Number(rest));
                    break;
                case "show":
                    output.Write(Show());
                    break;
                default:
                    throw new ArgumentException("unknown command " + command);
            }
        }

        static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

        static bool IsNumber(string word)
        {
            float f;
            return float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f);
        }

        static Vector2 Point(string[] words, int at) { return new Vector2(Number(words[at]), Number(words[at + 1])); }

        public static void Wait(float seconds)
        {
            int frames = Frames(seconds);
            for (int i = 0; i < frames && !Application.isQuitting; i++) EngineHost.Frame();
        }

        static int Frames(float seconds)
        {
            return (int)Math.Ceiling(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
        }

        /// <summary>
        /// An active object by its path from a root. A step matches each active child of that name in turn
        /// until the rest of the path is found (list items are same-named clones); nothing is made up.
        /// </summary>
        public static GameObject Locate(string path)
        {
            string[] parts = path.Split('/');
            GameObject root = GameObject.Find(parts[0]);
            Transform found = root == null ? null : Descend(root.transform, parts, 1);
            if (found == null) throw new ArgumentException("no active object " + path);
            return found.gameObject;
        }

        static Transform Descend(Transform at, string[] parts, int i)
        {
            if (i == parts.Length) return at;
            foreach (Transform child in at)
            {
                if (child.name != parts[i] || !child.gameObject.activeSelf) continue;
                Transform found = Descend(child, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A tap on the object's centre.</summary>
        public static void Click(GameObject target) { Touch(target, Vector2.zero, Vector2.zero, 0); }

        /// <summary>
        /// A finger as a phone reports it: down on the object (its centre moved by offset, in screen
        /// pixels), held while it moves by move over the seconds given, then lifted; a finger lifted
        /// where it came down also clicks. A frame follows for the scripts that read the pointer.
        /// </summary>
        public static void Touch(GameObject target, Vector2 offset, Vector2 move, float seconds)
        {
            Vector3 start = ScreenPoint(target) + (Vector3)offset;
            PointerEventData data = new PointerEventData { pointerPress = target, position = start };
            Input.mousePosition = start;
            Input.touchCount = 1;
            Input.Hold(KeyCode.Mouse0);
            EventSystem.current.Press(target);
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            int frames = Frames(seconds);
            for (int i = 1; i <= frames && !Application.isQuitting; i++)
            {
                Input.mousePosition = start + (Vector3)move * ((float)i / frames);
                EngineHost.Frame();
            }
            data.position = Input.mousePosition;
            Input.touchCount = 0;
            Input.Release(KeyCode.Mouse0);
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            if (move == Vector2.zero)
                foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
            EngineHost.Frame();
        }

        /// <summary>The object's centre on the screen, which the Canvas fills.</summary>
        static Vector3 ScreenPoint(GameObject target)
        {
            Vector2 canvas = ((RectTransform)GameObject.Find("Canvas").transform).sizeDelta;
            Vector3 p = target.transform.position;
            return new Vector3(Screen.width * (0.5f + p.x / canvas.x), Screen.height * (0.5f + p.y / canvas.y));
        }

        /// <summary>Every active object under the Canvas, indented, with the text of its Text.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            GameObject canvas = GameObject.Find("Canvas");
            if (canvas != null) Print(canvas.transform, 0, sb);
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            Text text = t.GetComponents<Text>().Length > 0 ? t.GetComponents<Text>()[0] : null;
            if (text != null && text.text.Length > 0) sb.Append(": ").Append(text.text.Replace("\n", " / "));
            sb.Append('\n');
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Print(child, depth + 1, sb);
        }
    }
}
