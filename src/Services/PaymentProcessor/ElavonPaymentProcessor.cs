using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Resources;
using System;
using System.Linq;
using ECRUtilATLLib;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.UI;
using Language = Brarovo.Front.Api.ElavonPaymentPlugin.Resources.Language;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.PaymentProcessor
{
    internal sealed class ElavonPaymentProcessor : IPaymentProcessor
    {
        private readonly ISettingsService _settingsService;
        private readonly IElavonManager _elavonManager;
        private readonly ILog _log;
        private readonly IStorage _storage;
        private const string Authorized = "0";
        public ElavonPaymentProcessor(IElavonManager elavonManager, IPluginContextWrapper pluginContext, IStorage storage, ISettingsService settingsService)
        {
            _settingsService = settingsService;
            _elavonManager = elavonManager;
            _log = pluginContext.Log;
            _storage = storage;
        }

        #region Base

        public string PaymentSystemKey => "ElavonPayment";

        public string PaymentSystemName => "ElavonPayment";

        private void SelectAndUpdateElavonTerminalIp(IViewManager viewManager)
        {
            _log.StartMethod();
            var ip = GetIp(viewManager);
            if (string.IsNullOrEmpty(ip))
            {
                _log.DebugError("ip is null or empty");
                throw new PaymentActionFailedException(string.Format(Language.IsNullOrEmpty, "ip"));
            }
            _elavonManager.UpdateTerminalIPAddress(ip);
            _log.FinishMethod();
        }
        private string GetIp(IViewManager viewManager)
        {
            _log.StartMethod();
            var multiTerminals = _settingsService.GetMultiTerminals().Select(x => x.TerminalName).ToList();
            var terminalIndex = viewManager.ShowChooserPopup("Select Terminal", multiTerminals);
            _log.DebugInfo("Selected index is", terminalIndex);
            var ip = _settingsService.GetMultiTerminals().FirstOrDefault(x => x.Index == terminalIndex)?.TerminalIP ?? string.Empty;
            _log.FinishMethod("Selected ip is", ip);
            return ip;
        }
        #endregion /Base

        #region Implementation of IPaymentProcessor
        public void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            _log.StartMethod();
            if (_settingsService.UseMultiTerminal)
            {
                SelectAndUpdateElavonTerminalIp(viewManager);
            }

            var sale = new TransactionClass().CreateSale(sum, order.Number.ToString());
            var result = _elavonManager.TransactionThreadStart(sale);
            if (result?.TransactionStatusOut != Authorized)
            {
                var status = result?.TransactionStatusOut?.GetTransactionStatusString();
                _log.DebugError(status, result);
                throw new PaymentActionFailedException(status ?? Language.Unknown);
            }

            _storage.SaveReceipt(result, sum, order, transactionId);
            _log.FinishMethod();
        }

        // CanPaySilently - указывает, поддерживает ли обработчик проведение безопасных платежей для заданной комбинации параметров сумма/заказ/тип платежа. Этот метод должен выполняться максимально быстро, так как он может вызываться очень часто.
        public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context)
        {
            return false;
        }

        //Сбор данных при проведении данного типа платежа (данный метод будет вызван, если на типе платежа включена опция «запрашивать данные карт»). 
        public void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            throw new NotSupportedException();
        }

        // EmergencyCancelPaymentSilently - аварийная отмена безопасного платежа. Т.е. отмена платежей, проведенных методом PaySilently. Не может использоваться аппаратными платежными системами, работающими с картами лояльности (в этом случае должен возбуждаться NotSupportedException).
        public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier,
            IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new NotSupportedException();
        }

        public bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            throw new NotSupportedException();
        }

        //OnPaymentAdded - действия, выполняющиеся при добавлении платежа на сервере. Используется обработчиками платежей данного типа только для получения уведомления о проведении такого платежа.
        public void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        //OnPaymentDeleting - действия, выполняющиеся при удалении платежа с заказа. Используется обработчиками платежей данного типа только для получения уведомления о проведении такого платежа.        
        public void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        public void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new NotSupportedException();
        }

        // ReturnPayment - возврат назад платежа, проведенного методом Pay, на сумму sum.
        public void ReturnPayment(decimal sum, Guid? orderId/*может отсутствовать*/, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager,
            IPaymentDataContext context)
        {
            throw new PaymentActionFailedException(Language.ReturnsAreNotAllowed);
        }

        // ReturnPaymentSilently - возврат назад платежа, проведенного методом PaySilently, на сумму sum.
        public void ReturnPaymentSilently(decimal sum, Guid? orderId/*может отсутствовать*/, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier,
            IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new PaymentActionFailedException(Language.ReturnsAreNotAllowed);
        }

        // ReturnPaymentWithoutOrder - возврат платежа, не привязанного ни к какому заказу.
        public void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId/*может отсутствовать*/, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer,
            IViewManager viewManager)
        {
            throw new PaymentActionFailedException(Language.ReturnsAreNotAllowed);
        }
        #endregion /Implementation of IPaymentProcessor
    }
}
