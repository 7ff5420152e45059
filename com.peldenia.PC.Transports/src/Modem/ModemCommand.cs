/*
 * Modem control messages as text, encoded and decoded with one shared encoding. ModemRequest is a
 * dialog that takes as its reply the first ModemResponse that is neither blank nor equal to its
 * own text; AckedCommand takes only an Ack. GenerateResponse turns received bytes into a
 * ModemResponse, mapping the text ACK to the single Ack instance so that AckedCommand can match by
 * type. HangUp is a bare ModemCommand and is sent without awaiting a reply.
 */
namespace com.peldenia.PC.Transports.Modem {
    public class ModemCommand : IMessage {
        internal static System.Text.Encoding ENC = System.Text.Encoding.Default;

        private byte[] _message;

        /// <summary>
        /// The predefined requests are shared static instances, so Reply keeps the last response
        /// accepted by any use of the same one.
        /// </summary>
        public static AckedCommand WigWag = new AckedCommand("\\w"),
            EnterPassthrough = new AckedCommand("\\p"),
            ExitPassthrough = new AckedCommand("\\P"),
            SetBaud9600 = new AckedCommand("\\1"),
            SetBaud57600 = new AckedCommand("\\3"),
            SetBaud115200 = new AckedCommand("\\4");

        public static ModemCommand HangUp = new ModemCommand("\\h");

        public static ModemRequest GetBanner = new ModemRequest("\\b"),
            GetFirmwareVersion = new ModemRequest("\\v"),
            GetBaud = new ModemRequest("\\m");

        public ModemCommand(string message) {
            _message = ENC.GetBytes(message);
        }

        public ModemCommand(System.Collections.Generic.IList<byte> message) {
            _message = com.peldenia.PC.Util.IEnumerable.EnumerableExtension.ToArray(message);
        }

        protected string Message {
            get { return ENC.GetString(_message); }
        }

        public System.Collections.Generic.IList<byte> GetBytes() {
            return _message;
        }
    }

    public class ModemRequest : ModemCommand, com.peldenia.PC.Transports.IDialog {
        protected ModemResponse _reply = null;

        public ModemRequest(string message) : base(message) { }

        public com.peldenia.PC.Transports.IMessage Reply {
            get { return _reply; }
        }

        public virtual com.peldenia.PC.Transports.IsReplyResult IsReply(com.peldenia.PC.Transports.IMessage msg) {
            if (msg is ModemResponse) {
                // Only the request is trimmed: for request text \v, a response of exactly \v is
                // skipped, while \v followed by a carriage return differs and is accepted.
                if (((ModemResponse)msg).Response != Message.Trim() && ((ModemResponse)msg).Response.Trim().Length > 0) {
                    _reply = (ModemResponse)msg;
                    return com.peldenia.PC.Transports.IsReplyResult.YES;
                }
            }

            return com.peldenia.PC.Transports.IsReplyResult.NO;
        }
    }

    public class AckedCommand : ModemRequest {
        internal AckedCommand(string message) : base(message) { }

        public override com.peldenia.PC.Transports.IsReplyResult IsReply(com.peldenia.PC.Transports.IMessage msg) {
            if (msg is Ack) {
                _reply = (Ack)msg;
                return com.peldenia.PC.Transports.IsReplyResult.YES;
            }
            else return com.peldenia.PC.Transports.IsReplyResult.NO;
        }
    }

    public class ModemResponse : ModemCommand {
        public string Response {
            get { return Message; }
        }

        protected ModemResponse(string response) : base(response) { }

        protected ModemResponse(System.Collections.Generic.IList<byte> response) : base(response) { }

        public static ModemResponse GenerateResponse(System.Collections.Generic.IList<byte> response) {
            ModemResponse res = new ModemResponse(response);

            // Any response whose full text is ACK becomes Ack.SINGLETON; a trailing space or line
            // end would keep it a plain ModemResponse.
            if (res.Message == "ACK") return Ack.SINGLETON;
            else return res;
        }
    }

    public sealed class Ack : ModemResponse {
        internal static Ack SINGLETON = new Ack();

        private Ack() : base("ACK") { }
    }
}
