// Stand-in for the Unity engine's built-in components and assets (UnityEngine): Camera, BoxCollider, AudioListener, TextAsset, Resources.
using System;
using System.IO;

namespace UnityEngine
{
    // The stand-in's screen is the world: screen and world points are the same.
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class BoxCollider : Component
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Loads text assets from the Resources folder beside the program: <path>.json or .txt.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            }
            return null;
        }
    }
}
