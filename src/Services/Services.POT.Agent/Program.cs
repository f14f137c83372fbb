/*
 * Picks a hosting mode from the first argument: a debug tester window, a one-off console export of
 * one table and day, or normal Windows service hosting when no known flag is given.
 */
using System;
using System.ServiceProcess;
using Fenlalio.CommonLibrary.Exceptions;
using Fenlalio.CommonLibrary.WindowsServicesBase.DebugableJob;
using Fenlalio.CommonLibrary.WindowsServicesBase.Tester;

namespace AlneDex.POT.Agent
{
    //--------------------------------------------------------------------------
    public class Program
    {
        public static void Main(string[] args)
        {
            // Lowercasing makes the flag check case-insensitive, so /DEBUG also matches.
            if (args.Length > 0 && args[0].ToLower().Equals("/debug"))
            {
                System.Windows.Forms.Application.Run(new JobTester(new POTAgentService()));
                return;
            }
            
            if (args.Length > 0 && args[0].ToLower().Equals("/console"))
            {
                DateTime targetDate = DateTime.MinValue;

                // At least three arguments are needed: args[1] is the date and args[2] is the
                // table. DateTime.TryParse accepts any format the current culture can read, not
                // only yyyy-MM-dd. An unknown table name throws from Run, and nothing here catches
                // it.
                if (2 < args.Length && DateTime.TryParse(args[1], out targetDate))
                {
                    POTAgentService service = new POTAgentService();
                    service.Run(args[2], targetDate);
                    return;
                }
                else
                {
                    PrintUsage();
                }
                return;
            }
            
            ServiceBase[] ServicesToRun = new ServiceBase[] 
			{ 
				new POTAgentService() 
			};
			
            // Blocks while the service control manager hosts the job.
            ServiceBase.Run(ServicesToRun);
        }

        private static void PrintUsage()
        {
            Console.Out.WriteLine("Usage: AlneDex.POT.Agent.exe /console <Date> <InboxItem | OutboxItem | CommunicationAddress | CommunicationAddressField | BTLog | NIELog>");
            Console.Out.WriteLine("\t<Date> - should be in the format yyyy-MM-dd");
        }

  }
}
