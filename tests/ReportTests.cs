/*
 * Builds a summary report from hand-made data at day, hour and minute level, has it write a PDF to
 * a path given through the save dialog, and checks the PDF for its headings and values. Line
 * builds the summary rows, and PdfText decodes every stream in the PDF so the test can search the
 * text that the pages show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.peldenia.PC.VDR;
using com.peldenia.PC.VDR.PDF;
using iTextSharp.text.pdf;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    [TestFixture]
    public class ReportTests
    {
        /// <summary>
        /// ABS is taken as an object, so the daily and hourly rows can pass a number and the minute
        /// row a bool; the other fields are fixed, so 0.25 acceleration is expected as "0.3" and
        /// throttle 0.875 as "87.5%".
        /// </summary>
        static SummaryLine Line(float speed, float throttle, object abs)
        {
            SummaryLine line = new SummaryLine();
            line.Add(MsgID.VSPEED, speed);
            line.Add(MsgID.ACCELERATION, 0.25f);
            line.Add(MsgID.DECELERATION, 0.5f);
            line.Add(MsgID.ENGINERPM, 2150f);
            line.Add(MsgID.THROTTLE, throttle);
            line.Add(MsgID.ABS, abs);
            line.Add(MsgID.EMASTER, 3);
            line.Add(MsgID.SEAT_STATE_01, 1);
            return line;
        }

        /// <summary>
        /// The text that the PDF's content streams show (page contents and the heading templates).
        /// </summary>
        internal static string PdfText(string file)
        {
            // Object numbers run from 1 because entry 0 of a PDF cross-reference table is not an
            // object.
            PdfReader reader = new PdfReader(file);
            StringBuilder text = new StringBuilder();
            for (int i = 1; i < reader.XrefSize; i++)
            {
                PrStream stream = reader.GetPdfObject(i) as PrStream;
                if (stream != null)
                    text.Append(Encoding.GetEncoding(1252).GetString(PdfReader.GetStreamBytes(stream)));
            }
            reader.Close();
            return text.ToString();
        }

        [Test]
        public void GeneratedReportHoldsHeadingsAndValues()
        {
            // This recording gives the report its truck: Trucks.Single() expects exactly one, and
            // its name "Engine 3" is looked for in the output.
            FireRunTests.WriteFireRunDay();
            DateTime day = new DateTime(2026, 3, 3);
            SummaryData daily = new SummaryData();
            daily.Add(day, Line(61.4f, 0.875f, 2));
            SummaryData hourly = new SummaryData();
            hourly.Add(day.AddHours(8), Line(44f, 0.5f, 1));
            SummaryData minutes = new SummaryData();
            minutes.Add(day.AddHours(8).AddMinutes(1), Line(33f, 0.25f, true));

            SummaryReport report = new SummaryReport();
            report.TruckInformation = VDRecordCache.Trucks.Single();
            report.StartTime = day;
            report.EndTime = day.AddDays(1);
            report.SetDailyData(daily);
            report.SetHourlyData(new List<SummaryData> { hourly });
            report.SetMinuteData(new List<SummaryData> { minutes });

            // The PDF is read back from the path given to the dialog, not from the name passed to
            // Generate.
            string file = Path.Combine(Path.GetTempPath(), "vdrtests", Guid.NewGuid().ToString("N") + ".pdf");
            Ui.AnswerFileDialog("Save As", file);
            // Opening the saved file with the shell may fail here; the report says so in a box.
            System.Windows.Forms.Timer errorBox = Ui.Answer("Error", box => box.Close());
            report.Generate("report.pdf");
            errorBox.Dispose();

            string text = PdfText(file);
            foreach (string heading in new[] { "MPH", "Accel (G)", "Decel (G)", "RPM", "Throttle", "ABS", "E-Master", "Seat Violations", "Date" })
                Assert.That(text, Does.Contain("(" + heading.Replace("(", "\\(").Replace(")", "\\)") + ")"), heading);
            foreach (string value in new[] { "(61)", "(87.5%)", "(2150)", "(0.3)", "(0.5)", "(44)", "(50.0%)", "(08:00)", "(08:01)", "(On)", "(- No Data -)", "Engine 3" })
                Assert.That(text, Does.Contain(value), value);
            // No "%s" may be left in the output, so every format placeholder must have been
            // filled.
            Assert.That(text, Does.Contain("(Prepared: ").And.Contain("Page ").And.Not.Contain("%s"));
        }
    }
}
