using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetSourceConfig"/> command containing the
    /// source configurations of the VDR.
    /// </summary>
    public class GetSourceConfigResponse : TransportMessage
    {
        /// <summary>
        /// The list is rebuilt on every read of SourceConfigs, so callers reading it more than once
        /// should keep the result.
        /// </summary>
        internal GetSourceConfigResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// The <see cref="SourceConfig"/> entries availible in the VDR.
        /// </summary>
        public IEnumerable<SourceConfig> SourceConfigs
        {
            get
            {
                var currentHead = new List<SourceConfig>();
                var offset = 0;

                while (offset < Data.Count)
                {
                    var currentConfig = new SourceConfig(Data.Skip(offset));
                    currentHead.Add(currentConfig);

                    // Each entry is one support byte followed by one byte per pin, so an entry
                    // with 3 pins moves the offset on by 4.
                    offset += currentConfig.SourceSupportField.PinCount + 1;
                }

                return currentHead;
            }
        }
    }
}
