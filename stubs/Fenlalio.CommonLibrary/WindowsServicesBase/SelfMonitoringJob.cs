// Stand-in for Fenlalio.CommonLibrary's SelfMonitoringJob: reports to the trace.
using System;
using System.Diagnostics;
using System.ServiceProcess;
using Fenlalio.CommonLibrary.Exceptions;
using Fenlalio.CommonLibrary.WindowsServicesBase.DebugableJob;
using Fenlalio.CommonLibrary.WindowsServicesBase.Reporting;

namespace Fenlalio.CommonLibrary.WindowsServicesBase
{
    //--------------------------------------------------------------------------
    public abstract class SelfMonitoringJob : ServiceBase, IDebugableJob
    {
        //--------------------------------------------------------------------------
        protected abstract void ExecuteInternal();

        //--------------------------------------------------------------------------
        public void Execute()
        {
            try
            {
                ExecuteInternal();
            }
            catch (Exception ex)
            {
                WriteEventEntry(ReportType.Error, ex.GetAllMessagesAndStackTrace());
            }
        }

        //--------------------------------------------------------------------------
        protected void WriteEventEntry(ReportType reportType, string message)
        {
            Trace.WriteLine(message, reportType.ToString());
        }
    }
}
