/*
 * Starts the Elavon payment plugin inside the front host and tears it down again. The constructor
 * installs a shared synchronization context on the calling thread, builds the dependency container
 * and resolves the config validator from it. It then runs the license check and the configuration
 * check, in that order. Any exception along the way is not rethrown; it becomes an error message
 * for the operator and a host shutdown request. Everything pushed onto the subscription stack,
 * starting with the container, is disposed when the plugin is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Front.Api.Attributes;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Resources;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project.Infrastructure;

namespace Brarovo.Front.Api.ElavonPaymentPlugin
{
    [PluginLicenseModuleId(21092518)]
    public class ElavonPaymentPlugin : IFrontPlugin
    {
        internal static readonly SynchronizationContext
            _mainSynchronizationContext = new SynchronizationContext();

        private readonly IServiceProvider _serviceProvider;
        private readonly IValidate _validate;
        /// <summary>
        /// Holds what Dispose must release; the DI container is the first entry pushed.
        /// </summary>
        private readonly Stack<IDisposable> _subscriptions = new Stack<IDisposable>();

        public ElavonPaymentPlugin()
        {
            PluginContext.Log.StartMethod();
            try
            {
                SynchronizationContext.SetSynchronizationContext(_mainSynchronizationContext);
                var container = new DIContainer();
                _serviceProvider = container.Services;
                _validate = _serviceProvider.GetRequiredService<IValidate>();
                // Pushed before the checks, so Dispose still releases the container when a later
                // check throws.
                _subscriptions.Push(container);

                if (!LicenseValidate.IsLicenseValid())
                {
                    throw new PluginSettingsException(Language.DeveloperLicenseIsNotSupported);
                }

                if (!_validate.IsValidConfig(out var message))
                {
                    throw new PluginSettingsException(message);
                }

                PluginContext.Operations.AddNotificationMessage(Language.PluginStartedSuccessfully + " " + GlobalConst.NamePlugin, GlobalConst.NamePlugin);
                PluginContext.Log.DebugInfo("Plugin ElavonPayment started successfully");
            }
            catch (Exception e)
            {
                PluginContext.Operations.AddErrorMessage(string.Format(Language.PluginFailedToStart, e.Message), GlobalConst.NamePlugin);
                PluginContext.Log.DebugError("Plugin not started", e);
                PluginContext.Shutdown();
            }
        }

        public void Dispose()
        {
            // Enumerating a Stack yields the newest entry first, so entries are disposed in
            // reverse order of registration.
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }

            _subscriptions.Clear();

        }
    }
}
