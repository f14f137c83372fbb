// Stand-in for Fenlalio.CommonLibrary's RequestMessageInfo.
namespace Fenlalio.CommonLibrary.SOA
{
    //--------------------------------------------------------------------------
    public class RequestMessageInfo
    {
        //--------------------------------------------------------------------------
        public string ApplicationName { get; set; }
        //--------------------------------------------------------------------------
        public string UserCode { get; set; }
        //--------------------------------------------------------------------------
        public string CompanyCode { get; set; }
    }
}
