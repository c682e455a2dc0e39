namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    #region Using Directives

    using ECRUtilATLLib;
    using Enum;

    #endregion

    /// <summary>
    /// Менеджер для работы с операциями
    /// </summary>
    internal interface IElavonManager
    {
        /// <summary>
        /// Задает стартовый IP адрес
        /// </summary>
        void SetTerminalIPAddressThreadStart();

        /// <summary>
        /// Начало обработки событий
        /// </summary>
        void TerminalEventServerThreadStart();

        /// <summary>
        /// Прерывание обработки событий
        /// </summary>
        void StopECREventServer();

        /// <summary>  
        /// Начало обработки тразнакции
        /// </summary>
        TransactionClass TransactionThreadStart(TransactionClass transaction);

        /// <summary>
        /// Начало обработки отчета
        /// </summary>
        /// <param name="settlementClass">Отчет</param>
        /// <param name="reportType">Тип отчета (Z или X)</param>
        SettlementClass ReportThreadStart(SettlementClass settlementClass, ReportType reportType);

        /// <summary>
        /// Сменить текущий IP адрес
        /// </summary>
        /// <param name="ipAddress">IP адрес</param>
        void UpdateTerminalIPAddress(string ipAddress);
    }
}
