/*
 * Drives the plug-in through a TestHost that loads it the way the point-of-sale host does, then
 * checks what the host recorded, the log, the saved receipts and the terminal library's figures.
 * The terminal library keeps its address, server state and sales totals in static fields shared by
 * all its objects. A test can therefore read them through fresh objects, and settles them first
 * when it needs totals that start from zero. xUnit does not run tests of one class in parallel,
 * which these tests rely on because the terminal state and PluginContext are shared. Most tests
 * use "using var", so the plug-in is disposed when the test ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Brarovo.Front.Api.Exceptions;
using ECRUtilATLLib;
using Xunit;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Tests
{
    /// <summary>Each task of the plug-in, through the plug-in as the host loads and calls it.</summary>
    public class PluginTests
    {
        /// <summary>
        /// A fresh TerminalEvent sees the server that the plug-in started, because the state it
        /// reads is static.
        /// </summary>
        private static bool TerminalServerRunning()
        {
            var terminal = new TerminalEvent();
            terminal.GetServerState();
            return terminal.ServerRunningOut;
        }

        /// <summary>Starts a new settlement on the terminal, so that its figures count from zero.</summary>
        private static void SettleTerminal() => new SettlementClass().DoSettlement();

        [Fact]
        public void Start_RegistersEverythingAndTellsStaff()
        {
            using var test = new TestHost();

            Assert.Equal("ElavonPayment", test.PaymentSystem.PaymentSystemKey);
            Assert.Single(test.Host.ChequeTaskProcessors);
            Assert.Contains("X Report", test.Host.PluginsMenu.Keys);
            Assert.True(test.Host.HasCultureSubscribers);
            Assert.True(TerminalServerRunning());
            // The host formats a notification as title, colon, message, so this shows one
            // notification titled "ElavonPayment" and no other staff message.
            Assert.Equal(new[] { "ElavonPayment: Plugin started successfully ElavonPayment" }, test.Host.StaffMessages);
            Assert.False(test.Host.ShutdownRequested);
        }

        [Fact]
        public void Start_WithABadSetting_TellsStaffAndAsksForShutdown()
        {
            // An empty terminal address fails at start. AddErrorMessage prefixes the title and "
            // error: ", and StartsWith allows more text after the reason.
            using (var test = new TestHost(""))
            {
                Assert.StartsWith("ElavonPayment error: Plugin failed with error: terminalIP cannot be null or empty", test.Host.StaffMessages.Single());
                Assert.True(test.Host.ShutdownRequested);
            }

            // "Bar" lacks the "name|address" form used for extra terminals, so the settings are
            // rejected.
            using (var test = new TestHost("127.0.0.1", "Bar"))
            {
                Assert.StartsWith("ElavonPayment error: Plugin failed with error: Invalid settings format", test.Host.StaffMessages.Single());
                Assert.True(test.Host.ShutdownRequested);
            }
        }

        [Fact]
        public void Pay_Approved_SavesTheReceipt()
        {
            using var test = new TestHost();
            var transactionId = Guid.NewGuid();

            test.Pay(12.34m, 101, transactionId);

            var receipt = TestHost.FindReceipt(transactionId);
            Assert.Equal(12.34m, receipt.Sum);
            Assert.Equal(101, receipt.OrderNumber);
            Assert.Equal("101", receipt.InvoiceNumber);
            // 12.34 becomes 1234 pence, left-padded to twelve digits. The terminal echoes the
            // amount it was given.
            Assert.Equal("000000001234", receipt.TotalAmount);
            Assert.Equal("Authorised", receipt.TransactionStatus);
            // A non-zero Id shows the receipt went through SaveChanges, which assigns identity
            // keys.
            Assert.NotEqual(0, receipt.Id);
        }

        [Fact]
        public void Pay_RefusedByTerminal_ThrowsWithStatusTextAndSavesNothing()
        {
            using var test = new TestHost();
            // Clears the address that the plug-in set at start. DoTransaction then fails to parse
            // it and returns the "unable to connect" status, which the plug-in reports as "Unable
            // to Connect".
            new TerminalIPAddress { IPAddressIn = "" }.SetIPAddress();
            var transactionId = Guid.NewGuid();

            var error = Assert.Throws<PaymentActionFailedException>(() => test.Pay(5m, 102, transactionId));

            Assert.Equal("Unable to Connect", error.Message);
            Assert.Null(TestHost.FindReceipt(transactionId));
        }

        [Fact]
        public void Pay_WhenTheTerminalCallThrows_FailsThePaymentAndNotTheProcess()
        {
            using var test = new TestHost();
            var transactionId = Guid.NewGuid();

            // The terminal refuses the amount "00000000-150" by throwing on its worker thread. The
            // test host swallows an exception left there; a point-of-sale host would end.
            var error = Assert.Throws<PaymentActionFailedException>(() => test.Pay(-1.5m, 107, transactionId));

            Assert.Contains("Terminal call failed: ERROR: Input string was not in a correct format", test.Log.ToString());
            // With no status from the terminal, the plug-in fails the payment as "Unknown" after
            // logging the exception.
            Assert.Equal("Unknown", error.Message);
            Assert.Null(TestHost.FindReceipt(transactionId));
        }

        [Fact]
        public void Pay_OnSeveralTerminals_UsesTheChosenTerminal()
        {
            // A default address followed by two named terminals. The extra argument to Pay below
            // is the index typed into the chooser.
            using var test = new TestHost("127.0.0.1", "Bar|127.0.0.3", "Kitchen|127.0.0.2");
            var transactionId = Guid.NewGuid();

            test.Pay(7m, 103, transactionId, "1");
            var error = Assert.Throws<PaymentActionFailedException>(() => test.Pay(7m, 104, Guid.NewGuid(), "2"));

            Assert.Equal("127.0.0.2", TestHost.FindReceipt(transactionId).TerminalIdentifier);
            Assert.Equal("ip cannot be null or empty", error.Message);
        }

        [Fact]
        public void MenuButton_AsksTheTerminalForTheXReport()
        {
            using var test = new TestHost();
            // Earlier tests' sales remain in the static totals, so settling first makes this sale
            // of 1234 pence the only one counted.
            SettleTerminal();
            test.Pay(12.34m, 105, Guid.NewGuid());

            test.Host.PluginsMenu["X Report"]((null, null));

            Assert.Contains("\"SalesTotalOut\": 1234", test.Log.ToString());
        }

        [Fact]
        public void RegisterReports_XReadsTheSettlementAndZSettles()
        {
            using var test = new TestHost();
            SettleTerminal();
            test.Pay(2.5m, 106, Guid.NewGuid());
            var processor = test.Host.ChequeTaskProcessors.Single();

            processor.AfterXReport(null, null, null);
            var afterX = new SettlementClass();
            afterX.GetSettlementData();
            processor.AfterZReport(null, null, null, null);
            var afterZ = new SettlementClass();
            afterZ.GetSettlementData();

            // 2.5 becomes 250 pence.
            Assert.Contains("\"SalesTotalOut\": 250", test.Log.ToString());
            // The X report only reads the figures, so the one sale is still counted.
            Assert.Equal(1, afterX.SalesCountOut);
            // The Z report settles, which resets the count to zero.
            Assert.Equal(0, afterZ.SalesCountOut);
        }

        [Fact]
        public void Returns_AreRefused()
        {
            using var test = new TestHost();
            var payment = test.PaymentSystem;

            var errors = new Exception[]
            {
                Assert.Throws<PaymentActionFailedException>(() => payment.ReturnPayment(1m, null, Guid.Empty, Guid.NewGuid(), null, null, null, null, null)),
                Assert.Throws<PaymentActionFailedException>(() => payment.ReturnPaymentSilently(1m, null, Guid.Empty, Guid.NewGuid(), null, null, null, null)),
                Assert.Throws<PaymentActionFailedException>(() => payment.ReturnPaymentWithoutOrder(1m, null, Guid.Empty, null, null, null, null))
            };

            // All three return entry points refuse with the same message.
            Assert.All(errors, error => Assert.Equal("Returns are not allowed", error.Message));
        }

        [Fact]
        public void CultureChange_IsTakenByThePluginsThreads()
        {
            using var test = new TestHost();
            var french = CultureInfo.GetCultureInfo("fr-FR");
            try
            {
                test.Host.ChangeCulture(french);

                CultureInfo onNewThread = null;
                // A new thread takes the process-wide default UI culture, so French here shows the
                // plug-in set the defaults when it received the change.
                var thread = new Thread(() => onNewThread = CultureInfo.CurrentUICulture);
                thread.Start();
                thread.Join();
                Assert.Equal(french, onNewThread);
                Assert.Equal(french, CultureInfo.CurrentCulture);
            }
            finally
            {
                // Restores the process-wide defaults and this thread's cultures, so later tests
                // parse and format numbers as before.
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void Dispose_ReleasesEveryRegistrationAndStopsTheTerminalServer()
        {
            // Not "using", because the test disposes the host itself and then inspects it.
            var test = new TestHost();

            test.Dispose();

            Assert.Empty(test.Host.PaymentSystems);
            Assert.Empty(test.Host.ChequeTaskProcessors);
            Assert.Empty(test.Host.PluginsMenu);
            // The plug-in's culture subscription was released along with its other registrations.
            Assert.False(test.Host.HasCultureSubscribers);
            Assert.False(TerminalServerRunning());
        }
    }
}
