/*
 * Sets up Entity Framework migrations for PluginDbContext with automatic migrations off, a fixed
 * context key, and a seed step that adds no data.
 */
using System.Data.Entity.Migrations;
using Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Migrations;

internal sealed class Configuration : DbMigrationsConfiguration<PluginDbContext>
{
    public Configuration()
    {
        AutomaticMigrationsEnabled = false;
        // The migrations history table matches rows by this key, so changing it hides the
        // migrations already applied.
        ContextKey = "Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages.PluginDbContext";
    }

    protected override void Seed(PluginDbContext context)
    {
    }
}
