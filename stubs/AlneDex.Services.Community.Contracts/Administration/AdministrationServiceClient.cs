// Stand-in for the Administration service's client: it delivers each notification to the trace.
using System;
using System.Diagnostics;
using AlneDex.Services.Community.Contracts.Administration.Generated;
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.Services.Community.Contracts.Administration
{
    //--------------------------------------------------------------------------
    public class AdministrationServiceClient : IDisposable
    {
        //--------------------------------------------------------------------------
        public void SendSystemNotification(SendSystemNotificationRequestMessage request)
        {
            RequestMessageInfo sender = request.RequestMessageInfo;
            Trace.WriteLine($"From {sender.ApplicationName} ({sender.UserCode}, {sender.CompanyCode}): {request.MessageSubject}{Environment.NewLine}{request.MessageBody}", "Notification");
        }

        //--------------------------------------------------------------------------
        public void Dispose()
        {
        }
    }
}
