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

    // Loads text assets from the Resources folder beside the program: <path>.json, the only kind there.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }
}
