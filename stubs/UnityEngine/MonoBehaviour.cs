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
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Starts even when the GameObject is inactive; Unity refuses to start a coroutine there
        /// and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Scene.StopCoroutines(this, routine); }
        public void StopAllCoroutines() { Scene.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time); }
    }
}
