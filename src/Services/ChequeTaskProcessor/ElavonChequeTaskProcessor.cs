/*
 * Links the Elavon plugin into the cash register's cheque-task lifecycle hooks. Only the
 * after-X-report and after-Z-report hooks do any work: each asks the injected report service to
 * print the matching report. Every other hook has an empty body, and the before-cheque-action hook
 * returns null.
 */
using Brarovo.Front.Api.Data.Device;
using Brarovo.Front.Api.Data.Device.Results;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.ChequeTaskProcessor
{
    internal sealed class ElavonChequeTaskProcessor : IChequeTaskProcessor
    {
        private readonly IReport _report;
        public ElavonChequeTaskProcessor(IReport report)
        {
            _report = report;
        }
        public bool IsPrimary => false;
        public void AfterXReport(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
        {
            // Prints unconditionally; the device, post result and view manager arguments are never
            // read, so printing happens whatever the result of the X report.
            _report.PrintReportX();
        }
        public void AfterZReport(ICashRegisterInfo device, PostResult result, IUser authUser, IViewManager viewManager)
        {
            // Likewise ignores the result and the authorised user and always prints the Z report.
            _report.PrintReportZ();
        }

        public void AfterDoCheckAction(
            ChequeTask chequeTask,
            PostResult result,
            ICashRegisterInfo device, 
            IViewManager viewManager) {}
        
        public void AfterOpenSession(ICashRegisterInfo device, PostResult result, IViewManager viewManager) {}

        public void AfterPayIn(ICashRegisterInfo device, decimal sum, PostResult result,IViewManager viewManager) {}

        public void AfterPayOut(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager) {}

        public BeforeDoCheckActionResult BeforeDoCheckAction(
            ChequeTask chequeTask, 
            ICashRegisterInfo device,
            CashRegisterChequeExtensions chequeExtensions,
            IViewManager viewManager)
        {
            // Hands back null instead of a result object, so no before-action data is supplied for
            // any cheque task.
            return null;
        }

        public void BeforeOpenSession(ICashRegisterInfo device, IUser authUser, IViewManager viewManager) {}

        public void BeforePayIn(
            ICashRegisterInfo device, 
            decimal sumToPayIn,
            bool isCloseSession, 
            IUser cashier,
            IViewManager viewManager) {}

        /// <summary>
        /// The pay-out amount arrives by reference but is never assigned, so the caller's value
        /// stays exactly as passed in.
        /// </summary>
        public void BeforePayOut(
            ICashRegisterInfo device, 
            decimal availableSum,
            ref decimal sumToPayOut, 
            bool isCloseSession, 
            IUser cashier, 
            IViewManager viewManager) {}

        public void BeforeXReport(ICashRegisterInfo device, IUser authUser, IViewManager viewManager) {}

        public void BeforeZReport(ICashRegisterInfo device, decimal cashRest, IUser authUser, IViewManager viewManager) {}
    }
}
