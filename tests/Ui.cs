using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// Drives forms on the test thread: pumps messages, reads private controls, and answers the
    /// modal boxes and dialogs the product shows.
    /// </summary>
    static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Pumps messages until the condition holds; false when it did not within the time.
        /// </summary>
        public static bool Pump(Func<bool> until, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            Pump(() => false, milliseconds);
        }

        /// <summary>
        /// Answers the next open form whose title is the given one, once it shows, from inside the
        /// modal loop that shows it.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(string title, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the next file dialog with a path and its OK button (Open or Save).
        /// </summary>
        public static void AnswerFileDialog(string title, string path)
        {
            Answer(title, dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        /// <summary>
        /// Answers the next message box with the given caption by closing it, and records its text.
        /// </summary>
        public static void CloseMessageBox(string caption, Action<string> text = null)
        {
            Answer(caption, box =>
            {
                if (text != null)
                    text(string.Join("\n", box.Controls.Cast<Control>().Select(c => c.Text)) + ReadMessage(box));
                box.Close();
            });
        }

        /// <summary>
        /// Raises a device's own unplugged event, as the device manager does when it is removed.
        /// </summary>
        public static void Unplug(DeviceManagement.IDeviceInterface device)
        {
            FieldInfo handlers = typeof(DeviceManagement.DeviceInterfaceBase<Virtual.SerialCommDevice>).GetField("DeviceAvailability", BindingFlags.Instance | BindingFlags.NonPublic);
            object removed = Activator.CreateInstance(typeof(DeviceManagement.DeviceAvailabilityEventArgs), BindingFlags.Instance | BindingFlags.NonPublic,
                null, new object[] { null, DeviceManagement.Availablility.UNAVAILABLE }, null);
            ((EventHandler<DeviceManagement.DeviceAvailabilityEventArgs>)handlers.GetValue(device))(device, (DeviceManagement.DeviceAvailabilityEventArgs)removed);
        }

        static string ReadMessage(Form box)
        {
            // Mono's message box paints its text; it keeps it in a field.
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? "" : "\n" + field.GetValue(box);
        }
    }
}
