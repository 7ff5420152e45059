/*
 * Opens two of the viewer's forms and checks the text they show. The About dialog's labels are
 * read and its accept button is clicked from the callback given to Ui.Answer, after which
 * ShowDialog must return OK. The truck information form is shown for the single truck of a written
 * fire-run day; Application.DoEvents processes pending messages before its labels are read.
 */
using System.Linq;
using System.Windows.Forms;
using com.peldenia.PC.Util.Application;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.Viewer;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// The viewer's own forms that open here (its main form holds a WPF host, which Mono lacks).
    /// </summary>
    [TestFixture]
    public class ViewerTests
    {
        [Test]
        public void AboutShowsTheProgramAndCloses()
        {
            string product = null, version = null;
            Ui.Answer("About", about =>
            {
                product = Ui.Field<Label>(about, "_productLabel").Text;
                version = Ui.Field<Label>(about, "_versionLabel").Text;
                about.AcceptButton.PerformClick();
            });
            Assert.That(new AboutDialog().ShowDialog(), Is.EqualTo(DialogResult.OK));
            Assert.That(product, Is.Not.Empty);
            Assert.That(version, Does.StartWith("Version "));
        }

        [Test]
        public void TruckInformationShowsTheRecordedTruck()
        {
            // Writes a recording for one truck, so Trucks.Single() finds it.
            FireRunTests.WriteFireRunDay();
            using (FormTruckInformation form = new FormTruckInformation(VDRecordCache.Trucks.Single()))
            {
                form.Show();
                Application.DoEvents();
                Assert.That(Ui.Field<Label>(form, "lblTruckInfoName").Text, Is.EqualTo("Engine 3"));
                Assert.That(Ui.Field<Label>(form, "lblTruckInfoVDRSerial").Text, Is.EqualTo("VDR2000"));
                // The recording holds one download for this truck.
                Assert.That(Ui.Field<Label>(form, "lblTruckInfoNumOfDownloads").Text, Is.EqualTo("1"));
                form.Close();
            }
        }
    }
}
