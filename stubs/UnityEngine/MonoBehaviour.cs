// Stand-in for the Unity engine: MonoBehaviour with Invoke by method name and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Player.invocations.Add(new Player.Invocation { owner = this, method = methodName, due = Player.time + time, repeatRate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invocations.Add(new Player.Invocation { owner = this, method = methodName, due = Player.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            Player.invocations.RemoveAll(i => i.owner == this);
        }

        /// <summary>
        /// Runs the routine to its first yield at once, then on from the frames that follow.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(coroutine);
            Player.Resume(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Player.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }
}
