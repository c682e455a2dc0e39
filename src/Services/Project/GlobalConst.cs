/*
 * Holds the plugin's name as a single compile-time constant.
 */
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    internal class GlobalConst
    {
        internal const string NamePlugin = "ElavonPayment";
    }
}
