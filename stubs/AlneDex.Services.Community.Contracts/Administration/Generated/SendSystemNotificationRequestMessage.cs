// Stand-in for the Administration service contract's request message.
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.Services.Community.Contracts.Administration.Generated
{
    //--------------------------------------------------------------------------
    public class SendSystemNotificationRequestMessage
    {
        //--------------------------------------------------------------------------
        public SendSystemNotificationRequestMessage(RequestMessageInfo requestMessageInfo)
        {
            RequestMessageInfo = requestMessageInfo;
        }

        //--------------------------------------------------------------------------
        public RequestMessageInfo RequestMessageInfo { get; private set; }
        //--------------------------------------------------------------------------
        public string MessageSubject { get; set; }
        //--------------------------------------------------------------------------
        public string MessageBody { get; set; }
    }
}
