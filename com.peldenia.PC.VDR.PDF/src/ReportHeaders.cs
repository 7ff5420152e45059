/*
 * Builds the running page header and footer of a PDF report with iTextSharp. DrawHeader gathers
 * into one paragraph the title, the truck name, the preparation time and, when one is set, the
 * reporting period, then sets it as the document header. DrawFooter sets a right-aligned footer
 * that carries the page number. Both take their title from getTitle. DrawHeader reads _startTime
 * and _endTime, so set those before calling it.
 */
using System;
using System.Text;
using iTextSharp.text;
using com.peldenia.PC.VDR.PDF.Resources;

namespace com.peldenia.PC.VDR.PDF
{
    public class ReportHeaders : SummaryReport
    {
        internal enum ReportType
        {
            SUMMARY, DETAIL
        }

        /// <summary>
        /// Both fields default to DateTime.MinValue, which DrawHeader treats as unset and then
        /// leaves out the reporting period.
        /// </summary>
        internal DateTime _startTime;
        internal DateTime _endTime;

        internal ReportHeaders()
        {
        }

        internal void DrawHeader(Document pdfDoc,ReportType reportType, TruckInformation truckInformation)
        {
            String title = getTitle(reportType);

            Paragraph header = new Paragraph();
            header.Add(new Phrase(title+"\n",_reportFont.h1));
            header.Add(new Phrase(getTruckInformation(truckInformation, _reportFont.small)));
            header.Add(new Chunk("\n"));
            
            // DateTime.Now is read twice, so the date and the time come from two separate clock
            // reads.
            header.Add(new Paragraph(Strings.Prepared+": "+ 
                                DateTime.Now.ToShortDateString()+" "+
                                DateTime.Now.ToLongTimeString(), 
                                _reportFont.small));

            // The period is printed only when both ends are set and the end is strictly later than
            // the start; for example, equal times print no period line.
            if (_startTime > DateTime.MinValue
                    && _endTime > DateTime.MinValue
                    && _endTime > _startTime)
            {
                StringBuilder reportingPeriod = new StringBuilder();
                reportingPeriod.Append(Strings.ReportingPeriod);
                reportingPeriod.Append(": ");
                reportingPeriod.Append(_startTime.ToShortDateString() + " " + _startTime.ToLongTimeString());
                reportingPeriod.Append(" - ");
                reportingPeriod.Append(_endTime.ToShortDateString() + " " + _endTime.ToLongTimeString());
                
                header.Add(new Paragraph(reportingPeriod.ToString(),_reportFont.small));
            }

            // Passing false means no page number is appended to the header.
            HeaderFooter hf = new HeaderFooter(header, false);
            hf.Border = Rectangle.BOTTOM_BORDER;

            pdfDoc.Header = hf;
        }

        internal void DrawFooter(Document pdfDoc, ReportType reportType, TruckInformation truckInformation)
        {
            String title = getTitle(reportType);

            StringBuilder footerStr = new StringBuilder();
            footerStr.Append(title);
            footerStr.Append(" - ");
            // A null Name appends nothing here, whereas the header shows DataNA in its place.
            footerStr.Append(truckInformation.Name);
            footerStr.Append(" - ");
            footerStr.Append(Strings.PageNum);
            
            // Passing true makes iTextSharp append the current page number after the text, so it
            // follows the PageNum label.
            HeaderFooter hf = new HeaderFooter(new Phrase(footerStr.ToString(), _reportFont.small), true);
            hf.Border = Rectangle.TOP_BORDER;
            hf.Alignment = HeaderFooter.ALIGN_RIGHT;

            pdfDoc.Footer = hf;
        }

        private static String getTitle(ReportType reportType)
        {
            // Any value other than SUMMARY, including DETAIL, gets the detail title.
            String title = (reportType == ReportType.SUMMARY) ? Strings.VDRSummaryReport : Strings.VDRDetailReport;
            
            return title;
        }
  
        private static Phrase getTruckInformation(TruckInformation truckInformation, iTextSharp.text.Font font)
        {
            String truckInfo = Strings.Name + ": ";

            truckInfo += (truckInformation.Name != null) ? truckInformation.Name : Strings.DataNA;

            Phrase newPhrase = new Phrase();
            newPhrase.Add(new Chunk(truckInfo,font));
            
            return newPhrase;
        }
    }
}
