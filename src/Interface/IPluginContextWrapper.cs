/*
 * Read-only bundle of services; Log is the ILog that PluginLog's extensions write through.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Interface
{
    internal interface IPluginContextWrapper
    {
        ILog Log { get; }

        IOperationService OperationService { get; }

        IPluginIntegrationService PluginIntegrationService { get; }

        INotificationService NotificationService { get; }
    }
}
