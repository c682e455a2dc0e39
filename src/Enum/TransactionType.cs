/*
 * Transaction kinds stored as ushort and numbered implicitly from 0 in declaration order, from
 * Sale as 0 to LastAPMRefundStatus as 20.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Enum
{
    public enum TransactionType: ushort
    {
        /// <summary>
        /// Inserting or reordering members shifts every later numeric value.
        /// </summary>
        Sale,
        Refund,
        Void,
        Duplicata,
        CashAdvance,
        PWCB,
        PreAuth,
        Completion,
        VerifyAccount,
        Reversal,
        Force,
        MotoSale,
        MotoRefund,
        PreAuthReversal,
        Cancel,
        PreAuthIncrement,
        Tokenisation,
        NoShow,
        DelayedCharge,
        LastAPMSaleStatus,
        LastAPMRefundStatus,
    }
}
