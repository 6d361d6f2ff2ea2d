// Stand-in for the engine's script base (see shared/engine.md): Invoke, InvokeRepeating,
// CancelInvoke and coroutines, all run by Host's frames.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double resumeAt;
        internal long resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits game time.</summary>
        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeFrame = Host.frame + 1;
            resumeAt = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
