/*
 * Entity Framework code-based configuration that registers the SQL Server Compact 4.0 provider
 * services for the plugin's database.
 */
using System.Data.Entity;
using System.Data.Entity.SqlServerCompact;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages
{
    class DBContextConfig : DbConfiguration
    {
        public DBContextConfig()
        {
            SetProviderServices("System.Data.SqlServerCe.4.0", SqlCeProviderServices.Instance);

        }
    }
}
