/*
 * Extends a bug report with desktop details gathered through Windows Forms: monitor sizes, open
 * forms and installed printers. Each detail is returned as text by an override of the base report,
 * and the constructor only passes its arguments on. The form and printer listings catch any
 * exception and return an explanatory line plus the exception text instead of failing. The monitor
 * listing has no such guard.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using Rallatro.Telemetry;
using Rallatro.Utils;

namespace Rallatro.Common
{
    /// <summary>
    /// Отчет об ошибке окна <see cref="BugReportForm"/>: дополняет отчет сведениями о мониторах, принтерах и открытых формах.
    /// </summary>
    internal class BugReportUI : BugReport
    {
        public BugReportUI(TelemetryClient telemetry, string message, Exception exception, byte[] screenshot)
            : base(telemetry, message, exception, screenshot)
        {}

        protected override string GetDisplayInfo()
        {
            StringBuilder sb = new StringBuilder();
            // информация о мониторах 
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                // One line per screen with its zero-based index, e.g. a second monitor at
                // 1920x1080 gives "Разрешение экрана 1: 1920x1080".
                sb.AppendLine(string.Format("Разрешение экрана {0}: {1}x{2}",
                    i, Screen.AllScreens[i].Bounds.Width, Screen.AllScreens[i].Bounds.Height));
            }
            return sb.ToString();
        }

        protected override string GetOpenedFormsInfo()
        {
            try
            {
                var sb = new StringBuilder();
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>())
                {
                    // The break goes before every form except the first, so the text has no
                    // trailing line break; each entry is the caption, a bar, then the full type
                    // name.
                    if (sb.Length > 0)
                        sb.AppendLine();
                    sb.AppendFormat("{0}|{1}", form.Text, form.GetType().FullName);
                }
                return sb.ToString();
            }
            catch (Exception exc)
            {
                return "Не удалось получить список открытых форм.\r\n" + exc.ToString();
            }
        }

        protected override string GetPrintersInfo()
        {
            try
            {
                var sb = new StringBuilder();
                // информация о принтерах
                sb.Append("Принтеры: ");
                // Printer names are joined with comma and space, and the following AppendLine
                // makes this text end with a line break, unlike the forms list.
                sb.Append(ArrayUtils.JoinToString(PrinterSettings.InstalledPrinters, ", "));
                sb.AppendLine();
                return sb.ToString();
            }
            catch (Exception exc)
            {
                return "Не удалось получить список принтеров.\r\n" + exc.ToString();
            }
        }
    }
}
