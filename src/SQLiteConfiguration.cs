using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace eCTDTool
{
    /// <summary>
    /// Entity Framework finds this configuration because it sits in the assembly of the contexts.
    /// The netstandard SQLiteConnection does not expose its provider factory, so EF is told here
    /// which registered factory (App.config, system.data) belongs to it.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactoryResolver(new SQLiteProviderFactoryResolver());
        }

        class SQLiteProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                {
                    return DbProviderFactories.GetFactory("System.Data.SQLite.EF6");
                }
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
