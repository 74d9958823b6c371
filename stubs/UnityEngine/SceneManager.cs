// Stand-in for Unity's scene management: scenes are built in code by the host's builders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.objetos.Where(o => o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static List<GameObject> objetos = new List<GameObject>();
        static Dictionary<string, Action> constructores = new Dictionary<string, Action>();
        static string activa;
        static string pendiente;

        /// <summary>The host's builder of a scene: it makes the scene's objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action builder) { constructores[name] = builder; }

        /// <summary>As in Unity, the load happens at the next frame; until then the old scene stays.</summary>
        public static void LoadScene(string sceneName) { pendiente = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = activa }; }

        internal static void cargarPendiente()
        {
            if (pendiente == null)
                return;
            activa = pendiente;
            pendiente = null;
            objetos.Clear();
            constructores[activa]();
        }

        internal static void quitar(GameObject go)
        {
            objetos.Remove(go);
            foreach (Transform hijo in go.transform.hijos.ToList())
                quitar(hijo.gameObject);
        }
    }
}
