// Stand-in for Fenlalio.CommonLibrary's CommunicationsHelper.
namespace Fenlalio.CommonLibrary.EntitiesBase.Helpers
{
    //--------------------------------------------------------------------------
    public static class CommunicationsHelper
    {
        //--------------------------------------------------------------------------
        public enum POTOperationEnum
        {
            AssignSystemAgent
        }
    }
}
