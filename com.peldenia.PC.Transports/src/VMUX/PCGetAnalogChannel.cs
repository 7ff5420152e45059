/*
 * Requests one analog input's reading, with State carrying the units flag and DataLow the input
 * number; any PCTransport answers.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCGetAnalogChannel : TransportReplyDialog
    {
        public PCGetAnalogChannel(bool units, byte analogInputNum)
            : base(CommandValue.PC_GET_ANALOG_CHANNEL)
        {
            State = units;
            DataLow = analogInputNum;
        }
    }
}
