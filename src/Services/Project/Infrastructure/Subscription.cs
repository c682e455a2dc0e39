using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project.Infrastructure
{
    /// <summary>
    /// Реализация интерфейса фоновой задача для регистрации обработки событий
    /// </summary>
    internal sealed class Subscription : IHostedService
    {
        #region Поля

        /// <summary>
        /// Обработчик кнопок в окошках
        /// </summary>
        private readonly IButtonToPluginsMenu _buttonToPluginsMenu;

        /// <summary>
        /// Обработчик задания для фискального регистратора
        /// </summary>
        private readonly IChequeTaskProcessor _chequeTaskProcessor;

        /// <summary>
        /// Массив "Подписки" для обработки событий
        /// </summary>
        private readonly Stack<System.IDisposable> _subscriptions;
        
        /// <summary>
        /// Обработчик платежной системы
        /// </summary>
        private readonly IPaymentProcessor _paymentProcessor;


        /// <summary>
        /// Контекст плагина для работы с RMS iikoFront
        /// </summary>
        private readonly IPluginContextWrapper _pluginContext;

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="pluginContext">Контекст плагина для работы с RMS iikoFront</param>
        /// <param name="paymentProcessor">Обработчик платежной системы</param>
        /// <param name="buttonToPluginsMenu">Обработчик кнопок для центра плагинов</param>
        /// <param name="chequeTaskProcessor">Обработчик задания для фискального регистратора</param>
        public Subscription(IPluginContextWrapper pluginContext,
            IPaymentProcessor paymentProcessor,
            IButtonToPluginsMenu buttonToPluginsMenu,
            IChequeTaskProcessor chequeTaskProcessor)
        {
            _buttonToPluginsMenu = buttonToPluginsMenu;
            _chequeTaskProcessor = chequeTaskProcessor;

            // A stack is used so that teardown runs in the reverse of the order Subscribe
            // registers in.
            _subscriptions = new Stack<System.IDisposable>();

            _paymentProcessor = paymentProcessor;
            _pluginContext = pluginContext;
        }

        /// <summary>
        /// Метод для запуска регистрации обработки событий
        /// </summary>
        public void Start()
        {
            // Each call pushes a new set of registrations, and Stop disposes all of them.
            Subscribe();
        }

        /// <summary>
        /// Метод для остановки регистрации обработки событий
        /// </summary>
        public void Stop()
        {
            Unsubscribe();
        }

        /// <summary>
        /// Метод для регистрации обработчиков событий
        /// </summary>
        private void Subscribe()
        {
            // Регистрация обработчика платежной системы
            _subscriptions.Push(_pluginContext
                .OperationService
                .RegisterPaymentSystem(_paymentProcessor, false, default(Brarovo.Front.Api.Data.Payments.FiscalPaymentTypeGroup)));   

            // Регистрация обработчика заданий фискального регистратора
            _subscriptions.Push(_pluginContext
                .OperationService
                .RegisterChequeTaskProcessor(_chequeTaskProcessor));

            // Добавление кнопки в центр плагинов
            _subscriptions.Push(_pluginContext
                .OperationService
                .AddButtonToPluginsMenu(Resources.Language.PrintXReport, x => _buttonToPluginsMenu.PrintReport(x.Item1, x.Item2)));

            // Регистрация обработчика языка подключенного справочника
            _subscriptions.Push(_pluginContext
                .NotificationService
                .CurrentCultureChanged
                .Subscribe(xc => InitLocalization(xc.Item1, xc.Item2)));
        }

        /// <summary>
        /// Метод для отмены регистрации обработчиков событий
        /// </summary>
        private void Unsubscribe()
        {
            // Popping disposes the registrations in reverse order, so the culture subscription
            // goes first and the payment system last. The loop leaves the stack empty, so a
            // repeated Stop does nothing.
            while (_subscriptions.Count > 0)
            {
                _subscriptions.Pop().Dispose();
            }
        }

        /// <summary>
        /// Метод для инициализации языка
        /// </summary>
        /// <param name="culture">Культура</param>
        /// <param name="uiCulture">Пользовательская культура</param>
        private static void InitLocalization(CultureInfo culture = null, CultureInfo uiCulture = null)
        {
            // The host terminal settings are read only when both values are null. Otherwise the
            // given values are used unchanged.
            if (culture == null && uiCulture == null)
            {
                IHostTerminalSettings settings = PluginContext.Operations.GetHostTerminalSettings();

                culture = settings.Culture;

                uiCulture = settings.UICulture;
            }

            // The default cultures apply to threads that have not set their own culture, such as
            // threads started later. They do not change the thread running this code.
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;

            CultureInfo.DefaultThreadCurrentCulture = culture;

            // The calling thread is set separately because it keeps its own culture after the
            // defaults change.
            Thread.CurrentThread.CurrentUICulture = uiCulture;

            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
