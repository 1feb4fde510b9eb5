// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour, Coroutine): lifecycle state, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, on, started, dying;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        internal virtual bool EnabledFlag => true;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.RefreshComp(this);
            }
        }

        internal override bool EnabledFlag => m_Enabled;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitEof;
        internal int waitFrame, eofFrame;
        internal double waitTime = -1;
        internal Coroutine waitFor;

        internal bool Ready(bool eof)
        {
            if (done || waitEof != eof) return false;
            if (eof) return eofFrame <= Time.frameCount;
            if (Time.frameCount < waitFrame) return false;
            if (waitFor != null) return waitFor.done;
            if (waitTime >= 0) return Time.timeD + 1e-5 >= waitTime;
            return true;
        }

        internal void Run()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    break;
                }
                if (done) break;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                waitEof = false;
                waitFor = null;
                waitTime = -1;
                waitFrame = Time.frameCount + 1;
                switch (y)
                {
                    case WaitForSeconds w: waitTime = Time.timeD + w.seconds; return;
                    case WaitForEndOfFrame _: waitEof = true; eofFrame = Engine.EofTarget; return;
                    case Coroutine c: waitFor = c; waitFrame = 0; return;
                    case IEnumerator e: stack.Push(e); continue;
                    // Any other yielded value, null included, resumes on the next frame; Unity
                    // instead waits for the physics step after a WaitForFixedUpdate, or for an
                    // AsyncOperation to finish.
                    default: return;
                }
            }
            if (owner != null) owner.routines.Remove(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (Dead(this) || dying || !gameObject.activeInHierarchy || gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, method = methodName };
            co.stack.Push(routine);
            routines.Add(co);
            Engine.coroutines.Add(co);
            co.Run();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in routines.ToArray()) if (c.method == methodName) StopCoroutine(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            routines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines) c.done = true;
            routines.Clear();
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.timeD + time));
    }
}
