using System;
using System.Collections.Generic;

namespace com.peldenia.PC.VDR.Viewer
{
    /// <summary>
    /// The recorded messages each statistic and report column reads.
    /// </summary>
    public static class MessageIDs
    {
        public const MsgID SpeedMessageID = MsgID.VSPEED;
        public const MsgID AccelMessageID = MsgID.ACCELERATION;
        public const MsgID DecelMessageID = MsgID.DECELERATION;
        public const MsgID RPMMessageID = MsgID.ENGINERPM;
        public const MsgID ThrottleMessageID = MsgID.THROTTLE;
        public const MsgID ABSMessageID = MsgID.ABS;
        public const MsgID EmasterMessageID = MsgID.EMASTER;
        public const MsgID ServiceBrakeAppliedMessageID = MsgID.SERVICEBRAKE;
        /// <summary>
        /// The seat-violations column: the driver's seat state, also the report's column key.
        /// </summary>
        public const MsgID FireRunSeatCheckMessageID = MsgID.SEAT_STATE_01;
    }

    /// <summary>
    /// Turns a record into the value of the given type.
    /// </summary>
    public static class ConvertDelegates
    {
        public static readonly Dictionary<Type, Func<IVDRecord, float>> converters = new Dictionary<Type, Func<IVDRecord, float>>()
        {
            { typeof(float), record => ((IVDRecord<float>)record).RecordValue }
        };
    }
}
