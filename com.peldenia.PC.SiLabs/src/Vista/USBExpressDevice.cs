/*
 * Binds PID 0x107 to the shared USBExpress family, keeping the base dispatcher and its 9600-baud
 * default.
 */
using com.peldenia.PC.Transports;

namespace com.peldenia.PC.SiLabs.Vista
{
    public class USBExpressDevice : SiLabs.USBExpressDevice<USBExpressDevice>
    {
        private const int PID = 0x107;
        protected override int Pid
        {
            get { return PID; }
        }
    }
}
