// Stand-in for Fenlalio.CommonLibrary's BusinessTransaction: traces its time.
using System;
using System.Diagnostics;
using Fenlalio.CommonLibrary.EntitiesBase;

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    //--------------------------------------------------------------------------
    public class BusinessTransaction : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        //--------------------------------------------------------------------------
        public BusinessTransaction(string name, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, bool isTransactional)
        {
            this.name = name;
        }

        //--------------------------------------------------------------------------
        public void Dispose()
        {
            Trace.WriteLine($"{name}: {stopwatch.ElapsedMilliseconds} ms", "BusinessTransaction");
        }
    }
}
