/*
 * Contract with two calls, Start and Stop, both without arguments.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    internal interface IHostedService
    {
        void Start();

        void Stop();
    }
}
