// Stand-in for the Unity engine, written for this project's scripts: not Unity's code.
// Two kinds of listener, as in Unity: those added in code at run time, and those the scene
// sets (Host.Wire). RemoveAllListeners removes only the first kind; Instantiate copies only the
// second, pointed at the clone's copy of the target.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke()
        {
            foreach (PersistentCall call in persistent.ToList())
            {
                call.Invoke();
            }
            foreach (UnityAction call in calls.ToList())
            {
                call();
            }
        }

        internal UnityEvent CloneFor(Dictionary<Object, Object> map)
        {
            var clone = new UnityEvent();
            foreach (PersistentCall call in persistent)
            {
                clone.persistent.Add(call.CloneFor(map));
            }
            return clone;
        }
    }

    internal class PersistentCall
    {
        private readonly Object target;
        private readonly string method;
        private readonly object argument;

        internal PersistentCall(Object target, string method, object argument)
        {
            this.target = target;
            this.method = method;
            this.argument = argument;
        }

        internal void Invoke()
        {
            if (!target)
            {
                return;
            }
            int count = argument == null ? 0 : 1;
            MethodInfo found = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
            if (found == null)
            {
                throw new MissingMethodException(target.GetType().Name, method);
            }
            Host.Invoke(found, target, count == 0 ? null : new[] { argument });
        }

        internal PersistentCall CloneFor(Dictionary<Object, Object> map)
        {
            Object mapped;
            var argumentObject = argument as Object;
            object newArgument = argumentObject != null && map.TryGetValue(argumentObject, out mapped) ? mapped : argument;
            return new PersistentCall(map.TryGetValue(target, out mapped) ? mapped : target, method, newArgument);
        }
    }
}
