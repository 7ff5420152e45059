/*
 * Turns the semicolon-separated port list in the application settings into selectable serial
 * devices, one per distinct name. The public parameterless instance only enumerates;
 * GetDeviceInterfaces builds private instances that carry a port name. BuildMessageDispatcher uses
 * that instance's port name, which is null on a parameterless instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using com.peldenia.PC.Util;
using com.peldenia.PC.Transports;
using com.peldenia.PC.DeviceManagement;

namespace com.peldenia.PC.Virtual
{
  public class SerialCommDevice : DeviceInterfaceBase<SerialCommDevice>
  {
    // LocalConfig IDs.
    private const string PORT_NAMES = "LiteralPortNames";

    // Members.
    private string _portName = null;

    #region Constructor.

    public SerialCommDevice()
    {
    }

    /// <summary>
    /// Only GetDeviceInterfaces calls this, so each enumerated device holds its trimmed configured
    /// name.
    /// </summary>
    private SerialCommDevice(string portName)
    {
      _portName = portName;
    }

    #endregion Constructor.

    #region Properties.

    public override Image Image
    {
      get
      {
        return Shell32Icon.GetSmallIcon(16, "setupapi.dll").ToBitmap();
      }
    }

    public string PortName
    {
      get { return _portName; }
    }

    public override string Name
    {
      get { return _portName; }
    }

    public override bool IsAvailable
    {
      // Reported available without checking whether the port exists.
      get { return true; }
    }

    #endregion Properties.

    #region Overrides of DeviceManagement.DeviceInterfaceBase.

    protected override Dictionary<string, SerialCommDevice> GetDeviceInterfaces()
    {
      Dictionary<string, SerialCommDevice> deviceInterfaces = new Dictionary<string, SerialCommDevice>();

      // Read configuration for the port name list.
      string portNames = ConfigurationManager.AppSettings[PORT_NAMES];
      // A missing setting yields an empty dictionary, not an error.
      if (portNames != null)
      {
        // Each entry of the semicolon-separated list becomes one device keyed by its trimmed
        // text; empty entries, as from a trailing semicolon, and repeated names are skipped.
        foreach(string entry in portNames.Split(new char[] { ';' }))
        {
          string name = entry.Trim();
          if (name.Length > 0 && !deviceInterfaces.ContainsKey(name))
            deviceInterfaces.Add(name, new SerialCommDevice(name));
        }
      }

      return deviceInterfaces;
    }

    public override MessageDispatcher BuildMessageDispatcher()
    {
      // The port settings are fixed for every device: 9600 baud, no parity, 8 data bits, one stop
      // bit and no handshake, with a two-second timespan passed to the dispatcher.
      return new WaitingMessageDispatcher(
          null,
          new SerialCommTransceiver(PortName, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One, System.IO.Ports.Handshake.None),
          TimeSpan.FromSeconds(2.0));
    }

    #endregion Overrides of DeviceManagement.DeviceInterfaceBase.
  }
}
