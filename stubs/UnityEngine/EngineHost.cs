// Stand-in for the Unity engine's player loop controls (UnityEngine): how the host drives the engine stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool quitRequested { get; private set; }

        // A fresh engine: all objects gone (with OnDisable and OnDestroy), scenes, prefab data and statics cleared.
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.ClearFrame();
            Application.Reset();
            AudioListener.pause = false;
            Random.Reset();
            RemoteSettings.Reset();
            Social.Reset();
            quitRequested = false;
        }

        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

        // Runs on each newly added T (or subclass) before its placeholders are made.
        public static void RegisterPrefabData<T>(Action<T> setup) where T : Component
        {
            if (!Engine.prefabData.TryGetValue(typeof(T), out var list)) Engine.prefabData[typeof(T)] = list = new List<Action<Component>>();
            list.Add(c => setup((T)c));
        }

        // One frame: invokes, coroutines, Starts, Updates, destroys.
        public static void Tick(float unscaledDeltaTime) { Engine.Tick(unscaledDeltaTime); }

        // Real time passes without frames (the app is in the background).
        public static void AdvanceRealtime(float seconds)
        {
            Time.s_Realtime += seconds;
        }

        public static void SetApplicationPaused(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", typeof(bool), paused);
        }

        // OnApplicationQuit goes to every live component, then quitRequested is set (Application.Quit comes here).
        public static void Quit()
        {
            if (quitRequested) return;
            Engine.SendToAll("OnApplicationQuit", null, null);
            quitRequested = true;
        }

        // Touches and keys apply to the next frame and are cleared after it.
        public static void SetTouches(params Touch[] touches)
        {
            Input.s_Touches.Clear();
            Input.s_Touches.AddRange(touches);
        }

        public static void SetKeyDown(KeyCode key) { Input.s_KeysDown.Add(key); }

        // Live root objects in creation order.
        public static IEnumerable<GameObject> rootObjects
        {
            get
            {
                foreach (GameObject go in Engine.objects.ToArray())
                    if (!go.mDestroyed && (object)go.transform.mParent == null) yield return go;
            }
        }
    }
}
