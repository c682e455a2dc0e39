/*
 * Receipt store: SaveReceipt keeps a transaction with its sum and order under a Guid, and
 * GetReceiptByTransactionId fetches a receipt by that Guid.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    #region Using Directives

    using ECRUtilATLLib;
    using Data.Orders;
    using System;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;

    #endregion

    /// <summary>
    /// Хранилище для чеков
    /// </summary>
    internal interface IStorage
    {
        void SaveReceipt(TransactionClass transactionClass, decimal sum, IOrder order, Guid transactionId);

        Receipt GetReceiptByTransactionId(Guid transactionId);
    }
}
