// Stand-in for UnityEngine.AsyncOperation (Unity engine): a scene load or unload that SceneManager moves
// on a step each frame; it stops at 0.9 while allowSceneActivation is false, then completes.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly int steps;
        readonly Action finish;
        int done;

        internal AsyncOperation(int steps, Action finish)
        {
            this.steps = steps;
            this.finish = finish;
        }

        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;

        /// <summary>One frame's work; true when it has completed.</summary>
        internal bool Step()
        {
            if (done < steps - 1)
            {
                done++;
                progress = 0.9f * done / steps;
                return false;
            }
            progress = 0.9f;
            if (!allowSceneActivation) return false;
            finish();
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
            return true;
        }
    }
}
