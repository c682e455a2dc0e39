// Stand-in for the Elavon terminal's ECR utility library (a device, not here): a plain terminal in
// the process, with no network. It keeps the address that it was given and the server state,
// approves a transaction once a valid address is set, and keeps the sales approved since the last
// settlement.
using System;
using System.Net;

namespace ECRUtilATLLib
{
    /// <summary>The terminal's state, shared by the library's objects as one device.</summary>
    internal static class Terminal
    {
        internal static readonly object Sync = new object();
        internal static string IPAddress;
        internal static bool ServerRunning;
        internal static int SalesCount;
        internal static long SalesTotal;
    }

    public class TerminalIPAddress
    {
        public string IPAddressIn { get; set; }

        public void SetIPAddress()
        {
            lock (Terminal.Sync) Terminal.IPAddress = IPAddressIn;
        }
    }

    public class TerminalEvent
    {
        public string DiagRequestOut { get; private set; }

        public bool ServerRunningOut { get; private set; }

        public void StartServer() => SetServer(true);

        public void StopServer() => SetServer(false);

        public void GetServerState()
        {
            lock (Terminal.Sync) ServerRunningOut = Terminal.ServerRunning;
        }

        private void SetServer(bool running)
        {
            lock (Terminal.Sync) Terminal.ServerRunning = running;
            DiagRequestOut = running ? "Event server started" : "Event server stopped";
        }
    }

    public class TransactionClass
    {
        /// <summary>Status text for "approved".</summary>
        private const string Authorised = "0";

        /// <summary>Status text for "unable to connect".</summary>
        private const string UnableToConnect = "5";

        public string MessageNumberIn { get; set; }
        public string Amount1In { get; set; }
        public string Amount1LabelIn { get; set; }
        public string TransactionTypeIn { get; set; }
        public string InvoiceNumberIn { get; set; }

        public string TransactionStatusOut { get; private set; }
        public short TokenisationStatusOut { get; private set; }
        public string MessageNumberOut { get; private set; }
        public string AcquirerMerchantIDOut { get; private set; }
        public string DateTimeOut { get; private set; }
        public string CardSchemeNameOut { get; private set; }
        public string AuthorisationCodeOut { get; private set; }
        public string MerchantNameOut { get; private set; }
        public string MerchantAddress1Out { get; private set; }
        public string MerchantAddress2Out { get; private set; }
        public string MerchantAddress3Out { get; private set; }
        public string MerchantAddress4Out { get; private set; }
        public string TotalAmountOut { get; private set; }
        public string AIDOut { get; private set; }
        public string AppLabelOut { get; private set; }
        /// <summary>The address of the terminal that answered.</summary>
        public string TerminalIdentifierOut { get; private set; }
        public string RetrievalReferenceNumberOut { get; private set; }
        public string TokenOut { get; private set; }
        public string TokenExpDateOut { get; private set; }
        public string InvoiceNumberOut { get; private set; }

        public void DoTransaction()
        {
            lock (Terminal.Sync)
            {
                if (!IPAddress.TryParse(Terminal.IPAddress, out _))
                {
                    TransactionStatusOut = UnableToConnect;
                    return;
                }

                Terminal.SalesCount++;
                Terminal.SalesTotal += long.Parse(Amount1In);
                TransactionStatusOut = Authorised;
                TerminalIdentifierOut = Terminal.IPAddress;
            }

            MessageNumberOut = MessageNumberIn;
            TotalAmountOut = Amount1In;
            InvoiceNumberOut = InvoiceNumberIn;
            DateTimeOut = DateTime.Now.ToString("yyMMddHHmmss");
        }
    }

    public class SettlementClass
    {
        public string MessageNumberIn { get; set; }
        public short SettlementRecordTypeIn { get; set; }
        public int ReturnApmDataIn { get; set; }

        /// <summary>The number of sales approved since the last settlement.</summary>
        public int SalesCountOut { get; private set; }

        /// <summary>Their sum, in pence.</summary>
        public long SalesTotalOut { get; private set; }

        public void GetSettlementData()
        {
            lock (Terminal.Sync)
            {
                SalesCountOut = Terminal.SalesCount;
                SalesTotalOut = Terminal.SalesTotal;
            }
        }

        /// <summary>Reports the settlement's figures and starts a new one.</summary>
        public void DoSettlement()
        {
            lock (Terminal.Sync)
            {
                GetSettlementData();
                Terminal.SalesCount = 0;
                Terminal.SalesTotal = 0;
            }
        }
    }
}
