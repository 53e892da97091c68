/*
 * Tests two database contexts against an in-memory SQLite connection that xUnit opens anew for
 * each test, so each test gets its own empty database. Current and Old build fresh contexts on
 * that shared connection, so rows one context writes are visible to later ones. Save creates the
 * schema if needed, adds the entities, commits them and disposes the context. The tests check that
 * each listed set stores one row, that dates come back as UTC, and which duplicate rows the schema
 * rejects.
 */
using System;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using GALREVAN.Framework.Entities;
using GALREVAN.Metadata.Entities;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Xunit;

namespace GALREVAN.ProjectManagement.Tests
{
    public class ContextTests : IDisposable
    {
        /// <summary>
        /// An in-memory SQLite database exists only while its connection stays open, so every
        /// context shares this one connection until Dispose closes it.
        /// </summary>
        private readonly SqliteConnection connection = new SqliteConnection("DataSource=:memory:");

        public ContextTests()
        {
            connection.Open();
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        private ProjectMngDbContext Current()
        {
            return new ProjectMngDbContext(new DbContextOptionsBuilder<ProjectMngDbContext>().UseSqlite(connection).Options);
        }

        private DataContext Old()
        {
            return new DataContext(new DbContextOptionsBuilder<DataContext>().UseSqlite(connection).Options);
        }

        private static void Save(DbContext context, params object[] entities)
        {
            // The using block disposes the context it is given, so callers must pass a fresh
            // context and not reuse it afterwards.
            using (context)
            {
                // EnsureCreated does nothing once the schema exists, so repeated Save calls on one
                // connection keep the earlier rows.
                context.Database.EnsureCreated();
                context.AddRange(entities);
                context.SaveChanges();
            }
        }

        [Fact]
        public void CurrentContextRoundTripsEachSetWithUtcDates()
        {
            // For example, at UTC+2 the local time 15:14:44 becomes 13:14:44Z; the "o" string ends
            // in Z only for Utc kind, so the checks pass only when dates come back as the same
            // instant with Utc kind.
            var local = new DateTime(2021, 3, 5, 15, 14, 44, DateTimeKind.Local);
            var utc = local.ToUniversalTime().ToString("o");
            var project = new PmProject { Id = Guid.NewGuid(), CreatedOnDate = local };
            var task = new PmTask { Id = Guid.NewGuid(), ProjectId = project.Id, FromDate = local };
            // This task keeps an empty ProjectId, so the filtered Single query below matches only
            // the first task.
            var other = new PmTask { Id = Guid.NewGuid() };
            Save(Current(), project, task, other, new PmTaskExtendProperty { TaskId = task.Id }, new PmTaskRelation { Object1Key = task.Id, Object2Key = other.Id },
                new ProjectTemplate(), new PmCategory(), new PmWorklog(), new MetadataEntity(), new ACLItemEntity());

            using (var context = Current())
            {
                Assert.Equal(utc, context.Projects.Single().CreatedOnDate.ToString("o"));
                Assert.Equal(utc, context.Tasks.Single(t => t.ProjectId == project.Id).FromDate.Value.ToString("o"));
                // Assert.Single on each set checks that exactly one row was stored in it.
                Assert.All(new IQueryable<BaseEntity>[] { context.TaskExtendProperties, context.TaskRelations, context.ProjectTemplates, context.Categories, context.Worklogs, context.PMMetadataEntities, context.PMAclItemEntities }, set => Assert.Single(set));
            }
        }

        [Fact]
        public void CurrentContextKeysRelationsByTypeAndAllowsOneExtendPropertyPerTask()
        {
            var task = new PmTask { Id = Guid.NewGuid() };
            Save(Current(), task, new PmTaskRelation(), new PmTaskExtendProperty { TaskId = task.Id });

            // The same empty key pair with relation type 1 saves next to the earlier type 0 row,
            // but a second type 0 row must fail, so the type counts toward uniqueness.
            Save(Current(), new PmTaskRelation { RelationTypeValue = 1 });
            Assert.Throws<DbUpdateException>(() => Save(Current(), new PmTaskRelation()));
            // A second extend property for the same task must be rejected.
            Assert.Throws<DbUpdateException>(() => Save(Current(), new PmTaskExtendProperty { TaskId = task.Id }));
            // An extend property that points at a task which was never saved must also fail.
            Assert.Throws<DbUpdateException>(() => Save(Current(), new PmTaskExtendProperty { TaskId = Guid.NewGuid() }));
        }

        [Fact]
        public void DataContextRoundTripsItsSetsAndKeysRelationsByType()
        {
            Save(Old(), new PmProject(), new PmTask(), new PmTaskRelation(), new ProjectTemplate(), new PmCategory());

            using (var context = Old())
            {
                Assert.All(new IQueryable<BaseEntity>[] { context.Projects, context.Tasks, context.TaskRelations, context.ProjectTemplates, context.Categories }, set => Assert.Single(set));
            }
            // As with the current context, a new relation type for the same empty keys saves,
            // while repeating type 0 throws.
            Save(Old(), new PmTaskRelation { RelationTypeValue = 1 });
            Assert.Throws<DbUpdateException>(() => Save(Old(), new PmTaskRelation()));
        }
    }
}
