// Stand-in for the Unity engine's built-in components and assets (UnityEngine): Camera, Collider, BoxCollider, AudioListener, TextAsset, Resources.
using System;
using System.IO;

namespace UnityEngine
{
    // The stand-in's screen is the world: screen and world points are the same.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindLive(typeof(Camera)))
                    if (((Camera)o).enabled) return (Camera)o;
                return null;
            }
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }

    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { mBytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public string text { get { return new StreamReader(new MemoryStream(mBytes), true).ReadToEnd(); } }   // a BOM is skipped
        public byte[] bytes { get { return (byte[])mBytes.Clone(); } }
        public override string ToString() { return text; }
    }

    // Loads text assets from the Resources folder beside the program: <path>.json, .txt or .bytes.
    public static class Resources
    {
        static readonly string[] s_Extensions = { ".json", ".txt", ".bytes" };

        public static Object Load(string path) { return LoadTextAsset(path); }

        public static T Load<T>(string path) where T : Object { return LoadTextAsset(path) as T; }

        static TextAsset LoadTextAsset(string path)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in s_Extensions)
            {
                if (!File.Exists(basePath + ext)) continue;
                TextAsset asset = new TextAsset(File.ReadAllBytes(basePath + ext));
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }
}
