using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;

/// <summary>
/// Contains extension methods and helper functions for application host operations, such as managing hosted services and starting/stopping the service provider host.
/// </summary>
internal static class AppHostExtension
{
    /// <summary>
    /// Adds a hosted service of the specified type to the service collection.
    /// </summary>
    /// <param name="services">The service collection to add the hosted service to.</param>
    /// <returns>The service collection with the added hosted service.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the service collection is null.</exception>
    /// <typeparam name="THostedService">The type of the hosted service to add.</typeparam>
    public static IServiceCollection AddHostedService<THostedService>(this IServiceCollection services)
        where THostedService : class, IHostedService
    {
        if (services == null)
        {
            // The exception carries no parameter name, so the message will not say which argument
            // was null.
            throw new ArgumentNullException();
        }

        // TryAddEnumerable skips the registration when the same service and implementation pair is
        // already present, so calling this twice for one type still yields a single instance that
        // is started and stopped once.
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>());

        return services;
    }

    /// <summary>
    /// Starts all instances of IHostedService registered in the service provider.
    /// </summary>
    /// <param name="services">The service provider.</param>
    /// <remarks>
    /// This function iterates over all the hosted services registered in the service provider and starts each of them by calling their Start method.
    /// </remarks>
    public static void StartHost(this IServiceProvider services)
    {
        // Services start in registration order; a service that depends on another being running
        // must be registered after it.
        foreach (IHostedService service in services.GetServices<IHostedService>())
        {
            // An exception from one Start call ends the loop, and the services after it are left
            // unstarted.
            service.Start();
        }
    }

    /// <summary>
    /// Stops all the hosted services in reverse order.
    /// </summary>
    /// <param name="services">The service provider.</param>
    /// <remarks>
    /// This method retrieves all the hosted services from the service provider and iterates over them in reverse order, stopping each service by calling its <see cref="IHostedService.Stop"/> method.
    /// </remarks>
    public static void StopHost(this IServiceProvider services)
    {
        // Stopping in reverse registration order lets each service shut down while the services
        // registered before it are still running.
        foreach (IHostedService service in services.GetServices<IHostedService>().Reverse())
        {
            service.Stop();
        }
    }
}
