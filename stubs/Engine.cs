// A plain stand-in for the Unity engine's player loop and physics: not Unity. The start program
// and the tests run the scene through it, one frame at a time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// True once Application.Quit was called: no frame runs after it.
        /// </summary>
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// Empties the scene and sets time, cursor and keys as at launch, so that a new one can be built.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            waiting.Clear();
            HasQuit = false;
            Time.time = 0;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Input.Hold(new KeyCode[0], true);
        }

        /// <summary>
        /// Runs count frames with the keys held: they go down at the first frame, and the keys of
        /// the call before go up there.
        /// </summary>
        public static void Frames(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count && !HasQuit; i++)
            {
                Input.Hold(keys, i == 0);
                Frame();
            }
        }

        private static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken && s.gameObject.activeInHierarchy))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && Runs(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            CallAll("FixedUpdate");
            Step();
            CallAll("Update");
            foreach (var wait in waiting.Where(w => w.resumeAt <= Time.time).ToList())
            {
                waiting.Remove(wait);
                Resume(wait.routine);
            }
            CallAll("LateUpdate");
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static bool Runs(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void CallAll(string method)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                // Checked at each call, since a script earlier in the frame may switch this one off.
                if (script.started && Runs(script)) Call(script, method);
            }
        }

        private static void Call(MonoBehaviour script, string method)
        {
            MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Runs a coroutine to its next WaitForSeconds, after which the frame resumes it.
        /// </summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        /// <summary>
        /// The physics step, plain and not Unity's: no turning and no collisions. Each grounded
        /// wheel below a body drives it along the body's forward and brakes it, never past a stop.
        /// </summary>
        private static void Step()
        {
            float step = Time.fixedDeltaTime;
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                float brake = 0;
                foreach (WheelCollider wheel in objects.Select(o => o.GetComponent<WheelCollider>()).Where(w => w != null && IsBelow(w.transform, body.transform)))
                {
                    if (!wheel.GetGroundHit(out WheelHit hit)) continue;
                    float grip = wheel.forwardFriction.stiffness / wheel.radius;
                    body.force += body.transform.forward * (wheel.motorTorque * grip);
                    brake += wheel.brakeTorque * grip;
                }
                body.velocity += body.force * (step / body.mass);
                body.force = Vector3.zero;
                float speed = body.velocity.magnitude;
                if (speed > 0)
                {
                    body.velocity *= System.Math.Max(0f, speed - brake / body.mass * step) / speed;
                }
                body.transform.position += body.velocity * step;
            }
        }

        private static bool IsBelow(Transform child, Transform root)
        {
            for (Transform t = child.parent; t != null; t = t.parent)
            {
                if (t == root) return true;
            }
            return false;
        }
    }
}
