// Stand-in for Fenlalio.CommonLibrary's CommonClientDispatcher: the POT store is the folder POTStorePath.
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Fenlalio.CommonLibrary.EntitiesBase.Helpers;

namespace Fenlalio.CommonLibrary.Entities.Communications
{
    //--------------------------------------------------------------------------
    public class CommonClientDispatcher
    {
        //--------------------------------------------------------------------------
        public bool SendToPot(string companyCode, CommunicationsHelper.POTOperationEnum operation, string data, bool unique)
        {
            string hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "");
            }
            string path = Path.Combine(ConfigurationManager.AppSettings["POTStorePath"], $"{companyCode}-{operation}-{hash}.xml");
            if (unique && File.Exists(path))
            {
                return false;
            }
            File.WriteAllText(path, data);
            return true;
        }
    }
}
