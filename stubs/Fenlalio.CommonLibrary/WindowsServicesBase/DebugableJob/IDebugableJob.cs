// Stand-in for Fenlalio.CommonLibrary's IDebugableJob.
namespace Fenlalio.CommonLibrary.WindowsServicesBase.DebugableJob
{
    //--------------------------------------------------------------------------
    public interface IDebugableJob
    {
        //--------------------------------------------------------------------------
        void Execute();
    }
}
