// Stand-in for SQL Server (no SQL Server can run here): EF6 provider services that keep EF's own
// SqlProviderServices for the manifest and the T-SQL it generates, and hand EF a command that runs
// that T-SQL on SQLite after translation.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace SqlServerStandIn
{
    public sealed class StandInProviderServices : DbProviderServices
    {
        public static readonly StandInProviderServices Instance = new StandInProviderServices();
        static DbProviderServices Sql => SqlProviderServices.Instance;

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            new Definition(Sql.CreateCommandDefinition(providerManifest, commandTree));

        protected override string GetDbProviderManifestToken(DbConnection connection) => throw new NotSupportedException();
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => Sql.GetProviderManifest(manifestToken);

        sealed class Definition : DbCommandDefinition
        {
            readonly DbCommandDefinition sql;
            public Definition(DbCommandDefinition sql) { this.sql = sql; }

            public override DbCommand CreateCommand()
            {
                var source = sql.CreateCommand();
                var command = new StandInCommand { CommandText = source.CommandText, CommandType = source.CommandType };
                foreach (var p in source.Parameters.Cast<DbParameter>().ToList()) command.Parameters.Add(p);
                return command;
            }
        }
    }
}
