/*
 * Holds one process-wide warning channel: Warning passes a message to every handler subscribed to
 * Warn at that moment, or drops it if none is. Add and remove swap the shared delegate without a
 * lock, so subscribing on any thread can overlap with Warning.
 */
using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Util.Application
{
    public static class AppWarn
    {
        private static Action<string> _warn;
        public static event Action<string> Warn
        {
            add

            {

                Action<string> orgHandler;
                Action<string>
                newHandler;
                // Builds the new delegate from a snapshot and publishes it only if _warn still
                // holds that snapshot; if another thread changed it meanwhile, the loop retries
                // with the fresh value.
                do
                {
                    orgHandler = _warn;
                    newHandler =
                        (Action<string>)Delegate.Combine(orgHandler,
                        value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref _warn,
                    newHandler, orgHandler) != orgHandler);
            }
            remove
            {
                Action<string> orgHandler;
                Action<string>
                newHandler;
                do
                {
                    orgHandler = _warn;
                    newHandler = (Action<string>)Delegate.Remove(orgHandler,
                        value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref _warn,
                    newHandler, orgHandler) != orgHandler);
            }
        }

        public static void Warning(string message)
        {
            // Read once, as another thread may remove the last handler in between.
            Action<string> handler = _warn;
            if(handler != null)
                handler(message);
        }
    }
}
