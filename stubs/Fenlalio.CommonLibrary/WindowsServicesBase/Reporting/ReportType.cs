// Stand-in for Fenlalio.CommonLibrary's ReportType.
namespace Fenlalio.CommonLibrary.WindowsServicesBase.Reporting
{
    //--------------------------------------------------------------------------
    public enum ReportType
    {
        Information,
        Error
    }
}
