/*
 * Lists the recorder message identifiers as ushort values; every member except RECORD_BREAK
 * carries an LRDescription key.
 */
using com.peldenia.PC.VDR.Resources;
namespace com.peldenia.PC.VDR
{
    /// <summary>
    /// Used for associating MsgIDs to LRDescription string attribs
    /// </summary>
    public enum MsgID:ushort
    {
        /// <summary>
        /// RECORD_BREAK takes the largest ushort, 65535, and has no description; MessageID returns
        /// it when a description lookup finds no member.
        /// </summary>
        RECORD_BREAK = 65535,

        [LRDescription("ABS")]
        ABS = 61441,

        [LRDescription("ACCELERATION")]
        ACCELERATION = 101,

        [LRDescription("DECELERATION")]
        DECELERATION = 102,

        [LRDescription("EMASTER")]
        EMASTER = 300,

        [LRDescription("ENGINERPM")]
        ENGINERPM = 61444,

        [LRDescription("PARKBRAKE")]
        PARKBRAKE = 999,

        /// <summary>
        /// The seat ids run 48 to 61 with no gaps, and MessageID.IsSeat depends on that; adding a
        /// seat also means updating LAST_SEAT.
        /// </summary>
        [LRDescription("SEAT_00")]
        SEAT_STATE_00 = 48,

        [LRDescription("SEAT_01")]
        SEAT_STATE_01 = 49,

        [LRDescription("SEAT_02")]
        SEAT_STATE_02 = 50,

        [LRDescription("SEAT_03")]
        SEAT_STATE_03 = 51,

        [LRDescription("SEAT_04")]
        SEAT_STATE_04 = 52,

        [LRDescription("SEAT_05")]
        SEAT_STATE_05 = 53,

        [LRDescription("SEAT_06")]
        SEAT_STATE_06 = 54,

        [LRDescription("SEAT_07")]
        SEAT_STATE_07 = 55,

        [LRDescription("SEAT_08")]
        SEAT_STATE_08 = 56,

        [LRDescription("SEAT_09")]
        SEAT_STATE_09 = 57,

        [LRDescription("SEAT_10")]
        SEAT_STATE_10 = 58,

        [LRDescription("SEAT_11")]
        SEAT_STATE_11 = 59,

        [LRDescription("SEAT_12")]
        SEAT_STATE_12 = 60,

        [LRDescription("SEAT_13")]
        SEAT_STATE_13 = 61,

        [LRDescription("SERVICEBRAKE")]
        SERVICEBRAKE = 2,

        [LRDescription("THROTTLE")]
        THROTTLE = 61443,

        [LRDescription("VSPEED")]
        VSPEED = 65265
        }
}
