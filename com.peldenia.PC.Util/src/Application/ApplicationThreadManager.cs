using System;
using System.Collections.Generic;
using System.Threading;

namespace com.peldenia.PC.Util.Application
{
    /// <summary>
    /// Application-level work/request manager.
    /// </summary>
    public sealed class ApplicationThreadManager
    {
        Thread _workThread = null;

        volatile Queue<IApplicationItem> _workQueue = new Queue<IApplicationItem>();

        volatile bool _stop = true;

        volatile AutoResetEvent _itemQueuedEvent = new AutoResetEvent(false);

        volatile ManualResetEvent _workingHandle = new ManualResetEvent(false);

        volatile bool _inWork = false;

        private Action<Exception> _exceptionThrown;

        /// <summary>
        /// Worker loop: waits for a signal, then drains the queue one job at a time until it is
        /// empty or Stop is requested.
        /// </summary>
        void Run()
        {
            while(!_stop)
            {
                try
                {
                
                    // AutoResetEvent lets one wait through per Set, so several QueueItem calls before
                    // this point still end in a single drain.
                    _itemQueuedEvent.WaitOne();
                
                    // Stop sets the event only to wake this wait; exit without running queued jobs.
                    if(_stop)
                        break;

                    while(!_stop)
                    {
                        bool thrown = false;
                        IApplicationItem item;
                        // QueueItem enqueues on another thread, so the queue is read under its lock.
                        lock(_workQueue)
                        {
                            if(_workQueue.Count == 0)
                                break;
                            item = _workQueue.Dequeue();
                        }
                        Exception e;
                        try
                        {
                            _inWork = true;
                            item.InvokeWork();
                        }
                        catch(Exception ex)
                        {
                            e = ex;
                            thrown = true;
                            // A ThreadAbortException raised by AbortCurrentItemWork would be rethrown
                            // at the end of the catch; ResetAbort cancels that so the loop moves on to
                            // the next job.
                            if(Thread.CurrentThread.ThreadState == ThreadState.AbortRequested)
                                Thread.ResetAbort();
                            // After Stop, failures are dropped rather than reported.
                            if(!_stop)
                                if(!item.InvokeExceptionHandler(e))
                                    RaiseExceptionThrown(e);
                        }
                        finally
                        {
                            // Cleared even when Work throws, so AbortCurrentItemWork is not aimed at a
                            // later step.
                            _inWork = false;
                        }
                        // Finish runs only after Work succeeded, and it runs outside _inWork, so
                        // AbortCurrentItemWork does not aim at it.
                        if(!thrown)
                            try
                            {
                                if(!_stop)
                                    item.InvokeFinish();
                            }
                            catch(Exception ex)
                            {
                                e = ex;

                                if(!_stop)
                                    if(!item.InvokeExceptionHandler(e))
                                        RaiseExceptionThrown(e);
                            }
                    }
                    // Signals Working once the drain is over, whether it ended on an empty queue or on
                    // Stop.
                    _workingHandle.Set();
                }
                // An abort asked for just as Work ended lands after it, in Finish or the wait; it
                // is cancelled here, and the drain it cut short goes on, so the worker goes on
                // serving the queue and Working is set when it is empty.
                catch(ThreadAbortException)
                {
                    Thread.ResetAbort();
                    _itemQueuedEvent.Set();
                }
            }
        }

        void RaiseExceptionThrown(Exception e)
        {
            var handler = _exceptionThrown;
            if(handler != null)
                handler(e);
        }

        /// <summary>
        /// Lock-free subscribe/unsubscribe, in the same compare-and-swap pattern as AppWarn.Warn.
        /// </summary>
        public event Action<Exception> ExceptionThrown
        {
            add
            {
                Action<Exception> orgHandler;
                Action<Exception> newHandler;
                do
                {
                    orgHandler = _exceptionThrown;
                    newHandler = (Action<Exception>)Action<Exception>.Combine(orgHandler, value);
                }while(System.Threading.Interlocked.CompareExchange(ref _exceptionThrown, newHandler, orgHandler) != orgHandler);
            }
            remove
            {
                Action<Exception> orgHandler;
                Action<Exception> newHandler;
                do
                {
                    orgHandler = _exceptionThrown;
                    newHandler = (Action<Exception>)Action<Exception>.Remove(orgHandler, value);
                }while(System.Threading.Interlocked.CompareExchange(ref _exceptionThrown, newHandler, orgHandler) != orgHandler);
            }
        }

        /// <summary>
        /// Wait-handle for the manager
        /// </summary>
        public WaitHandle Working
        {
            get
            {
                return _workingHandle;
            }
        }

        /// <summary>
        /// Start manager.
        /// </summary>
        public void Start()
        {
            // Cleared before the thread starts; otherwise Run would see _stop true and exit at
            // once.
            _stop = false;
            _workThread = new Thread(Run);
            _workThread.Start();
        }

        /// <summary>
        /// Stop manager.
        /// </summary>
        public void Stop()
        {
            if(_workThread != null)
            {
                _stop = true;
                // Wakes the worker if it is waiting so it can see _stop and leave.
                _itemQueuedEvent.Set();
            }
        }

        /// <summary>
        /// If current work item is being processed, abort the processing.
        /// </summary>
        /// <returns></returns>
        public bool AbortCurrentItemWork()
        {
            // Only interrupts a running Work step; when the worker is idle or between steps
            // nothing is done and false is returned.
            if(_inWork)
            {
                _workThread.Abort();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Register an item to the queue.
        /// </summary>
        /// <param name="item"></param>
        public void QueueItem(IApplicationItem item)
        {
            // Preparation runs on the caller's thread before the job is enqueued, so Work never
            // starts before it.
            item.InvokePreparation();
            // Reset before enqueueing so a waiter on Working does not see an earlier completion
            // for this job.
            _workingHandle.Reset();
            lock(_workQueue)
                _workQueue.Enqueue(item);
            _itemQueuedEvent.Set();
        }
    }
}
