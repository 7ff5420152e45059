/*
 * Requests the embedded firmware version, State choosing the auxiliary firmware and Extended the
 * beta version; any PCTransport answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetEmbeddedVersion : TransportReplyDialog
    {
        public PCGetEmbeddedVersion(bool auxFirmwareVersion, bool betaVersion)
            : base(CommandValue.PC_GET_EMBEDDED_VERSION)
        {
            State = auxFirmwareVersion;
            Extended = betaVersion;
        }
    }
}
