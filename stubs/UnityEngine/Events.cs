// A stand-in for the Unity engine: UnityEvent with runtime listeners and the calls a prefab wired.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal class PersistentCall
        {
            public Component target;
            public string method;
            public Object argument;
        }

        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();

        internal void AddPersistent(Component target, string method, Object argument)
        {
            persistent.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        /// <summary>A copy for an instantiated object: its wired calls point into the copy; runtime listeners stay behind.</summary>
        internal UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (PersistentCall call in persistent)
                copy.AddPersistent((Component)Scene.Remap(call.target, map), call.method, Scene.Remap(call.argument, map));
            return copy;
        }

        protected void InvokePersistent()
        {
            foreach (PersistentCall call in persistent.ToArray())
            {
                if (!call.target) continue;
                // Unity fixes a wired call's argument mode when it is wired; here a method that
                // takes one parameter gets the stored argument, and any other gets none.
                if (Scene.FindMethod(call.target.GetType(), call.method, 1) != null) Scene.Call(call.target, call.method, call.argument);
                else Scene.Call(call.target, call.method);
            }
        }

        public void RemoveAllListeners() { ClearListeners(); }
        protected abstract void ClearListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        protected override void ClearListeners() { listeners.Clear(); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        protected override void ClearListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            // Unity can hand arg0 to a wired call; in this stub a wired call never gets it.
            InvokePersistent();
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}
