// The recorder stand-in's start: plugs a StandInDevice in as a virtual serial port, then runs the
// configuration tool's own Program.Main unchanged, so the tool lists the stand-in and talks to it.
using System;
using System.IO;
using com.peldenia.PC.DeviceManagement;

namespace com.peldenia.PC.StandIn
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Add("stand-in", new StandInDevice());
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "com.peldenia.PC.VDR.Configuration.exe"));
        }
    }
}
