/*
 * Prints X and Z settlement reports. Each method gets the report object from the terminal
 * library's SettlementClass and hands it, with its ReportType, to the Elavon manager. The X report
 * is built for the current settlement; the Z report takes no arguments.
 */
using Brarovo.Front.Api.ElavonPaymentPlugin.Enum;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    internal class Report : IReport
    {
        private readonly IElavonManager _elavonManager;
        private readonly ILog _log;

        public Report(IElavonManager elavonManager, IPluginContextWrapper pluginContext)
        {
            _elavonManager = elavonManager;
            _log = pluginContext.Log;
        }

        public void PrintReportX()
        {
            _log.StartMethod();
            var settlementClass = new ECRUtilATLLib.SettlementClass().CreateXReport(SettlementType.CurrentSettlement);
            _elavonManager.ReportThreadStart(settlementClass, ReportType.ReportX);
            // The settlement object is logged only after it has been handed to the manager.
            _log.FinishMethod(nameof(settlementClass), settlementClass);
        }

        public void PrintReportZ()
        {
            _log.StartMethod();
            var settlementClass = new ECRUtilATLLib.SettlementClass().CreateZReport();
            _elavonManager.ReportThreadStart(settlementClass, ReportType.ReportZ);
            _log.FinishMethod(nameof(settlementClass), settlementClass);
        }
    }
}
