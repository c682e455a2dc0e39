namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    #region Using Directives

    using UI;

    #endregion

    /// <summary>
    /// The view manager and printer come from the caller on each call.
    /// </summary>
    internal interface IButtonToPluginsMenu
    {
        #region Manager

        /// <summary>
        /// Печать X или Z отчета
        /// </summary>
        void PrintReport(IViewManager vm, IReceiptPrinter printer);

        #endregion
    }
}
