// Stand-in for Entity Framework 6 with its SQL Server Compact 4.0 provider. Neither the provider nor
// the Windows-only engine runs here, so the pair stands in as one: a context keeps each DbSet in the
// file that its connection string's Data Source names, as JSON, and assigns identity keys on
// SaveChanges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Data.Entity
{
    public class DbContext
    {
        private readonly string _file;
        private readonly Dictionary<string, IDbSet> _sets = new Dictionary<string, IDbSet>();

        protected DbContext(string nameOrConnectionString)
        {
            _file = (string)new DbConnectionStringBuilder { ConnectionString = nameOrConnectionString }["Data Source"];
            Database = new Database(this);
            foreach (var property in GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                var set = (IDbSet)Activator.CreateInstance(property.PropertyType, true);
                property.SetValue(this, set);
                _sets.Add(property.Name, set);
            }

            if (File.Exists(_file))
            {
                var stored = JObject.Parse(File.ReadAllText(_file));
                foreach (var set in _sets)
                {
                    set.Value.Read((JArray)stored[set.Key] ?? new JArray());
                }
            }
        }

        public Database Database { get; }

        /// <summary>Assigns the keys of the added entities and writes every set to the file.</summary>
        public virtual int SaveChanges()
        {
            var saved = _sets.Values.Sum(set => set.AcceptAdded());
            Write();
            return saved;
        }

        internal bool CreateIfNotExists()
        {
            if (File.Exists(_file))
            {
                return false;
            }

            Write();
            return true;
        }

        private void Write()
        {
            var stored = new JObject();
            foreach (var set in _sets)
            {
                stored[set.Key] = set.Value.Write();
            }

            File.WriteAllText(_file, stored.ToString(Formatting.Indented));
        }
    }

    internal interface IDbSet
    {
        void Read(JArray rows);
        JArray Write();
        int AcceptAdded();
    }

    public class DbSet<TEntity> : IDbSet, IEnumerable<TEntity> where TEntity : class
    {
        /// <summary>The identity key: the property marked [Key], else the one named Id.</summary>
        private static readonly PropertyInfo Key =
            typeof(TEntity).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute))) ?? typeof(TEntity).GetProperty("Id");

        private readonly List<TEntity> _rows = new List<TEntity>();
        private readonly List<TEntity> _added = new List<TEntity>();

        internal DbSet()
        {
        }

        public virtual TEntity Add(TEntity entity)
        {
            _rows.Add(entity);
            _added.Add(entity);
            return entity;
        }

        public IEnumerator<TEntity> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void IDbSet.Read(JArray rows) => _rows.AddRange(rows.ToObject<List<TEntity>>());

        JArray IDbSet.Write() => JArray.FromObject(_rows);

        int IDbSet.AcceptAdded()
        {
            var lastKey = _rows.Max(e => (int)Key.GetValue(e));
            foreach (var entity in _added.Where(e => (int)Key.GetValue(e) == 0))
            {
                Key.SetValue(entity, ++lastKey);
            }

            var count = _added.Count;
            _added.Clear();
            return count;
        }
    }

    public class Database
    {
        private readonly DbContext _context;

        internal Database(DbContext context) => _context = context;

        /// <summary>The file keeps no schema, so there is nothing for an initializer to migrate.</summary>
        public static void SetInitializer<TContext>(IDatabaseInitializer<TContext> strategy) where TContext : DbContext
        {
        }

        /// <summary>Creates the file with empty sets, unless it exists.</summary>
        public bool CreateIfNotExists() => _context.CreateIfNotExists();
    }

    public interface IDatabaseInitializer<in TContext> where TContext : DbContext
    {
    }

    public class MigrateDatabaseToLatestVersion<TContext, TMigrationsConfiguration> : IDatabaseInitializer<TContext>
        where TContext : DbContext
        where TMigrationsConfiguration : Migrations.DbMigrationsConfiguration<TContext>, new()
    {
    }

    public class DbConfiguration
    {
        /// <summary>The provider stands in together with DbContext, so there is nothing to map.</summary>
        protected internal void SetProviderServices(string providerInvariantName, SqlServerCompact.SqlCeProviderServices provider)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DbConfigurationTypeAttribute : Attribute
    {
        public DbConfigurationTypeAttribute(Type configurationType) => ConfigurationType = configurationType;

        public Type ConfigurationType { get; }
    }
}

namespace System.Data.Entity.Migrations
{
    public class DbMigrationsConfiguration<TContext> where TContext : DbContext
    {
        public bool AutomaticMigrationsEnabled { get; set; }
        public string ContextKey { get; set; }

        protected virtual void Seed(TContext context)
        {
        }
    }
}

namespace System.Data.Entity.ModelConfiguration.Conventions
{
    /// <summary>Holds the conventions namespace that the plug-in names; it uses none of them.</summary>
    internal static class Conventions
    {
    }
}

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices
    {
        public static SqlCeProviderServices Instance { get; } = new SqlCeProviderServices();

        private SqlCeProviderServices()
        {
        }
    }
}
