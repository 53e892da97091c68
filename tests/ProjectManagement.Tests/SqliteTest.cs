using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.ProjectManagement.Tests
{
    public abstract class SqliteTest<T> : IDisposable where T : DbContext
    {
        private readonly SqliteConnection connection = new SqliteConnection("DataSource=:memory:");
        private readonly Func<DbContextOptions<T>, T> create;

        protected SqliteTest(Func<DbContextOptions<T>, T> create)
        {
            this.create = create;
            connection.Open();
            using (var context = NewContext())
            {
                context.Database.EnsureCreated();
            }
        }

        protected T NewContext()
        {
            return create(new DbContextOptionsBuilder<T>().UseSqlite(connection).Options);
        }

        protected void Save(params object[] entities)
        {
            using (var context = NewContext())
            {
                context.AddRange(entities);
                context.SaveChanges();
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
