/*
 * Drives a recorder over a message dispatcher. InitDevice builds and starts a dispatcher suited to
 * the attached device, and after that most public methods run one request/reply dialog, turning a
 * missing reply into CommunicationsTimeoutException. A one-second heartbeat timer pings the
 * recorder and raises HeartbeatFailed when pings go unanswered. StartDataTransfer opens a cache
 * writer and asks the recorder to stream its data. The data comes back as asynchronous
 * DataTransfer and EndSequenceMessage messages, which are checked for order, turned into
 * change-only records and restarted from the last good time after a gap or a Nack. Password hashes
 * are made, encrypted and signed by native helpers and kept per serial number in the program's
 * configuration file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.Transports;
using com.peldenia.PC.Transports.VDR;
using com.peldenia.PC.Util;
using com.peldenia.PC.VDR.Configuration;
namespace com.peldenia.PC.VDR.Flow
{
    /// <summary>
    /// One instance serves one device at a time. Callers run InitDevice before any dialog, and
    /// Close or InitDevice releases the previous dispatcher and heartbeat. The transfer fields
    /// below are shared by the caller's thread, the dispatcher's asynchronous callback and
    /// thread-pool work, and they are guarded by _dataTransferSynch.
    /// </summary>
    public sealed class CommunicationsFlow
    {
        #region Fields
        /// <summary>
        /// Raw 16-bit engine and vehicle speed samples at or above this value are written as 0
        /// rather than scaled.
        /// </summary>
        private const ushort VALID_THRESHOLD_16 = 0xFB00;
        /// <summary>
        /// Raw throttle samples at or above this value are written as 0 rather than scaled.
        /// </summary>
        private const byte VALID_THRESHOLD_8 = 0xFB;
        private const float GRAVITATIONAL_CONSTANT_MPH_S = 21.93682f;
        /// <summary>
        /// A speed step divided by 256 and then by this value gives an acceleration or deceleration
        /// record. For example, a drop from 3072 to 2560 gives 512 / 256 / 35.28 ≈ 0.0567.
        /// </summary>
        private const float GRAVITATIONAL_CONSTANT_KMH_S = 35.28f;
        /// <summary>
        /// Seconds that StartDataTransfer allows, after it starts, for unanswered heartbeat pings
        /// before the first DataTransfer arrives.
        /// </summary>
        private int _searchDelay = 0;
        /// <summary>
        /// Set only when the serial path of VMUXInitPath was taken; InitDevice and Close clear it.
        /// </summary>
        private bool _isVMUXBus = false;
        /// <summary>
        /// Cleared by StartDataTransfer and set by the first DataTransfer. While it is false during
        /// a transfer, missed pings are tolerated until SearchExpiration.
        /// </summary>
        private bool FirstDataTransferReceived = false;
        private bool DataTransferActive = false;
        private DateTime SearchExpiration;
        private object _dataTransferSynch = new object();
        /// <summary>
        /// Record-support flags read at the start of a transfer; HandleDataTransfer writes only the
        /// channels they enable.
        /// </summary>
        private GetRecordSupportResponse _support = null;
 
        /// <summary>
        /// Recording that the current transfer writes into. Its End is the upper bound used for
        /// progress and for restart requests.
        /// </summary>
        private CacheableVDRecordWriter _writer = null;
        private IMessageDispatcher _dispatcher;
        private IDeviceInterface _device;
        private System.Timers.Timer _heartbeatTimer;
        /// <summary>
        /// Sequence number of the last accepted message, starting at -1 so that the first expected
        /// number is 0. It counts modulo 256 through the byte casts in the handlers.
        /// </summary>
        private volatile int _dataTransferSequence = -1;
        private DateTime _lastDataTransferTime = DateTime.MinValue;
        /// <summary>
        /// Time from which a restarted transfer resumes. It holds MinValue when no transfer is
        /// running, which HandleAsynchNack relies on.
        /// </summary>
        private DateTime _nextDataTransferTime = DateTime.MinValue;
        private DateTime _firstDataTransferTime = DateTime.MinValue;
        /// <summary>
        /// Prefix of the appSettings key; the full key is this prefix, "@" and the recorder's
        /// serial number, so each recorder keeps its own entry.
        /// </summary>
        private const string ENC_PASS_HASH = "EncryptedPasswordHash";

        /// <summary>
        /// Native routines that write their results into caller-allocated byte arrays; the wrappers
        /// at the end of the class size those arrays.
        /// </summary>
        [DllImport("CryptoHelper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void HashPassword(string message, byte[] hash);
        [DllImport("CryptoHelper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void EncryptPasswordHash(string password, byte[] signature, byte[] encryptedHash);
        [DllImport("CryptoHelper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void DecryptPasswordHash(byte[] encryptedHash, byte[] hash, string sigMessage, byte[] signature);
        [DllImport("CryptoHelper_Internal.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SignMessage(string message, byte[] signature);

        /// <summary>
        /// One shared instance is thrown whenever device setup raises UnauthorizedAccessException,
        /// so the original exception is not attached.
        /// </summary>
        private static readonly ApplicationException PORT_EXCEPTION = new ApplicationException("Failed to gain access to the port. Ensure that the VDR device is not currently in use by another program.");
        #endregion

        /// <summary>
        /// Its private constructor allows only the Singleton instance, so every timeout throws the
        /// same object and callers catch it by type.
        /// </summary>
        public class CommunicationsTimeoutException : ApplicationException
        {
            private CommunicationsTimeoutException() : base("The device did not respond in a timely fashion.") {}

            public static readonly CommunicationsTimeoutException Singleton = new CommunicationsTimeoutException();
        }



        public int SearchDelay
        {
            get
            {
                return _searchDelay;
            }
            set
            {
                _searchDelay = value;
            }
        }

        /// <summary>
        /// Close runs first, so an earlier dispatcher and heartbeat are released before the new
        /// device's dispatcher is built and hooked. The dispatcher is then set up according to the
        /// device's concrete type. A device matching none of the four types keeps a hooked
        /// dispatcher that is neither given a message builder nor started.
        /// </summary>
        public void InitDevice(IDeviceInterface device)
        {
            _isVMUXBus = false;
            PinvokeHelper.InitLocalPinvoke();
            
            Close();
            _device = device;
            device.DeviceAvailability += device_DeviceAvailability;
            // HookDispatcher acts on the _dispatcher field rather than its argument, so the field
            // must be assigned before the call.
            _dispatcher = device.BuildMessageDispatcher();
            HookDispatcher(_dispatcher);
            try
            {
                if (device is com.peldenia.PC.FTDI.SerialCommDevice)
                    Initialize((com.peldenia.PC.FTDI.SerialCommDevice)device);
                else if (device is com.peldenia.PC.SiLabs.VDR.SerialCommDevice)
                    Initialize((com.peldenia.PC.SiLabs.VDR.SerialCommDevice)device);
                else if (device is com.peldenia.PC.SiLabs.VDR.USBExpressDevice)
                    Initialize((com.peldenia.PC.SiLabs.VDR.USBExpressDevice)device);
                else if (device is com.peldenia.PC.Virtual.SerialCommDevice)
                    Initialize((com.peldenia.PC.Virtual.SerialCommDevice)device);
            }
            catch (UnauthorizedAccessException)
            {
                throw PORT_EXCEPTION;
            }
        }

        /// <summary>
        /// Subscribes to the dispatcher currently in _dispatcher, not to the parameter. Callers
        /// therefore assign the field before calling.
        /// </summary>
        private void HookDispatcher(IMessageDispatcher dispatcher)
        {
            _dispatcher.AsynchronousMessageReceived += Dispatcher_AsynchronousMessageReceived;
            _dispatcher.MessageSent += Dispatcher_MessageSent;
        }

        /// <summary>
        /// Like HookDispatcher, this detaches from whatever _dispatcher holds at the time of the
        /// call.
        /// </summary>
        private void UnhookDispatcher(IMessageDispatcher dispatcher)
        {
            _dispatcher.AsynchronousMessageReceived -= Dispatcher_AsynchronousMessageReceived;
            _dispatcher.MessageSent -= Dispatcher_MessageSent;
        }

        public Boolean IsVMUXBus
        {
            get { return _isVMUXBus; }
        }
      
        private void Initialize(com.peldenia.PC.FTDI.SerialCommDevice device)
        {
            VMUXInitPath(device);
        }

        private void Initialize(com.peldenia.PC.Virtual.SerialCommDevice device)
        {
            VMUXInitPath(device);
        }
        /// <summary>
        /// First tries a direct ping at 115200 baud with VDR framing. If the recorder answers, that
        /// dispatcher is kept. If not, the recorder is reached through the bus, as described below.
        /// Either way the heartbeat starts afterwards.
        /// </summary>
        private void VMUXInitPath(IDeviceInterface device)
        {
            _isVMUXBus = true;
            device.DeviceAvailability += device_DeviceAvailability;
            _dispatcher.MessageBuilder = new com.peldenia.PC.Transports.VDR.VDRMessageBuilder();
            ((SerialCommTransceiver)_dispatcher.Tranceiver).BaudRate = 115200;
            _dispatcher.Start(); 
            
            var ping = new com.peldenia.PC.Transports.VDR.Ping();
            
            IMessage response = _dispatcher.InitiateDialog(ping);
            
            // else vmux path

            if (response == null)
            {
                // Bus path: at 9600 baud, find the VDR node, mount it, ask for an upload at 115200,
                // and send the download code. It then rebuilds the dispatcher at 115200 with VDR
                // framing.
                _dispatcher.Stop();
                _dispatcher.Dispose();
                // This 9600-baud dispatcher is never hooked, so its messages do not restart the
                // heartbeat and its asynchronous messages are not handled.
                _dispatcher = device.BuildMessageDispatcher();
                ((SerialCommTransceiver)_dispatcher.Tranceiver).BaudRate = 9600;
                _dispatcher.MessageBuilder = new com.peldenia.PC.Transports.VMUX.VMUXMessageBuilder();
                _dispatcher.Start();
                ushort nodeAddress = 0x00;
                var findVDRMessage = new com.peldenia.PC.Transports.VMUX.PCPingNodeType(com.peldenia.PC.Transports.VMUX.NodeType.VDR);
                response = _dispatcher.InitiateDialog(findVDRMessage);

                // assume response is a VMUX ping response

                if (response == null)
                    throw new ApplicationException("Unable to find a VDR node.");

                // The reply is cast directly, so any reply other than PCPingReply raises
                // InvalidCastException here.
                nodeAddress = ((com.peldenia.PC.Transports.VMUX.PCPingReply)response).NodeNumber;

                var mount = new com.peldenia.PC.Transports.VMUX.PCMount(true, nodeAddress);
                // The replies to the mount and upload requests are not checked; the sequence goes
                // on regardless of what the node answers.
                response = _dispatcher.InitiateDialog(mount);

                var VdrBaudRate19200 = new com.peldenia.PC.Transports.VMUX.PCULData(com.peldenia.PC.Transports.VMUX.BaudRate.BAUD_115200_BPS);
                response = _dispatcher.InitiateDialog(VdrBaudRate19200);

                _dispatcher.SendMessage(com.peldenia.PC.Transports.VMUX.PCDLCode.Message);
                _dispatcher.Stop();
                _dispatcher.Dispose();
                _dispatcher = device.BuildMessageDispatcher();
                _dispatcher.MessageBuilder = new VDRMessageBuilder();
                ((SerialCommTransceiver)_dispatcher.Tranceiver).BaudRate = 115200;
                HookDispatcher(_dispatcher);
                _dispatcher.Start();
            }

            InitiateHeartbeat();
         }

        /// <summary>
        /// Creates the timer only once. Later calls, such as the one in a successful Authenticate
        /// after VMUXInitPath, leave the running timer as it is.
        /// </summary>
        private void InitiateHeartbeat()
        {
            if (_heartbeatTimer == null)
            {
                _heartbeatTimer = new System.Timers.Timer(1000);
                _heartbeatTimer.AutoReset = true;
                _heartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
                _heartbeatTimer.Start();
            }
        }

        /// <summary>
        /// These device kinds talk VDR framing directly, so the dispatcher built in InitDevice only
        /// needs a message builder and a start.
        /// </summary>
        private void Initialize(com.peldenia.PC.SiLabs.VDR.SerialCommDevice device)
        {
            _dispatcher.MessageBuilder = new VDRMessageBuilder();
            _dispatcher.Start();
        }

        private void Initialize(com.peldenia.PC.SiLabs.VDR.USBExpressDevice device)
        {
            _dispatcher.MessageBuilder = new VDRMessageBuilder();
            _dispatcher.Start();
        }

        /// <summary>
        /// Each query method below has the same shape: one dialog, null means timeout. Because the
        /// reply is cast, a reply of any other type, such as Error, raises InvalidCastException
        /// instead.
        /// </summary>
        public DateTime GetDateTime()
        {
            var request = new GetDateTime();
            var response = (GetDateTimeResponse)_dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return response.Value;
        }

        public String GetFriendlyName()
        {
            var request = new GetFriendlyName();
            var response = (GetFriendlyNameResponse)_dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return response.FriendlyName;
        }

        /// <summary>
        /// Costs a dialog to read the serial number, which is part of the configuration key; it
        /// throws on timeout instead of returning false.
        /// </summary>
        public bool PasswordStored()
        {
            // to determine if a hash is stored, 
            // we need to know the serial number
            string sn = this.GetSerialNumber();

            return GetEncryptedPasswordHash(sn) != null;
        }

        /// <summary>
        /// Returns null when nothing is stored for this serial number; otherwise it decodes the
        /// Base64 setting into the encrypted hash bytes.
        /// </summary>
        private byte[] GetEncryptedPasswordHash(string serialNumber)
        {
            string hash = ConfigurationManager.AppSettings[ENC_PASS_HASH + "@" + serialNumber];
            if (hash == null)
                return null;
            return Convert.FromBase64String(hash);
        }

        /// <summary>
        /// Remove before Add replaces any earlier entry for this serial number, because AppSettings
        /// Add on an existing key would otherwise not replace its value. The stored value is the
        /// 160-byte native encryption result in Base64.
        /// </summary>
        private void StoreEncryptedPasswordHash(string password, string serialNumber, byte[] signature)
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
            config.AppSettings.Settings.Remove(ENC_PASS_HASH + "@" + serialNumber);
            config.AppSettings.Settings.Add(
                ENC_PASS_HASH + "@" + serialNumber,
                Convert.ToBase64String(EncryptPasswordHash(password, signature)));
            config.Save();
        }

        private void RemoveEncryptedPasswordHash(string serialNumber)
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
            config.AppSettings.Settings.Remove(ENC_PASS_HASH + "@" + serialNumber);
            // Saved in full: under Mono a Modified save writes only what changed and drops the
            // program's other settings, which a download that follows the sign-in reads.
            config.Save(ConfigurationSaveMode.Full);
        }

        /// <summary>
        /// Uses the stored encrypted hash: it is decrypted with the serial number and the
        /// recorder's digital signature, and the 20-byte result is sent as the password hash.
        /// Callers check PasswordStored first, because a missing entry throws.
        /// </summary>
        public bool Authenticate()
        {
            string sn = this.GetSerialNumber();
            byte[] encPassHash = GetEncryptedPasswordHash(sn);

            if (encPassHash == null)
            {
                throw new ApplicationException("Parameterless Authenticate method called with nostored encrypted password hash");
            }

            var signature = this.GetDigitalSignature();
            byte[] passHash = DecryptPasswordHash(encPassHash, sn, signature.ToArray());

            return Authenticate(passHash);
        }

        /// <summary>
        /// Authenticates the password with the target.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="store">if set to <c>true</c> [store].</param>
        public bool Authenticate(string password, bool store)
        {
            // The serial number is read after authenticating. A failed attempt, or a success with
            // store false, removes any hash stored for this recorder.
            bool result = Authenticate(HashPassword(password));

            string sn = this.GetSerialNumber();

            if (result && store)
            {
                var signature = this.GetDigitalSignature();
                StoreEncryptedPasswordHash(password, sn, signature.ToArray());
            }
            else
                RemoveEncryptedPasswordHash(sn);

            return result;
        }

        /// <summary>
        /// An Error reply means a wrong password and yields false. Any other reply counts as
        /// success and starts the heartbeat if it is not already running.
        /// </summary>
        private bool Authenticate(byte[] passwordHash)
        {
            var request = new AuthRequest(passwordHash);
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
            if (response is Error)
                return false;
            else
            {
                InitiateHeartbeat();
                return true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread about once a second. When no reply comes, the link fails at
        /// once if no transfer is running or data has already arrived. While a transfer is still
        /// waiting for its first DataTransfer, missed pings are ignored until SearchExpiration. For
        /// example, with SearchDelay 30 the link fails on a missed ping only after 30 seconds
        /// without data.
        /// </summary>
        private void HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var ping = new Ping();
            // A removed device leaves no dispatcher, which fails the link as a missed ping does.
            var dispatcher = _dispatcher;
            var response = dispatcher == null ? null : dispatcher.InitiateDialog(ping);
            // Pings of a timer that has already failed or been replaced are queued behind the one
            // that failed it; they must not fail the link again.
            if (sender != _heartbeatTimer)
                return;
            if (response == null)
            {
                if (!DataTransferActive)
                {
                    FailTheHeartBeat();

                }
                else if (DataTransferActive && FirstDataTransferReceived)
                {
                    FailTheHeartBeat();
                }

                else if (DataTransferActive && !FirstDataTransferReceived)
                {
                    if (DateTime.Now > SearchExpiration)
                    {
                        FailTheHeartBeat();
                    }
                }
            }

        }

        /// <summary>
        /// Disposes and clears the timer before raising the event, so pings already under way see
        /// that their sender is no longer _heartbeatTimer and return. A later Authenticate or
        /// InitDevice creates a new timer.
        /// </summary>
        public void FailTheHeartBeat()
        {
            if (_heartbeatTimer != null)
            {
                _heartbeatTimer.Stop();
                _heartbeatTimer.Elapsed -= HeartbeatTimer_Elapsed;
                _heartbeatTimer.Dispose();
                _heartbeatTimer = null;
            }

            if (HeartbeatFailed != null)
            {
                HeartbeatFailed();
            }
        }
        public event Action HeartbeatFailed;

        public System.Version GetVersion()
        {
            var response = (GetVersionReply)_dispatcher.InitiateDialog(new GetVersion());
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return response.Version;
        }

        /// <summary>
        /// Same dialog as GetVersion, but a timeout yields null so callers can probe for a recorder
        /// without catching.
        /// </summary>
        public System.Version TryGetVersion()
        {
            var response = (GetVersionReply)_dispatcher.InitiateDialog(new GetVersion());
            if (response == null)
                return null;

            return response.Version;
        }

        public String GetSerialNumber()
        {
            var request = new GetSerialNumber();
            var response = (GetSerialnumberResponse)_dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return response.SerialNumber;
        }

        /// <summary>
        /// Returns the payload of the signature reply. It is used both to encrypt the stored
        /// password hash and to decrypt it again.
        /// </summary>
        private IList<byte> GetDigitalSignature()
        {
            var request = new GetSignature();
            var response = (TransportMessage)_dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return response.Data;
        }

        public GetDataRangeResponse GetDataRange()
        {
            var request = new com.peldenia.PC.Transports.VDR.GetDataRange();
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;

            return (GetDataRangeResponse)response;
        }

        /// <summary>
        /// Narrows the requested span against the recordings already cached for this serial number,
        /// visiting them in the cache's order. For example, with a cached 10:00–11:00 recording, a
        /// request for 10:30–12:00 becomes 11:00:01–12:00. A request for 09:00–12:00 becomes
        /// 09:00–10:59:59 and the loop stops there.
        /// </summary>
        public void GetRequiredSpan(String serialNumber, ref DateTime start, ref  DateTime end)
        {
            if (VDRecordCache.RecordReaders.ContainsKey(serialNumber))
            {

                foreach (CacheableVDRecordReader reader in VDRecordCache.RecordReaders[serialNumber])
                {
                    if (start >= reader.Start && start <= reader.End)
                    {
                        start = reader.End.AddSeconds(1);
                    }

                    else if (start < reader.Start && end >= reader.Start)
                    {
                        end = reader.Start.AddSeconds(-1);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts downloading the recorder's data from start to end into a new recording
        /// (GetDataRange gives the span the recorder holds). The span is first trimmed against the
        /// recordings already cached. Progress is raised through DataTransferProgress and the end
        /// through DataTransferComplete.
        /// </summary>
        public void StartDataTransfer(DateTime start, DateTime end)
        {
            // These three dialogs run before any state is touched, so a timeout leaves the
            // previous transfer state unchanged.
            string serialNumber = GetSerialNumber();
            string friendlyName = GetFriendlyName();
            var support = (GetRecordSupportResponse)_dispatcher.InitiateDialog(new GetRecordSupport());
            if (support == null)
                throw CommunicationsTimeoutException.Singleton;

            GetRequiredSpan(serialNumber, ref start, ref end);
            // Reset under the lock so that an asynchronous DataTransfer from an earlier stream
            // cannot interleave with the new state.
            lock (_dataTransferSynch)
            {
                _support = support;
                _writer = VDRecordCache.CreateWriter(start, end, serialNumber, friendlyName);
                _firstDataTransferTime = start;
                _lastDataTransferTime = start;
                _nextDataTransferTime = start;
                _dataTransferSequence = -1;
                FirstDataTransferReceived = false;
                DataTransferActive = true;
                // Starts the grace period that HeartbeatTimer_Elapsed checks before the first data
                // arrives.
                SearchExpiration = DateTime.Now.AddSeconds(SearchDelay);
            }
            BeginDataTransfer request = new BeginDataTransfer(start, end);
            // The request is sent from the thread pool, so this method returns without waiting.
            // Its reply is ignored, and the data comes back through
            // Dispatcher_AsynchronousMessageReceived.
            ThreadPool.QueueUserWorkItem(delegate
            {
                _dispatcher.InitiateDialog(request);
            });
        }

        /// <summary>
        /// Newer recorders answer GetSourceConfig. A reply that is missing or of another type falls
        /// back to the older seat configuration, and only that fallback's absence counts as a
        /// timeout.
        /// </summary>
        public IVehicleConfig GetVehicleConfig()
        {
            string name = GetFriendlyName();
            var getConfigs = new GetSourceConfig();
            GetSourceConfigResponse response = _dispatcher.InitiateDialog(getConfigs) as GetSourceConfigResponse;
            if (response == null)
            {

                var request = new GetSeatConfig();
                var seatResponse = _dispatcher.InitiateDialog(request) as GetSeatConfigResponse;
                if (seatResponse == null)
                    throw CommunicationsTimeoutException.Singleton;

                return new CommVehicleConfig(name, seatResponse.SeatConfigData);
             }
           
                return  new CommVehicleConfig(name, response.SourceConfigs);
          
        }

        /// <summary>
        /// Returns 21 slots, each listing the sources a slot does not support. Slots 3–16 are seats
        /// taking SeatSource values, and 18–20 are switches taking SwitchSource values. Slots 0–2
        /// and 17 are always null.
        /// </summary>
        public IList<System.Collections.Generic.IList<object>> GetUnavailableSources()
        {
            var request = new GetSourceSupport();
            var response = _dispatcher.InitiateDialog(request);
            if (response is GetSourceSupportResponse)
            {
                var sourceSupport = (GetSourceSupportResponse)response;
                IList<object>[] results = new IList<object>[21];
                for (int seat = 0; seat < 3; seat++)
                    results[seat] = null;
                for (int seat = 3; seat < 17; seat++)
                {
                    List<object> resultList = new List<object>();
                    var support = sourceSupport.ElementAt(seat);
                    if (!support.IsCanSource)
                        resultList.Add(SeatSource.CAN);
                    if (!support.IsVMUXSource)
                        resultList.Add(SeatSource.VMUX);
                    // A seat with no pins supports none of the six pin pairs, so all six are
                    // listed.
                    if (support.PinCount == 0)
                        resultList.AddRange(new Object[] { SeatSource.B1_B12, SeatSource.B2_B11, SeatSource.B3_B10, SeatSource.B4_B9, SeatSource.B5_B8, SeatSource.B6_B7 });
                    results[seat] = resultList;
                }
                results[17] = null;
                for (int seat = 18; seat < 21; seat++)
                {
                    List<object> resultList = new List<object>();
                    var support = sourceSupport.ElementAt(seat);
                    if (!support.IsCanSource)
                        resultList.Add(SwitchSource.CAN);
                    if (!support.IsVMUXSource)
                        resultList.Add(SwitchSource.VMUX);
                    if (support.PinCount == 0)
                        resultList.Add(SwitchSource.PIN);
                    results[seat] = resultList;
                }
                return results;
            }
            else if (response == null || response is Error)
            {
                // With no reply or an Error reply, every seat is reported as lacking only CAN, and
                // the switch slots are left null.
                IList<object>[] results = new IList<object>[21];
                for (int seat = 0; seat < 3; seat++)
                    results[seat] = null;
                for (int seat = 3; seat < 17; seat++)
                    results[seat] = new Object[] { SeatSource.CAN };
                for (int seat = 17; seat < 21; seat++)
                    results[seat] = null;

                return results;

            }

            throw new InvalidOperationException("GetUnavailableSources:GetSourceSupport recieved an unrecognized response: " + response.GetType());
        }



        /// <summary>
        /// Sends the PC's current time converted to UTC.
        /// </summary>
        public void SynchTime()
        {
            var request = new SetDateTime(DateTime.Now.ToUniversalTime());
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
        }

        /// <summary>
        /// The serial number is part of the reset request. A missing serial reply throws a plain
        /// ApplicationException instead of the timeout singleton.
        /// </summary>
        public void ResetPassword()
        {
            var query = new GetSerialNumber();
            var sn = _dispatcher.InitiateDialog(query) as GetSerialnumberResponse;
            if (sn == null)
                throw new ApplicationException("ResetPassword failed.");

            var request = new ResetPassword(sn.SerialNumber);
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
        }

        public void SetFriendlyName(String friendlyName)
        {
            var request = new SetFriendlyName(friendlyName);
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
        }

        /// <summary>
        /// The serial number is signed by the internal native helper into a 128-byte signature,
        /// which is sent with it.
        /// </summary>
        public void SetSerialNumber(String serialNumber)
        {
            byte[] signature = SignMessage(serialNumber);

            var request = new SetSerialSignature(serialNumber, signature);
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
        }

        /// <summary>
        /// Only the parts that are non-null are written. The switches are merged into a
        /// CommVehicleSwitches holder first. When all of its Other values are null, the older
        /// seat-config command is enough; otherwise the source-config command is used, and an Error
        /// reply throws.
        /// </summary>
        public void SetVehicleConfig(IVehicleConfig vehicleConfig)
        {
            if (vehicleConfig.FriendlyName != null)
                SetFriendlyName(vehicleConfig.FriendlyName);
            if (vehicleConfig.VehicleSwitches != null)
            {
                var switchHolder = new CommVehicleConfig.CommVehicleSwitches();
                switchHolder.Merge(vehicleConfig.VehicleSwitches);
                   
                if (switchHolder.Other.All(value => value == null))
                {
                    var request = new SetSeatConfig(switchHolder.GetSeatConfigData());
                    var response = _dispatcher.InitiateDialog(request);
                    if (response == null)
                        throw CommunicationsTimeoutException.Singleton;
                }
                else
                {
                    var request = new SetSourceConfig(switchHolder.GetSourceConfigData());
                    var response = _dispatcher.InitiateDialog(request);
                    if (response == null)
                        throw CommunicationsTimeoutException.Singleton;
                    if (response is Error)
                        throw new ApplicationException("The set source configuration command failed.");
                }
            }
        }

        /// <summary>
        /// Sends only the 20-byte hash of the new password; a hash stored in the configuration file
        /// is not updated here.
        /// </summary>
        public void SetPassword(String password)
        {
            var request = new ChangePassword(HashPassword(password));
            var response = _dispatcher.InitiateDialog(request);
            if (response == null)
                throw CommunicationsTimeoutException.Singleton;
        }
 
        /// <summary>
        /// Called from the dispatcher's receiving side. Data and end messages are handled under the
        /// transfer lock here, and HandleAsynchNack takes the same lock itself.
        /// </summary>
        private void Dispatcher_AsynchronousMessageReceived(IMessage message)
        {
            if (message is DataTransfer)
            {
                lock (_dataTransferSynch)
                {
                    FirstDataTransferReceived = true;
                    HandleDataTransfer((DataTransfer)message);
                }
            }
            else if (message is EndSequenceMessage)
            {
                lock (_dataTransferSynch)
                    HandleEndSequence((EndSequenceMessage)message);
            }
            else if (message is Nack)
            {
                HandleAsynchNack((Nack)message);
            }
        }

        /// <summary>
        /// Setting AutoReset on a running System.Timers.Timer reprograms its countdown. Toggling it
        /// therefore pushes the next ping a full second after any message sent.
        /// </summary>
        void Dispatcher_MessageSent(IMessage obj)
        {
            if (_heartbeatTimer != null)
            {
                _heartbeatTimer.AutoReset = false;
                _heartbeatTimer.AutoReset = true;
            }
        }

        /// <summary>
        /// Accepts a packet only when its number is one past the last accepted one. Any gap goes to
        /// HandleDataTransferError instead of writing. Values are written only when they change
        /// within the packet, and every supported value is written for the packet's first record,
        /// because the states below start afresh for each packet.
        /// </summary>
        private void HandleDataTransfer(DataTransfer transfer)
        {

            Trace.WriteLine("\nSequence = " + transfer.SequenceNumber + " Rec Count = " + transfer.Records.Count + "\n");

            // The byte cast wraps the counter, so after 255 the next expected number is 0. The
            // counter is updated even when the check fails.
            if (transfer.SequenceNumber != (_dataTransferSequence = (byte)(_dataTransferSequence + 1)))
            {
                HandleDataTransferError();
                return;
            }

            bool absState = false, masterState = false, parkState = false, serviceState = false;
            ushort engState = 0;
            byte[] seatState = new byte[14];
            ushort lastSpeed = 0;
            ushort speed = 0;
            byte throttle = 0;
            for (int i = 0; i < transfer.Records.Count; i++)
            {
                var rec = transfer.Records[i];
                if ((i == 0 || absState != rec.ABS) && _support.ABS)
                {
                    absState = rec.ABS;
                    _writer.Add(new ABSRecord(rec.DateTime, rec.ABS));

                }
                if ((i == 0 || masterState != rec.EmergencyMaster) && _support.EMaster)
                {
                    masterState = rec.EmergencyMaster;
                    _writer.Add(new EmergencyMasterRecord(rec.DateTime, rec.EmergencyMaster));
                }
                if ((i == 0 || engState != rec.EngineSpeed) && _support.EngineSpeed)
                {
                    engState = rec.EngineSpeed;
                    // Raw engine speed is divided by 8; for example, 6400 is written as 800.
                    _writer.Add(new EngineRPMRecord(rec.DateTime, rec.EngineSpeed >= VALID_THRESHOLD_16 ? 0.0f : rec.EngineSpeed / 8.0f));
                }
                if ((i == 0 || parkState != rec.ParkBrake) && _support.ParkBrake)
                {
                    parkState = rec.ParkBrake;
                    _writer.Add(new ParkBrakeRecord(rec.DateTime, rec.ParkBrake));
                }
                for (ushort seat = 0; seat < seatState.Length; seat++)
                {
                    if ((i == 0 || seatState[seat] != rec.SeatStates[seat]) && _support.Seats[seat])
                    {
                        seatState[seat] = rec.SeatStates[seat];
                        // SeatStates carries one byte per seat, and the loop covers 14 seats.
                        _writer.Add(new SeatStateRecord(rec.DateTime, (SeatStateRecord.SeatState)Enum.ToObject(typeof(SeatStateRecord.SeatState), rec.SeatStates[seat]), seat));
                    }
                }
                if ((i == 0 || serviceState != rec.ServiceBrake) && _support.ServiceBrake)
                {
                    serviceState = rec.ServiceBrake;
                    _writer.Add(new ServiceBrakeRecord(rec.DateTime, rec.ServiceBrake));
                }
                if ((i == 0 || throttle != rec.Throttle) && _support.Throttle)
                {
                    throttle = rec.Throttle;
                    // Raw throttle is divided by 250, so 125 is written as 0.5.
                    _writer.Add(new EngineThrottleRecord(rec.DateTime, rec.Throttle >= VALID_THRESHOLD_8 ? 0.0f : rec.Throttle / 250.0f));
                }
                // speed holds the previous sample and lastSpeed the one before it. Zero
                // acceleration and deceleration are written for the first record and when the
                // speed has just stopped changing. For example, samples 2560, 3072, 3072 give
                // zeros, then acceleration 512/256/35.28 ≈ 0.0567, then zeros again; a fourth 3072
                // writes nothing.
                if (_support.VehicleSpeed)
                {
                    ushort spd = rec.VehicleSpeed >= VALID_THRESHOLD_16 ? (ushort)0 : rec.VehicleSpeed;
                    if (i == 0 || (lastSpeed != speed && speed == spd))
                    {
                        _writer.Add(new AccelerationRecord(rec.DateTime, 0.0f));
                        _writer.Add(new DecelerationRecord(rec.DateTime, 0.0f));
                    }
                    else if (speed > spd)
                    {
                        _writer.Add(new DecelerationRecord(rec.DateTime, (speed - spd) / 256.0f / GRAVITATIONAL_CONSTANT_KMH_S));
                        _writer.Add(new AccelerationRecord(rec.DateTime, 0.0f));
                    }
                    else if (speed < spd)
                    {
                        _writer.Add(new AccelerationRecord(rec.DateTime, (spd - speed) / 256.0f / GRAVITATIONAL_CONSTANT_KMH_S));
                        _writer.Add(new DecelerationRecord(rec.DateTime, 0.0f));
                    }
                    lastSpeed = speed;
                    if (i == 0 || speed != spd)
                    {
                        speed = spd;
                        // Speed is written as the raw value divided by 256, so 3072 becomes 12.0.
                        _writer.Add(new VehicleSpeedRecord(rec.DateTime, spd / 256.0f));
                    }
                }
            }
            // Assumes the transfer holds at least one record. A restart resumes a second after the
            // last record written, or after the break time, so it continues after the gap.
            _lastDataTransferTime = transfer.Records[transfer.Records.Count - 1].DateTime;
            if (transfer.RecordBreakTime != DateTime.MinValue)
            {
                _writer.Add(new RecordBreak(transfer.RecordBreakTime));
                // A break time replaces the last record's time, so a restart resumes after the
                // break and not inside it.
                _lastDataTransferTime = transfer.RecordBreakTime;
            }
            _nextDataTransferTime = _lastDataTransferTime.AddSeconds(1);
            NotifyDataTransferProgress();
        }

        /// <summary>
        /// Reports the share of the requested span that has been written, measured in ticks from
        /// the start. For example, with start 10:00, writer end 12:00 and last time 11:00, the
        /// ratio is 0.5.
        /// </summary>
        private void NotifyDataTransferProgress()
        {
            float duration = _writer.End.Ticks - _firstDataTransferTime.Ticks;
            float progress = _lastDataTransferTime.Ticks - _firstDataTransferTime.Ticks;
            float ratio = progress / duration;
            if (DataTransferProgress != null)
                DataTransferProgress(ratio);
        }

        /// <summary>
        /// A Nack counts only while a transfer is running, which _nextDataTransferTime shows by not
        /// being MinValue. The transfer is then restarted from the last good time.
        /// </summary>
        private void HandleAsynchNack(Nack nack)
        {
            lock (_dataTransferSynch)
            {
                if (_nextDataTransferTime != DateTime.MinValue)
                {
                    // it is tempting to just resume the data transfer, and we
                    // could if the time comes back correct.. lets not make 
                    // that assumption, just in case there is a bug resuming.
                    // Restarting is slower, but more robust.
                    HandleDataTransferError();
                }
            }
        }


        /// <summary>
        /// Ends the transfer only when the end message is in sequence. It restarts the heartbeat,
        /// closes the writer and returns the times to MinValue so later Nacks are ignored, and then
        /// raises DataTransferComplete.
        /// </summary>
        private void HandleEndSequence(EndSequenceMessage message)
        {
            if (message.SequenceNumber != (_dataTransferSequence = (byte)(_dataTransferSequence + 1)))
            {
                HandleDataTransferError();
                return;
            }
            _heartbeatTimer.Start();  
            _writer.Dispose();
            _writer = null;
            _lastDataTransferTime = DateTime.MinValue;
            _nextDataTransferTime = DateTime.MinValue;
            _firstDataTransferTime = DateTime.MinValue;
            if (this.DataTransferComplete != null)
                this.DataTransferComplete();
        }
        /// <summary>
        /// Requests the data again from one second after the last good record up to the writer's
        /// End. The writer stays open, so the resent records are appended to the same recording.
        /// </summary>
        private void HandleDataTransferError()
        {

            NotifyDataTransferProgress();
            BeginDataTransfer request = new BeginDataTransfer(_nextDataTransferTime, _writer.End);
            IMessage response = null;
            // not sure why, but the vdr just hangs if we do this on the same thread
            ThreadPool.QueueUserWorkItem(delegate
            {
                response = _dispatcher.InitiateDialog(request);
                // Once the recorder has answered, its restarted transfer is numbered from 0 again.
                lock (_dataTransferSynch)
                    _dataTransferSequence = -1;
            });
        }

        public event Action<float> DataTransferProgress;
        public event Action DataTransferComplete;

        private void device_DeviceAvailability(object sender, DeviceAvailabilityEventArgs e)
        {
            // Once the device is removed, the dispatcher is stopped, unhooked and released, and
            // later calls on this flow will fail until InitDevice runs again. A device attached
            // earlier leaves the current one's dispatcher alone.
            if (e.Availablility == Availablility.UNAVAILABLE && sender == _device)
            {
                if (_dispatcher != null)
                {
                    _dispatcher.Stop();
                    UnhookDispatcher(_dispatcher);
                    _dispatcher.Dispose();
                    _dispatcher = null;
                }
            }
        }

        /// <summary>
        /// Deletes the partial recording of an unfinished transfer, if any; nothing happens when no
        /// writer is open.
        /// </summary>
        public void CleanUpAfterFatal()
        {
            if (_writer != null)
                _writer.Delete();
        }

        /// <summary>
        /// Releases the heartbeat, the writer and the dispatcher of the current device, without
        /// raising HeartbeatFailed. InitDevice calls this before it attaches a new device.
        /// </summary>
        public void Close()
        {
            _isVMUXBus = false;


            if (_heartbeatTimer != null)
            {
                _heartbeatTimer.Stop();
                _heartbeatTimer.Elapsed -= HeartbeatTimer_Elapsed;
                _heartbeatTimer.Dispose();
                _heartbeatTimer = null;
            }

            if (_writer != null)
                _writer.Dispose();

            if (_dispatcher != null)
            {
                UnhookDispatcher(_dispatcher);
            }

            if (_dispatcher != null)
                _dispatcher.Dispose();
        }


        /// <summary>
        /// The native routine fills a 20-byte buffer allocated here; the recorder's authentication
        /// and password-change requests carry this hash.
        /// </summary>
        public static byte[] HashPassword(String message)
        {
            byte[] buffer = new byte[20];
            HashPassword(message, buffer);
            return buffer;
        }

        /// <summary>
        /// Allocates the 160-byte buffer that the native routine fills; this is the size that is
        /// Base64-encoded into the configuration file.
        /// </summary>
        private static byte[] EncryptPasswordHash(string password, byte[] signature)
        {
            byte[] buffer = new byte[160];
            EncryptPasswordHash(password, signature, buffer);
            return buffer;
        }

        /// <summary>
        /// Recovers the 20-byte password hash from the stored bytes, using the serial number and
        /// the recorder's signature.
        /// </summary>
        private static byte[] DecryptPasswordHash(byte[] encryptedHash, string sigMessage, byte[] signature)
        {
            byte[] buffer = new byte[20];
            DecryptPasswordHash(encryptedHash, buffer, sigMessage, signature);
            return buffer;
        }

        /// <summary>
        /// Fills a 128-byte signature buffer through the internal native library; SetSerialNumber
        /// sends it with the serial number.
        /// </summary>
        private static byte[] SignMessage(String message)
        {
            byte[] buffer = new byte[128];
            SignMessage(message, buffer);
            return buffer;
        }
    }
}
