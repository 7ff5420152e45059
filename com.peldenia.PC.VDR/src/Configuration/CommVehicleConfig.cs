/*
 * Converts a vehicle's seat and auxiliary switch setup between an in-memory model and two external
 * formats: a 21-entry SourceConfig list and a SeatConfigData list that gives each seat an
 * occupancy entry and a belt entry. CommVehicleConfig pairs a friendly name with a
 * CommVehicleSwitches, which holds fourteen seat switches and three auxiliary switches in fixed
 * slots. Each slot holds a plain switch when its entry carries no pin settings, and otherwise a
 * pin-config subclass that also keeps a normal mode and polarity for each pin. GetSourceConfigData
 * and GetSeatConfigData rebuild the external formats from the slots. Merge replaces the slots with
 * fresh copies of another IVehicleSwitches' switches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.peldenia.PC.Transports.VDR;
using com.peldenia.PC.Util.Application;

namespace com.peldenia.PC.VDR.Configuration
{
    /// <summary>
    /// Pairs a friendly name with one CommVehicleSwitches, built by whichever constructor matches
    /// the format that was read.
    /// </summary>
    class CommVehicleConfig : IVehicleConfig
    {
        private string _friendlyName;
        private CommVehicleSwitches _vehicleSwitches;

        /// <summary>
        /// Reads the seat-pair format. That format only describes seats, so the three auxiliary
        /// slots of the new switch set stay null.
        /// </summary>
        public CommVehicleConfig(string friendlyName, SeatConfigData configData)
        {
            _friendlyName = friendlyName;
            _vehicleSwitches = new CommVehicleSwitches(configData);
        }

        /// <summary>
        /// Reads the 21-entry source list, which fills both the fourteen seat slots and the three
        /// auxiliary slots.
        /// </summary>
        public CommVehicleConfig(string friendlyName, IEnumerable<SourceConfig> configData)
        {
            _friendlyName = friendlyName;
            _vehicleSwitches = new CommVehicleSwitches(configData);
        }

        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
        }

        /// <summary>
        /// Returns the same switch-set instance every time, so a Merge on it changes what later
        /// calls see.
        /// </summary>
        public IVehicleSwitches VehicleSwitches
        {
            get
            {
                return _vehicleSwitches;
            }
        }

        public void Merge(IVehicleConfig config)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Slot positions are fixed across formats. Seat slot k matches source entry k+3 and
        /// seat-pair entries 2k and 2k+1. Auxiliary slot j matches source entry j+18.
        /// </summary>
        public class CommVehicleSwitches : IVehicleSwitches
        {
            /// <summary>
            /// Warning raised when an auxiliary switch's first pin is not at the location expected
            /// for its entry.
            /// </summary>
            const string PIN_WARNING = "The configuration on this node is not recognized by this tool. Overwriting this configuration may lead to lost information.  Ensure that you are using the most recent version of this tool.";
            /// <summary>
            /// Slots stay null until a constructor or Merge fills them. Methods that read these
            /// slots dereference them without checking for null.
            /// </summary>
            CommSeatSwitch[] _seats = new CommSeatSwitch[14];
            /// <summary>
            /// Only the source-list constructor and Merge fill these slots.
            /// </summary>
            CommSwitch[] _other = new CommSwitch[3];

            /// <summary>
            /// Leaves every slot null, ready for Merge to fill.
            /// </summary>
            public CommVehicleSwitches() { }

            public CommVehicleSwitches(SeatConfigData configData)
            {
                // Reads the list two entries at a time, occupancy first and belt second. For
                // example, Seats[6] and Seats[7] become _seats[3]. An odd count or more than 28
                // entries runs past the list or the array. A shorter even list leaves the later
                // slots null.
                for (int i = 0; i < configData.Seats.Count; i += 2)
                {
                    _seats[i / 2] = CommSeatSwitch.CreateCommSeatSwitch(configData.Seats[i], configData.Seats[i + 1]);
                }
            }

            public CommVehicleSwitches(IEnumerable<SourceConfig> configData)
            {
                // Entries 3 to 16 become seat slots 0 to 13. Entries 0 to 2 and 17 are never read.
                // ElementAt throws ArgumentOutOfRangeException if the list has fewer than 21
                // entries.
                for (int i = 3; i < 3 + 14; i++)
                {
                    _seats[i - 3] = CommSeatSwitch.CreateCommSeatSwitch(configData.ElementAt(i));
                }

                for (int i = 18; i < (18 + 3); i++)
                {
                    SourceConfig singleConfig = configData.ElementAt(i);
                    // The factory picks a plain CommSwitch for an entry with no pins and a
                    // CommSwitchPinConfig otherwise.
                    _other[i - 18] = CommSwitch.CreateCommSeatSwitch(singleConfig);

                    //Check to see if any switches are hijacked
                    if (singleConfig.SourceSupportField.PinCount > 0)
                    {
                        // Each auxiliary switch is expected to sit on one fixed location: 18 on
                        // A3, 19 on A2 and 20 on A1. Any other location only raises a
                        // warning; the switch is still loaded and reading continues.
                        PinConfiguration.PinLocation loc = singleConfig.PinConfigurations.ElementAt(0).Location;
                        // The location is checked but never corrected here. GetSourceConfigData is
                        // where the expected location is written back.
                        switch (i)
                        {
                            case 18:
                                if (loc != PinConfiguration.PinLocation.A3)
                                    AppWarn.Warning(PIN_WARNING);
                                break;
                            case 19:
                                if (loc != PinConfiguration.PinLocation.A2)
                                    AppWarn.Warning(PIN_WARNING);
                                break;
                            case 20:
                                if (loc != PinConfiguration.PinLocation.A1)
                                    AppWarn.Warning(PIN_WARNING);
                                break;
                        }
                    }
                }
            }


            /// <summary>
            /// Returns the array itself, so any unfilled slot shows up as a null element.
            /// </summary>
            public IEnumerable<ISwitch<SwitchSource>> Other
            {
                get { return _other; }
            }

            public IEnumerable<ISwitch<SeatSource>> Seats
            {
                get { return _seats; }
            }


            public IEnumerable<SourceConfig> GetSourceConfigData()
            {
                // Uses the same indices the reading constructor uses. Entries 0 to 2 and 17 are
                // left null.
                SourceConfig[] sourceConfigs = new SourceConfig[21];

                // Entries 3 to 16 hold the fourteen seats, as the reading constructor reads them.
                for (int i = 3; i < (3 + 14); i++ )
                {
                    // Each seat switch turns itself back into a source entry. Pin-pair seats must
                    // be CommPinConfig instances for this call to succeed.
                    sourceConfigs[i] = _seats[i - 3].GetSourceConfig();
                }



                // Auxiliary slots 0 to 2 go to entries 18 to 20.
                for (int i = 18; i < (18 + 3); i++)
                {
                    sourceConfigs[i] = _other[i - 18].GetSourceConfig();
                    SourceConfig sc = sourceConfigs[i];
                    // Only the PIN and ALL sources produce an entry, and each produces exactly one
                    // pin. GetPinConfig leaves that pin without a location, so the location is
                    // filled in here.
                    if (sc.SourceSupportField.PinCount == 1)
                    {
                        PinConfiguration pc = sc.PinConfigurations.ElementAt(0);
                        // Sets the same locations the reading constructor checks: entry 18 gets
                        // A3, 19 gets A2 and 20 gets A1. For example, a PIN switch in slot 1 comes
                        // out as entry 19 with a single pin at A2.
                        switch (i)
                        {
                            case 18:
                                pc.Location = PinConfiguration.PinLocation.A3;
                                break;
                            case 19:
                                pc.Location = PinConfiguration.PinLocation.A2;
                                break;
                            case 20:
                                pc.Location = PinConfiguration.PinLocation.A1;
                                break;
                        }
                        // Rebuilds the entry around the edited pin with the same support field.
                        // This way the returned entry holds the new location even if ElementAt
                        // handed back a copy of the stored pin.
                        sourceConfigs[i] = new SourceConfig(sc.SourceSupportField, new PinConfiguration[] { pc });
                    }
                }
                return sourceConfigs;
            }

            public SeatConfigData GetSeatConfigData()
            {
                // Two entries per seat slot: occupancy at 2k and belt at 2k+1, the layout the
                // seat-pair constructor reads.
                SeatConfigData.Seat[] seats = new SeatConfigData.Seat[28];

                for(int i=0; i<_seats.Length; i++)
                {
                    SeatConfigData.Seat occu = new SeatConfigData.Seat();
                    // Seat slot 0 with source B1_B12 gives an occupancy entry of PIN_B12 and a
                    // belt entry of PIN_B1.
                    occu.Source = LocalToRemoteSource(_seats[i].Source, false);
                    // For a plain seat switch, Normal and Polarity stay at whatever a new Seat
                    // holds.
                    if (_seats[i] is CommPinConfig)
                        AddPinConfig(occu, (CommPinConfig)_seats[i], false);
                    seats[i * 2] = occu;

                    SeatConfigData.Seat belt = new SeatConfigData.Seat();
                    belt.Source = LocalToRemoteSource(_seats[i].Source, true);
                    if(_seats[i] is CommPinConfig)
                        AddPinConfig(belt, (CommPinConfig)_seats[i], true);
                    seats[(i * 2) + 1] = belt;
                }
                return new SeatConfigData(seats);
            }

            private static void AddPinConfig(SeatConfigData.Seat seat, CommPinConfig config, bool isBelt)
            {
                // Converts the values by number through a byte, so the local and SeatConfigData
                // enums must share numbering. Enum.ToObject does not reject a number with no
                // matching member; it passes through as a bare value.
                seat.Normal = (SeatConfigData.Normal)Enum.ToObject(typeof(SeatConfigData.Normal), (byte)(isBelt ? config.BeltNormal : config.OccupiedNormal));
                seat.Polarity = (SeatConfigData.Polarity)Enum.ToObject(typeof(SeatConfigData.Polarity), (byte)(isBelt ? config.BeltPolarity : config.OccupiedPolarity));
            }

            /// <summary>
            /// Splits one local pin-pair source into the pin for the requested half. The belt gets
            /// the lower-numbered pin of the pair and occupancy gets the higher one. VMUX and NONE
            /// give the same value for both halves.
            /// </summary>
            private static SeatConfigData.Source LocalToRemoteSource(SeatSource source, bool isBelt)
            {
                switch (source)
                {
                    case SeatSource.B1_B12:
                        return isBelt ? SeatConfigData.Source.PIN_B1 : SeatConfigData.Source.PIN_B12;
                    case SeatSource.B2_B11:
                        return isBelt ? SeatConfigData.Source.PIN_B2 : SeatConfigData.Source.PIN_B11;
                    case SeatSource.B3_B10:
                        return isBelt ? SeatConfigData.Source.PIN_B3 : SeatConfigData.Source.PIN_B10;
                    case SeatSource.B4_B9:
                        return isBelt ? SeatConfigData.Source.PIN_B4 : SeatConfigData.Source.PIN_B9;
                    case SeatSource.B5_B8:
                        return isBelt ? SeatConfigData.Source.PIN_B5 : SeatConfigData.Source.PIN_B8;
                    case SeatSource.B6_B7:
                        return isBelt ? SeatConfigData.Source.PIN_B6 : SeatConfigData.Source.PIN_B7;
                    case SeatSource.VMUX:
                        return SeatConfigData.Source.VMUX_COMMAND;
                    case SeatSource.NONE:
                        return SeatConfigData.Source.NOT_IN_USE;
                }
                // Any source without a case here, such as CAN, throws. A seat in that state cannot
                // be written out in the seat-pair format.
                throw new NotImplementedException("CommVehicleSwitches.LocalToRemoteSource not implemented for " + source);
            }

            public void Merge(IVehicleSwitches switches)
            {
                // Each incoming seat replaces the slot at the same index, so the number of
                // incoming seats must not exceed fourteen.
                for (int i = 0; i < switches.Seats.Count(); i++)
                {
                    ISwitch<SeatSource> otherSwitch = switches.Seats.ElementAt(i);
                    // Creates a fresh instance of the same kind as the incoming switch, so a
                    // pin-config seat keeps its pin settings and a plain seat drops any it had.
                    // The previous slot contents are discarded.
                    if (otherSwitch is ISeatPinConfig)
                        _seats[i] = new CommPinConfig();
                    else
                        _seats[i] = new CommSeatSwitch();

                    _seats[i].Merge(otherSwitch);
                }

                for (int i = 0; i < switches.Other.Count(); i++)
                {
                    ISwitch<SwitchSource> otherSwitch = switches.Other.ElementAt(i);
                    // A null incoming auxiliary switch leaves the existing slot untouched. Seats
                    // get no such check.
                    if (otherSwitch == null)
                        continue;

                    if (otherSwitch is ISwitchPinConfig)
                        _other[i] = new CommSwitchPinConfig();
                    else
                        _other[i] = new CommSwitch();

                    // Copies the source and, for the pin-config kind, the normal mode and
                    // polarity.
                    _other[i].Merge(otherSwitch);
                }
            }
        }

        /// <summary>
        /// Seat switch that knows only which source feeds the seat. CommPinConfig adds the per-pin
        /// settings.
        /// </summary>
        class CommSeatSwitch : ISwitch<SeatSource>
        {
            /// <summary>
            /// The parameterless constructor leaves this at default(SeatSource) until Merge sets
            /// it.
            /// </summary>
            SeatSource _source;

            public CommSeatSwitch() { }

            protected CommSeatSwitch(SourceConfig source)
            {
                // Starts from VMUX. Any entry that matches neither the no-source case nor a known
                // pin pair keeps VMUX; this includes a two-pin entry with an unlisted pairing and
                // an entry with one pin or more than two. IsCanSource is not examined, so no path
                // here yields CAN.
                _source = SeatSource.VMUX;
                if (!source.SourceSupportField.IsVMUXSource &&
                    source.SourceSupportField.PinCount == 0 )
                    _source = SeatSource.NONE;
                else if (source.SourceSupportField.PinCount == 2)
                {
                    // Pin 1 is the belt pin and pin 0 is the occupancy pin, matching the order
                    // GetSourceConfig writes. The two pins of a pair always add up to 13: for
                    // example, belt B3 with occupancy B10 gives B3_B10.
                    if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B1 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B12)
                        _source = SeatSource.B1_B12;
                    else if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B2 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B11)
                        _source = SeatSource.B2_B11;
                    else if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B3 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B10)
                        _source = SeatSource.B3_B10;
                    else if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B4 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B9)
                        _source = SeatSource.B4_B9;
                    else if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B5 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B8)
                        _source = SeatSource.B5_B8;
                    else if (source.PinConfigurations.ElementAt(1).Location == PinConfiguration.PinLocation.B6 &&
                        source.PinConfigurations.ElementAt(0).Location == PinConfiguration.PinLocation.B7)
                        _source = SeatSource.B6_B7;
                }
            }

            public static CommSeatSwitch CreateCommSeatSwitch(SourceConfig source)
            {
                // A seat entry with any pins goes to CommPinConfig, whose constructor reads pins 0
                // and 1.
                return source.SourceSupportField.PinCount == 0 ? new CommSeatSwitch(source) : new CommPinConfig(source);
            }

            protected CommSeatSwitch(SeatConfigData.Source source)
            {
                // Either pin of a pair maps to the same pair source. For example, PIN_B11 and
                // PIN_B2 both give B2_B11. An unlisted value gives NONE.
                switch (source)
                {
                    case SeatConfigData.Source.NOT_IN_USE:
                        _source = SeatSource.NONE;
                        break;
                    case SeatConfigData.Source.VMUX_COMMAND:
                        _source = SeatSource.VMUX;
                        break;
                    case SeatConfigData.Source.PIN_B1:
                    case SeatConfigData.Source.PIN_B12:
                        _source = SeatSource.B1_B12;
                        break;
                    case SeatConfigData.Source.PIN_B2:
                    case SeatConfigData.Source.PIN_B11:
                        _source = SeatSource.B2_B11;

                        break;
                    case SeatConfigData.Source.PIN_B3:
                    case SeatConfigData.Source.PIN_B10:
                        _source = SeatSource.B3_B10;

                        break;
                    case SeatConfigData.Source.PIN_B4:
                    case SeatConfigData.Source.PIN_B9:
                        _source = SeatSource.B4_B9;

                        break;
                    case SeatConfigData.Source.PIN_B5:
                    case SeatConfigData.Source.PIN_B8:
                        _source = SeatSource.B5_B8;

                        break;
                    case SeatConfigData.Source.PIN_B6:
                    case SeatConfigData.Source.PIN_B7:
                        _source = SeatSource.B6_B7;

                        break;
                    default:
                        _source = SeatSource.NONE;
                        break;
                }
            }

            public static CommSeatSwitch CreateCommSeatSwitch(SeatConfigData.Seat occupancy, SeatConfigData.Seat belt)
            {
                // Only the occupancy entry's source decides the kind and the source; the belt
                // entry contributes only its pin settings. A source outside NOT_IN_USE and
                // VMUX_COMMAND goes to CommPinConfig even when the base constructor maps it to
                // NONE.
                return (occupancy.Source == SeatConfigData.Source.NOT_IN_USE ||
                    occupancy.Source == SeatConfigData.Source.VMUX_COMMAND) ?
                    new CommSeatSwitch(occupancy.Source) :
                    CommPinConfig.CreateCommSeatSwitch(occupancy, belt);
            }


            public SeatSource Source
            {
                get { return _source; }
            }

            public virtual void Merge(ISwitch<SeatSource> seatSwitch)
            {
                // Copies only the source; CommPinConfig overrides this to copy the pin settings as
                // well.
                _source = seatSwitch.Source;
            }

            public SourceConfig GetSourceConfig()
            {
                SourceSupportField ssf = new SourceSupportField(0);
                PinConfiguration occupied = new PinConfiguration(0);
                PinConfiguration belt = new PinConfiguration(0);
                // Writes the inverse of the reading constructor. A pin pair gives the VMUX flag,
                // two pins and the array order occupancy then belt; VMUX gives the flag alone;
                // NONE and any unlisted source give an all-clear field with no pins.
                switch (_source)
                {
                    case SeatSource.B1_B12:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B1;
                        occupied.Location = PinConfiguration.PinLocation.B12;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.B2_B11:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B2;
                        occupied.Location = PinConfiguration.PinLocation.B11;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.B3_B10:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B3;
                        occupied.Location = PinConfiguration.PinLocation.B10;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.B4_B9:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B4;
                        occupied.Location = PinConfiguration.PinLocation.B9;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.B5_B8:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B5;
                        occupied.Location = PinConfiguration.PinLocation.B8;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.B6_B7:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 2;
                        belt.Location = PinConfiguration.PinLocation.B6;
                        occupied.Location = PinConfiguration.PinLocation.B7;
                        ((CommPinConfig)this).GetPinConfigs(ref occupied, ref belt);
                        return new SourceConfig(ssf, new PinConfiguration[] { occupied, belt });
                    case SeatSource.CAN:
                        // CAN sets both the CAN and VMUX flags. Because the reading constructor
                        // ignores the CAN flag, this entry reads back as VMUX.
                        ssf.IsCanSource = true;
                        ssf.IsVMUXSource = true;
                        return new SourceConfig(ssf, new PinConfiguration[] { });
                    case SeatSource.VMUX:
                        ssf.IsVMUXSource = true;
                        return new SourceConfig(ssf, new PinConfiguration[] { });
                }
                return new SourceConfig(ssf, new PinConfiguration[] { });
            }



        }

        /// <summary>
        /// Seat switch that also keeps a normal mode and polarity for the occupancy pin and for the
        /// belt pin.
        /// </summary>
        class CommPinConfig : CommSeatSwitch, ISeatPinConfig
        {
            NormalMode _beltNormal;
            Polarity _beltPolarity;

            NormalMode _occupiedNormal;
            Polarity _occupiedPolarity;


            public CommPinConfig() { }

            /// <summary>
            /// Lets the seat-pair factory set the source through the base mapping and then fill in
            /// the pin fields directly.
            /// </summary>
            protected CommPinConfig(SeatConfigData.Source source) : base(source) { }

            /// <summary>
            /// Pin 0 is the occupancy pin and pin 1 is the belt pin. The entry must therefore hold
            /// at least two pin configurations, or ElementAt throws.
            /// </summary>
            public CommPinConfig(SourceConfig source) : base(source)
            {
                PinConfiguration occu = source.PinConfigurations.ElementAt(0);

                _occupiedPolarity = ConvertPolarity(occu.Polarity);
                _occupiedNormal = ConvertSwitchType(occu.SwitchType);

                PinConfiguration belt = source.PinConfigurations.ElementAt(1);

                _beltPolarity = ConvertPolarity(belt.Polarity);
                _beltNormal = ConvertSwitchType(belt.SwitchType);
            }

            /// <summary>
            /// Only BATTERY and GROUND map one-to-one. Every other value becomes GROUND_OR_BATTERY
            /// in both directions.
            /// </summary>
            private static Polarity ConvertPolarity(PinConfiguration.PinPolarity polarity)
            {
                switch (polarity)
                {
                    case PinConfiguration.PinPolarity.BATTERY: return Polarity.BATTERY;
                    case PinConfiguration.PinPolarity.GROUND: return Polarity.GROUND;
                    default: return Polarity.GROUND_OR_BATTERY;
                }
            }
            private static PinConfiguration.PinPolarity ConvertPolarity(Polarity polarity)
            {
                switch (polarity)
                {
                    case Polarity.BATTERY: return PinConfiguration.PinPolarity.BATTERY;
                    case Polarity.GROUND: return PinConfiguration.PinPolarity.GROUND;
                    default: return PinConfiguration.PinPolarity.GROUND_OR_BATTERY;
                }
            }

            /// <summary>
            /// Only NC maps to NC; every other value becomes NO, in both directions.
            /// </summary>
            private static NormalMode ConvertSwitchType(PinConfiguration.PinSwitchType switchType)
            {
                return switchType == PinConfiguration.PinSwitchType.NC ? NormalMode.NC : NormalMode.NO;
            }

            private static PinConfiguration.PinSwitchType ConvertSwitchType(NormalMode switchType)
            {
                return switchType == NormalMode.NC ? PinConfiguration.PinSwitchType.NC : PinConfiguration.PinSwitchType.NO;
            }


            public static CommSeatSwitch CreateCommSeatSwitch(SeatConfigData.Seat occupancy, SeatConfigData.Seat belt)
            {
                // The object initializer can set the private fields because the factory is inside
                // the class. Each value is copied by its number through a byte, the reverse of
                // AddPinConfig.
                return new CommPinConfig(occupancy.Source)
                {
                    _beltPolarity = (Polarity)Enum.ToObject(typeof(Polarity), (byte)belt.Polarity),
                    _beltNormal = (NormalMode)Enum.ToObject(typeof(NormalMode), (byte)belt.Normal),
                    _occupiedPolarity = (Polarity)Enum.ToObject(typeof(Polarity), (byte)occupancy.Polarity),
                    _occupiedNormal = (NormalMode)Enum.ToObject(typeof(NormalMode), (byte)occupancy.Normal)
                };
            }

            public NormalMode BeltNormal
            {
                get { return _beltNormal; }
            }

            public Polarity BeltPolarity
            {
                get { return _beltPolarity; }
            }

            public NormalMode OccupiedNormal
            {
                get { return _occupiedNormal; }
            }

            public Polarity OccupiedPolarity
            {
                get { return _occupiedPolarity; }
            }

            /// <summary>
            /// If the incoming switch has no pin settings, only the source changes and this object
            /// keeps its previous pin settings.
            /// </summary>
            public override void Merge(ISwitch<SeatSource> seatSwitch)
            {
                base.Merge(seatSwitch);

                if (seatSwitch is ISeatPinConfig)
                {
                    _beltNormal = ((ISeatPinConfig)seatSwitch).BeltNormal;
                    _beltPolarity = ((ISeatPinConfig)seatSwitch).BeltPolarity;
                    _occupiedNormal = ((ISeatPinConfig)seatSwitch).OccupiedNormal;
                    _occupiedPolarity = ((ISeatPinConfig)seatSwitch).OccupiedPolarity;
                }
            }

            /// <summary>
            /// Sets only polarity and switch type. The pin locations the caller already placed are
            /// kept. The pins come back through ref, so the caller's values hold the result.
            /// </summary>
            public void GetPinConfigs(ref PinConfiguration occuPin, ref PinConfiguration beltPin)
            {
                occuPin.Polarity = ConvertPolarity(_occupiedPolarity);
                occuPin.SwitchType = ConvertSwitchType(_occupiedNormal);

                beltPin.Polarity = ConvertPolarity(_beltPolarity);
                beltPin.SwitchType = ConvertSwitchType(_beltNormal);

            }
        }

        /// <summary>
        /// Auxiliary switch that knows only which source feeds it. CommSwitchPinConfig adds the
        /// settings for a single pin.
        /// </summary>
        class CommSwitch : ISwitch<SwitchSource>
        {
            SwitchSource _source;



            public CommSwitch() { }

            protected CommSwitch(SourceConfig source)
            {
                // Starts from VMUX, which is kept when only the VMUX flag is set. The ALL test has
                // to come before the PIN test, since both require pins. For example, the CAN flag
                // with one pin gives ALL, while the CAN flag with no pins gives CAN.
                _source = SwitchSource.VMUX;

                if (!source.SourceSupportField.IsVMUXSource &&
                    !source.SourceSupportField.IsCanSource &&
                    source.SourceSupportField.PinCount == 0)
                    _source = SwitchSource.NONE;
                else if (source.SourceSupportField.IsCanSource &&
                    source.SourceSupportField.PinCount > 0)
                    _source = SwitchSource.ALL;
                else if (source.SourceSupportField.PinCount > 0)
                    _source = SwitchSource.PIN;
                else if (source.SourceSupportField.IsCanSource)
                    _source = SwitchSource.CAN;
            }

            public static CommSwitch CreateCommSeatSwitch(SourceConfig source)
            {
                // An entry with any pins goes to CommSwitchPinConfig, whose constructor reads pin
                // 0.
                return source.SourceSupportField.PinCount == 0 ? new CommSwitch(source) : new CommSwitchPinConfig(source);
            }


            public SwitchSource Source
            {
                get { return _source; }
            }

            public virtual void Merge(ISwitch<SwitchSource> otherSwitch)
            {
                _source = otherSwitch.Source;
            }

            /// <summary>
            /// Writes flags the reading constructor maps back to the same source: PIN gives VMUX
            /// plus one pin, CAN gives CAN plus VMUX, VMUX gives VMUX alone, and ALL gives all
            /// three. NONE and any unlisted source give an all-clear field. The PIN and ALL cases
            /// throw InvalidCastException unless this is a CommSwitchPinConfig.
            /// </summary>
            public virtual SourceConfig GetSourceConfig()
            {
                SourceSupportField ssf = new SourceSupportField(0);
                switch (_source)
                {
                    case SwitchSource.PIN:
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 1;
                        return new SourceConfig(ssf, new PinConfiguration[] { ((CommSwitchPinConfig)this).GetPinConfig() });
                    case SwitchSource.CAN:
                        ssf.IsCanSource = true;
                        ssf.IsVMUXSource = true;
                        return new SourceConfig(ssf, new PinConfiguration[] { });
                    case SwitchSource.VMUX:
                        ssf.IsVMUXSource = true;
                        return new SourceConfig(ssf, new PinConfiguration[] { });
                    case SwitchSource.ALL:
                        ssf.IsCanSource = true;
                        ssf.IsVMUXSource = true;
                        ssf.PinCount = 1;
                        return new SourceConfig(ssf, new PinConfiguration[] { ((CommSwitchPinConfig)this).GetPinConfig() });
                }
                return new SourceConfig(ssf, new PinConfiguration[] { });
            }
        }

        /// <summary>
        /// Auxiliary switch that also keeps the normal mode and polarity of its single pin.
        /// </summary>
        class CommSwitchPinConfig : CommSwitch, ISwitchPinConfig
        {
            NormalMode _normal;
            Polarity _polarity;


            public CommSwitchPinConfig() { }

            public CommSwitchPinConfig(SourceConfig source) : base(source)
            {
                // Only the first pin configuration is read; the entry must hold at least one.
                PinConfiguration pin = source.PinConfigurations.ElementAt(0);
                _polarity = ConvertPolarity(pin.Polarity);
                _normal = ConvertSwitchType(pin.SwitchType);
            }

            /// <summary>
            /// The namespace-qualified names refer to the Polarity enum rather than this class's
            /// Polarity property. The mappings match the seat versions: values other than BATTERY
            /// and GROUND become GROUND_OR_BATTERY, and values other than NC become NO.
            /// </summary>
            private static Polarity ConvertPolarity(PinConfiguration.PinPolarity polarity)
            {
                switch (polarity)
                {
                    case PinConfiguration.PinPolarity.BATTERY: return Configuration.Polarity.BATTERY;
                    case PinConfiguration.PinPolarity.GROUND: return Configuration.Polarity.GROUND;
                    default: return Configuration.Polarity.GROUND_OR_BATTERY;
                }
            }
            private static PinConfiguration.PinPolarity ConvertPolarity(Polarity polarity)
            {
                switch (polarity)
                {
                    case Configuration.Polarity.BATTERY: return PinConfiguration.PinPolarity.BATTERY;
                    case Configuration.Polarity.GROUND: return PinConfiguration.PinPolarity.GROUND;
                    default: return PinConfiguration.PinPolarity.GROUND_OR_BATTERY;
                }
            }

            private static NormalMode ConvertSwitchType(PinConfiguration.PinSwitchType switchType)
            {
                return switchType == PinConfiguration.PinSwitchType.NC ? NormalMode.NC : NormalMode.NO;
            }

            private static PinConfiguration.PinSwitchType ConvertSwitchType(NormalMode switchType)
            {
                return switchType == NormalMode.NC ? PinConfiguration.PinSwitchType.NC : PinConfiguration.PinSwitchType.NO;
            }


            public NormalMode Normal
            {
                get { return _normal; }
            }

            public Polarity Polarity
            {
                get { return _polarity; }
            }

            /// <summary>
            /// If the incoming switch has no pin settings, only the source changes and the previous
            /// pin settings stay.
            /// </summary>
            public override void Merge(ISwitch<SwitchSource> otherSwitch)
            {
                base.Merge(otherSwitch);

                if (otherSwitch is ISwitchPinConfig)
                {
                    _normal = ((ISwitchPinConfig)otherSwitch).Normal;
                    _polarity = ((ISwitchPinConfig)otherSwitch).Polarity;
                }
            }

            public PinConfiguration GetPinConfig()
            {
                // The pin is built without a location. GetSourceConfigData assigns A3, A2 or A1
                // according to the entry the pin ends up in.
                PinConfiguration pin = new PinConfiguration(0);
                pin.Polarity = ConvertPolarity(_polarity);
                pin.SwitchType = ConvertSwitchType(_normal);

                return pin;
            }


        }



    }
}
