/*
 * Interprets a node-test acknowledgement whose bytes it shares: State set means accepted;
 * otherwise Extended clear with both data bytes zero means disabled, and anything else rejected,
 * so Result never returns Unknown.
 */
using System.Text;

namespace com.peldenia.PC.Transports.VMUX
{
    public class PCNodeTestReply : PCAck
    {
        public enum TestResult
        {
            Unknown = 0,
            Accepted,
            Disabled,
            Rejected
        }

        internal PCNodeTestReply(PCAck reply)
            : base(reply.GetBytes())
        {
        }

        public PCNodeTestReply.TestResult Result
        {
            get 
            {
                if (this.State) return TestResult.Accepted;
                else if (!this.Extended && JoinShort(DataHigh, DataLow) == 0) return TestResult.Disabled;
                else return TestResult.Rejected;
            }
        }
    }
}
