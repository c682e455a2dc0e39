/*
 * Implements the plugins-menu button by keeping the report passed to the constructor and asking it
 * to print its X report each time the menu requests a print.
 */
using Brarovo.Front.Api.ElavonPaymentPlugin;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    /// <summary>
    /// Кнопка в меню плагинов
    /// </summary>
    internal class ButtonToPluginsMenu : IButtonToPluginsMenu
    {
        private readonly IReport _report;

        public ButtonToPluginsMenu(IReport report)
        {
            _report = report;
        }
        public void PrintReport(IViewManager vm, IReceiptPrinter printer)
        {
            // Printing is left entirely to the report.
            _report.PrintReportX();
        }
    }
}
