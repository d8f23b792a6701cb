// Stand-in for SQL Server (no SQL Server can run here): the ADO.NET factory registered as
// "System.Data.SqlClient"; it hands out the SQLite-backed connection and command.
using System.Data.Common;

namespace SqlServerStandIn
{
    public sealed class StandInProviderFactory : DbProviderFactory
    {
        public static readonly StandInProviderFactory Instance = new StandInProviderFactory();

        public override DbConnection CreateConnection() => new StandInConnection();
        public override DbCommand CreateCommand() => new StandInCommand();
    }
}
