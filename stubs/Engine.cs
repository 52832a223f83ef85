// Stand-in for the Unity engine's player loop, for the example and tests: it holds the objects, runs
// frames and logs what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>();
        private static readonly List<(float due, Action action)> pending = new List<(float, Action)>();
        private static GameObject pointedAt;

        internal static void Report(string seen) => Log.Add(seen);
        internal static void Schedule(float delay, Action action) => pending.Add((Time.time + delay, action));

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(routine));
            }
        }

        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        public static void Press(string key) => Input.pressed.Add(key);

        /// <summary>
        /// Start, Update, the mouse messages to the object that the camera faces (after Update, so they
        /// see the distance measured in this frame), then what has come due.
        /// </summary>
        public static void Frame(float seconds)
        {
            // Unity's Time.time is read-only; here each Frame adds seconds times timeScale, so
            // timeScale 0 holds every scheduled action.
            Time.time += seconds * Time.timeScale;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                behaviour.Call("Update");
            }
            var camera = Object.FindObjectOfType<Camera>();
            GameObject pointed = null;
            if (camera != null && Physics.Raycast(camera.transform.position, camera.transform.TransformDirection(Vector3.forward), out RaycastHit hit))
            {
                pointed = hit.collider.gameObject;
            }
            if (pointedAt != null && pointedAt != pointed)
            {
                pointedAt.SendMessage("OnMouseExit");
            }
            pointedAt = pointed;
            // Unity sends these to the collider under the mouse pointer; this stub picks the one
            // on the camera's forward ray.
            pointed?.SendMessage("OnMouseOver");
            foreach (var due in pending.Where(p => p.due <= Time.time).ToList())
            {
                pending.Remove(due);
                due.action();
            }
            Input.pressed.Clear();
        }

        public static void Reset()
        {
            Objects.Clear();
            pending.Clear();
            pointedAt = null;
            Input.pressed.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.active = default;
            Log.Clear();
        }

        private static List<MonoBehaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
    }
}
