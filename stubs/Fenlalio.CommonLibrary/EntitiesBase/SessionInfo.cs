// Stand-in for Fenlalio.CommonLibrary's SessionInfo.
namespace Fenlalio.CommonLibrary.EntitiesBase
{
    //--------------------------------------------------------------------------
    public class SessionInfo
    {
        //--------------------------------------------------------------------------
        public static readonly SessionInfo DefaultInstance = new SessionInfo();
    }
}
