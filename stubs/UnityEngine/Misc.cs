// Stand-in for the rest of UnityEngine that the game calls: Application, Debug, Input and KeyCode,
// Screen, audio, camera, particles and renderers (their state only, no output).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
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
        public static void Quit() { Debug.Log("Quit"); }
    }

    public static class Debug
    {
        // Where the log goes; the host prints it.
        public static Action<string> Output = Console.WriteLine;
        public static int Exceptions;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception e) { Exceptions++; Log("Exception: " + e); }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, KeypadEnter,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        // The host hands in a key: down for the next frame, up for the one after.
        public static void PressKey(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static Vector3 mousePosition;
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
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public class AudioClip : Object { public float length = 1f; }

    public class AudioListener : Behaviour { public static float volume = 1f; }

    public class AudioSource : Behaviour, IEngineTick
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake;
        public bool isPlaying { get; private set; }
        float delay;
        public void Play() { isPlaying = clip != null; time = 0; delay = 0; }
        public void PlayDelayed(float seconds) { Play(); delay = seconds; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        void IEngineTick.Tick()
        {
            if (!isPlaying) return;
            if (delay > 0) { delay -= Time.deltaTime; return; }
            time += Time.deltaTime;
            if (time >= clip.length) { if (loop) time -= clip.length; else isPlaying = false; }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 1f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public Color backgroundColor;
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
        // The UI is drawn one screen pixel a world unit.
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, 0), Vector3.forward); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f, startDelay, startSize = 1f, startLifetime = 1f, playbackSpeed = 1f;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material(), sharedMaterial;
        public Material[] materials = new Material[0], sharedMaterials = new Material[0];
        public bool castShadows, receiveShadows;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }
    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
    public class Light : Behaviour { public float intensity = 1f; public Color color = Color.white; }
}
