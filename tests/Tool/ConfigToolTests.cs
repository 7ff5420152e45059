/*
 * Starts the configuration tool once per fixture, finds its config and device child forms through
 * their private fields, and closes each "Error" box it sees while keeping its text, so that the
 * teardown of the test that showed it fails. Menu clicks a menu item by its field name, and
 * OpenFile answers the open dialog and then clicks Open. ConfigToolTests runs its tests in order
 * in one session, and each test inherits the forms the last one left: the starting state, an
 * open-edit-save-reopen round trip, a malformed file, and sources a recorder cannot use. Stop
 * waits for work still running, closes the tool and puts the test config back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using com.peldenia.PC.VDR.Client;
using com.peldenia.PC.VDR.Configuration;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// The configuration tool's forms as its Program builds them (under Xvfb): one session of the
    /// tool for the fixture, its tests run in order.
    /// </summary>
    public abstract class ToolFixture
    {
        /// <summary>
        /// The first and last seats are pin-wired with different polarities and normal modes, and
        /// the seats between name only a source; the other switches are a pin-wired one, a CAN one
        /// and NONE. The tests check these values after an open and after a save and reopen.
        /// </summary>
        internal const string CONFIG = @"<?xml version=""1.0"" encoding=""utf-8""?>
<VehicleConfig>
  <FriendlyName>Engine 7</FriendlyName>
  <VehicleSwitches>
    <Seats>
      <PinConfig><Source>B1_B12</Source><BeltPolarity>BATTERY</BeltPolarity><OccupiedPolarity>GROUND</OccupiedPolarity><BeltNormal>NC</BeltNormal><OccupiedNormal>NO</OccupiedNormal></PinConfig>
      <SourceConfig><Source>NONE</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <SourceConfig><Source>VMUX</Source></SourceConfig>
      <PinConfig><Source>B6_B7</Source><BeltPolarity>GROUND_OR_BATTERY</BeltPolarity><OccupiedPolarity>BATTERY</OccupiedPolarity><BeltNormal>NO</BeltNormal><OccupiedNormal>NC</OccupiedNormal></PinConfig>
    </Seats>
    <Other>
      <PinConfig><Source>PIN</Source><Polarity>GROUND</Polarity><Normal>NC</Normal></PinConfig>
      <SourceConfig><Source>CAN</Source></SourceConfig>
      <SourceConfig><Source>NONE</Source></SourceConfig>
    </Other>
  </VehicleSwitches>
</VehicleConfig>";

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it only closes boxes while a test is
        /// pumping messages.
        /// </summary>
        Timer _errorCloser;
        /// <summary>
        /// The timer fills this list and NoErrors drains it after each test.
        /// </summary>
        List<string> _errors;
        internal MainForm Main;
        internal ConfigForm Config;
        internal DeviceForm Device;
        /// <summary>
        /// Each fixture has a unique folder under the temp "vdrtests" folder for the files it
        /// writes and opens.
        /// </summary>
        protected string Folder;

        /// <summary>
        /// Runs before the tool's forms are built.
        /// </summary>
        protected virtual void BeforeStart() { }

        /// <summary>
        /// The order matters: BeforeStart runs before anything is built, the shared statics are
        /// reset before MainForm exists, and the error closer runs before the form shows.
        /// </summary>
        [OneTimeSetUp]
        public void Start()
        {
            BeforeStart();
            // A fresh process's services: the last test's worker thread may still be ending.
            MainForm.CommunicationsFlow = new VDR.Flow.CommunicationsFlow();
            MainForm.ApplicationThreadManager = new Util.Application.ApplicationThreadManager();
            // The seat views of the last test's forms still listen to this static event.
            typeof(SeatsView).GetField("UnavailableSourcesSet", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // This clears any sources that an earlier session left marked as unavailable.
            SeatsView.UnavailableSources = null;
            Folder = Path.Combine(Path.GetTempPath(), "vdrtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            _errors = new List<string>();
            _errorCloser = new Timer { Interval = 200 };
            _errorCloser.Tick += delegate
            {
                // ToList copies the matching forms first, because closing a box changes
                // Application.OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Error" && f.Visible).ToList())
                {
                    // The box keeps its message in a private field, which is read before the box
                    // closes.
                    _errors.Add(Ui.Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            _errorCloser.Start();
            Main = new MainForm();
            Main.Show();
            // The child forms come into being after Show, so the test pumps messages until the
            // config form exists and the device form is visible, and fails if that never happens.
            Assert.That(Ui.Pump(() => Ui.Field<ConfigForm>(Main, "_configForm") != null && Ui.Field<DeviceForm>(Main, "_deviceForm").Visible), Is.True);
            Config = Ui.Field<ConfigForm>(Main, "_configForm");
            Device = Ui.Field<DeviceForm>(Main, "_deviceForm");
        }

        /// <summary>
        /// No error box showed during the test.
        /// </summary>
        [TearDown]
        public void NoErrors()
        {
            // The list is copied and cleared before the assert, so a failing test's boxes are not
            // reported again after the next test.
            List<string> errors = new List<string>(_errors);
            _errors.Clear();
            Assert.That(errors, Is.Empty, "error boxes");
        }

        /// <summary>
        /// Subclasses may override Stop; this version waits up to 15 s for a connection or read to
        /// end, then closes the tool.
        /// </summary>
        [OneTimeTearDown]
        public virtual void Stop()
        {
            // Work still running (a connection, a read) finishes before the forms go.
            Ui.Pump(() => Status != "Communicating..." && Config.Cursor == Cursors.Default, 15000);
            // The tool stops its services when it has closed, which may come in a later message.
            bool closed = false;
            // The handler is attached before Close so that a close finishing at once is not
            // missed.
            Main.FormClosed += delegate { closed = true; };
            Main.Close();
            Assert.That(Ui.Pump(() => closed), Is.True, "the tool closes");
            Main.Dispose();
            // The error closer goes last, so any box shown while the tool closes is still closed.
            _errorCloser.Dispose();
            // The tool may have saved settings during the session, so the test config is written
            // back.
            EntryPoint.RestoreConfig();
        }

        /// <summary>
        /// These properties read the fields on each access rather than caching them, so they follow
        /// whatever view the form holds after an open or a new file.
        /// </summary>
        internal ConfigView FileView { get { return Ui.Field<ConfigView>(Config, "_fileConfigView"); } }

        internal ConfigView DeviceView { get { return Ui.Field<ConfigView>(Config, "_deviceConfigView"); } }

        internal string Status { get { return Ui.Field<ToolStripStatusLabel>(Device.DeviceControlView, "_statusLabel").Text; } }

        /// <summary>
        /// DoEvents lets the messages the click posts run before the test goes on.
        /// </summary>
        internal void Menu(string item)
        {
            Ui.Field<ToolStripMenuItem>(Main, item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// The file name is unique so that repeated opens never clash; the dialog answer is queued
        /// before the click because the dialog blocks until it is answered.
        /// </summary>
        internal string OpenFile(string xml)
        {
            string path = Path.Combine(Folder, "truck" + Guid.NewGuid().ToString("N") + ".vdrconfig");
            File.WriteAllText(path, xml);
            Ui.AnswerFileDialog("Open", path);
            Menu("_openMenuItem");
            return path;
        }

    }

    /// <summary>
    /// The tool's file jobs, without a recorder.
    /// </summary>
    [TestFixture]
    public class ConfigToolTests : ToolFixture
    {
        [Test, Order(1)]
        public void OpensWithTheDevicePaneAndAnUntitledConfiguration()
        {
            // The first test sees the tool as Start left it, before any file is opened.
            Assert.That(Status, Is.EqualTo("Idle"));
            DeviceView devices = Ui.Field<DeviceView>(Device.DeviceControlView, "_deviceView");
            Assert.That(devices.Nodes[0].Text, Is.EqualTo("Installed VDR Devices"));
            Assert.That(Device.Text, Is.EqualTo("<No Selection>"));
            Assert.That(Config.Text, Is.EqualTo("Untitled"));
            Assert.That(Main.MdiChildren, Is.EquivalentTo(new Form[] { Config, Device }));
            Assert.That(FileView.FriendlyName, Is.Null);
            Assert.That(FileView.VehicleSwitches, Is.Null);
            // The device pane keeps the sizes it is laid out with.
            Assert.That(Device.DeviceControlView.Controls.Find("FriendlyNameWriteButton", true).Single().Width, Is.GreaterThan(0));

            // A seat view made read-only before it first shows stays so.
            using (Form form = new Form())
            {
                // IsReadOnly is set before the view is added and shown; Pump(200) lets it lay out
                // before the check.
                SeatView seat = new SeatView { IsReadOnly = true };
                form.Controls.Add(seat);
                form.Show();
                Ui.Pump(200);
                Assert.That(seat.IsReadOnly, Is.True);
            }
        }

        [Test, Order(2)]
        public void OpensEditsSavesAndReadsBackAFile()
        {
            // The window title becomes the file name without its extension.
            string path = OpenFile(CONFIG);
            Assert.That(Config.Text, Is.EqualTo(Path.GetFileNameWithoutExtension(path)));
            Assert.That(FileView.FriendlyName, Is.EqualTo("Engine 7"));
            ISeatPinConfig first = (ISeatPinConfig)FileView.VehicleSwitches.Seats.First();
            Assert.That(first.Source, Is.EqualTo(SeatSource.B1_B12));
            Assert.That(first.BeltPolarity, Is.EqualTo(Polarity.BATTERY));
            Assert.That(first.BeltNormal, Is.EqualTo(NormalMode.NC));
            Assert.That(FileView.VehicleSwitches.Seats.Last().Source, Is.EqualTo(SeatSource.B6_B7));
            Assert.That(FileView.VehicleSwitches.Other.Select(o => o.Source), Is.EqualTo(new[] { SwitchSource.PIN, SwitchSource.CAN, SwitchSource.NONE }));

            // Editing a seat's source, its pins and the name each mark the document dirty.
            SeatsView seats = Ui.Field<SeatsView>(FileView, "_seatsView");
            SeatView secondSeat = Ui.Field<SeatView>(seats, "_seat1View");
            // Changing the source through the live config is enough to add "*" to the title.
            secondSeat.EncapsulatedSeatConfig.Source = SeatSource.B3_B10;
            Assert.That(Config.Text, Does.EndWith("*"));

            string copy = Path.Combine(Folder, "copy.vdrconfig");
            Ui.AnswerFileDialog("Save As", copy);
            // Save As renames the document to "copy" and clears the "*".
            Menu("_saveAsMenuItem");
            Assert.That(Config.Text, Is.EqualTo("copy"));
            ((SeatPinConfig)secondSeat.EncapsulatedSeatConfig).OccupiedPolarity = Polarity.BATTERY;
            Assert.That(Config.Text, Is.EqualTo("copy*"));
            Menu("_saveMenuItem");
            Assert.That(Config.Text, Is.EqualTo("copy"));
            // Typing in the name box marks the document dirty, as a seat edit does.
            Ui.Field<TextBox>(Ui.Field<FriendlyNameView>(FileView, "_friendlyNameView"), "_valueBox").Text = "Ladder 2";
            Assert.That(Config.Text, Is.EqualTo("copy*"));
            Menu("_saveMenuItem");

            // New goes back to "Untitled" with no configuration, so the reopen below can only get
            // its values from the saved file.
            Menu("_newMenuItem");
            Assert.That(Config.Text, Is.EqualTo("Untitled"));
            Assert.That(FileView.FriendlyName, Is.Null);

            Ui.AnswerFileDialog("Open", copy);
            Menu("_openMenuItem");
            Assert.That(FileView.FriendlyName, Is.EqualTo("Ladder 2"));
            ISeatPinConfig second = (ISeatPinConfig)FileView.VehicleSwitches.Seats.ElementAt(1);
            Assert.That(second.Source, Is.EqualTo(SeatSource.B3_B10));
            Assert.That(second.OccupiedPolarity, Is.EqualTo(Polarity.BATTERY));
            Assert.That(((ISeatPinConfig)FileView.VehicleSwitches.Seats.Last()).OccupiedNormal, Is.EqualTo(NormalMode.NC));
            Assert.That(((ISwitchPinConfig)FileView.VehicleSwitches.Other.First()).Normal, Is.EqualTo(NormalMode.NC));

            XmlDocument saved = new XmlDocument();
            saved.Load(copy);
            // The save keeps every seat entry of the opened file, 14 in all.
            Assert.That(saved.DocumentElement.SelectNodes("VehicleSwitches/Seats/*").Count, Is.EqualTo(14));
        }

        [Test, Order(3)]
        public void MalformedFileShowsAnErrorAndKeepsTheForm()
        {
            OpenFile(CONFIG);
            string title = Config.Text;
            string error = null;
            // The message box handler is set up before the open that shows the box, and it keeps
            // the box's text.
            Ui.CloseMessageBox("File Error", text => error = text);
            // The XML is cut off partway through and names an unknown source.
            OpenFile("<VehicleConfig><FriendlyName>Broken</FriendlyName><VehicleSwitches><Seats><SourceConfig><Source>NOWHERE");
            Assert.That(error, Does.Contain("Error occured while opening file."));
            // After the failed open the title and the name are still those of the file opened
            // first.
            Assert.That(Config.Text, Is.EqualTo(title));
            Assert.That(FileView.FriendlyName, Is.EqualTo("Engine 7"));
        }

        /// <summary>
        /// The config's private map from property name to the values it may not take.
        /// </summary>
        static Dictionary<string, IList<object>> Disallowed(object config)
        {
            return Ui.Field<Dictionary<string, IList<object>>>(config, "DisallowedPropertyValues");
        }

        /// <summary>
        /// What a recorder cannot use: the first seat's and the E-master's pins become unavailable
        /// (they fall back, and the live configs keep the restriction), then the E-master itself;
        /// a file saved so keeps each switch in its place.
        /// </summary>
        [Test, Order(4)]
        public void UnavailableSourcesStayWithTheLiveConfigs()
        {
            OpenFile(CONFIG);
            // Index 3 restricts the first seat and index 18 the first other switch, as the
            // assertions below check; every other entry allows all sources.
            IList<object>[] unavailable = Enumerable.Range(0, 21).Select(i => (IList<object>)new object[0]).ToArray();
            unavailable[3] = new object[] { SeatSource.B1_B12 };
            unavailable[18] = new object[] { SwitchSource.PIN };
            SeatsView.UnavailableSources = unavailable;
            object seat = FileView.VehicleSwitches.Seats.First(), eMaster = FileView.VehicleSwitches.Other.First();
            // With B1_B12 disallowed, the first seat falls back to NONE.
            Assert.That(((ISwitch<SeatSource>)seat).Source, Is.EqualTo(SeatSource.NONE));
            Assert.That(Disallowed(seat)["Source"], Is.EqualTo(new object[] { SeatSource.B1_B12 }));
            Assert.That(Disallowed(eMaster)["Source"], Is.EqualTo(new object[] { SwitchSource.PIN }));

            // The file is reopened so the save starts from the seats as written, with index 18 set
            // to null this time.
            OpenFile(CONFIG);
            unavailable[18] = null;
            SeatsView.UnavailableSources = unavailable;
            string path = Path.Combine(Folder, "unsupported.vdrconfig");
            Ui.AnswerFileDialog("Save As", path);
            Menu("_saveAsMenuItem");
            Ui.AnswerFileDialog("Open", path);
            Menu("_openMenuItem");
            // After the round trip the first other switch reads back as null, while CAN and NONE
            // keep their places.
            Assert.That(FileView.VehicleSwitches.Other.Select(o => o == null ? (SwitchSource?)null : o.Source),
                Is.EqualTo(new SwitchSource?[] { null, SwitchSource.CAN, SwitchSource.NONE }));
            // Every source is allowed again for the rest of the session.
            SeatsView.UnavailableSources = Enumerable.Range(0, 21).Select(i => (IList<object>)new object[0]).ToArray();
        }
    }
}
