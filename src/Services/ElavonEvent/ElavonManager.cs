/*
 * Runs calls into the ECRUtilATLLib terminal objects, each on a new thread. The transaction,
 * report and event-server starts block on Join until their worker ends. Transaction and report
 * workers go through RunTerminalCall, so a failing call comes back as null rather than an
 * exception. Applying the configured IP address starts a thread that is never joined. The stop
 * path works on its own fresh TerminalEvent object.
 */
using System;
using System.Threading;
using ECRUtilATLLib;
using Brarovo.Front.Api.ElavonPaymentPlugin.Enum;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.ElavonEvent
{
    internal class ElavonManager : IElavonManager
    {
        private readonly ISettingsService _settingsService;
		private readonly ILog _log;

		public ElavonManager(ISettingsService settingsService, IPluginContextWrapper pluginContext)
		{
            _settingsService = settingsService;
            _log = pluginContext.Log;
        }

        /// <summary>
        /// Kept only so the starting method can join it. It is reassigned on every start.
        /// </summary>
        private Thread TerminalEventServerThread { get; set; }

        private Thread SetTerminalIPAddressThread { get; set; }

        public void SetTerminalIPAddressThreadStart()
        {
            // Not joined, so the caller continues while the settings IP is still being applied in
            // the background.
            SetTerminalIPAddressThread = new Thread(SetDefaultTerminalIPAddress);
            SetTerminalIPAddressThread.Start();
        }

		public void TerminalEventServerThreadStart()
        {
            _log.StartMethod();
            TerminalEventServerThread = new Thread(StartECREventServer);
            TerminalEventServerThread.Start();
            // Blocks the caller until StartECREventServer returns, which takes at least its
            // two-second pause.
            TerminalEventServerThread.Join();
            _log.FinishMethod();
        }

		public void StopECREventServer()
        {
            _log.StartMethod();
            // A new TerminalEvent object is made here. No object is kept from the start call to
            // reuse.
            var terminal = new TerminalEvent();
            terminal.StopServer();
            var diagnostic = terminal.DiagRequestOut;
            terminal.GetServerState();
            // Only drops the reference. The thread is neither joined nor stopped.
            SetTerminalIPAddressThread = null;
            _log.FinishMethod();
        }

		public TransactionClass TransactionThreadStart(TransactionClass transaction)
        {
            _log.StartMethod();
            TransactionClass transactionResult = null;
            // The lambda sets transactionResult on the worker thread; Join ensures it is set
            // before it is logged and returned. It stays null when the terminal call throws.
            var thread = new Thread(() => RunTerminalCall(() => transactionResult = ExecuteTransaction(transaction)));
            thread.Start();
            thread.Join();
            _log.FinishMethod(nameof(transactionResult), transactionResult);
            return transactionResult;
        }

		/// <summary>
		/// ReportX only reads settlement data and ReportZ performs the settlement; either way the
		/// same settlementClass instance is returned, or null when the terminal call throws.
		/// </summary>
		public SettlementClass ReportThreadStart(SettlementClass settlementClass, ReportType reportType)
        {
            _log.StartMethod("reportType is", reportType);
            SettlementClass settlementResult = null;
            Thread thread;
            // An unknown reportType throws on the caller's thread before any worker is created or
            // started.
            switch (reportType)
            {
                case ReportType.ReportX:
                    thread = new Thread(() => RunTerminalCall(() => settlementResult = ExecuteReportX(settlementClass)));
                    break;
                case ReportType.ReportZ:
                    thread = new Thread(() => RunTerminalCall(() => settlementResult = ExecuteReportZ(settlementClass)));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reportType));
            }

            thread.Start();
            thread.Join();
            _log.FinishMethod();
            // This is the same settlementClass instance that was passed in, after the terminal
            // call changed it, or null if that call threw.
            return settlementResult;
        }

		public void UpdateTerminalIPAddress(string ipAddress)
        {
            _log.StartMethod();
            // Runs synchronously on the calling thread, unlike the default-address path that uses
            // its own thread.
            SetTerminalIPAddress(ipAddress);
            _log.FinishMethod();
        }

        /// <summary>
        /// Runs a terminal call on its worker thread. An exception left on that thread would end the
        /// process, so it is logged here and the call's result stays null.
        /// </summary>
        private void RunTerminalCall(Action terminalCall)
        {
            try
            {
                // Any assignment the caller's lambda makes happens inside this call. If it throws,
                // the assignment is skipped and the captured variable keeps its null.
                terminalCall();
            }
            catch (Exception e)
            {
                _log.DebugError("Terminal call failed", e);
            }
        }

        private SettlementClass ExecuteReportX(SettlementClass settlementClass)
        {
            _log.StartMethod();
            settlementClass.GetSettlementData();
            _log.FinishMethod();
            return settlementClass;
        }

        private SettlementClass ExecuteReportZ(SettlementClass settlementClass)
        {
            _log.StartMethod();
            settlementClass.DoSettlement();
            _log.FinishMethod();
            return settlementClass;
        }

        private TransactionClass ExecuteTransaction(TransactionClass transaction)
        {
            _log.StartMethod();
            // Changes the passed-in transaction, and returns that same object so the caller's
            // captured variable refers to it.
            transaction.DoTransaction();
            _log.FinishMethod();
            return transaction;
        }
                
		/// <summary>
		/// Runs on TerminalEventServerThread. Any exception here is not routed through
		/// RunTerminalCall.
		/// </summary>
		private void StartECREventServer()
        {
            _log.StartMethod();
            var terminal = new TerminalEvent();
            terminal.StartServer();
            var diagnostic = terminal.DiagRequestOut;
            // Two seconds pass between StartServer and GetServerState on this thread.
            Thread.Sleep(2000);
            terminal.GetServerState();
            _log.FinishMethod();
        }

        /// <summary>
        /// Reads TerminalIP from the settings service when the worker thread runs, not when it is
        /// created.
        /// </summary>
        private void SetDefaultTerminalIPAddress() => SetTerminalIPAddress(_settingsService.TerminalIP);

        private void SetTerminalIPAddress(string ipAddress)
        {
            _log.StartMethod();
            // The address is set through the initializer, so the object already holds it when
            // SetIPAddress is called.
            var terminalIP = new TerminalIPAddress
            {
                IPAddressIn = ipAddress
            };
            terminalIP.SetIPAddress();
            _log.FinishMethod();
        }
    }
}
