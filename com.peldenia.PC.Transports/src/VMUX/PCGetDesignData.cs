/*
 * Requests design data at a 16-bit flash address, split high byte then low, with State and
 * Extended cleared; PCTransport frames answer.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetDesignData : TransportReplyDialog
    {
        public PCGetDesignData(ushort flashAddress)
            : base(CommandValue.PC_GET_DESIGN_DATA)
        {
            State = false;
            Extended = false;
            byte[] split = SplitShort(flashAddress);
            DataHigh = split[0];
            DataLow = split[1];
        }
    }
}
