/*
 * Opens desktop alerts through DesktopAlertClass and checks them by inspecting
 * Application.OpenForms, pumping messages so the alerts' timers and closes can run. The
 * constructor installs a Windows Forms synchronization context, and Dispose closes every open form
 * so no alert carries over into the next test.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class AlertTests : IDisposable
{
    private DesktopAlertClass alert = new DesktopAlertClass();

    public AlertTests()
    {
        // as on a program's UI thread
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
    }

    public void Dispose()
    {
        // The forms are copied to a list first, so closing one does not change the collection
        // being walked.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            f.Close();
        }
    }

    private static Form[] Alerts()
    {
        // Alerts are told apart from other open forms by the Name "DesktopAlertForm".
        return Application.OpenForms.Cast<Form>().Where(f => f.Name == "DesktopAlertForm").ToArray();
    }

    /// <summary>
    /// Polls until done is true or ms milliseconds pass, calling DoEvents so timer ticks on this
    /// thread are handled; the final check lets a condition met on the last pass still count.
    /// </summary>
    private static bool WaitFor(Func<bool> done, int ms)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return done();
    }

    [Fact]
    public void TextBoxAlertsStackAtTheBottomRight()
    {
        alert.DTAlert_textBox("t", "line1\r\nline2", 0);
        alert.DTAlert_textBox("t2", "x", 0);
        Form f1 = Alerts().Single(f => f.Text == "t");
        Form f2 = Alerts().Single(f => f.Text == "t2");
        Assert.True(f1.TopMost);
        TextBox tb = (TextBox)f1.Controls["textBox1"];
        Assert.True(tb.ReadOnly && tb.Multiline);
        Assert.Equal("line1\r\nline2", tb.Text);

        System.Drawing.Rectangle wa = Screen.GetWorkingArea(f1);
        // The first alert sits 10 pixels in from the right and bottom of the working area, e.g. a
        // right edge of 1910 on a 1920-wide area.
        Assert.Equal(wa.Width - 10, f1.Right);
        Assert.Equal(wa.Height - 10, f1.Bottom);
        Assert.Equal(f1.Left, f2.Left);
        // The next alert stacks above the previous one with a 10-pixel gap.
        Assert.Equal(f1.Top - f2.Height - 10, f2.Top);
    }

    [Fact]
    public void AlertWithLatencyCountsDownAndCloses()
    {
        alert.DTAlert_textBox("t", "x", 2);
        Form f = Alerts().Single();
        Assert.False(f.ControlBox);
        // A latency of 2 shows a countdown suffix in the title, reaching "t - 1", and then the
        // alert closes by itself.
        Assert.True(WaitFor(() => f.Text == "t - 1", 3000));
        Assert.True(WaitFor(() => Alerts().Length == 0, 5000));
    }

    [Fact]
    public void WebBrowserAlertHoldsTheBrowser()
    {
        alert.DTAlert_webBrowser("w", "about:blank", 0);
        Form f = Alerts().Single(a => a.Text == "w");
        Assert.Equal(DockStyle.Fill, ((WebBrowser)f.Controls["webBrowser1"]).Dock);
    }

    [Fact]
    public void CloseClosesTheAlertsWithThatTitle()
    {
        alert.DTAlert_textBox("a", "x", 0);
        alert.DTAlert_textBox("a", "x", 30);
        alert.DTAlert_textBox("b", "x", 0);
        // Waits until the 30-second alert has ticked, so its title carries the " - " suffix that
        // Close must still match.
        Assert.True(WaitFor(() => Alerts().Any(f => f.Text.StartsWith("a - ")), 3000));

        alert.DTAlert_Close("c");
        // A title with no alert closes nothing.
        Assert.Equal(3, Alerts().Length);
        alert.DTAlert_Close("a");
        Assert.Equal("b", Alerts().Single().Text);
    }
}
