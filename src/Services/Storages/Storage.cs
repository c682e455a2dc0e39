/*
 * Stores payment receipts in the plugin database through PluginDbContext and finds them again by
 * transaction id. SaveReceipt builds a Receipt from the terminal transaction, amount, order and
 * transaction id, then commits it straight away.
 */
using System;
using ECRUtilATLLib;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project;
using System.Linq;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages
{
    sealed class Storage : IStorage
    {
        private readonly ILog _log;
        private readonly PluginDbContext _pluginDbContext;

        public Storage(PluginDbContext pluginDbContext, IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;
            _pluginDbContext = pluginDbContext;
        }

        public void SaveReceipt(TransactionClass transactionClass, decimal sum, IOrder order, Guid transactionId)
        {
            // The order is read as IEntity to log its id before anything is built or saved.
            _log.StartMethod("orderId is", ((IEntity)order).Id);
            var receipt = Receipt.Create(transactionClass, sum, order, transactionId);
            _log.DebugInfo("receipt", receipt);

            _pluginDbContext.Receipts.Add(receipt);
            // SaveChanges runs on every call, so each receipt is written as soon as it is added.
            _pluginDbContext.SaveChanges();
            _log.FinishMethod();
        }

        public Receipt GetReceiptByTransactionId(Guid transactionId)
        {
            _log.StartMethod();
            // Yields null when no receipt has this transaction id.
            return _pluginDbContext.Receipts.FirstOrDefault(x => x.TransactionId == transactionId);
        }
    }

}
