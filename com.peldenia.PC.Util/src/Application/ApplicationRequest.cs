/*
 * Wraps a job that produces a value: Work's return is stored in the item and handed to Finish, so
 * Finish sees what this item's Work computed. The classes take zero to four stored parameters,
 * which go to Prepare and Work but never to Finish. The manager runs Prepare on the queuing
 * thread, then Work and, only if Work did not throw, Finish on its worker thread. The result lives
 * in a field, so after running an item still holds it, and running the same instance again
 * replaces it.
 */
using System;

namespace com.peldenia.PC.Util.Application
{
    public class ApplicationRequest<TResult>: ApplicationActionItemBase
    {
        Func<TResult> _work = null;
        /// <summary>
        /// An unset Work yields default(TResult), so Finish then gets null or zero instead of
        /// failing; unset Prepare and Finish are no-ops.
        /// </summary>
        public virtual Func<TResult> Work
        {
            get
            {
                if (_work == null)
                    return new Func<TResult>(() => default(TResult));
                else
                    return _work;
            }
            set { _work = value; }
        }

        Action _prep = null;
        public virtual Action Prepare
        {
            get
            {
                if (_prep == null)
                    return new Action(() => { });
                else
                    return _prep;
            }
            set { _prep = value; }
        }

        Action<TResult> _finish = null;
        /// <summary>
        /// Receives the stored result; Work is not called again to obtain it.
        /// </summary>
        public virtual Action<TResult> Finish
        {
            get
            {
                if (_finish == null)
                    return new Action<TResult>(result => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }
        /// <summary>
        /// Written by InvokeWork and read by InvokeFinish, both on the manager's worker thread one
        /// after the other, so no lock guards it. It starts as default(TResult) and keeps its old
        /// value if Work throws, in which case the manager skips Finish anyway.
        /// </summary>
        TResult _result = default(TResult);

        public override void InvokePreparation()
        {
            Prepare();
        }

        /// <summary>
        /// The assignment happens only when Work returns; a throw leaves _result as it was,
        /// default(TResult) on a first run or the previous run's value on a later one.
        /// </summary>
        public override void InvokeWork()
        {
            _result = Work();
        }

        public override void InvokeFinish()
        {
            Finish(_result);
        }
    }

    /// <summary>
    /// One-parameter request: Param feeds Prepare and Work, and Work's return becomes Finish's
    /// argument.
    /// </summary>
    public class ApplicationRequest<T, TResult>: ApplicationActionItemBase
    {
        /// <summary>
        /// default(T) until set, so Prepare and Work receive null for reference types unless Param
        /// is assigned before the item is queued.
        /// </summary>
        T _param = default(T);
        public virtual T Param
        {
            get { return _param; }
            set { _param = value; }
        }


        Func<T, TResult> _work = null;
        public virtual Func<T, TResult> Work
        {
            get
            {
                if (_work == null)
                    return new Func<T, TResult>(param => default(TResult));
                else
                    return _work;
            }
            set { _work = value; }
        }

        Action<T> _prep = null;
        public virtual Action<T> Prepare
        {
            get
            {
                if (_prep == null)
                    return new Action<T>(param => { });
                else
                    return _prep;
            }
            set { _prep = value; }
        }

        Action<TResult> _finish = null;
        public virtual Action<TResult> Finish
        {
            get
            {
                if (_finish == null)
                    return new Action<TResult>(result => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }
        TResult _result = default(TResult);

        public override void InvokePreparation()
        {
            Prepare(Param);
        }

        /// <summary>
        /// Example: with Param = 3 and Work = p =&gt; p * 2, this stores 6, and InvokeFinish then
        /// calls Finish(6) on the same thread.
        /// </summary>
        public override void InvokeWork()
        {
            _result = Work(Param);
        }

        public override void InvokeFinish()
        {
            Finish(_result);
        }
    }

    /// <summary>
    /// Two-parameter request; Param1 and Param2 go positionally to Prepare and Work.
    /// </summary>
    public class ApplicationRequest<T1, T2, TResult>: ApplicationActionItemBase
    {
        T1 _param1 = default(T1);
        public virtual T1 Param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        T2 _param2 = default(T2);
        public virtual T2 Param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        Func<T1, T2, TResult> _work = null;
        public virtual Func<T1, T2, TResult> Work
        {
            get
            {
                if (_work == null)
                    return new Func<T1, T2, TResult>((param1, param2) => default(TResult));
                else
                    return _work;
            }
            set { _work = value; }
        }

        Action<T1, T2> _prep = null;
        public virtual Action<T1, T2> Prepare
        {
            get
            {
                if (_prep == null)
                    return new Action<T1, T2>((param1, param2) => { });
                else
                    return _prep;
            }
            set { _prep = value; }
        }

        Action<TResult> _finish = null;
        public virtual Action<TResult> Finish
        {
            get
            {
                if (_finish == null)
                    return new Action<TResult>(result => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }
        /// <summary>
        /// Same per-item result slot as the other requests; Finish reads it right after Work on the
        /// worker.
        /// </summary>
        TResult _result = default(TResult);

        public override void InvokePreparation()
        {
            Prepare(Param1, Param2);
        }

        public override void InvokeWork()
        {
            // Both parameters are read when this runs on the worker, so assignments made after
            // QueueItem but before the worker reaches the item are what Work sees.
            _result = Work(Param1, Param2);
        }

        public override void InvokeFinish()
        {
            Finish(_result);
        }
    }

    /// <summary>
    /// Three-parameter request with the same stage flow as the forms above.
    /// </summary>
    public class ApplicationRequest<T1, T2, T3, TResult>: ApplicationActionItemBase
    {
        T1 _param1 = default(T1);
        public virtual T1 Param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        T2 _param2 = default(T2);
        public virtual T2 Param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        T3 _param3 = default(T3);
        public virtual T3 Param3
        {
            get { return _param3; }
            set { _param3 = value; }
        }

        Func<T1, T2, T3, TResult> _work = null;
        public virtual Func<T1, T2, T3, TResult> Work
        {
            get
            {
                if (_work == null)
                    return new Func<T1, T2, T3, TResult>((param1, param2, param3) => default(TResult));
                else
                    return _work;
            }
            set { _work = value; }
        }

        Action<T1, T2, T3> _prep = null;
        public virtual Action<T1, T2, T3> Prepare
        {
            get
            {
                if (_prep == null)
                    return new Action<T1, T2, T3>((param1, param2, param3) => { });
                else
                    return _prep;
            }
            set { _prep = value; }
        }

        Action<TResult> _finish = null;
        public virtual Action<TResult> Finish
        {
            get
            {
                if (_finish == null)
                    return new Action<TResult>(result => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }
        TResult _result = default(TResult);

        public override void InvokePreparation()
        {
            Prepare(Param1, Param2, Param3);
        }

        public override void InvokeWork()
        {
            _result = Work(Param1, Param2, Param3);
        }

        public override void InvokeFinish()
        {
            Finish(_result);
        }
    }

    /// <summary>
    /// Four-parameter request, the largest form; Finish still takes only the result.
    /// </summary>
    public class ApplicationRequest<T1, T2, T3, T4, TResult>: ApplicationActionItemBase
    {
        T1 _param1 = default(T1);
        public virtual T1 Param1
        {
            get { return _param1; }
            set { _param1 = value; }
        }

        T2 _param2 = default(T2);
        public virtual T2 Param2
        {
            get { return _param2; }
            set { _param2 = value; }
        }

        T3 _param3 = default(T3);
        public virtual T3 Param3
        {
            get { return _param3; }
            set { _param3 = value; }
        }

        T4 _param4 = default(T4);
        public virtual T4 Param4
        {
            get { return _param4; }
            set { _param4 = value; }
        }

        Func<T1, T2, T3, T4, TResult> _work = null;
        public virtual Func<T1, T2, T3, T4, TResult> Work
        {
            get
            {
                if (_work == null)
                    return new Func<T1, T2, T3, T4, TResult>((param1, param2, param3, param4) => default(TResult));
                else
                    return _work;
            }
            set { _work = value; }
        }

        Action<T1, T2, T3, T4> _prep = null;
        public virtual Action<T1, T2, T3, T4> Prepare
        {
            get
            {
                if (_prep == null)
                    return new Action<T1, T2, T3, T4>((param1, param2, param3, param4) => { });
                else
                    return _prep;
            }
            set { _prep = value; }
        }

        Action<TResult> _finish = null;
        public virtual Action<TResult> Finish
        {
            get
            {
                if (_finish == null)
                    return new Action<TResult>(result => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }
        TResult _result = default(TResult);

        public override void InvokePreparation()
        {
            Prepare(Param1, Param2, Param3, Param4);
        }

        public override void InvokeWork()
        {
            // Passes Param1 to Param4 through their virtual getters, so a subclass may compute
            // them on the worker thread instead of storing values beforehand.
            _result = Work(Param1, Param2, Param3, Param4);
        }

        public override void InvokeFinish()
        {
            // With Work left unset, this passes default(TResult), since the no-op Work returns it.
            Finish(_result);
        }
    }
}
