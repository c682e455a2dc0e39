using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Brarovo.Front.Api;
using Brarovo.Front.Api.ElavonPaymentPlugin.Properties;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;
using Xunit;

// The plug-in's context is static, as in the host: one plug-in at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Tests
{
    /// <summary>Starts the plug-in in the stand-in host, with its settings set in memory.</summary>
    internal sealed class TestHost : IDisposable
    {
        // The plug-in keeps its data folder for the life of the process.
        private static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "elavon-tests-" + Guid.NewGuid().ToString("N"));

        internal readonly StringWriter Log = new StringWriter();
        internal readonly StandInHost Host;
        internal readonly ElavonPaymentPlugin Plugin;

        internal TestHost(string terminalIP = "127.0.0.1", params string[] terminals)
        {
            Configure(terminalIP, terminals);
            Host = new StandInHost(DataFolder, Log);
            Plugin = new ElavonPaymentPlugin();
        }

        /// <summary>Several terminals turn UseMultiTerminal on.</summary>
        internal static void Configure(string terminalIP, params string[] terminals)
        {
            var collection = new StringCollection();
            collection.AddRange(terminals);
            Settings.Default["TerminalIP"] = terminalIP;
            Settings.Default["UseMultiTerminal"] = terminals.Length > 0;
            Settings.Default["TerminalSettings"] = collection;
        }

        internal IPaymentProcessor PaymentSystem => Host.PaymentSystems.Single();

        /// <summary>Pays as the host does; the cashier's chooser answer is the given line.</summary>
        internal void Pay(decimal sum, int orderNumber, Guid transactionId, string chosenTerminal = null) =>
            PaymentSystem.Pay(sum, new Order(orderNumber), null, transactionId, null, null, Host, null,
                new ChooserViewManager(new StringReader(chosenTerminal ?? string.Empty), TextWriter.Null), null);

        /// <summary>Reads the receipt back from the plug-in's database file.</summary>
        internal static Receipt FindReceipt(Guid transactionId) =>
            new Storage(new PluginDbContext(), new PluginContextWrapper()).GetReceiptByTransactionId(transactionId);

        public void Dispose() => Plugin.Dispose();
    }
}
