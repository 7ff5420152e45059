/*
 * Shared, data-free message instance sending command 0x0390; the private constructor keeps it the
 * only one.
 */
namespace com.peldenia.PC.Transports.VMUX
{
    public class PCDLCode : VMUXMessageBase
    {
        private PCDLCode()
            : base((CommandValue)0x0390) { }

        public static readonly PCDLCode Message = new PCDLCode();
    }
}
