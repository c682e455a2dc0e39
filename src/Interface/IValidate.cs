namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    #region Using Directives

    using Model;

    #endregion

    /// <summary>
    /// Валидация
    /// </summary>
    internal interface IValidate
    {
        /// <summary>
        /// Проверка конфигурационного файла
        /// </summary>
        /// <param name="error">Текст ошибки</param>
        bool IsValidConfig(out string error);
    }
}
