/*
 * Builds a hand-made 21-entry source-config reply, turns it into a CommVehicleConfig and checks
 * the seat and switch view it gives, then converts the switches back and compares the bytes at
 * every seat and switch position. Pin packs a location, a polarity and a switch type into the one
 * byte a PinConfiguration is built from.
 */
using System.Collections.Generic;
using System.Linq;
using com.peldenia.PC.Transports.VDR;
using com.peldenia.PC.VDR.Configuration;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class VehicleConfigTests
    {
        static PinConfiguration Pin(PinConfiguration.PinLocation location, PinConfiguration.PinPolarity polarity, PinConfiguration.PinSwitchType type)
        {
            // The three enum values are combined by bitwise OR, so the test relies on their bits
            // not overlapping.
            return new PinConfiguration((byte)((byte)location | (byte)polarity | (byte)type));
        }

        /// <summary>
        /// The 21 entries of a source-config reply: seats at 3..16, switches at 18..20.
        /// </summary>
        internal static List<SourceConfig> SourceEntries()
        {
            // Every entry starts with an empty support field; indexes 0..2 and 17 keep it and are
            // never compared.
            List<SourceConfig> entries = Enumerable.Range(0, 21).Select(i => new SourceConfig(new SourceSupportField(0))).ToList();
            // Seats 3..16 first get VMUX alone; seats 3, 4 and 16 are then replaced below.
            for (int seat = 0; seat < 14; seat++)
                entries[3 + seat] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK));
            // An empty support field is what the test expects to read back as SeatSource.NONE.
            entries[3] = new SourceConfig(new SourceSupportField(0));
            // VMUX plus 2 with two pins is read as a pin seat; from entry 16 the test shows the
            // first pin is the occupied switch and the second the belt, and pins B12 and B1 give
            // SeatSource.B1_B12.
            entries[4] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK | 2),
                Pin(PinConfiguration.PinLocation.B12, PinConfiguration.PinPolarity.GROUND, PinConfiguration.PinSwitchType.NO),
                Pin(PinConfiguration.PinLocation.B1, PinConfiguration.PinPolarity.BATTERY, PinConfiguration.PinSwitchType.NC));
            // The fourteenth seat.
            entries[16] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK | 2),
                Pin(PinConfiguration.PinLocation.B7, PinConfiguration.PinPolarity.GROUND_OR_BATTERY, PinConfiguration.PinSwitchType.NC),
                Pin(PinConfiguration.PinLocation.B6, PinConfiguration.PinPolarity.GROUND, PinConfiguration.PinSwitchType.NO));
            // The other switches: one pin with 1 reads as PIN, VMUX with CAN as CAN, and both with
            // 1 and a pin as ALL.
            entries[18] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK | 1),
                Pin(PinConfiguration.PinLocation.A3, PinConfiguration.PinPolarity.GROUND, PinConfiguration.PinSwitchType.NC));
            entries[19] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK | SourceSupportField.CAN_SOURCE_MASK));
            entries[20] = new SourceConfig(new SourceSupportField(SourceSupportField.VMUX_SOURCE_MASK | SourceSupportField.CAN_SOURCE_MASK | 1),
                Pin(PinConfiguration.PinLocation.A1, PinConfiguration.PinPolarity.BATTERY, PinConfiguration.PinSwitchType.NO));
            return entries;
        }

        [Test]
        public void SourceConfigReplyConvertsBothWays()
        {
            List<SourceConfig> entries = SourceEntries();
            CommVehicleConfig config = new CommVehicleConfig("Engine 7", entries);
            IVehicleSwitches switches = config.VehicleSwitches;

            // The 14 seats come from entries 3..16.
            Assert.That(switches.Seats.Count(), Is.EqualTo(14));
            Assert.That(switches.Seats.Select(s => s.Source).Take(3), Is.EqualTo(new[] { SeatSource.NONE, SeatSource.B1_B12, SeatSource.VMUX }));
            ISeatPinConfig last = (ISeatPinConfig)switches.Seats.Last();
            Assert.That(last.Source, Is.EqualTo(SeatSource.B6_B7));
            Assert.That(last.OccupiedPolarity, Is.EqualTo(Polarity.GROUND_OR_BATTERY));
            Assert.That(last.OccupiedNormal, Is.EqualTo(NormalMode.NC));
            Assert.That(last.BeltPolarity, Is.EqualTo(Polarity.GROUND));
            Assert.That(switches.Other.Select(s => s.Source), Is.EqualTo(new[] { SwitchSource.PIN, SwitchSource.CAN, SwitchSource.ALL }));
            Assert.That(((ISwitchPinConfig)switches.Other.First()).Polarity, Is.EqualTo(Polarity.GROUND));

            // GetSourceConfigData is on the concrete switches class, not on IVehicleSwitches,
            // hence the cast.
            List<SourceConfig> back = ((CommVehicleConfig.CommVehicleSwitches)switches).GetSourceConfigData().ToList();
            foreach (int i in Enumerable.Range(3, 14).Concat(Enumerable.Range(18, 3)))
                Assert.That(back[i].GetBytes(), Is.EqualTo(entries[i].GetBytes()), "entry " + i);
        }
    }
}
