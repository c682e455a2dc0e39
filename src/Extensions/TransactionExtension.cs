using System;
using System.Runtime.CompilerServices;
using ECRUtilATLLib;
using Brarovo.Front.Api.ElavonPaymentPlugin.Enum;
using Brarovo.Front.Api.ElavonPaymentPlugin.Resources;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;

/// <summary>
/// Contains extension methods to retrieve transaction status strings and to create terminal transactions.
/// </summary>
internal static class TransactionExtension
{
    private static readonly ILog _log = PluginContext.Log;
    private static readonly string LabelInTheReceipt = Language.Amount;

    /// <summary>
    /// Any status text that does not parse as a short maps to this value and so falls through to
    /// the unknown message.
    /// </summary>
    private const short Unknown = -1;

    private const string DefaultECRNumber = "00";

    private const char PaddingChar = '0';

    private const int TotalWidth = 12;

    /// <summary>
    /// Retrieves the string representation of a transaction status based on the given status code.
    /// </summary>
    /// <param name="statusStr">The string representation of the transaction status code.</param>
    /// <returns>A string representing the transaction status.</returns>
    /// <remarks>
    /// This function logs information about the given method and its parameters.
    /// </remarks>
    internal static string GetTransactionStatusString(this string statusStr)
    {
        PluginLog.StartMethod(_log, "statusStr is", statusStr);

        // Null, empty, non-numeric or out-of-range text fails to parse here instead of throwing.
        if (!short.TryParse(statusStr, out var status))
        {
            status = Unknown;
        }
       
        // Codes outside 0 to 15, including negatives, resolve to the unknown message.
        string result = status switch
        {
            0 => Language.Authorised,
            1 => Language.NotAuthorised,
            2 => Language.NotProcessed,
            3 => Language.UnableToAuthorise,
            4 => Language.UnableToProcess,
            5 => Language.UnableToConnect,
            6 => Language.Void,
            7 => Language.Cancelled,
            8 => Language.InvalidPassword,
            9 => Language.AmountExceedMax,
            10 => Language.ConnectionFailure,
            11 => Language.TimeoutReached,
            12 => Language.InvoiceNotFound,
            13 => Language.CashBackExceedMaximumLimit,
            14 => Language.CashBackNotAllowed,
            15 => Language.Incomplete,
            _ => Language.Unknown,
        };

        PluginLog.FinishMethod(_log);

        return result;
    }

    /// <summary>
    /// Returns a string representation of the tokenisation status based on the given tokenisation status code.
    /// </summary>
    /// <param name="tokenisationStatus">The tokenisation status code.</param>
    /// <returns>A string representation of the tokenisation status.</returns>
    internal static string GetTokenisationStatusString(this short tokenisationStatus)
    {
        PluginLog.StartMethod(_log, "tokenisationStatus", tokenisationStatus);

        // These texts are fixed English strings and do not come from the localized resources.
        var result = tokenisationStatus switch
        {
            0 => "Not Processed",
            1 => "Successful",
            2 => "System Unavailable",
            3 => "Invalid Token request data",
            4 => "Tokenisation Error",
            _ => "Unknown"
        };

        PluginLog.FinishMethod(_log);

        return result;
    }

    /// <summary>
    /// Creates a sale transaction.
    /// </summary>
    /// <param name="transaction">The transaction object.</param>
    /// <param name="sum">The sum amount.</param>
    /// <param name="orderNumber">The order number.</param>
    /// <returns>The created sale transaction object.</returns>
    /// <remarks>
    /// This method is used to create a sale transaction.
    /// It initializes the default settings on the transaction object and sets the necessary values for a sale transaction.
    /// </remarks>
    internal static TransactionClass CreateSale(this TransactionClass transaction, decimal sum, string orderNumber)
    {
        PluginLog.StartMethod(_log, $"sum {sum}, orderNumber {orderNumber}");
        // Defaults are set first, so the type and invoice values set below are applied over the
        // initialized transaction.
        InitDefault(transaction, sum);
        // The terminal takes the operation type as the numeric enum value in text form.
        transaction.TransactionTypeIn = ((short)TransactionType.Sale).ToString();
        transaction.InvoiceNumberIn = orderNumber;
        PluginLog.FinishMethod(_log);

        return transaction;
    }

    /// <summary>
    /// Creates a refund transaction.
    /// </summary>
    /// <param name="transaction">The transaction object to update.</param>
    /// <param name="sum">The sum value to set.</param>
    /// <param name="receipt">The receipt information to set.</param>
    /// <returns>The updated transaction object.</returns>
    /// <remarks>This method sets the transaction type to Refund and assigns the invoice number from the receipt.</remarks>
    internal static TransactionClass CreateRefund(this TransactionClass transaction, decimal sum, Receipt receipt)
    {
        // A null receipt throws when its invoice number is read, after the defaults have already
        // been written to the transaction.
        InitDefault(transaction, sum);
        transaction.TransactionTypeIn = ((short)TransactionType.Refund).ToString();
        // The refund reuses the invoice number stored with the original sale receipt.
        transaction.InvoiceNumberIn = receipt.InvoiceNumber;

        return transaction;
    }

    /// <summary>
    /// Initializes the default values for a transaction.
    /// </summary>
    /// <param name="transaction">The TransactionClass to initialize.</param>
    /// <param name="sum">The sum value for the transaction.</param>
    /// <remarks>This method sets the default values for the TransactionClass</remarks>
    private static void InitDefault(TransactionClass transaction, decimal sum)
    {
        PluginLog.StartMethod(_log);
        string sumValue = To12DigitString(sum);

        // Every request carries the same fixed ECR message number.
        transaction.MessageNumberIn = DefaultECRNumber;
        transaction.Amount1In = sumValue;
        transaction.Amount1LabelIn = LabelInTheReceipt;
        PluginLog.FinishMethod(_log);
    }

    /// <summary>
    /// Calculates the number of cents from the given decimal value.
    /// </summary>
    /// <param name="value">The decimal value to calculate the number of cents from.</param>
    /// <returns>The number of cents as an integer.</returns>
    /// <remarks>
    /// This method takes the given decimal value and multiplies it by 100 to get the number of cents.
    /// The result is then cast to an integer and returned.
    /// </remarks>
    private static int CalculateToThePenny(decimal value)
    {
        PluginLog.StartMethod(_log, "value is", value);
        // The cast truncates toward zero rather than rounding, so 12.345 gives 1234 and -0.019
        // gives -1. Values at or above about 21474836.48 exceed int range and throw
        // OverflowException.
        int pennies = (int)(value * 100);
        PluginLog.FinishMethod(_log, "pennies", pennies);

        return pennies;
    }

    /// <summary>
    /// Converts the specified decimal value to a string consisting of 12 digits, padded with leading zeros.
    /// </summary>
    /// <param name="value">The decimal value to be converted.</param>
    /// <returns>A string representation of the specified decimal value, padded with leading zeros.</returns>
    private static string To12DigitString(decimal value)
    {
        PluginLog.StartMethod(_log, "value", value);
        // Example: 12.34 becomes 1234 and then "000000001234". PadLeft never shortens, so the
        // result is always at least twelve characters, and a negative value keeps its minus sign
        // among the padding, as in "00000000-150".
        string to12DigitString = CalculateToThePenny(value).ToString().PadLeft(TotalWidth, PaddingChar);
        PluginLog.FinishMethod(_log, "to12DigitString", to12DigitString);

        return to12DigitString;
    }
}
