// A plain stand-in for the Unity engine's objects, components and transforms: not Unity, only
// what the scripts in src/ and the start program call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Only sets the flag: unlike Unity, no OnEnable or OnDisable is called on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws a UnityException
        /// for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that
        /// StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }
    }

    /// <summary>
    /// Angles are degrees in Unity's order: roll about z, then pitch about x, then yaw about y, so
    /// forward is +Z at 0 and right is +X. Scale is not kept.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        private Vector3 angles;

        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformDirection(value - parent.position);
        }

        // A child's angles add to its parent's, which holds while they turn about one axis.
        public Vector3 eulerAngles
        {
            get => parent == null ? angles : parent.eulerAngles + angles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Vector3 right => TransformDirection(new Vector3(1, 0, 0));
        public Vector3 up => TransformDirection(new Vector3(0, 1, 0));
        public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));

        private Vector3 TransformDirection(Vector3 v)
        {
            v = Turn(Turn(Turn(v, angles.z, 0, 1), angles.x, 1, 2), angles.y, 2, 0);
            return parent == null ? v : parent.TransformDirection(v);
        }

        private Vector3 InverseTransformDirection(Vector3 v)
        {
            v = parent == null ? v : parent.InverseTransformDirection(v);
            return Turn(Turn(Turn(v, -angles.y, 2, 0), -angles.x, 1, 2), -angles.z, 0, 1);
        }

        // Turns v by degrees in the plane of axes a and b, from a towards b.
        private static Vector3 Turn(Vector3 v, float degrees, int a, int b)
        {
            double rad = degrees * System.Math.PI / 180, cos = System.Math.Cos(rad), sin = System.Math.Sin(rad);
            float[] c = { v.x, v.y, v.z };
            float va = c[a], vb = c[b];
            c[a] = (float)(va * cos - vb * sin);
            c[b] = (float)(va * sin + vb * cos);
            return new Vector3(c[0], c[1], c[2]);
        }

        private static float Wrap(float degrees)
        {
            degrees %= 360f;
            return degrees < 0 ? degrees + 360f : degrees;
        }
    }
}
