/*
 * Reads a module version from a PCTransport frame whose bytes it shares: DataHigh gives the beta
 * version and DataLow the version.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetModuleVersionReply : PCTransport
    {
        internal PCGetModuleVersionReply(PCTransport reply)
            : base(reply.GetBytes()) { }

        public byte BetaVersion 
        {
            get { return this.DataHigh; }
        }

        public byte Version
        {
            get { return this.DataLow; }
        }
    }
}
