/*
 * Builds the plugin's dependency-injection container. RegisterServices fills a ServiceCollection,
 * the constructor builds the provider from it and then starts the hosted services through
 * StartHost, and Dispose stops the host before disposing the provider. Every service is resolved
 * from this one provider, so each singleton is shared by all its consumers for the container's
 * lifetime.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.ChequeTaskProcessor;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.ElavonEvent;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.PaymentProcessor;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project.Infrastructure
{
    internal class DIContainer : IDisposable
    {
        internal readonly ServiceProvider Services;
        private readonly ILog _log = PluginContext.Log;

        internal DIContainer()
        {
            var services = new ServiceCollection();
            RegisterServices(services);

            // The provider is built only after every registration is in place, because services
            // added to the collection afterwards would not be seen by it.
            Services = services.BuildServiceProvider();
            Services.StartHost();
        }

        private void RegisterServices(IServiceCollection services)
        {
            // A singleton is created once per provider. The constructor dependencies of
            // ElavonPaymentProcessor (manager, context wrapper, storage, settings) are all
            // registered in this list, and their order here does not affect resolution.
            services.AddSingleton<IChequeTaskProcessor, ElavonChequeTaskProcessor>();
            services.AddSingleton<IPluginContextWrapper, PluginContextWrapper>();
            services.AddSingleton<IPaymentProcessor, ElavonPaymentProcessor>();
            services.AddSingleton<IButtonToPluginsMenu, ButtonToPluginsMenu>();
            services.AddSingleton<ISettingsService, SettingsService>();
            services.AddSingleton<IElavonManager, ElavonManager>();
            services.AddSingleton<IValidate, Validate>();
            services.AddSingleton<IStorage, Storage>();
            services.AddSingleton<IReport, Report>();
            services.AddHostedService<HostedServiceElavon>();
            services.AddHostedService<Subscription>();

            // Transient, so every resolution creates a new PluginDbContext instead of sharing one
            // instance.
            services.AddTransient<PluginDbContext>();

        }

        public void Dispose()
        {
            // Stopping and disposing are guarded separately, so a failure while stopping the host
            // is logged and disposal still runs.
            try
            {
                Services.StopHost();
            }
            catch (Exception e)
            {
                _log.DebugError(e);
            }

            try
            {
                Services.Dispose();
            }
            catch (Exception e)
            {
                _log.DebugError(e);
            }
        }
    }
}
