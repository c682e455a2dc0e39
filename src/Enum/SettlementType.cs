/*
 * Current or last settlement, cast to short as the record type.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Enum
{
    internal enum SettlementType
    {
        CurrentSettlement,

        LastSettlement
    }
}
