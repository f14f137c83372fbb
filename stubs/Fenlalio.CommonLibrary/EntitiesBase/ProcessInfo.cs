// Stand-in for Fenlalio.CommonLibrary's ProcessInfo.
namespace Fenlalio.CommonLibrary.EntitiesBase
{
    //--------------------------------------------------------------------------
    public class ProcessInfo
    {
    }
}
