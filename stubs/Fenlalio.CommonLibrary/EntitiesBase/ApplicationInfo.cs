// Stand-in for Fenlalio.CommonLibrary's ApplicationInfo.
namespace Fenlalio.CommonLibrary.EntitiesBase
{
    //--------------------------------------------------------------------------
    public class ApplicationInfo
    {
        //--------------------------------------------------------------------------
        public static readonly ApplicationInfo DefaultInstance = new ApplicationInfo();
    }
}
