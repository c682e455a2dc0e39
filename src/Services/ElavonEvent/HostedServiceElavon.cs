/*
 * Runs the Elavon manager's background work as a hosted service. Start launches the terminal IP
 * address thread and then the terminal event server thread, and Stop asks the manager to stop its
 * ECR event server.
 */
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.ElavonEvent
{
    internal class HostedServiceElavon : IHostedService
    {
        private readonly IElavonManager _elavonManager;
        public HostedServiceElavon(IElavonManager elavonManager)
        {
            _elavonManager = elavonManager;
        }
        public void Start()
        {
            _elavonManager.SetTerminalIPAddressThreadStart();
            _elavonManager.TerminalEventServerThreadStart();
        }

        public void Stop()
        {
            _elavonManager?.StopECREventServer();
        }
    }
}
