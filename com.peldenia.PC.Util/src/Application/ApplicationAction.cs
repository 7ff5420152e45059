/*
 * Wraps a job that returns nothing as a three-stage item whose stages are set as delegates; the
 * classes differ only in how many stored parameters, zero to four, go to Prepare and Work.
 * ApplicationThreadManager.QueueItem runs InvokePreparation on the calling thread, its worker
 * thread then runs InvokeWork, and it runs InvokeFinish only if Work threw nothing and the manager
 * is not stopping. Parameters are read when each stage runs, not when the item is queued, so a
 * value set after QueueItem but before the worker reaches the item is what Work sees.
 */
#region Using-Statements
using System;
#endregion

namespace com.peldenia.PC.Util.Application
{
    public class ApplicationAction: ApplicationActionItemBase
    {
        Action _work = null;
        /// <summary>
        /// An unset stage reads back as a fresh no-op delegate, never null, so the Invoke methods
        /// call it without a check; assigning null simply returns the stage to the no-op. The same
        /// pattern holds for every stage in this file.
        /// </summary>
        public virtual Action Work
        {
            get
            {
                if (_work == null)
                    return new Action(() => { });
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

        Action _finish = null;
        public virtual Action Finish
        {
            get
            {
                if (_finish == null)
                    return new Action(() => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }


        /// <summary>
        /// Goes through the virtual Prepare getter, not _prep, so a subclass that overrides Prepare
        /// supplies the delegate here; left unset, preparation does nothing and queuing still
        /// proceeds.
        /// </summary>
        public override void InvokePreparation()
        {
            Prepare();
        }

        /// <summary>
        /// Runs on the manager's worker thread; an exception from it goes to the item's Exception
        /// handler and Finish is then skipped.
        /// </summary>
        public override void InvokeWork()
        {
            Work();
        }

        public override void InvokeFinish()
        {
            Finish();
        }
    }

    /// <summary>
    /// One-parameter form: Param is passed to Prepare and to Work, while Finish takes no argument,
    /// so nothing Work computes reaches Finish through this class.
    /// </summary>
    public class ApplicationAction<T>: ApplicationActionItemBase
    {
        /// <summary>
        /// Starts as default(T), null for reference types and zero for numbers, so Prepare and Work
        /// receive that unless Param is assigned first.
        /// </summary>
        T _param = default(T);
        public virtual T Param
        {
            get { return _param; }
            set { _param = value; }
        }

        Action<T> _work = null;
        public virtual Action<T> Work
        {
            get
            {
                if (_work == null)
                    return new Action<T>(work => { });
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

        Action _finish = null;
        public virtual Action Finish
        {
            get
            {
                if (_finish == null)
                    return new Action(() => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }

        /// <summary>
        /// Param is read here and again in InvokeWork, so if it changes between the two calls,
        /// Prepare and Work see different values.
        /// </summary>
        public override void InvokePreparation()
        {
            Prepare(Param);
        }

        public override void InvokeWork()
        {
            Work(Param);
        }

        public override void InvokeFinish()
        {
            Finish();
        }
    }

    /// <summary>
    /// Two-parameter form; Param1 and Param2 reach Prepare and Work in that order.
    /// </summary>
    public class ApplicationAction<T1, T2> : ApplicationActionItemBase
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

        /// <summary>
        /// As elsewhere, an unset Work is a no-op over both parameters, so an item with only
        /// Prepare and Finish set passes straight to Finish on the worker.
        /// </summary>
        Action<T1, T2> _work = null;
        public virtual Action<T1, T2> Work
        {
            get
            {
                if (_work == null)
                    return new Action<T1, T2>((param1, param2) => { });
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

        Action _finish = null;
        public virtual Action Finish
        {
            get
            {
                if (_finish == null)
                    return new Action(() => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }

        public override void InvokePreparation()
        {
            Prepare(Param1, Param2);
        }

        public override void InvokeWork()
        {
            Work(Param1, Param2);
        }

        public override void InvokeFinish()
        {
            Finish();
        }
    }

    /// <summary>
    /// Three-parameter form with the same stage flow; Param1 to Param3 are passed positionally.
    /// </summary>
    public class ApplicationAction<T1, T2, T3> : ApplicationActionItemBase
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

        Action<T1, T2, T3> _work = null;
        public virtual Action<T1, T2, T3> Work
        {
            get
            {
                if (_work == null)
                    return new Action<T1, T2, T3>((param1, param2, param3) => { });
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

        Action _finish = null;
        public virtual Action Finish
        {
            get
            {
                if (_finish == null)
                    return new Action(() => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }

        public override void InvokePreparation()
        {
            Prepare(Param1, Param2, Param3);
        }

        public override void InvokeWork()
        {
            Work(Param1, Param2, Param3);
        }

        public override void InvokeFinish()
        {
            Finish();
        }
    }

    /// <summary>
    /// Four-parameter form, the largest here; Finish still takes no argument.
    /// </summary>
    public class ApplicationAction<T1, T2, T3, T4> : ApplicationActionItemBase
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

        Action<T1, T2, T3, T4> _work = null;
        public virtual Action<T1, T2, T3, T4> Work
        {
            get
            {
                if (_work == null)
                    return new Action<T1, T2, T3, T4>((param1, param2, param3, param4) => { });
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

        Action _finish = null;
        public virtual Action Finish
        {
            get
            {
                if (_finish == null)
                    return new Action(() => { });
                else
                    return _finish;
            }
            set { _finish = value; }
        }

        /// <summary>
        /// Called from QueueItem on the caller's thread before the job is enqueued.
        /// </summary>
        public override void InvokePreparation()
        {
            Prepare(Param1, Param2, Param3, Param4);
        }

        /// <summary>
        /// Runs on the worker while the manager's in-work flag is set, so AbortCurrentItemWork aims
        /// at this call; the abort surfaces as an exception inside Work, which the worker catches
        /// like any other throw, so Finish is skipped.
        /// </summary>
        public override void InvokeWork()
        {
            Work(Param1, Param2, Param3, Param4);
        }

        /// <summary>
        /// Runs after Work returned normally; a throw here also goes to the item's Exception
        /// handler and, if that returns false, to the manager's ExceptionThrown event.
        /// </summary>
        public override void InvokeFinish()
        {
            Finish();
        }
    }
}
