// Stand-in for Unity's player loop: the host calls RunFrame once a frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Unscaled length of one frame in seconds.</summary>
        public static float frameTime = 0.1f;
        // Scaled game time, which WaitForSeconds counts.
        internal static double tiempo;

        /// <summary>
        /// A pending scene load, then Awake and Start of the components that have not had them,
        /// Update of each, and the coroutines: each step only for components active in the hierarchy.
        /// </summary>
        public static void RunFrame()
        {
            SceneManager.cargarPendiente();
            Time.deltaTime = frameTime * Time.timeScale;
            tiempo += Time.deltaTime;
            foreach (MonoBehaviour m in activos().Where(m => !m.despierto))
            {
                m.despierto = true;
                llamar(m, "Awake");
            }
            foreach (MonoBehaviour m in activos().Where(m => !m.iniciado))
            {
                m.iniciado = true;
                llamar(m, "Start");
            }
            foreach (MonoBehaviour m in activos().Where(m => m.iniciado))
                llamar(m, "Update");
            foreach (MonoBehaviour m in activos())
                llamar(m, null);
        }

        static MonoBehaviour[] activos()
        {
            return SceneManager.objetos.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.componentes.OfType<MonoBehaviour>()).ToArray();
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        static void llamar(MonoBehaviour m, string metodo)
        {
            if (!m.gameObject.activeInHierarchy)
                return;
            try
            {
                if (metodo == null)
                    m.avanzarCorrutinas();
                else
                    m.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(m, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.InnerException ?? e);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random generador = new System.Random();

        public static void InitState(int seed) { generador = new System.Random(seed); }

        /// <summary>The upper bound is left out, as in Unity; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max > min ? generador.Next(min, max) : min; }

        public static float Range(float min, float max) { return min + (float)generador.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        static string ruta;

        public static string persistentDataPath
        {
            get { return ruta ?? Environment.CurrentDirectory; }
            set { ruta = value; }
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    /// <summary>Blank placeholder art, known by its name.</summary>
    public class Texture2D : Object { }

    public class Sprite : Object { }

    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions opciones = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), opciones); }
        public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, opciones); }
    }
}
