/*
 * Holds one source's configuration as bytes: a SourceSupportField byte whose low nibble counts the
 * pins, then one PinConfiguration byte per pin. The properties decode from the stored sequence on
 * each read, and GetBytes returns only the support byte plus PinCount bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.peldenia.PC.Util.IEnumerable;

namespace com.peldenia.PC.Transports.VDR
{
    public class SourceConfig
    {
        #region Fields

        private IEnumerable<byte> _bytes;
        #endregion

        #region Public Methods

        internal SourceConfig(IEnumerable<byte> bytes)
        {
            // Reads are limited to 1 + PinCount bytes, so this sequence may run longer than one
            // source.
            _bytes = bytes;
        }

        public SourceConfig(SourceSupportField supportField, params PinConfiguration[] pins)
        {
            // Rejects a pin count that differs from the support field's low nibble; e.g. PinCount
            // 2 with three pins throws ArgumentException.
            if ((pins == null && supportField.PinCount != 0) || (pins != null && supportField.PinCount != pins.Length)) { throw new ArgumentException("SourceConfig constructor must have a matching support field pin count and number of pin config arguments"); }
            byte[] data = new byte[supportField.PinCount + 1];

            data[0] = supportField.GetByte();

            for (int i = 0; i < supportField.PinCount; ++i) data[i + 1] = pins[i].GetByte();

            _bytes = data;
        }

        #region Properties
        public SourceSupportField SourceSupportField
        {
            get
            {
                return new SourceSupportField(_bytes.ElementAt(0));
            }
        }

        public IEnumerable<PinConfiguration> PinConfigurations
        {
            get
            {
                // Deferred LINQ: each enumeration builds new PinConfiguration objects, so changes
                // made to them are not written back.
                return _bytes.Skip(1).Take(SourceSupportField.PinCount).Select((byte value) => { return new PinConfiguration(value); });
            }
        }
        #endregion

        #region Static Methods

        public IEnumerable<byte> GetBytes()
        {
            int length = SourceSupportField.PinCount + 1;
            return _bytes.Take(length);
        }

        #endregion
        #endregion
    }
}
