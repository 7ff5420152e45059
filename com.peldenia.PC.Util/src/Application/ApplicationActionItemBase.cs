/*
 * Shared base for queued items: three abstract stages the manager calls in order, and an optional
 * exception handler whose false result, also given when none is set, sends the exception on to the
 * manager's ExceptionThrown event.
 */
using System;

namespace com.peldenia.PC.Util.Application
{
    public abstract class ApplicationActionItemBase : IApplicationItem
    {
        System.Func<Exception, bool> _exception = null;
        public virtual System.Func<Exception, bool> Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }
        public bool InvokeExceptionHandler(Exception e)
        {
            if (Exception != null)
                return Exception(e);
            else
                return false;
        }

        public abstract void InvokePreparation();

        public abstract void InvokeWork();

        public abstract void InvokeFinish();
    }
}
