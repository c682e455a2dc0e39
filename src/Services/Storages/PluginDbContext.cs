using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.IO;
using System.Reflection;
using Brarovo.Front.Api.ElavonPaymentPlugin;
using Brarovo.Front.Api.ElavonPaymentPlugin.Migrations;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Storages
{
    [DbConfigurationType(typeof(DBContextConfig))]
    internal class PluginDbContext : DbContext
    {
        #region Private members

        // Формат строки подключения к БД
        private const string ConnectionStringFormat =
            "Persist Security Info = False; " +
            "Data Source = {0}; " +
            "File Mode = 'Read Write'; " +
            "Max Database Size = 2048; " +
            "SSCE:Default Lock Timeout=300000; " +
            "Flush interval = 1";        
        
        // Строка подключения к БД
        private static string ConnectionString => string.Format(ConnectionStringFormat, 
            DatabaseFileFullPath);

        // Полный путь к файлу с БД
        private static string DatabaseFileFullPath => Path.Combine(StorageFolderPath, DbFileName);

        // Кэшированный путь к папке с файлом БД плагина
        private static string _storageFolderPath;

        // Путь к папке с файлом БД плагина
        private static string StorageFolderPath
        {
            // Only the path is cached. The folder is created again on every access, so a deleted
            // folder reappears before the next connection.
            get
            {
                // Формируем путь, если кэшированная переменная не заполнена
                if (string.IsNullOrEmpty(_storageFolderPath))
                    _storageFolderPath = Path.Combine(RootFolderName, SubFolderName);

                // Создаем рабочую папку, если ее не было
                Directory.CreateDirectory(_storageFolderPath);
                
                return _storageFolderPath;
            }
        }

        // Подпапка данных плагина
        // Название папки - название подсборки с контекстом БД
        private static string SubFolderName => typeof(PluginDbContext).Assembly.GetName().Name;

        // Наименование файла БД
        // Название файла совпадает с названием текущей сборки
        private static string DbFileName => Assembly.GetExecutingAssembly().GetName().Name + ".sdf"; 

        // Путь к корневой папке данных плагинов для текущего пользователя СИ
        private static string RootFolderName => PluginContext.Integration.GetDataStorageDirectoryPath();

        #endregion Private members

        #region Public members

        // Сущность данных чеков
        public DbSet<Receipt> Receipts { get; set; }

        /// <summary>
        /// The database file sits at the plugin data root, then a folder named after this assembly,
        /// then the assembly name plus ".sdf", e.g.
        /// "&lt;root&gt;\Brarovo.Front.Api.ElavonPaymentPlugin\Brarovo.Front.Api.ElavonPaymentPlugin.sdf".
        /// </summary>
        public PluginDbContext() : base(ConnectionString)
        {
            // The initializer is set before first use so that migrations to the latest version run
            // when the context first initializes.
            Database.SetInitializer(
                new MigrateDatabaseToLatestVersion<PluginDbContext, Configuration>());
            // This creates the file right away, so constructing the context needs a writable data
            // folder.
            Database.CreateIfNotExists();
        }

        #endregion Public members
    }
}
