// Stand-in for the Unity engine (UnityEngine): Time, Application, Debug, Resources and the yield
// instructions of coroutines.
using System;
using System.IO;

namespace UnityEngine {
    public static class Time {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float step) {
            frameCount++;
            deltaTime = step * timeScale;
            now += deltaTime;
            // Real time grows by the frame step here, unlike Unity, which reads the actual elapsed
            // clock time.
            realtimeSinceStartup += step;
        }

        internal static void Reset() {
            now = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
            realtimeSinceStartup = 0;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        static string dataPath;
        public static string persistentDataPath {
            get {
                if (dataPath == null) {
                    dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            // Settable here, unlike Unity, where this property is read-only.
            set { dataPath = value; }
        }
        /// <summary>
        /// Always false here, unlike Unity, which gives true when running in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) { Host.RequestLevel(name, false); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLevel(name, true); }
        public static void Quit() {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }
        public static void OpenURL(string url) {
            Debug.Log("OpenURL " + url);
            Host.OpenedUrls.Add(url);
        }
    }

    public static class Debug {
        static void Write(string kind, object message) {
            string line = kind + message;
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }

    public static class Resources {
        public static Object Load(string path) { return Host.LoadAsset(path); }
        public static T Load<T>(string path) where T : Object { return Host.LoadAsset(path) as T; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction {
        public abstract bool keepWaiting { get; }
    }
}
