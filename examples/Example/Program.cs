using System;
using System.Threading;
using System.Windows.Forms;
using MailMakerPop;

// Example: shows the NTP time and the page at the URL given as desktop alerts,
// then exits once they have closed.  Example.exe URL
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        // Get_TimeStamp returns a boxed DateTime, so ToString gives the DateTime's own text.
        ValueType dt = new NtpTimeForm().Get_TimeStamp();

        DesktopAlertClass alert = new DesktopAlertClass();
        alert.DTAlert_textBox("NTP", dt.ToString(), 5);
        // The URL is args[0], so running without an argument throws here.
        alert.DTAlert_webBrowser(args[0], args[0], 5);

        // Main must pump messages until every alert has closed; returning earlier would end the
        // process and take the alerts with it.
        while (Application.OpenForms.Count > 0)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
    }
}
