namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    /// <summary>
    /// Each method builds and prints its report and returns nothing.
    /// </summary>
    internal interface IReport
    {
        /// <summary>
        /// Создать отчет X
        /// </summary>
        void PrintReportX();

        /// <summary>
        /// Создать отчет Z
        /// </summary>
        void PrintReportZ();
    }
}
