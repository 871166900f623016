// Stand-in for the rest of UnityEngine that the game calls: Application, Debug, Input and KeyCode,
// Screen, audio, camera, particles and renderers (their state only, no output).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate = 30;
        // The save folder: UNITY_PERSISTENT_DATA_PATH, else a folder in the user's home.
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cyrovan");
            }
        }
        public static void LoadLevel(string scene) { Debug.Log("LoadLevel " + scene); EngineLoop.RequestedScene = scene; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        // Where the log goes; the host prints it.
        public static Action<string> Output = Console.WriteLine;
        // How many errors and exceptions have been logged.
        public static int Errors;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Errors++; Log("Error: " + message); }
        public static void LogException(Exception e) { Errors++; Log("Exception: " + e); }
    }

    public enum KeyCode { Escape, KeypadEnter, A, B, C, D, E, G, J, M, N, Q, S, T, U, W, Y, Z }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        // The host hands in a key: down for the next frame, up for the one after.
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class AudioClip : Object { public float length = 1f; }

    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class AudioSource : Behaviour, IEngineTick
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        float time;
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Stop() { isPlaying = false; }
        void IEngineTick.Tick()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= clip.length) { if (loop) time -= clip.length; else isPlaying = false; }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
        // The UI is drawn one screen pixel a world unit.
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, 0), Vector3.forward); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    public class ParticleSystem : Component { public float duration = 1f; }

    public class SkinnedMeshRenderer : Behaviour { public Mesh sharedMesh; }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
}
