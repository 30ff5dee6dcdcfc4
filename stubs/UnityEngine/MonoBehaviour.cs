// A stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, run by the Scene loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Scene.StartCoroutine(this, (IEnumerator)Scene.CallByName(this, methodName));
        }

        public void StopCoroutine(Coroutine routine) { Scene.StopCoroutines(this, routine, null); }
        public void StopCoroutine(IEnumerator routine) { Scene.StopCoroutines(this, null, routine); }
        public void StopCoroutine(string methodName) { Scene.StopCoroutines(this, null, null, methodName); }
        public void StopAllCoroutines() { Scene.StopCoroutines(this, null, null); }

        public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scene.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Scene.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Scene.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Scene.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Scene.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
