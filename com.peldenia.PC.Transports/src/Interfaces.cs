using System;
using System.Collections.Generic;

namespace com.peldenia.PC.Transports
{
    /// <summary>
    /// Result of testing whether a message is the reply to a dialog.
    /// </summary>
    public enum IsReplyResult
    {
        /// <summary>
        /// WAIT means the message belongs to the dialog but more are expected before it is
        /// complete.
        /// </summary>
        NO = 0,
        YES = 1,
        WAIT = 2
    }

    /// <summary>
    /// A message which can be turned into bytes for transmission.
    /// </summary>
    public interface IMessage
    {
        IList<byte> GetBytes();
    }

    /// <summary>
    /// A message which expects a reply.
    /// </summary>
    public interface IDialog : IMessage
    {
        /// <summary>
        /// Holds the message matched by IsReply.
        /// </summary>
        IMessage Reply { get; }

        IsReplyResult IsReply(IMessage msg);
    }

    /// <summary>
    /// Builds messages out of received bytes.
    /// </summary>
    public interface IMessageBuilder
    {
        /// <summary>
        /// Bytes that do not yet make a whole message are kept for the next call.
        /// </summary>
        Queue<IMessage> AddBytes(IList<byte> bytes);

        /// <summary>
        /// Returns bytes that have been received but not yet built into a message.
        /// </summary>
        IList<byte> ExportContext();
    }

    /// <summary>
    /// Sends and receives raw bytes over a physical link.
    /// </summary>
    public interface ITranceiver
    {
        void Open();

        void Close();

        bool IsOpen { get; }

        void WriteData(IList<byte> data);

        event DataReadHandler DataReadEvent;
    }

    /// <summary>
    /// Dispatches messages and dialogs over a <see cref="ITranceiver"/>.
    /// </summary>
    public interface IMessageDispatcher : IDisposable
    {
        TimeSpan DefaultTimeout { get; set; }

        IMessageBuilder MessageBuilder { get; set; }

        ITranceiver Tranceiver { get; }

        /// <summary>
        /// Sends the dialog and returns its reply, waiting up to the given timeout.
        /// </summary>
        IMessage InitiateDialog(IDialog dialog, TimeSpan timeout);

        IMessage InitiateDialog(IDialog dialog);

        void SendMessage(IMessage message);

        void Start();

        void Stop();

        /// <summary>
        /// Raised for messages received that are not the reply to a dialog.
        /// </summary>
        event Action<IMessage> AsynchronousMessageReceived;

        event Action<IMessage> MessageSent;
    }
}
