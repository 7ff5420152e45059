using System;
using System.Linq;

namespace com.peldenia.PC.Transports.VDR
{
    /// <summary>
    /// The response to a <see cref="GetRecordSupport"/> command containing a bitset
    /// of supported VDR recording sources.
    /// </summary>
    public class GetRecordSupportResponse : TransportMessage
    {
        /// <summary>
        /// Each flag takes one byte: any non-zero byte counts as true, and an index past the
        /// payload end throws when that property is read.
        /// </summary>
        internal GetRecordSupportResponse(VDRMessageBase message)
        {
            Data = message.Data;
        }

        /// <summary>
        /// Is the VDR configured to record sensor data for the vehicle speed element?
        /// </summary>
        public bool VehicleSpeed { get { return Convert.ToBoolean(Data[0]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the engine speed element?
        /// </summary>
        public bool EngineSpeed { get { return Convert.ToBoolean(Data[1]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the accelerator pedal element?
        /// </summary>
        public bool Throttle { get { return Convert.ToBoolean(Data[2]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the seats elements?
        /// </summary>
        public bool[] Seats { get { return Data.SkipWhile((value, index) => index < 3).Take(14).Select(value => Convert.ToBoolean(value)).ToArray(); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the anti-lock braking system element?
        /// </summary>
        public bool ABS { get { return Convert.ToBoolean(Data[17]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the engine brake element?
        /// </summary>
        public bool EMaster { get { return Convert.ToBoolean(Data[18]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the service brake element?
        /// </summary>
        public bool ServiceBrake { get { return Convert.ToBoolean(Data[19]); } }

        /// <summary>
        /// Is the VDR configured to record sensor data for the parking brake element?
        /// </summary>
        public bool ParkBrake { get { return Convert.ToBoolean(Data[20]); } }
    }
}
