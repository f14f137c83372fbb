/*
 * Requests a one-day archive export for each table in a fixed list by asking a dispatcher to
 * assign a system agent for it, either as a periodic job or once from the console. ExecuteInternal
 * builds a DataFields XML document per table from app settings and a date window, sends it through
 * SendToPot inside a business transaction, and logs the result. Failures collect in one shared
 * StringBuilder, which is sent through SendNotification and rethrown as a single exception at the
 * end. Run narrows the table list and fixes the end date, so it must be called before
 * ExecuteInternal for those to take effect.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Xml;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Exceptions;
using Fenlalio.CommonLibrary.WindowsServicesBase;
using Fenlalio.CommonLibrary.WindowsServicesBase.Jobs;
using Fenlalio.CommonLibrary.WindowsServicesBase.Reporting;
using Fenlalio.CommonLibrary.EntitiesBase.Helpers;
using Fenlalio.CommonLibrary.Entities.Communications;
using Fenlalio.CommonLibrary.EntitiesBase;
using Fenlalio.CommonLibrary.SOA;
using Fenlalio.CommonLibrary.BusinessTransactions;
using AlneDex.Services.Community.Contracts.Administration;
using AlneDex.Services.Community.Contracts.Administration.Generated;

namespace AlneDex.POT.Agent
{
    //--------------------------------------------------------------------------
    public class POTAgentService : PeriodicSelfMonitoringJob
    {
        /// <summary>
        /// Only Run sets this; while true, the pauses after each table are skipped.
        /// </summary>
        private bool inConsoleMode = false;
        //--------------------------------------------------------------------------
        private string magicbucket = ConfigurationManager.AppSettings["MagicBucket"];
        /// <summary>
        /// Kept as a string and passed as source_timeout without being parsed here.
        /// </summary>
        private string bcpExportTimeout = ConfigurationManager.AppSettings["BCPExportTimeout"];
        /// <summary>
        /// DateTime.MinValue means unset, and ExecuteInternal then uses the current UTC time as the
        /// end of the window.
        /// </summary>
        private DateTime configuredEndDate = DateTime.MinValue;
        /// <summary>
        /// Tables are processed in this order, and each one gets its own request, file name and
        /// pause.
        /// </summary>
        private List<String> ExportTables = new List<string> { "InboxItem", "OutboxItem", "CommunicationAddress", "CommunicationAddressField", "BTLog", "NIELog" };

        private string sourceDatabaseName = ConfigurationManager.AppSettings["SourceDatabaseName"];
        private string sourceDatabaseServer = ConfigurationManager.AppSettings["SourceDatabaseServer"];
        private string sourceDatabaseCredentials = ConfigurationManager.AppSettings["SourceDatabaseCredentials"];

        /// <summary>
        /// Written before each exception block so that separate failures stay apart in the
        /// notification text.
        /// </summary>
        private const string NEW_EXCEPTION_MARK = "####################################################################################################";
        private const string POTAGENT_ERROR_CODE = "1008";

        /// <summary>
        /// One-off entry used from the console. It rejects a table outside the list before doing
        /// any work, then runs the export synchronously for that single table and day.
        /// </summary>
        public void Run(string tableName, DateTime targetDate)
        {
            inConsoleMode = true;

            if (ExportTables.Contains(tableName))
            {
                // Clearing first leaves exactly one table, so any later ExecuteInternal call on
                // this instance also exports only that table.
                ExportTables.Clear();
                ExportTables.Add(tableName);
                // Open the target date and the following
                configuredEndDate = targetDate.AddDays(1);
            }
            else
                throw new ArgumentException("Should be one of <InboxItem | OutboxItem | CommunicationAddress | CommunicationAddressField | BTLog | NIELog>", "tableName");

            // Exceptions recorded during the loop propagate from here to the console caller.
            ExecuteInternal();
        }

        //--------------------------------------------------------------------------
        protected override void ExecuteInternal()
        {
            StringBuilder errorMessages = new StringBuilder();
            bool throwException = false;

            foreach (var currentTable in ExportTables)
            {
                try
                {
                    // The window ends on the date of endDate and starts one day earlier. For
                    // example, a target day D sets configuredEndDate to D+1, giving end_date D+1
                    // and start_date D. In service mode the window is yesterday to today in UTC.
                    DateTime endDate = (configuredEndDate != DateTime.MinValue) ? configuredEndDate : DateTime.UtcNow;
                    string EndDateStr = endDate.Date.ToString("yyyy-MM-dd");
                    string StartDateStr = endDate.Subtract(new TimeSpan(1, 0, 0, 0)).Date.ToString("yyyy-MM-dd");

                    // The file name uses the start date, so it names the day being exported.
                    string filename = $"{sourceDatabaseName}-{currentTable}-{StartDateStr}.export";

                    CommonClientDispatcher target = new CommonClientDispatcher();
                    XmlDocument xmlDocument = new XmlDocument();
                    XmlElement DataFields = xmlDocument.CreateElement("DataFields");

                    XmlElement field_filename = xmlDocument.CreateElement("fileName");
                    field_filename.InnerText = filename;
                    XmlElement field_table = xmlDocument.CreateElement("table");
                    field_table.InnerText = currentTable;
                    XmlElement field_source_database_name = xmlDocument.CreateElement("source_database_name");
                    field_source_database_name.InnerText = sourceDatabaseName;
                    XmlElement field_source_database_server = xmlDocument.CreateElement("source_database_server");
                    field_source_database_server.InnerText = sourceDatabaseServer;
                    XmlElement field_source_database_credentials = xmlDocument.CreateElement("source_database_credentials");
                    field_source_database_credentials.InnerText = sourceDatabaseCredentials;
                    XmlElement field_start_date = xmlDocument.CreateElement("start_date");
                    field_start_date.InnerText = StartDateStr;
                    XmlElement field_end_date = xmlDocument.CreateElement("end_date");
                    field_end_date.InnerText = EndDateStr;
                    XmlElement field_source_magicbucket = xmlDocument.CreateElement("source_magicbucket");
                    field_source_magicbucket.InnerText = magicbucket;
                    XmlElement field_source_timeout = xmlDocument.CreateElement("source_timeout");
                    field_source_timeout.InnerText = bcpExportTimeout;

                    DataFields.AppendChild(field_filename);
                    DataFields.AppendChild(field_table);
                    DataFields.AppendChild(field_source_database_name);
                    DataFields.AppendChild(field_source_database_server);
                    DataFields.AppendChild(field_source_database_credentials);
                    DataFields.AppendChild(field_start_date);
                    DataFields.AppendChild(field_end_date);
                    DataFields.AppendChild(field_source_magicbucket);
                    DataFields.AppendChild(field_source_timeout);

                    xmlDocument.AppendChild(DataFields);

                    bool isCreated = false;
                    // SendToPot is called inside this business transaction scope, which is
                    // disposed as soon as the call returns.
                    using (var agentTimestamp = new BusinessTransaction("POTAgentSendToPOTStoreTimestamp", ApplicationInfo.DefaultInstance, SessionInfo.DefaultInstance, new ProcessInfo(), false))
                    {
                        isCreated = target.SendToPot(CommonSettings.SystemCompanyCode, CommunicationsHelper.POTOperationEnum.AssignSystemAgent, xmlDocument.InnerXml, true);
                    }

                    // A false result is only logged and notified. It does not set throwException,
                    // so on its own it never causes the final exception.
                    if (!isCreated)
                    {
                        string ErrorMessage = string.Format("Couldn't create agent to export to the Archive: {0}.", filename);
                        base.WriteEventEntry(ReportType.Error, ErrorMessage);
                        // AppendLine returns the shared builder, so this notification carries
                        // every message gathered so far, not just this one.
                        SendNotification(errorMessages.AppendLine(ErrorMessage));
                    }
                    else
                    {
                        string InfoMessage = string.Format("Created agent to export to the Archive: {0}.", filename);
                        base.WriteEventEntry(ReportType.Information, InfoMessage);
                    }

                }
                catch (Exception ex)
                {
                    // The loop continues with the next table, and the exception is raised only
                    // after every table has been tried.
                    throwException = true;
                    errorMessages.AppendLine(NEW_EXCEPTION_MARK);
                    errorMessages.AppendLine(string.Format("<br/>Error processing table <{0}>:", currentTable));
                    errorMessages.AppendLine(ex.GetAllMessagesAndStackTrace());
                }

                // In service mode, a pause follows every table, including the last one and tables
                // that failed. With all six tables the pauses total 5 × 15 + 30 = 105 minutes per
                // run.
                if (!inConsoleMode)
                {
                    switch (currentTable)
                    {
                        case "BTLog":
                            Thread.Sleep(new TimeSpan(0, 15, 0));
                            break;
                        case "NIELog":
                            Thread.Sleep(new TimeSpan(0, 30, 0));
                            break;
                        default:
                            // Leave 15 minutes for the server to breath
                            Thread.Sleep(new TimeSpan(0, 15, 0));
                            break;
                    }
                }
            }

            // Notify Errors
            if (throwException)
            {
                // The same accumulated text goes both into the notification and into the thrown
                // exception.
                SendNotification(errorMessages);
                throw new FenlalioBaseException($"<br/>POTAgent Errors in database <{sourceDatabaseName}> and server <{sourceDatabaseServer}>!{Environment.NewLine}{errorMessages}", POTAGENT_ERROR_CODE);
            }
        }

        //--------------------------------------------------------------------------
        private void SendNotification(StringBuilder errorMessage)
        {
            // Sends the given text as a system notification under the system application, user and
            // company codes. The client is disposed when the using block ends.
            using (AdministrationServiceClient client = new AdministrationServiceClient())
            {
                Fenlalio.CommonLibrary.SOA.RequestMessageInfo requestMessageInfo = new Fenlalio.CommonLibrary.SOA.RequestMessageInfo();
                requestMessageInfo.ApplicationName = CommonSettings.ApplicationName;
                requestMessageInfo.UserCode = CommonSettings.SystemUserCode;
                requestMessageInfo.CompanyCode = CommonSettings.SystemCompanyCode;

                SendSystemNotificationRequestMessage request = new SendSystemNotificationRequestMessage(requestMessageInfo);
                // The subject names the source database and server, so repeated notifications can
                // be told apart by origin.
                request.MessageSubject = $"<br/>POTAgent Errors in database <{sourceDatabaseName}> and server <{sourceDatabaseServer}>!";
                request.MessageBody = errorMessage.ToString();

                client.SendSystemNotification(request);
            }
        }
    }
}
