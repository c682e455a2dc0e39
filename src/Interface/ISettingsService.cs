namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    #region Using Directives

    using System.Collections.Generic;
    using Model;

    #endregion

    /// <summary>
    /// Интерфейс для сервиса работы с формой нстроек
    /// </summary>
    internal interface ISettingsService
    {
        #region Local properties

        /// <summary>
        /// IP адрес
        /// </summary>
        string TerminalIP { get;}

        /// <summary>
        /// Использовать мультитерминал ?
        /// </summary>
        bool UseMultiTerminal { get;}

        #endregion

        /// <summary>
        /// Получить мультитерминалы
        /// </summary>
        IEnumerable<MultiTerminal> GetMultiTerminals();
    }
}
