/*
 * Exposes the host's static PluginContext log, operations, integration and notification services
 * through an injectable interface; each virtual property reads the static value on every access.
 */
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    class PluginContextWrapper : IPluginContextWrapper
    {
        public virtual ILog Log => PluginContext.Log;
        public virtual IOperationService OperationService => PluginContext.Operations;
        public virtual IPluginIntegrationService PluginIntegrationService => PluginContext.Integration;
        public virtual INotificationService NotificationService => PluginContext.Notifications;
    }
}
