// Stand-in for Fenlalio.CommonLibrary's exception helpers.
using System;
using System.Text;

namespace Fenlalio.CommonLibrary.Exceptions
{
    //--------------------------------------------------------------------------
    public static class ExceptionExtensions
    {
        //--------------------------------------------------------------------------
        public static string GetAllMessagesAndStackTrace(this Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                text.AppendLine(current.Message);
            }
            return text.Append(exception.StackTrace).ToString();
        }
    }
}
