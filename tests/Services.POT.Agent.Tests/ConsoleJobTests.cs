/*
 * Runs Program.Main in console mode inside a fresh temporary working folder and checks what it
 * leaves in the POTStore folder and in the trace output. xUnit builds a new instance for each
 * test, so each test gets its own folder and trace listener: the constructor sets them up and
 * Dispose undoes them. The cases cover a repeated export request, an unknown table and a missing
 * store folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Fenlalio.CommonLibrary.Exceptions;
using Xunit;

namespace AlneDex.POT.Agent.Tests
{
    //--------------------------------------------------------------------------
    public class ConsoleJobTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each test's files apart from other tests and from earlier runs.
        /// </summary>
        private readonly string workFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Dispose restores this, because the current directory is process-wide and the work folder
        /// is deleted afterwards.
        /// </summary>
        private readonly string originalFolder = Environment.CurrentDirectory;
        private readonly StringWriter log = new StringWriter();
        private readonly TextWriterTraceListener listener;

        //--------------------------------------------------------------------------
        public ConsoleJobTests()
        {
            Directory.CreateDirectory(workFolder);
            Environment.CurrentDirectory = workFolder;
            listener = new TextWriterTraceListener(log);
            // Trace listeners are global, so anything traced while Main runs, such as
            // notifications and error reports, ends up in log.
            Trace.Listeners.Add(listener);
        }

        //--------------------------------------------------------------------------
        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            Environment.CurrentDirectory = originalFolder;
            Directory.Delete(workFolder, true);
        }

        //--------------------------------------------------------------------------
        [Fact]
        public void ExportRequestLandsInThePOTStoreOnce()
        {
            // Created inside the work folder before Main runs. The missing-store test leaves it
            // out to reach the error path.
            Directory.CreateDirectory("POTStore");
            Program.Main(new[] { "/console", "2026-03-01", "BTLog" });

            // Assert.Single fails unless exactly one request file exists, and it returns that
            // file's path.
            string request = File.ReadAllText(Assert.Single(Directory.GetFiles("POTStore")));
            Assert.Contains("<fileName>AlneDex-BTLog-2026-03-01.export</fileName><table>BTLog</table>", request);
            Assert.Contains("<start_date>2026-03-01</start_date><end_date>2026-03-02</end_date>", request);
            Assert.Contains("Created agent to export to the Archive: AlneDex-BTLog-2026-03-01.export.", log.ToString());

            // A second run with the same arguments must not add another request. The log must then
            // show both the refusal and a traced error notification.
            Program.Main(new[] { "/console", "2026-03-01", "BTLog" });

            Assert.Single(Directory.GetFiles("POTStore"));
            Assert.Contains("Couldn't create agent to export to the Archive: AlneDex-BTLog-2026-03-01.export.", log.ToString());
            Assert.Contains("Notification: From AlneDex.POT.Agent (SYSTEM, ALNEDEX): <br/>POTAgent Errors", log.ToString());
        }

        //--------------------------------------------------------------------------
        [Fact]
        public void UnknownTableIsRefused()
        {
            Assert.Throws<ArgumentException>(() => Program.Main(new[] { "/console", "2026-03-01", "Customer" }));
        }

        //--------------------------------------------------------------------------
        [Fact]
        public void MissingPOTStoreEndsInPOTAgentError()
        {
            FenlalioBaseException error = Assert.Throws<FenlalioBaseException>(() => Program.Main(new[] { "/console", "2026-03-01", "NIELog" }));

            Assert.Equal("1008", error.ErrorCode);
            Assert.Contains("Error processing table <NIELog>", log.ToString());
        }
    }
}
