/*
 * Report kinds X and Z, pinned to explicit values 2 and 3.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Enum
{
    internal enum ReportType
    {
        ReportX = 2,
        ReportZ = 3
    }
}
