// A stand-in for the Unity engine: Resources and the assets it hands out. Nothing is drawn or
// played: sprites, clips and animations are blank placeholders named after what was asked for.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class Font : Object { }

    public class Sprite : Object
    {
        // A blank placeholder has no pixels.
        public Rect rect;
        public Rect textureRect { get { return rect; } }
        public Texture2D texture = new Texture2D();
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
    }
    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        internal static void Clear() { prefabs.Clear(); }

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject)) return LoadPrefab(path, name);
            if (type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(Path.Combine(Root, path));
                if (!Directory.Exists(dir)) return null;
                foreach (string file in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(file) == name && !file.EndsWith(".prefab"))
                        return new TextAsset(File.ReadAllText(file)) { name = name };
                return null;
            }
            Object blank = (Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }

        public static void UnloadUnusedAssets() { }

        static GameObject LoadPrefab(string path, string name)
        {
            GameObject prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            prefab = new GameObject(name, true);
            prefab.placeholder = true;
            // A blank placeholder prefab fills the screen, as the game's panels do.
            ((RectTransform)prefab.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            Type script = GameType(name);
            if (script != null) prefab.AddComponent(script);
            string view = Path.Combine(Root, path + ".prefab");
            if (File.Exists(view)) PrefabView.Apply(prefab, File.ReadAllLines(view));
            prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>The game's MonoBehaviour of that name, where one exists.</summary>
        internal static Type GameType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly) continue;
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }
    }

    /// <summary>
    /// What a prefab carried that code cannot make, read from Resources/&lt;path&gt;.prefab:
    /// "PATH: Type, Type" attaches components ("inactive" leaves the object hidden, as the prefab
    /// held it; "empty": the prefab held it with no children, so a child looked for there is null,
    /// as in a list that code fills; "size WxH": the size that code builds a game grid from);
    /// "PATH -> Method" wires that object's click (an input field's end of edit) to the
    /// method of that name on the root's script, or else on the script in the prefab that has it.
    /// '#' starts a comment.
    /// </summary>
    internal static class PrefabView
    {
        internal static void Apply(GameObject root, string[] lines)
        {
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int arrow = line.IndexOf("->");
                if (arrow >= 0)
                {
                    Transform target = At(root, line.Substring(0, arrow).Trim());
                    string method = line.Substring(arrow + 2).Trim();
                    UI.InputField input = target.GetComponents<UI.InputField>().Length > 0 ? target.GetComponents<UI.InputField>()[0] : null;
                    if (input != null) input.onEndEdit.AddPersistent(Handler(root, method), method, target.gameObject);
                    else target.gameObject.GetComponent<UI.Button>().onClick.AddPersistent(Handler(root, method), method, target.gameObject);
                    continue;
                }
                int colon = line.IndexOf(':');
                Transform at = At(root, line.Substring(0, colon).Trim());
                foreach (string typeName in line.Substring(colon + 1).Split(','))
                {
                    if (typeName.Trim() == "inactive") { at.gameObject.activeSelfFlag = false; continue; }
                    if (typeName.Trim() == "empty") { at.gameObject.placeholder = false; continue; }
                    if (typeName.Trim().StartsWith("size "))
                    {
                        string[] wh = typeName.Trim().Substring(5).Split('x');
                        ((RectTransform)at).sizeDelta = new Vector2(float.Parse(wh[0]), float.Parse(wh[1]));
                        continue;
                    }
                    Type type = Resources.GameType(typeName.Trim()) ?? typeof(UI.InputField).Assembly.GetType("UnityEngine.UI." + typeName.Trim());
                    if (type == null) throw new InvalidOperationException("prefab view names no type " + typeName + " in " + root.name);
                    if (at.gameObject.GetComponent(type) == null) at.gameObject.AddComponent(type);
                }
            }
        }

        static Transform At(GameObject root, string path) { return path == "." ? root.transform : root.transform.Find(path); }

        static Component Handler(GameObject root, string method)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
                if (Scene.FindMethod(c.GetType(), method, 0) != null || Scene.FindMethod(c.GetType(), method, 1) != null) return c;
            throw new InvalidOperationException("no handler " + method + " on " + root.name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal override void MadeOnPlaceholder() { sprite = new Sprite { name = go.name }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public struct RaycastHit2D
    {
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public static class Physics2D
    {
        // No colliders are simulated: a ray hits nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
    }
}
