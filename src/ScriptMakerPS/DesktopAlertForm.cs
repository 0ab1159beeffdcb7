/*
 * An alert window that appears without taking focus, fades in, and stacks with other alerts at the
 * bottom right of the working area. It can also close itself after a countdown. SetLatency must be
 * called before the form is shown. Load then starts a BackgroundWorker that ticks once a second,
 * ProgressChanged writes the remaining seconds into the title, and RunWorkerCompleted closes the
 * form. FormClosing fades the form out, renames it so it no longer counts as an alert, and
 * restacks the remaining alerts. The Name "DesktopAlertForm" is the marker that SetFormPosition
 * and DesktopAlertClass use to find alerts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ScriptMakerPS
{
    public class DesktopAlertForm : Form
    {
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Title captured at Load, so the countdown suffix is always added to the original text and
        /// never piles up.
        /// </summary>
        private string WindowTitle;
        /// <summary>
        /// Seconds to count down; zero means no countdown runs and the alert stays until something
        /// else closes it.
        /// </summary>
        private int Latency;

        public DesktopAlertForm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Returning true lets the alert appear without taking focus from the window the user is
        /// working in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopAlertForm));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            //
            // backgroundWorker1
            //
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            //
            // DesktopAlertForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 126);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DesktopAlertForm";
            this.Opacity = 0.05D;
            this.Text = "DesktopAlertForm";
            this.Activated += new System.EventHandler(this.DesktopAlertForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DesktopAlertForm_FormClosing);
            this.Load += new System.EventHandler(this.DesktopAlertForm_Load);
            this.ResumeLayout(false);
        }

        public void SetLatency(int i)
        {
            Latency = i;
        }
        private void DesktopAlertForm_Load(object sender, EventArgs e)
        {
            // 待機カウンタ　スタート
            if (Latency != 0)
            {
                    if (this.backgroundWorker1.IsBusy == false)
                    {
                        this.backgroundWorker1.WorkerReportsProgress = true;
                        this.backgroundWorker1.RunWorkerAsync(Latency);
                    }
                    else
                    {
                        // If the worker is already running, Load stops here and skips both
                        // positioning and the fade-in.
                        return;
                    }

            }

            WindowTitle = this.Text;
            SetFormPosition(false);

            this.Opacity = 0;
            this.Visible = true;

            // Fade-in steps are 0, 50 and 100 percent, 100 ms apart, with DoEvents so each step is
            // painted.
            for (int i = 0; i <= 100; i = i + 50)
            {
                this.Opacity = i / 100.0;
                Thread.Sleep(100);
                Application.DoEvents();
            }

      
        }

        private void DesktopAlertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            for (int i = 80; i >= 0; i = i - 20)
            {
                this.Opacity = i / 100.0;
                Thread.Sleep(70);
            }
            // Renaming before SetFormPosition drops this form from the Name match, so the
            // remaining alerts close the gap it leaves.
            this.Name = "-";

            // Without a countdown, the remaining alerts are also activated as they are moved; with
            // a countdown, they are only moved.
            if (Latency == 0)
            {
                SetFormPosition(true);
            }
            else
            {
                SetFormPosition(false);
            }


            if (this.backgroundWorker1.IsBusy == true)
            {
                // Only requests cancellation; DoWork sees it at its next check, which comes once a
                // second.
                backgroundWorker1.CancelAsync(); // 非同期処理が終了するまで、メインスレッドを止めない。
            }
        }

        private void SetFormPosition(bool active)
        {

            int h = System.Windows.Forms.Screen.GetWorkingArea(this).Height;
            int w = System.Windows.Forms.Screen.GetWorkingArea(this).Width;
            int myW =this.Width ;


            int count = 0;
            // Alerts stack upward in the order of Application.OpenForms, and all of them use this
            // form's width for x. With a working-area height of 1000 and forms 150 high, the first
            // gets y 840 and the second gets y 680.
            foreach (Form f in Application.OpenForms)
            {
                if (f.Name == "DesktopAlertForm")
                {
                    int y = h - (f.Height + 10) * count - f.Height - 10;

                    f.SetDesktopLocation(w - myW-10, y);

                    if (active == true)
                    {
                        f.Activate();
                    }



                    count++;

                }
            }

        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = (BackgroundWorker)sender;
                int end = (int)e.Argument;

                // With a Latency of 3, the worker reports 2, 1 and 0 after each second, so the
                // title reads "Title - 2", "Title - 1" and "Title - 0" before completion.
                for (int i = 1; i <= end; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    System.Threading.Thread.Sleep(1000);
                    worker.ReportProgress(end - i);
                }
                e.Result = end;
            }
            catch (Exception ex)
            {
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // ProgressPercentage carries the remaining seconds here, not a percentage.
                int progress = e.ProgressPercentage;
                this.Text = WindowTitle+" - " + progress.ToString();  
            }
            catch (Exception ex)
            {
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null)
                {
                    int prime = (int)e.Result;
                }

                // Runs after both normal completion and cancellation.
                this.Close();

            }
            catch (Exception ex)
            {
            }
        }

        private void DesktopAlertForm_Activated(object sender, EventArgs e)
        {
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
