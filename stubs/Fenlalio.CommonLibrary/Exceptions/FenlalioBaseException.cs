// Stand-in for Fenlalio.CommonLibrary's FenlalioBaseException.
using System;

namespace Fenlalio.CommonLibrary.Exceptions
{
    //--------------------------------------------------------------------------
    public class FenlalioBaseException : Exception
    {
        //--------------------------------------------------------------------------
        public FenlalioBaseException(string message, string errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        //--------------------------------------------------------------------------
        public string ErrorCode { get; private set; }
    }
}
