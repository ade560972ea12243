// Unity エンジンの代役 (stand-in for the Unity engine): Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// コルーチンが yield で返す待ちの基底
    /// </summary>
    public partial class YieldInstruction
    {
    }

    /// <summary>
    /// 指定の秒数 (Time.timeScale のかかった時間) 待つ
    /// </summary>
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// keepWaiting が false になるまで待つ (入れ子のコルーチンとして毎フレーム確かめる)
    /// </summary>
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    /// <summary>
    /// 動いているコルーチン一つ。入れ子の IEnumerator は積んで順に進める。
    /// </summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool finished;

        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        /// <summary> 最後に yield したフレーム (そのフレームのうちには進めない) </summary>
        int yieldFrame;

        /// <summary> WaitForSeconds の終わる時刻 </summary>
        double resumeTime;

        /// <summary> 終わるのを待っているもの (Coroutine か AsyncOperation) </summary>
        YieldInstruction waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        /// <summary>
        /// このフレームで進めてよいか
        /// </summary>
        internal bool Ready
        {
            get
            {
                if (waitFor is Coroutine c && !c.finished || waitFor is AsyncOperation op && !op.isDone)
                {
                    return false;
                }
                return Time.frameCount > yieldFrame && Time.timeD >= resumeTime - 1e-6;
            }
        }

        /// <summary>
        /// 次の待ちまで進める
        /// </summary>
        internal void Advance()
        {
            waitFor = null;
            resumeTime = 0;
            while (stack.Count > 0 && !finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    finished = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                yieldFrame = Time.frameCount;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    resumeTime = Time.timeD + wait.seconds;
                }
                waitFor = current as YieldInstruction;
                return;
            }
            finished = true;
        }
    }
}
