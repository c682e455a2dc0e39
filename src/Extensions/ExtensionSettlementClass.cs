namespace Brarovo.Front.Api.ElavonPaymentPlugin.Extensions
{
    #region Using Directives

    using ECRUtilATLLib;
    using Enum;

    #endregion

    /// <summary>
    /// Расширения для <see cref="SettlementClass" />
    /// </summary>
    internal static class ExtensionSettlementClass
    {
        #region Constants

        /// <summary>
        /// Активный 
        /// </summary>
        private const int ENABLE = 1;

        /// <summary>
        /// Message number sent with every settlement request, X and Z alike.
        /// </summary>
        private const string DefaultMessageNumber = "01";
        #endregion

        /// <summary>
        /// Создает отчет типа X
        /// </summary>
        /// <param name="settlementClass">Отчет <see cref="SettlementClass" /></param>
        /// <param name="settlementType">Тип отчета</param>
        internal static SettlementClass CreateXReport(this SettlementClass settlementClass, SettlementType settlementType)
        {
            settlementClass.MessageNumberIn = DefaultMessageNumber;
            // The enum is sent as a short: CurrentSettlement gives 0, LastSettlement gives 1.
            settlementClass.SettlementRecordTypeIn = (short) settlementType;
            settlementClass.ReturnApmDataIn = ENABLE;
           
            return settlementClass;
        }

        /// <summary>
        /// Создает отчет типа Z
        /// </summary>
        /// <param name="settlementClass">Отчет <see cref="SettlementClass" /></param>
        internal static SettlementClass CreateZReport(this SettlementClass settlementClass)
        {
            // No record type is set for Z, so SettlementRecordTypeIn keeps whatever the object
            // already holds. Both methods change the passed instance and return it.
            settlementClass.MessageNumberIn = DefaultMessageNumber;
            settlementClass.ReturnApmDataIn = ENABLE; 
            return settlementClass;
        }
    }
}
