/*
 * Builds a landscape Letter PDF of vehicle maximum values and lets the user save and open it.
 * Callers fill SummaryData objects, which map timestamps to SummaryLine rows of MsgID values, and
 * pass them in through the setters. The setters must run before Generate. Generate writes the
 * daily table first, then one table per hourly and per minute-by-minute SummaryData that was
 * supplied, into a temporary file. It then copies that file to a path the user picks, deletes the
 * temporary file and opens the saved copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using System.Windows.Forms;
using com.peldenia.PC.VDR.PDF.Resources;
using iTextSharp.text;
using iTextSharp.text.pdf;

using System.Linq;
using SummaryLinesCollection = System.Collections.Generic.Dictionary<System.DateTime, com.peldenia.PC.VDR.PDF.SummaryLine>;

namespace com.peldenia.PC.VDR.PDF
{
    /// <summary>
    /// One row of values keyed by MsgID. The collection-initializer syntax works because the class
    /// has Add and implements IEnumerable.
    /// </summary>
    public class SummaryLine : System.Collections.IEnumerable
    {
        private Dictionary<MsgID, object> _dataValues = new Dictionary<MsgID,object>();

        public void Add(MsgID msgID, object value)
        {
            // Dictionary.Add throws ArgumentException if the same MsgID is added twice to one
            // line.
            _dataValues.Add(msgID, value);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Enumeration yields KeyValuePair<MsgID, object> entries, not bare values.
            return _dataValues.GetEnumerator();
        }

        public object this[MsgID index]
        {
            get
            {
                // Throws KeyNotFoundException when the MsgID was never added, so every line must
                // carry a value for each column the report prints.
                return _dataValues[index];
            }
        }
    }

    /// <summary>
    /// A set of SummaryLine rows keyed by timestamp. The report uses one instance for the daily
    /// table and one instance per hourly or per minute table.
    /// </summary>
    public class SummaryData: System.Collections.IEnumerable
    {
        private SummaryLinesCollection _tableData = new SummaryLinesCollection();


        public void Add(DateTime date, SummaryLine line)
        {
            // Throws on a duplicate timestamp, so each date, hour or minute may appear only once
            // per instance.
            _tableData.Add(date,line);
        }

        public bool IsEmpty
        {
            get
            {
                return (_tableData.Count == 0);
            }
        }

        /// <summary>
        /// Returns a new list, so callers can sort it without changing the dictionary.
        /// </summary>
        public List<DateTime> GetDatetimeStamps()
        {
            return _tableData.Keys.ToList();
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _tableData.GetEnumerator();
        }

        public SummaryLine this[DateTime index]
        {
            get
            {
                return _tableData[index];
            }
        }
    }

    public class ReportFont
    {
        /// <summary>
        /// Shared static Helvetica font in CP1252 encoding, not embedded. Both the Font objects and
        /// the raw template text in drawColumnHeadings use it.
        /// </summary>
        internal static BaseFont _basefont = BaseFont.CreateFont("Helvetica", BaseFont.CP1252, false);
        /// <summary>
        /// Point sizes. Several names share a value, for example H2 and BIG are both 16 and H3 and
        /// NORMAL are both 12, so the names mark roles rather than distinct sizes.
        /// </summary>
        public enum FONT_SIZE : int { H1 = 18, H2 = 16, H3 = 12, H4 = 10, BIG = 16, NORMAL = 12, SMALL = 9 };

        public ReportFont()
        {
            h1 = new Font(_basefont, (int)FONT_SIZE.H1, Font.BOLD);
            h2 = new Font(_basefont, (int)FONT_SIZE.H2, Font.BOLD);
            h3 = new Font(_basefont, (int)FONT_SIZE.H3, Font.BOLD);
            h4 = new Font(_basefont, (int)FONT_SIZE.H4, Font.BOLD);
            small = new Font(_basefont, (int)FONT_SIZE.SMALL, Font.NORMAL);
            normal = new Font(_basefont, (int)FONT_SIZE.NORMAL, Font.NORMAL);
            big = new Font(_basefont, (int)FONT_SIZE.BIG, Font.NORMAL);
        }   

        internal Font h1, h2, h3, h4, small, normal, big;
    }

    public class SummaryReport
    {
        internal TruckInformation _truckInformation;
        internal DateTime _startTime, _endTime;
        private SummaryData _dailyData = null;
        internal ReportFont _reportFont = new ReportFont();
        protected Font _currentFont;

        /// <summary>
        /// These eight headings follow the first column. Values are written in the order _columns
        /// enumerates its keys, so the two lists must stay aligned by position.
        /// </summary>
        internal string[] _columnHeadings = new string[] { VDRecordBase.UnitLabelSpeed, "Accel (G)", "Decel (G)", "RPM", "Throttle", "ABS", "E-Master", "Seat Violations" };
        /// <summary>
        /// Maps each printed measure to its composite format string. For example, a throttle of
        /// 0.875 formats as "87.5%" and an RPM of 1499.6 as "1500".
        /// </summary>
        internal Dictionary<MsgID, string> _columns = new Dictionary<MsgID, string>()
        {
            { MsgID.VSPEED, "{0:0}" }, 
            { MsgID.ACCELERATION, "{0:0.0}" },
            { MsgID.DECELERATION, "{0:0.0}" }, 
            { MsgID.ENGINERPM, "{0:0}" },
            { MsgID.THROTTLE, "{0:0.0%}" }, 
            { MsgID.ABS, "{0:0}" }, 
            { MsgID.EMASTER, "{0:0}" }, 
            { MsgID.SEAT_STATE_01, "{0:0}" }
        };

        private List<SummaryData> _hourlyDataList = new List<SummaryData>(), _minuteDataList = new List<SummaryData>();

        /// <summary>
        /// Each value doubles as the number of time slots the table walks: 60 minutes per hour
        /// table, 24 hours per day table.
        /// </summary>
        private enum timeType { MINUTE = 60, HOUR = 24 };

        private const bool FAKE_MODE = false;

        public SummaryReport()
        {
            _currentFont = new Font(ReportFont._basefont,
                  (int)ReportFont.FONT_SIZE.SMALL, Font.NORMAL);

        }

        #region properties

        public TruckInformation TruckInformation
        {
            set
            {
                if (value == null)
                    _truckInformation = null;
                else _truckInformation = value;
            }
        }

        // summary reports can span date ranges
        public DateTime StartTime
        {
            set
            {
                _startTime = value;
            }
        }

        public DateTime EndTime
        {
            set
            {
                _endTime = value;
            }
        }

        #endregion

        /// <summary>
        /// Must be set before Generate. DrawDailyMaximumsTable always runs and reads this object
        /// without a null check.
        /// </summary>
        public void SetDailyData(SummaryData dailyData)
        {
            _dailyData = dailyData;
        }

        /// <summary>
        /// Each list entry becomes its own table. An empty list skips the section and its heading,
        /// but a null list makes the Count check in Generate throw.
        /// </summary>
        public void SetHourlyData(List<SummaryData> hourlyDataList)
        {
            _hourlyDataList = hourlyDataList;
        }

        public void SetMinuteData(List<SummaryData> minuteDataList)
        {
            _minuteDataList = minuteDataList;
        }

        public void Generate()
        {
            Random rand = new Random();
            Generate("vdr_report_" + rand.Next() + ".pdf");
        }

        /// <summary>
        /// Builds the whole document in a randomly named .tmp file in the temp folder. The user
        /// only ever receives the copy made by saveReport.
        /// </summary>
        public void Generate(string defaultFilename)
        {
            Random r = new Random();
            string tempFilename = Path.GetTempPath() + "vdr_report_" + r.Next() + ".tmp";

            Document pdfDoc = new Document(PageSize.Letter.Rotate());

            PdfWriter writer = null;
            try
            {
                // Only IOException is caught here and rewrapped with a message; other exceptions
                // from opening the stream pass straight through.
                writer = PdfWriter.GetInstance(pdfDoc, new FileStream(tempFilename, FileMode.Create));
            }
            catch (IOException ioe)
            {
                throw new IOException("Unable to initialize PDF writer", ioe);
            }

            // this class listens to page events
            _pageEvents pevents = new _pageEvents();

            // add page header and footer
            writer.PageEvent = pevents;

            ReportHeaders rh = new ReportHeaders();
            rh._startTime = _startTime;
            rh._endTime = _endTime;
            // The header and footer are drawn before pdfDoc.Open, so the ReportHeaders setup
            // happens on the document before any content page exists.
            rh.DrawHeader(pdfDoc, ReportHeaders.ReportType.SUMMARY, _truckInformation);
            rh.DrawFooter(pdfDoc, ReportHeaders.ReportType.SUMMARY, _truckInformation);

            pdfDoc.Open();
            // The daily table is always written first. The hourly and minute sections follow only
            // when their lists have entries.
            DrawDailyMaximumsTable(pdfDoc, writer, _dailyData);

            if (_hourlyDataList.Count > 0)
            {
                pdfDoc.Add(new Paragraph(Strings.Hourly + " " + Strings.Maximum, _reportFont.h3));
                DrawHourlyMaximumsTable(pdfDoc, writer, _hourlyDataList);
            }

            if (_minuteDataList.Count > 0)
            {
                pdfDoc.Add(new Paragraph(Strings.Maximum + ", " + Strings.minutebyminute, _reportFont.h3));
                DrawMinuteMaximumsTable(pdfDoc, writer, _minuteDataList);

            }

            // The document must be closed so the temp file is complete before saveReport copies
            // and then deletes it.
            pdfDoc.Close();

            string savedFile = saveReport(tempFilename, defaultFilename);

            // saveReport returns null when the user cancels or an error was reported, so nothing
            // is opened in those cases.
            if ((savedFile != null) && (savedFile != ""))
            {
                try
                {
                    // Opens the saved PDF through the shell's file association. A Win32Exception,
                    // for example when no handler is registered, is shown to the user instead of
                    // propagating.
                    System.Diagnostics.Process.Start(savedFile);
                }
                catch (Win32Exception w32e)
                {
                    MessageBox.Show(Strings.SystemComponentModelWin32Exception + "\n" +
                      Strings.MessageReportedBySystem + "\n" + w32e.Message,
                      Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
        }

        /// <summary>
        /// Returns the path the user chose, or null after a cancel or a reported error. The source
        /// file is deleted in every outcome, including exceptions that are not caught here.
        /// </summary>
        private string saveReport(string sourcefilename, string destfilename)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog1.Filter = Strings.PDFFile + "|*.pdf|" + Strings.AllFiles + "|*.*";
            saveFileDialog1.FileName = destfilename;
            saveFileDialog1.CheckFileExists = false;
            saveFileDialog1.CheckPathExists = true;
            // OverwritePrompt lets the dialog confirm replacement, which is why File.Copy below is
            // allowed to overwrite.
            saveFileDialog1.OverwritePrompt = true;

            try
            {
                {
                    DialogResult r = saveFileDialog1.ShowDialog();

                    if (r == DialogResult.OK)
                    {
                        File.Copy(sourcefilename, saveFileDialog1.FileName, true);
                    }
                    else
                        saveFileDialog1.FileName = null;
                }
            }
            catch (InvalidOperationException ioe)
            {
                MessageBox.Show(Strings.UnableToOpenFileInvalidOperationException + "\n" +
                    Strings.MessageReportedBySystem + "\n" + ioe.Message,
                    Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                saveFileDialog1.FileName = null;
            }
            catch (IOException ioe)
            {
                MessageBox.Show(Strings.UnableToOpenFileIOException + "\n" +
                     Strings.MessageReportedBySystem + "\n" + ioe.Message,
                    Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                saveFileDialog1.FileName = null;
            }
            finally
            {
                // Runs even when File.Copy throws an exception not caught above, so the temp file
                // never outlives this call.
                File.Delete(sourcefilename); // clean up
            }

            return saveFileDialog1.FileName;
        }



        private void DrawDailyMaximumsTable(Document pdfDoc, PdfWriter writer, SummaryData dailyData)
        {
            PdfPTable table = getNewTable();
            drawDailyHeaders(pdfDoc, writer, table);
            drawDailyValueRows(pdfDoc, table, dailyData);
            pdfDoc.Add(table);
        }

        /// <summary>
        /// Writes one table per SummaryData, separated by blank paragraphs. No paragraph follows
        /// the last table.
        /// </summary>
        private void DrawHourlyMaximumsTable(Document pdfDoc, PdfWriter writer, List<SummaryData> hourlyDataList)
        {
            for (int i = 0, c = hourlyDataList.Count; i < c; i++)
            {
                SummaryData data = hourlyDataList[i];
                PdfPTable table = getNewTable();
                // The date in the title comes from the first key the dictionary yields. An empty
                // SummaryData in the list makes this index throw.
                drawHourlyHeaders(pdfDoc, writer, table, data.GetDatetimeStamps()[0]);
                drawHourlyValueRows(pdfDoc, table, data);
                pdfDoc.Add(table);

                if (i < c - 1)
                    pdfDoc.Add(new Paragraph(new Phrase(" ")));
            }

        }

        private void DrawMinuteMaximumsTable(Document pdfDoc, PdfWriter writer, List<SummaryData> minuteDataList)
        {
            for (int i = 0, c = minuteDataList.Count; i < c; i++)
            {
                SummaryData data = minuteDataList[i];
                PdfPTable table = getNewTable();
                drawMinuteHeaders(pdfDoc, writer, table, data.GetDatetimeStamps()[0]);
                drawMinuteValueRows(pdfDoc, table, data);
                pdfDoc.Add(table);

                if (i < c - 1)
                    pdfDoc.Add(new Paragraph(new Phrase(" ")));
            }

        }

        /// <summary>
        /// The first header row spans 6 + 3 = 9 cells, which exactly fills the nine-column table
        /// from getNewTable.
        /// </summary>
        private void drawDailyHeaders(Document pdfDoc, PdfWriter writer, PdfPTable table)
        {
            // ROW 1
            PdfPCell cell = new PdfPCell(new Phrase(Strings.Daily + " " + Strings.Maximum, _reportFont.h3));
            cell.BorderWidth = 0;
            cell.Colspan = 6;
            PdfPCell cell2 = new PdfPCell(new Phrase("Total Count", _reportFont.h4));
            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
            cell2.BorderWidthBottom = 0;
            cell2.Colspan = 3;
            table.AddCell(cell);
            table.AddCell(cell2);

            drawColumnHeadings(pdfDoc, writer, table, "Date");
        }

        private void drawHourlyHeaders(Document pdfDoc, PdfWriter writer, PdfPTable table, DateTime tableDate)
        {
            // ROW 1
            PdfPCell cell = new PdfPCell(new Phrase(tableDate.ToShortDateString(), _reportFont.normal));
            cell.BorderWidth = 0;
            cell.Colspan = 6;
            PdfPCell cell2 = new PdfPCell(new Phrase(Strings.TotalCount, _reportFont.h4));
            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
            cell2.BorderWidthBottom = 0;
            cell2.Colspan = 3;
            table.AddCell(cell);
            table.AddCell(cell2);

            drawColumnHeadings(pdfDoc, writer, table, Strings.Hour);
        }

        private void drawMinuteHeaders(Document pdfDoc, PdfWriter writer, PdfPTable table, DateTime tableDate)
        {
            // ROW 1
            PdfPCell cell = new PdfPCell(new Phrase(minuteTimeHeading(tableDate), _reportFont.normal));
            cell.BorderWidth = 0;
            cell.Colspan = 6;
            // The right-hand span heading sits over the last three value columns (ABS, E-Master,
            // Seat Violations).
            PdfPCell cell2 = new PdfPCell(new Phrase(Strings.StatusAt30, _reportFont.h4));
            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
            cell2.BorderWidthBottom = 0;
            cell2.Colspan = 3;
            table.AddCell(cell);
            table.AddCell(cell2);

            drawColumnHeadings(pdfDoc, writer, table, Strings.TimeOfDay);
        }

        /// <summary>
        /// Produces the hour window containing the given time. For example, 14:37 on a date gives
        /// "&lt;date&gt; 14:00 - 14:59".
        /// </summary>
        private string minuteTimeHeading(DateTime datetime)
        {
            DateTime start = datetime.Date.AddHours(datetime.Hour);
            DateTime end = datetime.Date.AddHours(datetime.Hour).AddMinutes(59);
            string minuteHeading = datetime.ToShortDateString() + " " + start.ToString("HH:mm") +
                " - " + end.ToString("HH:mm");
            return minuteHeading;
        }

        /// <summary>
        /// Builds the second header row: the caller's first-column label followed by the eight
        /// _columnHeadings, nine cells in total.
        /// </summary>
        private void drawColumnHeadings(Document pdfDoc, PdfWriter writer, PdfPTable table,
            string columnZeroHeading)
        {
            List<string> colheadings = _columnHeadings.ToList();
            colheadings.Insert(0, columnZeroHeading);

            foreach (string heading in colheadings)
            {
                PdfPCell cell;
                float fontSize = 10.0f;
                // The text width at 10 pt becomes the template width, so each heading image is
                // exactly as wide as its text.
                float textBase = ReportFont._basefont.GetWidthPoint(heading, fontSize);
                PdfTemplate template = writer.DirectContent.CreateTemplate(20, 20);
                template.BeginText();
                template.SetRgbColorFillF(0, 0, 0);
                template.SetFontAndSize(ReportFont._basefont, fontSize);
                // The baseline is lifted 2 points, and the height below is fontSize + 2, so
                // descenders stay inside the template.
                template.SetTextMatrix(0, 2);
                template.ShowText(heading);
                template.EndText();
                template.Width = textBase;
                template.Height = fontSize + 2;

                Image content = Image.GetInstance(template);

                cell = new PdfPCell(content);
                cell.VerticalAlignment = Element.ALIGN_BOTTOM;
                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                // Marks the title row and this heading row as repeating headers when the table
                // breaks across pages. Both rows must be added before any value row.
                table.HeaderRows = 2;
                table.AddCell(cell);

            }
        }


        /// <summary>
        /// Daily rows are sorted by date. Values go straight into the format strings without the
        /// null and Boolean handling that drawTimeValueRows applies.
        /// </summary>
        private void drawDailyValueRows(Document pdfDoc, PdfPTable table, SummaryData dailyData)
        {

            List<DateTime> dates = dailyData.GetDatetimeStamps();
            dates.Sort();

            foreach (DateTime date in dates)
            {
                // column 0 = date
                PdfPCell timeCell = new PdfPCell(new Phrase(date.ToShortDateString(), _reportFont.small));
                timeCell.HorizontalAlignment = Element.ALIGN_CENTER;
                table.AddCell(timeCell);

                // Every date key exists in dailyData, but the indexer on sumLine throws if a line
                // lacks any of the eight MsgIDs.
                SummaryLine sumLine = dailyData[date];

                foreach (MsgID msg in _columns.Keys)
                {
                        Phrase cellData = new Phrase(String.Format(_columns[msg], sumLine[msg]),
                            _reportFont.small);

                        PdfPCell cell = new PdfPCell(cellData);
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;

                        table.AddCell(cell);
                }
            }

        }

        private void drawHourlyValueRows(Document pdfDoc, PdfPTable table, SummaryData hourlyData)
        {
            drawTimeValueRows(pdfDoc, table, hourlyData, timeType.HOUR);
        }

        private void drawMinuteValueRows(Document pdfDoc, PdfPTable table, SummaryData minuteData)
        {
            drawTimeValueRows(pdfDoc, table, minuteData, timeType.MINUTE);
        }

        /// <summary>
        /// Walks every slot from 0 to 23 for hours, or 0 to 59 for minutes, and writes a row for
        /// each slot that has data. Each run of consecutive empty slots becomes one "- No Data -"
        /// row. For example, with hours 0, 1 and 5 present the rows are 00, 01, No Data, 05, No
        /// Data.
        /// </summary>
        private void drawTimeValueRows(Document pdfDoc, PdfPTable table, SummaryData timeData, timeType timeType)
        {
            int thisTimeType = 0;
            thisTimeType = (int)timeType;

            // WE MIGHT NOT HAVE DATA FOR EVERY HOUR OR MINUTE
            // THIS LOOP PRE-BUILDS A LIST WE CAN CHECK AGAINST
            Dictionary<int, DateTime> dates = new Dictionary<int, DateTime>();
            // Slots are keyed by hour or minute only. Two timestamps with the same hour in an
            // hourly set, or the same minute in a minute set, make Add throw.
            foreach (DateTime datetime in timeData.GetDatetimeStamps())
            {
                switch (timeType)
                {
                    case timeType.HOUR:
                        dates.Add(datetime.Hour, datetime);
                        break;
                    case timeType.MINUTE:
                        dates.Add(datetime.Minute, datetime);
                        break;
                }
            }

            bool isFirstMissingDataRow = true;

            for (int i = 0; i < thisTimeType; i++)
            {
                if (!dates.Keys.Contains(i))
                {
                    // Only the first empty slot of a run draws a row. That row has the label plus
                    // one blank cell per column, so the nine-cell layout stays intact.
                    if (isFirstMissingDataRow)
                    {
                        PdfPCell cell = new PdfPCell(new Phrase("- No Data -", _reportFont.small));
                        cell.HorizontalAlignment = Element.ALIGN_CENTER;
                        table.AddCell(cell);
                        for (int x = 0; x < _columns.Keys.Count; x++)
                        {
                            PdfPCell cell2 = new PdfPCell(new Phrase("", _reportFont.small));
                            cell2.HorizontalAlignment = Element.ALIGN_CENTER;
                            table.AddCell(cell2);
                        }

                    }
                    // Stays false until a slot with data is found, which suppresses further No
                    // Data rows for the rest of the run.
                    isFirstMissingDataRow = false;
                }
                else
                {
                    // column 0 = time of day

                    SummaryLine sumLine = timeData[dates[i]];
                    DateTime rowTime = dates[i];
                    rowTime.AddMinutes(rowTime.Minute * -1);
                    rowTime.AddMinutes(i);

                    // The time cell shows the stored timestamp for this slot, formatted as 24-hour
                    // HH:mm.
                    PdfPCell timeCell = new PdfPCell(new Phrase(rowTime.ToString("HH:mm"), _reportFont.small));
                    timeCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    table.AddCell(timeCell);

                    // loop by id
                    foreach (MsgID msg in _columns.Keys)
                    {
                        object value = sumLine[msg];

                        string dataString;

                        // A null value prints the localized not-available text, and a Boolean
                        // prints On or Off. Anything else uses the column's format string.
                        if (value == null)
                            dataString = Strings.DataNA;
                        else if (value is Boolean)
                            dataString = ((Boolean)value == true) ? "On" : "Off";
                        else
                        {
                            dataString = String.Format(_columns[msg], sumLine[msg]);
                        }


                        Phrase cellData = new Phrase(dataString, _reportFont.small);
                        PdfPCell cell = new PdfPCell(cellData);
                        cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                        table.AddCell(cell);

                    }


                    // Re-arms the flag so that the next empty run after this data row gets its own
                    // No Data row.
                    isFirstMissingDataRow = true;

                }
            }
        }

        private static PdfPTable getNewTable()
        {
            // Nine columns: one time or date column plus the eight measures in _columns.
            PdfPTable table = new PdfPTable(9);
            table.DefaultCell.BorderWidth = 1;
            table.DefaultCell.BorderColor = new BaseColor(System.Drawing.Color.Black);
            table.DefaultCell.Padding = 5;
            table.WidthPercentage = 100f;
            return table;
        }


        /// <summary>
        /// Builds seven consecutive days of random values. Each value is a float divided by 10,
        /// except throttle, which is divided by 1000 to give a 0.1 to 0.999 fraction for the
        /// percent format.
        /// </summary>
        private SummaryData GenerateFakeDailyData()
        {
            SummaryData sd = new SummaryData();
            DateTime d = new DateTime(2008, 9, 30);
            Random r = new Random();
            for (int daysadd = 0, numdays = 7; daysadd < numdays; daysadd++)
            {
                SummaryLine sl = new SummaryLine();
                sl.Add(MsgID.VSPEED, r.Next(100, 999) / 10f);
                sl.Add(MsgID.ACCELERATION, r.Next(100, 999) / 10f);
                sl.Add(MsgID.DECELERATION, r.Next(100, 999) / 10f);
                sl.Add(MsgID.ENGINERPM, r.Next(100, 9999) / 10f);
                sl.Add(MsgID.THROTTLE, r.Next(100, 999) / 1000f);
                sl.Add(MsgID.ABS, r.Next(100, 999) / 10f);
                sl.Add(MsgID.EMASTER, r.Next(100, 999) / 10f);
                sl.Add(MsgID.SEAT_STATE_01, r.Next(100, 999) / 10f);
                sd.Add(d.AddDays(daysadd), sl);
            }
            return sd;
        }

        private SummaryData GenerateFakeHourlyData(DateTime targetDate)
        {
            SummaryData sd = new SummaryData();
            Random r = new Random();
            for (int hour = 0, numhours = 24; hour < numhours; hour++)
            {
                // About half the hours get a line, which leaves gaps that exercise the No Data row
                // logic in drawTimeValueRows.
                if (r.Next(10) >= 5)
                {
                    SummaryLine sl = new SummaryLine();
                    sl.Add(MsgID.VSPEED, r.Next(100));
                    sl.Add(MsgID.ACCELERATION, r.Next(100));
                    sl.Add(MsgID.DECELERATION, r.Next(100));
                    sl.Add(MsgID.ENGINERPM, r.Next(100, 9999));
                    sl.Add(MsgID.THROTTLE, r.Next(100) / 100.0f);
                    sl.Add(MsgID.ABS, r.Next(100));
                    sl.Add(MsgID.EMASTER, r.Next(100));
                    sl.Add(MsgID.SEAT_STATE_01, r.Next(100));

                    sd.Add(targetDate.Date.AddHours(hour), sl);
                }
            }
            return sd;
        }

        private SummaryData GenerateFakeMinuteData(DateTime targetDate)
        {
            // round down
            targetDate = targetDate.Date.AddHours(targetDate.Hour);

            SummaryData sd = new SummaryData();
            Random r = new Random();
            for (int minute = 0, numminutes = 60; minute < numminutes; minute++)
            {
                if (r.Next(10) >= 5)
                {
                    SummaryLine sl = new SummaryLine();
                    sl.Add(MsgID.VSPEED, r.Next(100));
                    sl.Add(MsgID.ACCELERATION, r.Next(100));
                    sl.Add(MsgID.DECELERATION, r.Next(100));
                    sl.Add(MsgID.ENGINERPM, r.Next(100, 9999));
                    sl.Add(MsgID.THROTTLE, r.Next(100) / 100.0f);
                    sl.Add(MsgID.ABS, r.Next(100));
                    sl.Add(MsgID.EMASTER, r.Next(100));
                    sl.Add(MsgID.SEAT_STATE_01, r.Next(100));
                    // Keys are minute offsets from the top of the hour, so each key's Minute
                    // equals the slot index that drawTimeValueRows checks.
                    sd.Add(targetDate.AddMinutes(minute), sl);
                }
            }
            return sd;
        }

        /// <summary>
        /// Page-event listener attached to the PdfWriter in Generate.
        /// </summary>
        class _pageEvents : PdfPageEventHelper
        {
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                // Resets the document header once the first page ends, then lets the base helper
                // finish the event.
                if (writer.PageNumber == 1)
                    document.ResetHeader();
                base.OnEndPage(writer, document);
            }
        }
    }
}
