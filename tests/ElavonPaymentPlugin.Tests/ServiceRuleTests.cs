/*
 * Checks with xUnit the rules the Elavon plug-in's services keep: how a sale becomes terminal
 * request fields, how status codes map to text, how a terminal setting line is parsed, how the
 * settings check judges addresses, and that an unknown report type is refused. Settings checks
 * write shared settings through TestHost.Configure, so each configures just before validating.
 */
using System;
using System.IO;
using Brarovo.Front.Api.ElavonPaymentPlugin.Enum;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Model;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.ElavonEvent;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project;
using ECRUtilATLLib;
using Xunit;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Tests
{
    /// <summary>The rules that payments, reports and settings rest on.</summary>
    public class ServiceRuleTests
    {
        public ServiceRuleTests() => new StandInHost(Path.GetTempPath(), TextWriter.Null);

        private static bool IsValidConfig(out string error) =>
            new Validate(new PluginContextWrapper(), new SettingsService()).IsValidConfig(out error);

        [Fact]
        public void Sale_SendsTwelveDigitsOfPenceTruncated_AndTheOrderAsInvoice()
        {
            var sale = new TransactionClass().CreateSale(12.349m, "42");

            // 12.349 pounds is 1234.9 pence, truncated rather than rounded to 1234, then
            // zero-padded to twelve digits.
            Assert.Equal("000000001234", sale.Amount1In);
            Assert.Equal("0", sale.TransactionTypeIn);
            Assert.Equal("42", sale.InvoiceNumberIn);
        }

        [Fact]
        public void StatusCodes_GiveTheirTexts_AndAnythingElseIsUnknown()
        {
            Assert.Equal("Authorised", "0".GetTransactionStatusString());
            Assert.Equal("Incomplete", "15".GetTransactionStatusString());
            // Codes past 15 and text that is not a number both fall back to Unknown.
            Assert.Equal("Unknown", "16".GetTransactionStatusString());
            Assert.Equal("Unknown", "abc".GetTransactionStatusString());
        }

        [Fact]
        public void MultiTerminalSetting_IsNameBarAddress()
        {
            var terminal = MultiTerminal.Create("Bar|10.0.0.5", 3);

            Assert.Equal(("Bar", "10.0.0.5", 3), (terminal.TerminalName, terminal.TerminalIP, terminal.Index));
            // A line with no bar or with two bars is refused.
            Assert.Throws<ArgumentException>(() => MultiTerminal.Create("Bar", 0));
            Assert.Throws<ArgumentException>(() => MultiTerminal.Create("Bar|10.0.0.5|10.0.0.6", 0));
        }

        [Fact]
        public void SettingsCheck_OnOneTerminal_RefusesEmptyAndMalformedAddresses()
        {
            TestHost.Configure("");
            Assert.False(IsValidConfig(out var empty));
            TestHost.Configure("127.0.0.x");
            Assert.False(IsValidConfig(out var malformed));
            TestHost.Configure("127.0.0.1");
            Assert.True(IsValidConfig(out var none));

            // An empty address yields both messages joined with no separator, the second ending in
            // the empty value.
            Assert.Equal("terminalIP cannot be null or emptyterminalIP:: Incorrect Address : ", empty);
            Assert.Equal("terminalIP:: Incorrect Address : 127.0.0.x", malformed);
            Assert.Empty(none);
        }

        [Fact]
        public void SettingsCheck_OnSeveralTerminals_ChecksEachAddressInsteadOfTerminalIP()
        {
            // With several terminals, the empty TerminalIP is not reported; only the bad terminal
            // address is.
            TestHost.Configure("", "Bar|127.0.0.1", "Kitchen|nowhere");

            Assert.False(IsValidConfig(out var error));
            Assert.Equal("terminalIP:: Incorrect Address : nowhere", error);
        }

        [Fact]
        public void Report_OfUnknownType_IsRefused()
        {
            var manager = new ElavonManager(new SettingsService(), new PluginContextWrapper());

            Assert.Throws<ArgumentOutOfRangeException>(() => manager.ReportThreadStart(new SettlementClass(), default(ReportType)));
        }
    }
}
