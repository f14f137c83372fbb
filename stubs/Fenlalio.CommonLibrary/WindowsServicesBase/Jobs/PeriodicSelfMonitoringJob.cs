// Stand-in for Fenlalio.CommonLibrary's PeriodicSelfMonitoringJob: runs the job each JobPeriod.
using System;
using System.Configuration;
using System.Threading;

namespace Fenlalio.CommonLibrary.WindowsServicesBase.Jobs
{
    //--------------------------------------------------------------------------
    public abstract class PeriodicSelfMonitoringJob : SelfMonitoringJob
    {
        private readonly object running = new object();
        private Timer timer;

        //--------------------------------------------------------------------------
        protected override void OnStart(string[] args)
        {
            TimeSpan period = TimeSpan.Parse(ConfigurationManager.AppSettings["JobPeriod"]);
            timer = new Timer(state => RunOnce(), null, TimeSpan.Zero, period);
        }

        //--------------------------------------------------------------------------
        protected override void OnStop()
        {
            timer.Dispose();
        }

        //--------------------------------------------------------------------------
        private void RunOnce()
        {
            if (Monitor.TryEnter(running))
            {
                try
                {
                    Execute();
                }
                finally
                {
                    Monitor.Exit(running);
                }
            }
        }
    }
}
