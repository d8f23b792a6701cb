// Stand-in for SQL Server (no SQL Server can run here): the EF6 code configuration that registers the
// stand-in provider under the invariant name "System.Data.SqlClient". Switched on by the calling
// program's App.config: <entityFramework codeConfigurationType="SqlServerStandIn.StandInConfiguration, SqlServerStandIn">.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace SqlServerStandIn
{
    public class StandInConfiguration : DbConfiguration
    {
        public const string InvariantName = "System.Data.SqlClient";

        public StandInConfiguration()
        {
            SetProviderFactory(InvariantName, StandInProviderFactory.Instance);
            SetProviderServices(InvariantName, StandInProviderServices.Instance);
            SetProviderFactoryResolver(new FactoryResolver());
            SetDefaultConnectionFactory(new ConnectionFactory());
        }

        sealed class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection) =>
                connection is StandInConnection ? StandInProviderFactory.Instance : DbProviderFactories.GetFactory(connection);
        }

        sealed class ConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString) => new StandInConnection(nameOrConnectionString);
        }
    }
}
