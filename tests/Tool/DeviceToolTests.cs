using System;
using System.Linq;
using System.Windows.Forms;
using com.peldenia.PC.DeviceManagement;
using com.peldenia.PC.StandIn;
using com.peldenia.PC.Transports.VDR;
using com.peldenia.PC.VDR.Client;
using com.peldenia.PC.VDR.Configuration;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// The tool's device jobs through its own forms, with the recorder's stand-in registered as a
    /// plugged-in virtual port: one session, the jobs in the order a user does them.
    /// </summary>
    [TestFixture]
    public class DeviceToolTests : ToolFixture
    {
        StandInDevice _device;

        RecorderStandIn Recorder { get { return _device.Recorder; } }

        protected override void BeforeStart()
        {
            _device = new StandInDevice();
            // Switches may be wired or come over V-MUX or CAN; seats over V-MUX or pins.
            for (int i = 18; i < 21; i++)
                Recorder.SourceSupport[i] = SourceSupportField.VMUX_SOURCE_MASK | SourceSupportField.CAN_SOURCE_MASK | 1;
            // The key added here is the same one Stop removes, so the registration does not
            // outlive the fixture.
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Add("stand-in", _device);
        }

        public override void Stop()
        {
            // The base shutdown runs first, and only then is the port withdrawn from the registry.
            base.Stop();
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Remove("stand-in");
        }

        bool Connected()
        {
            // All three conditions must hold at once within Pump's default ten seconds; otherwise
            // this returns false. Waiting for the default cursor keeps the check from passing
            // while a job still shows a busy cursor.
            return Ui.Pump(() => Status == "Communicating with Engine 7" && DeviceView.FriendlyName != null && Config.Cursor == Cursors.Default);
        }

        void SignIn(string password)
        {
            // The answer is armed before the menu item is invoked, because its timer must already
            // be running when the password dialog's modal loop starts.
            Ui.Answer("Enter VDR Password", dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = password;
                dialog.AcceptButton.PerformClick();
            });
            Menu("_authenticateMenuItem");
        }

        [Test, Order(1)]
        public void ConnectsByItselfAndReadsTheRecorder()
        {
            // Passing Status as the failure message makes a failed wait report the last status
            // text seen.
            Assert.That(Connected(), Is.True, Status);
            Assert.That(Device.Text, Is.EqualTo("Engine 7"));
            Assert.That(Config.Text, Is.EqualTo("Untitled / Engine 7"));
            Assert.That(Ui.Field<Panel>(Config, "_transferPanel").Visible, Is.True);
            Assert.That(DeviceView.Visible, Is.True);
            Assert.That(DeviceView.FriendlyName, Is.EqualTo("Engine 7"));
            Assert.That(DeviceView.VehicleSwitches.Seats.Select(s => s.Source), Is.All.EqualTo(SeatSource.VMUX));
        }

        [Test, Order(3)]
        public void SignsInWithTheRightPasswordOnly()
        {
            string error = null;
            // The box is closed and its text captured from inside its own modal loop, so SignIn
            // can return.
            Ui.CloseMessageBox("Authentication Failed", text => error = text);
            SignIn("wrong");
            Assert.That(Ui.Pump(() => error != null), Is.True);
            Assert.That(error, Does.Contain("Unable to authenticate."));
            // A rejected password leaves the link connected but not authenticated.
            Assert.That(Status, Is.EqualTo("Communicating with Engine 7"));

            SignIn("password");
            Assert.That(Ui.Pump(() => Status == "Authenticated to Engine 7"), Is.True, Status);
        }

        [Test, Order(4)]
        public void WritesTheFileToTheRecorderAndReadsItBack()
        {
            // This depends on the Order 3 test having signed in.
            Assert.That(Status, Is.EqualTo("Authenticated to Engine 7"));
            OpenFile(ConfigToolTests.CONFIG);
            Menu("_synchTimeMenuItem");
            // The clock is moved far from the present, so the check after the write passes only if
            // the write sets the recorder's time.
            Recorder.Clock = new DateTime(2001, 1, 1);

            Ui.Field<Button>(Config, "_writeButton").PerformClick();
            // WaitOne(0) only tests the Working handle and does not block; the loop keeps pumping
            // until the handle is set.
            Assert.That(Ui.Pump(() => Recorder.FriendlyName == "Engine 7" && Recorder.Received.Contains(CommandValue.SET_DATE_TIME)
                && DeviceView.VehicleSwitches.Seats.Last().Source == SeatSource.B6_B7 && Config.Cursor == Cursors.Default
                // The write's Finish queues the read-back; the tool is idle once its queue has drained.
                && MainForm.ApplicationThreadManager.Working.WaitOne(0)), Is.True);
            Assert.That(Recorder.Received, Does.Contain(CommandValue.SET_SOURCE_CONFIG));
            // The clock is compared with UtcNow and allowed five seconds either way.
            Assert.That(Recorder.Clock - DateTime.UtcNow, Is.LessThan(TimeSpan.FromSeconds(5)).And.GreaterThan(TimeSpan.FromSeconds(-5)));
            // The device column shows what the recorder now holds.
            ISeatPinConfig first = (ISeatPinConfig)DeviceView.VehicleSwitches.Seats.First();
            // The expected values in the device column come from the file opened above.
            Assert.That(first.Source, Is.EqualTo(SeatSource.B1_B12));
            Assert.That(first.BeltPolarity, Is.EqualTo(Polarity.BATTERY));
            Assert.That(DeviceView.VehicleSwitches.Seats.ElementAt(1).Source, Is.EqualTo(SeatSource.NONE));
            Assert.That(DeviceView.VehicleSwitches.Other.Select(o => o.Source), Is.EqualTo(new[] { SwitchSource.PIN, SwitchSource.CAN, SwitchSource.NONE }));
        }

        [Test, Order(2)]
        public void ReadCopiesTheRecorderIntoTheFile()
        {
            // This runs second, before the sign-in, so reading works while the status is only
            // "Communicating".
            Assert.That(Connected(), Is.True, Status);
            Ui.Field<Button>(Config, "_readButton").PerformClick();
            Assert.That(FileView.FriendlyName, Is.EqualTo("Engine 7"));
            Assert.That(FileView.VehicleSwitches.Seats.Select(s => s.Source), Is.All.EqualTo(SeatSource.VMUX));
            // The asterisk marks the untitled file as changed by the read.
            Assert.That(Config.Text, Is.EqualTo("Untitled* / Engine 7"));
        }

        [Test, Order(5)]
        public void LostLinkGoesBackToIdle()
        {
            Recorder.IsSilent = true;
            Assert.That(Ui.Pump(() => Status == "Idle", 15000), Is.True, Status);
            Assert.That(DeviceView.Visible, Is.False);
            Assert.That(Device.Text, Is.EqualTo("<No Selection>"));
        }

        [Test, Order(6)]
        public void SilentRecorderFailsAndCanBeChosenAgain()
        {
            // The device list is a private field of the control view, reached by reflection.
            DeviceView devices = Ui.Field<DeviceView>(Device.DeviceControlView, "_deviceView");
            devices.SelectDevice(_device);
            // The silent recorder is selected first; only after the failure status appears is it
            // made to answer and selected again.
            Assert.That(Ui.Pump(() => Status.StartsWith("Failed to communicate."), 20000), Is.True, Status);
            Recorder.IsSilent = false;
            devices.SelectDevice(_device);
            Assert.That(Connected(), Is.True, Status);
        }
    }

    /// <summary>
    /// Two recorders plugged in: after the first one's link is lost and the second is connected,
    /// unplugging the first leaves the second connected.
    /// </summary>
    [TestFixture]
    public class TwoRecorderToolTests : ToolFixture
    {
        StandInDevice _first = new StandInDevice(), _second = new StandInDevice();

        protected override void BeforeStart()
        {
            // The distinct name lets the status text show which recorder is connected.
            _second.Recorder.FriendlyName = "Engine 8";
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Add("stand-in", _first);
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Add("stand-in 2", _second);
        }

        public override void Stop()
        {
            base.Stop();
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Remove("stand-in");
            DeviceInterfaceBase<Virtual.SerialCommDevice>.DeviceInterfaces.Remove("stand-in 2");
        }

        [Test]
        public void UnpluggingAnEarlierRecorderLeavesTheNewOneConnected()
        {
            DeviceView devices = Ui.Field<DeviceView>(Device.DeviceControlView, "_deviceView");
            devices.SelectDevice(_first);
            Assert.That(Ui.Pump(() => Status == "Communicating with Engine 7"), Is.True, Status);
            _first.Recorder.IsSilent = true;
            Assert.That(Ui.Pump(() => Status == "Idle", 15000), Is.True, Status);

            devices.SelectDevice(_second);
            Assert.That(Ui.Pump(() => Status == "Communicating with Engine 8" && Config.Cursor == Cursors.Default), Is.True, Status);
            Ui.Unplug(_first);
            // Pumping for one second gives the unplug event time to take effect before the status
            // is checked.
            Ui.Pump(1000);
            Assert.That(Status, Is.EqualTo("Communicating with Engine 8"));
        }
    }
}
