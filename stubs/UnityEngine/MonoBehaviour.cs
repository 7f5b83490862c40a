// Stand-in for the Unity engine's MonoBehaviour, coroutines and WaitForSeconds (UnityEngine).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal bool mDone;
        internal int mYieldFrame;              // resumes only in a later frame
        internal double mResumeTime = -1;

        internal Coroutine() { }
    }

    /// <summary>
    /// Unlike Unity's WaitForSeconds, this is a plain class and not a YieldInstruction.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }
}
