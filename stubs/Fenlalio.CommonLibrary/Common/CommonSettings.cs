// Stand-in for Fenlalio.CommonLibrary's CommonSettings.
using System.Configuration;

namespace Fenlalio.CommonLibrary.Common
{
    //--------------------------------------------------------------------------
    public static class CommonSettings
    {
        //--------------------------------------------------------------------------
        public static string ApplicationName => ConfigurationManager.AppSettings["ApplicationName"];
        //--------------------------------------------------------------------------
        public static string SystemUserCode => ConfigurationManager.AppSettings["SystemUserCode"];
        //--------------------------------------------------------------------------
        public static string SystemCompanyCode => ConfigurationManager.AppSettings["SystemCompanyCode"];
    }
}
