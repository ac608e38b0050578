/*
 * Hosts the upload scanner as a Windows service. OnStart arms a 10-second timer, clears cached
 * settings so they are reread, and builds the web service client. Each timer tick then scans the
 * release folder and uploads files. A one-slot semaphore serialises the ticks, because a
 * System.Timers.Timer can raise Elapsed on a pool thread while an earlier scan is still running.
 */
using System;
using System.Threading;
using System.ServiceProcess;


namespace Uploader
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ScanUldService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }

    public class ScanUldService : ServiceBase
    {
        private System.ComponentModel.IContainer components;
        private System.Timers.Timer timer1;

        private Semaphore lockObject;

        public ScanUldService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            // The initial and maximum count are both 1, so at most one tick holds it at a time.
            lockObject = new Semaphore(1, 1);
            this.timer1.Interval = 10000;    //10 seconds
            // The first tick comes only after a full interval, so the settings reset and client
            // setup below finish before any scan.
            this.timer1.Enabled = true;

            //先初始化所有配置属性。
            Settings.ClearAllPropertyValues();

            Util.InitServiceObject();
            Logger.Write("Uploader service started.");
        }

        /// <summary>
        /// 每10秒检查一次发布文件夹下的文件，并上传之。
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // A tick that arrives during a long scan blocks here until that scan releases,
                // rather than overlapping it.
                lockObject.WaitOne();
                Util.CheckAndUploadFiles();
                lockObject.Release();
            }
            catch(Exception ex)
            {
                try
                {
                    // Release is wrapped because it throws if the count is already at its maximum;
                    // that failure must not hide the original error being logged.
                    lockObject.Release();
                }
                catch
                {
                }
                Logger.Write("Error occurs at timer1_Elapsed:" + ex.Message);
            }
        }

        protected override void OnStop()
        {
            // This only stops further ticks; it does not wait for a scan that is already in
            // progress.
            this.timer1.Enabled = false;
            Logger.Write("Uploader service stopped.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the Elapsed handler but leaves the timer disabled until OnStart sets its interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.timer1 = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
            // 
            // timer1
            // 
            this.timer1.Enabled = false;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
            // 
            // ScanUldService
            // 
            this.ServiceName = "ScanUldService";
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();

        }
    }
}
