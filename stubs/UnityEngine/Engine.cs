// Stand-in for the Unity engine: the player loop (Engine), Time, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> delayed = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            delayed.Clear();
            Physics2D.touching.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            DG.Tweening.DOTween.KillAll();
        }

        public static void Frame()
        {
            Time.Advance();
            Input.Begin();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.deltaTime > 0f)
            {
                Physics2D.TriggerPass();
            }
            Each("Update");
            foreach (Component c in components.ToArray())
            {
                if (c is ParticleSystem p && !p.destroyed && p.gameObject.activeInHierarchy)
                {
                    p.Simulate(Time.deltaTime);
                }
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due <= Time.now + 1e-6 && invokes.Remove(i) && !i.owner.destroyed)
                {
                    Send(i.owner, i.method);
                }
            }
            Resume(false);
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime);
            Each("LateUpdate");
            Resume(true);
            foreach (KeyValuePair<Object, double> d in delayed.ToArray())
            {
                if (d.Value <= Time.now + 1e-6 && delayed.Remove(d))
                {
                    QueueDestroy(d.Key, 0f);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            components.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
            Input.End();
        }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, method, args);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour b)
                {
                    list.Add(b);
                }
            }
            return list;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            object[] call = new object[m.GetParameters().Length];
            Array.Copy(args, call, Math.Min(args.Length, call.Length));
            try
            {
                if (m.Invoke(target, call) is IEnumerator routine)
                {
                    target.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
            }
            if (c.done)
            {
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w)
            {
                c.resumeAt = Time.now + w.seconds;
            }
            else if (c.wait is IEnumerator nested)
            {
                c.wait = StartCoroutine(c.owner, nested);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.frame >= Time.frameCount))
                {
                    continue;
                }
                if (!(c.wait is WaitForSeconds) || c.resumeAt <= Time.now + 1e-6)
                {
                    if (!(c.wait is Coroutine k) || k.done)
                    {
                        Step(c);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                delayed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object o)
        {
            // Destroying a Transform is ignored without a message, while Unity logs an error that
            // a Transform can't be destroyed.
            if (o.destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject g)
            {
                if (g.activeInHierarchy)
                {
                    g.activeSelfField = false;
                    g.Propagate(false);
                }
                g.transform.Attach(null);
                Kill(g);
                return;
            }
            if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    b.OnActivation(false);
                    b.StopAllCoroutines();
                    End(b);
                }
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    End(b);
                }
                c.destroyed = true;
            }
            objects.Remove(g);
            g.destroyed = true;
        }

        static void End(MonoBehaviour b)
        {
            if (b.awoken)
            {
                Send(b, "OnDestroy");
            }
            invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
        }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            // Each frame is a fixed step of 1/targetFrameRate seconds, or 1/30 when no rate is
            // set, rather than the measured time Unity uses; for example, a rate of 60 gives 1/60
            // s, halved again when timeScale is 0.5.
            unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            deltaTime = unscaledDeltaTime * timeScale;
            now += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
