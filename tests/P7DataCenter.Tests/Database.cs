using System;
using System.IO;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace P7DataCenter.Tests
{
    /// <summary>
    /// A fresh stand-in database, built from src/Podosat7Entities.sql, for each test class. The
    /// App.config's connection string names the file (relative to the working folder).
    /// </summary>
    public class Database
    {
        public Database()
        {
            StandInDatabase.Create(Path.GetFullPath("podosat7.db"), Path.Combine(AppContext.BaseDirectory, "Podosat7Entities.sql"));
        }

        public static Podosat7Entities Context() => new Podosat7Entities(PodosatDataProvider.MyConnectionString);

        public static T Add<T>(T entity) where T : class
        {
            using (var context = Context())
            {
                context.Set<T>().Add(entity);
                context.SaveChanges();
            }
            return entity;
        }
    }
}
