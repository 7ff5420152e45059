/*
 * Builds a SET_SOURCE_CONFIG dialog by concatenating each source's support byte and pin bytes, in
 * order.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    public class SetSourceConfig : VDRDialogBase
    {
        #region Fields

        #endregion

        #region Public Methods

        public SetSourceConfig(IEnumerable<SourceConfig> sourceConfigs)
            : base(CommandValue.SET_SOURCE_CONFIG)
        {
            // A null entry contributes the single byte 0xFF.
            Data = sourceConfigs.SelectMany((SourceConfig config) => config == null ? new byte[] { 0xFF } : config.GetBytes()).ToArray();
        }
        #endregion
    }
}
