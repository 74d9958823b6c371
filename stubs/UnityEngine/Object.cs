// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform and MonoBehaviour.
// Not the engine: plain objects held in the loaded scene's list, just what src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string nombre;

        public virtual string name { get { return nombre; } set { nombre = value; } }

        /// <summary>
        /// Clones the object with its children, the tag, the active state and its components' field values.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copia = clonar(original, null);
            copia.name = original.name + "(Clone)";
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        static GameObject clonar(GameObject original, Transform padre)
        {
            GameObject copia = new GameObject(original.name);
            copia.tag = original.tag;
            copia.SetActive(original.activeSelf);
            copia.transform.SetParent(padre);
            copia.transform.position = original.transform.position;
            copia.transform.rotation = original.transform.rotation;
            copia.transform.localScale = original.transform.localScale;
            foreach (Component c in original.componentes.Where(c => !(c is Transform)))
            {
                Component nuevo = copia.AddComponent(c.GetType());
                // Every instance field declared below MonoBehaviour or Component is copied,
                // private and non-serialized ones included, and object references are copied as
                // they are; Unity copies only serialized fields and points references inside the
                // cloned hierarchy at the clones.
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(nuevo, f.GetValue(c));
            }
            foreach (Transform hijo in original.transform.hijos)
                clonar(hijo.gameObject, copia.transform);
            return copia;
        }

        /// <summary>Removes the game object and its children from the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction to the end of the frame and also destroys components; this
            // stub casts to GameObject, so passing a component throws InvalidCastException.
            GameObject go = (GameObject)obj;
            go.transform.SetParent(null);
            SceneManager.quitar(go);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> componentes = new List<Component>();
        bool activo = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objetos.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activo; } }
        public bool activeInHierarchy
        {
            get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, deactivating does not stop this object's coroutines; the player loop only
        /// skips them while the object is inactive in the hierarchy, and they go on once it is
        /// active again.
        /// </summary>
        public void SetActive(bool value) { activo = value; }

        public T GetComponent<T>() where T : class
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type tipo)
        {
            Component c = (Component)Activator.CreateInstance(tipo);
            c.gameObject = this;
            componentes.Add(c);
            return c;
        }

        /// <summary>As in Unity, only objects active in the hierarchy of the loaded scene are found.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.objetos.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> hijos = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public int childCount { get { return hijos.Count; } }

        public Transform GetChild(int index)
        {
            return hijos[index];
        }

        public void SetParent(Transform p)
        {
            if (parent != null)
                parent.hijos.Remove(this);
            parent = p;
            if (p != null)
                p.hijos.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        class Corrutina
        {
            public IEnumerator rutina;
            public string nombre;
            public double hasta;
            public bool detenida;
        }

        List<Corrutina> corrutinas = new List<Corrutina>();
        internal bool despierto;
        internal bool iniciado;

        /// <summary>Starts the named IEnumerator method of this script, so StopCoroutine(name) can stop it.</summary>
        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            iniciar((IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            iniciar(routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Corrutina c in corrutinas.Where(c => c.nombre == methodName))
                c.detenida = true;
        }

        void iniciar(IEnumerator rutina, string nombre)
        {
            Corrutina c = new Corrutina { rutina = rutina, nombre = nombre };
            corrutinas.Add(c);
            avanzar(c);
        }

        // Runs the routine to its next yield; WaitForSeconds waits in scaled game time.
        void avanzar(Corrutina c)
        {
            if (c.detenida || !c.rutina.MoveNext())
            {
                corrutinas.Remove(c);
                return;
            }
            WaitForSeconds espera = c.rutina.Current as WaitForSeconds;
            c.hasta = PlayerLoop.tiempo + (espera == null ? 0 : espera.seconds);
        }

        internal void avanzarCorrutinas()
        {
            foreach (Corrutina c in corrutinas.ToList())
                if (c.detenida)
                    corrutinas.Remove(c);
                else if (PlayerLoop.tiempo + 1e-6 >= c.hasta)
                    avanzar(c);
        }
    }
}
