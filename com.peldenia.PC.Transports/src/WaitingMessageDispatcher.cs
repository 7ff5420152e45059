/*
 * Extends MessageDispatcher so that messages arriving after a WAIT reply are held back. While a
 * dialog is open, a WAIT reply is queued and a YES reply first flushes the queue asynchronously,
 * then goes to the base. Unrelated messages join the queue if it holds anything and otherwise fire
 * at once.
 */
using System;
using System.Collections.Generic;
using com.peldenia.PC.Transports.VDR;

namespace com.peldenia.PC.Transports
{
    public sealed class WaitingMessageDispatcher : MessageDispatcher
    {
        private Queue<IMessage> _waitingQueue = new Queue<IMessage>();
        private object _waitingSynch = new object();

        public WaitingMessageDispatcher(IMessageBuilder messageBuilder, ITranceiver tranceiver, TimeSpan defaultTimeout)
            : base(messageBuilder, tranceiver, defaultTimeout) { }


        public override IMessage InitiateDialog(IDialog dialog, TimeSpan timeout)
        {
            IMessage retVal = base.InitiateDialog(dialog, timeout);
            if (_waitingQueue.Count > 0)
            {
                // The head is always the latest WAIT reply, because a WAIT flushes the queue
                // before enqueuing itself and other messages only join a non-empty queue; the head
                // is dropped, not fired.
                _waitingQueue.Dequeue();
                ProcessWaitingQueue();
            }
            return retVal;
        }

        protected override void OnMessageReceived(IMessage msg)
        {
            // The dialog is read once, as a timing-out dialog clears it.
            IDialog dialog = CurrentDialog;
            if (dialog != null)
            {
                IsReplyResult isReply = dialog.IsReply(msg);
                if (isReply == IsReplyResult.WAIT)
                {
                    // Earlier held messages, including a previous WAIT reply, are fired first so
                    // this one heads the queue.
                    ProcessWaitingQueue();
                    lock (_waitingSynch)
                    {
                        _waitingQueue.Enqueue(msg);
                    }
                }
                else if(isReply == IsReplyResult.YES)
                {
                    // Held messages go out asynchronously before the base handles the reply.
                    ProcessWaitingQueue();
                     base.OnMessageReceived(msg);
                }
                else if (_waitingQueue.Count > 0)
                {
                    // Joins the queue to keep arrival order behind the held reply.
                    lock (_waitingSynch)
                    {
                        _waitingQueue.Enqueue(msg);
                    }
                }
                else FireAsynchronousMessageReceived(msg);
            }
            else FireAsynchronousMessageReceived(msg);
        }

        private void ProcessWaitingQueue()
        {
            lock (_waitingSynch)
            {
                while (_waitingQueue.Count > 0)
                {
                    FireAsynchronousMessageReceived(_waitingQueue.Dequeue());
                }
            }
        }
    }

}
