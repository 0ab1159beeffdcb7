/*
 * Creates small topmost alert windows of type DesktopAlertForm and closes them by title. An alert
 * holds either read-only text or a web page. Both DTAlert methods set up the form in the same
 * order: title, latency, topmost, border, the content control, and then Show. Show triggers the
 * form's Load handler, which starts the countdown and places the window. DTAlert_Close finds
 * alerts by form Name and by title, including the counting title the form gives itself.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ScriptMakerPS;

class DesktopAlertClass
{
    public DesktopAlertClass()
    {

    }
    /// <summary>
    /// デスクトップアラートを実行します→テキストボックス
    /// </summary>
    public void DTAlert_textBox(string title,string str, int Latency)
    {
     


        DesktopAlertForm f = new DesktopAlertForm();

        f.Text = title;

        // Must come before Show, because the form reads Latency in its Load handler; with a
        // positive value the close box is hidden, so the countdown or DTAlert_Close ends the
        // alert.
        f.SetLatency(Latency);

        f.TopMost = true;
        if(Latency > 0)
        {
            f.ControlBox = false;
        }
        f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
         

        TextBox tb1 = new TextBox();
        tb1.Multiline = true;
        tb1.ReadOnly = true;
        tb1.ScrollBars = ScrollBars.Vertical;
        tb1.Dock = DockStyle.Fill;
        tb1.Name = "textBox1";
        f.Controls.Add(tb1);

        tb1.Text = str;
        // Collapses the selection to the start so the newly set text does not appear selected.
        tb1.Select(0, 0);



        f.Show();

    }
    /// <summary>
    /// デスクトップアラートを実行します。webbrowserを使用
    /// </summary>
    /// <param name="url">URLを示す文字列</param>
    public void DTAlert_webBrowser(string title, string url, int Latency)
    {


        DesktopAlertForm f = new DesktopAlertForm();

        f.Text = title;

        f.SetLatency(Latency);

        f.TopMost = true;
        if (Latency > 0)
        {
            f.ControlBox = false;
        }
        f.FormBorderStyle = FormBorderStyle.FixedToolWindow;


        System.Windows.Forms.WebBrowser wb = new WebBrowser();
        wb.Dock = DockStyle.Fill;
        wb.Name = "webBrowser1";
        f.Controls.Add(wb);

        wb.Navigate(url); // webbrowser

        f.Show();

    }
    public void DTAlert_Close(string title)
    {
        int i = Application.OpenForms.Count;

        // 閉じたフォームは一覧から外れるので、後ろから見る。カウント中の題名は "title - N"
        for (i = i - 1; i >= 0; i--)
        {
            Form f = Application.OpenForms[i];
            // For the title "Job", both "Job" and "Job - 7" match but "Job - x" does not; Escape
            // keeps characters in the title from acting as pattern syntax.
            if (f.Name == "DesktopAlertForm" && (f.Text == title || Regex.IsMatch(f.Text, "^" + Regex.Escape(title) + " - \\d+$")))
            {
                f.Close();
            }
        }
    }

}
