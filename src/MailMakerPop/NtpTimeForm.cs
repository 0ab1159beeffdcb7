/*
 * Fetches the current time from SNTP servers and returns it both as formatted text and as a parsed
 * DateTime. Get_TimeStamp tries three servers in turn through Fire_NTP. Fire_NTP clears the shared
 * static Result, runs ThreadProc on a worker thread, and polls that thread for up to about 12
 * seconds while pumping window messages. ThreadProc sends one 48-byte request to UDP port 123,
 * reads the seconds of the transmit timestamp from the reply, and stores it as local time in
 * Result through SetText. A failed exchange leaves Result empty, which is what makes Get_TimeStamp
 * move on to the next server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;


namespace MailMakerPop
{
   public partial class NtpTimeForm : System.Windows.Forms.Form
    {


        /// <summary>
        /// Static, so every instance shares it, and it is written from the worker thread; an empty
        /// string means there is no answer yet or the exchange failed.
        /// </summary>
        public static string Result = "";


        public NtpTimeForm()
        {

            InitializeComponent();

        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            //
            // NtpTimeForm
            //
           
            this.Size = new Size(300, 300);
            this.Text = "ntp";
            this.Padding = new Padding(0);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;


        }


        private void SetText(string text)
        {
            Result = text;
        }
        public string Get_Result()
        {

            return Result;

        }
        /// <summary>
        /// Returns a boxed DateTime; if no server answers, the fixed date parsed on the next line
        /// is returned unchanged.
        /// </summary>
        public ValueType Get_TimeStamp()
        {
           ValueType dt = System.DateTime.Parse("2222/03/04 03:00:00");


           //同期するサーバーによっては、サーバーに繋がらず結果が空になる場合がある。
           //その場合は、次のサーバの候補で同期を試す。
            Fire_NTP("ntp.jst.mfeed.ad.jp");
            // Each retry runs only if the previous call left Result empty, and Fire_NTP resets
            // Result before it tries.
            if (Result == "") { Fire_NTP("time.apple.com"); }
            if (Result == "") { Fire_NTP("time.windows.com"); }

            if (Result != "")
            {
                // Parses the "yyyy/MM/dd HH:mm:ss" text written by ThreadProc, using the current
                // culture.
                dt = System.DateTime.Parse(Result);
            }

            return dt;
        }

        public void Fire_NTP(string ServerName)
        {
            // Clearing first keeps a value from an earlier server from being taken as this
            // server's answer.
            Result = "";
            //操作不能になるのでスレッドを新規起動

            Thread thread = new Thread(new ParameterizedThreadStart(ThreadProc));
             
            Param2 param = new Param2();
            param.str01 = ServerName;
            thread.Start(param);


            int s_cnt;//タイムアウト用カウンタ
            string Status;
            //// 計測スレッドが停止するまで
            s_cnt = 0;
            Status = thread.ThreadState.ToString();
            if (Status != "Stopped")
            {

                // 120 rounds of 100 ms give about 12 seconds of waiting, longer than the 5 second
                // receive timeout in ThreadProc, so a server that does not answer normally ends
                // the thread before the loop runs out.
                while (s_cnt < 120)
                {

                    // Pumps window messages so the calling UI keeps responding while it waits on
                    // the worker.
                    Application.DoEvents();

                    Status = thread.ThreadState.ToString();
                    System.Threading.Thread.Sleep(100);
                    s_cnt++;
                    if(Status == "Stopped")
                    {
                        break;
                    }
                }
            }
            Application.DoEvents();
            thread.Abort();
        }

        private void ThreadProc(object obj)
        {
            Param2 param = (Param2)obj;
            try
            {
                //SNTPの要求 (LI=0, VN=3, Mode=3 クライアント)
                byte[] data = new byte[48];
                data[0] = 0x1B;

                using (UdpClient udp = new UdpClient())
                {
                    // Without this timeout, Receive would block until a reply came, and only the
                    // polling loop in Fire_NTP would bound the wait.
                    udp.Client.ReceiveTimeout = 5000;
                    udp.Connect(param.str01, 123);
                    udp.Send(data, data.Length);

                    System.Net.IPEndPoint ep = null;
                    // Receive fills in the endpoint; only the returned bytes are used.
                    data = udp.Receive(ref ep);
                }

                //送信タイムスタンプ (40-43バイト目、1900/01/01からの秒数)
                ulong sec = ((ulong)data[40] << 24) | ((ulong)data[41] << 16) | ((ulong)data[42] << 8) | data[43];
                // The 32-bit field counts seconds from 1900-01-01 UTC, so a value of 86400 gives
                // 1900-01-02 00:00:00 UTC before conversion to the local zone. Bytes 44-47, the
                // fraction, are ignored, so the result is cut to whole seconds.
                DateTime dt = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(sec).ToLocalTime();
                // SetText writes the static Result, which the caller of Fire_NTP reads after the
                // wait ends.
                SetText(dt.ToString("yyyy/MM/dd HH:mm:ss"));
            }
            catch (Exception)
            {
                //繋がらない場合は結果を空のままにする。
            }
        }

     
    }
    public partial class NtpTimeForm
    { /// <summary>
        /// 必要なデザイナ変数。
        /// </summary>
        private System.ComponentModel.Container components = null;

 

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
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

    /// <summary>
    /// Carries the server name into ThreadProc, because a ParameterizedThreadStart passes only a
    /// single object.
    /// </summary>
    public class Param2
    {
        public String str01;   
    }
}
