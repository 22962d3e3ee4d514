// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        /// <summary>
        /// A plain string comparison, so a tag that is not defined just gives false, where Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return go.tag == tag;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        internal virtual void OnActivation(bool active)
        {
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    if (go.activeInHierarchy)
                    {
                        OnActivation(value);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableSent, started;

        internal override void OnActivation(bool active)
        {
            if (active)
            {
                if (!awoken)
                {
                    awoken = true;
                    Engine.Send(this, "Awake");
                }
                if (enabled && !enableSent && !destroyed && go.activeInHierarchy)
                {
                    enableSent = true;
                    Engine.Send(this, "OnEnable");
                }
            }
            else
            {
                if (enableSent)
                {
                    enableSent = false;
                    Engine.Send(this, "OnDisable");
                }
                if (!go.activeInHierarchy)
                {
                    StopAllCoroutines();
                }
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this) && c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this));
        }

        /// <summary>
        /// When due, a method name that is not found is skipped silently by Engine.Send, where
        /// Unity warns that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time });
        }
    }
}
