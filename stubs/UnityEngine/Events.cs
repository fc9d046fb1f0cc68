// Stand-in for UnityEngine.Events: calls set up in the scene (persistent, copied with the object) and
// listeners added at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
        }

        [SerializeField] private List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>
        /// What a scene file holds: a public method of a target, with at most one argument.
        /// </summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        /// <summary>
        /// Removes the listeners added at run time; persistent calls stay.
        /// </summary>
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls)
            {
                if (call.target)
                {
                    MethodInfo method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public);
                    method.Invoke(call.target, call.argument == null ? null : new[] { call.argument });
                }
            }
            foreach (UnityAction listener in listeners.ToArray())
            {
                // A listener on a destroyed object is skipped.
                if (!(listener.Target is Object target) || target)
                {
                    listener();
                }
            }
        }
    }
}
