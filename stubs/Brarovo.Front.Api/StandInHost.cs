// Stand-in for the host's side of the plug-in API (the point-of-sale program is not rebuilt): its
// services in their plainest form. They print the log lines and staff messages, and keep what a
// plug-in registers, so that a host (the example, the tests) can call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api
{
    public sealed class StandInHost : ILog, IOperationService, IPluginIntegrationService, INotificationService, IHostTerminalSettings
    {
        private readonly TextWriter _output;
        private readonly string _dataFolder;
        private readonly Subject<(CultureInfo culture, CultureInfo uiCulture)> _cultureChanged = new Subject<(CultureInfo culture, CultureInfo uiCulture)>();

        /// <summary>Installs this host into <see cref="PluginContext"/>.</summary>
        public StandInHost(string dataFolder, TextWriter output)
        {
            _dataFolder = dataFolder;
            _output = output;
            PluginContext.Log = this;
            PluginContext.Operations = this;
            PluginContext.Integration = this;
            PluginContext.Notifications = this;
            PluginContext.ShutdownRequested = () => ShutdownRequested = true;
        }

        public List<string> StaffMessages { get; } = new List<string>();
        public List<IPaymentProcessor> PaymentSystems { get; } = new List<IPaymentProcessor>();
        public List<IChequeTaskProcessor> ChequeTaskProcessors { get; } = new List<IChequeTaskProcessor>();
        public Dictionary<string, Action<(IViewManager vm, IReceiptPrinter printer)>> PluginsMenu { get; } = new Dictionary<string, Action<(IViewManager vm, IReceiptPrinter printer)>>();
        public bool ShutdownRequested { get; private set; }
        public CultureInfo Culture { get; private set; } = CultureInfo.CurrentCulture;
        public CultureInfo UICulture { get; private set; } = CultureInfo.CurrentUICulture;

        /// <summary>Announces a culture change to the subscribed plug-ins.</summary>
        public void ChangeCulture(CultureInfo culture)
        {
            Culture = UICulture = culture;
            _cultureChanged.OnNext((culture, culture));
        }

        public bool HasCultureSubscribers => _cultureChanged.HasObservers;

        public void Info(string message) => _output.WriteLine("INFO  " + message);
        public void Warn(string message) => _output.WriteLine("WARN  " + message);
        public void Error(string message) => _output.WriteLine("ERROR " + message);

        public void AddNotificationMessage(string message, string title) => AddStaffMessage(title + ": " + message);
        public void AddErrorMessage(string message, string title) => AddStaffMessage(title + " error: " + message);

        public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool canProcessPaymentsWithoutOrder, FiscalPaymentTypeGroup fiscalPaymentTypeGroup) =>
            Keep(PaymentSystems, paymentProcessor);

        public IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor chequeTaskProcessor) => Keep(ChequeTaskProcessors, chequeTaskProcessor);

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager vm, IReceiptPrinter printer)> callback)
        {
            PluginsMenu.Add(caption, callback);
            return Disposable.Create(() => PluginsMenu.Remove(caption));
        }

        public IHostTerminalSettings GetHostTerminalSettings() => this;

        public string GetDataStorageDirectoryPath() => _dataFolder;

        public IObservable<(CultureInfo culture, CultureInfo uiCulture)> CurrentCultureChanged => _cultureChanged;

        private void AddStaffMessage(string message)
        {
            StaffMessages.Add(message);
            _output.WriteLine("STAFF " + message);
        }

        private static IDisposable Keep<T>(List<T> registrations, T item)
        {
            registrations.Add(item);
            return Disposable.Create(() => registrations.Remove(item));
        }
    }

    /// <summary>The host's chooser popup: prints the items with their numbers and reads the chosen number.</summary>
    public sealed class ChooserViewManager : IViewManager
    {
        private readonly TextReader _input;
        private readonly TextWriter _output;

        public ChooserViewManager(TextReader input, TextWriter output)
        {
            _input = input;
            _output = output;
        }

        public int ShowChooserPopup(string title, IReadOnlyList<string> items)
        {
            _output.WriteLine(title + ":");
            for (var i = 0; i < items.Count; i++)
            {
                _output.WriteLine($"  {i}. {items[i]}");
            }

            return int.TryParse(_input.ReadLine(), out var index) ? index : -1;
        }
    }

    /// <summary>An order as the host hands it to a payment system.</summary>
    public sealed class Order : Data.Orders.IOrder
    {
        public Order(int number) => Number = number;

        public Guid Id { get; } = Guid.NewGuid();
        public int Number { get; }
    }
}
