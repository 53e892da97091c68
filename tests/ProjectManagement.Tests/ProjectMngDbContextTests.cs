using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GALREVAN.Metadata.Entities;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Xunit;

namespace GALREVAN.ProjectManagement.Tests
{
    public class ProjectMngDbContextTests : SqliteTest<ProjectMngDbContext>
    {
        public ProjectMngDbContextTests() : base(options => new ProjectMngDbContext(options)) { }

        [Fact]
        public void EachSetRoundTripsAndDatesReadBackAsUtc()
        {
            var local = new DateTime(2021, 3, 5, 15, 14, 44, DateTimeKind.Local);
            var project = new PmProject { Id = Guid.NewGuid(), CreatedOnDate = local };
            var task = new PmTask { Id = Guid.NewGuid(), ProjectId = project.Id, FromDate = local };
            var other = new PmTask { Id = Guid.NewGuid(), ProjectId = Guid.NewGuid() };
            Save(project, task, other,
                new PmTaskExtendProperty { TaskId = task.Id },
                new PmTaskRelation { Object1Key = task.Id, Object2Key = other.Id, RelationTypeValue = 1 },
                new ProjectTemplate(), new PmCategory(), new PmWorklog(), new MetadataEntity(), new ACLItemEntity());

            using (var context = NewContext())
            {
                var readProject = context.Projects.Single();
                var readTask = context.Tasks.Single(t => t.ProjectId == project.Id);
                Assert.Equal(DateTimeKind.Utc, readProject.CreatedOnDate.Kind);
                Assert.Equal(local.ToUniversalTime(), readProject.CreatedOnDate);
                Assert.Equal(DateTimeKind.Utc, readTask.FromDate.Value.Kind);
                Assert.Equal(local.ToUniversalTime(), readTask.FromDate.Value);
                Assert.Equal(task.Id, context.TaskExtendProperties.Single().TaskId);
                Assert.Equal(other.Id, context.TaskRelations.Single().Object2Key);
                Assert.Single(context.ProjectTemplates);
                Assert.Single(context.Categories);
                Assert.Single(context.Worklogs);
                Assert.Single(context.PMMetadataEntities);
                Assert.Single(context.PMAclItemEntities);
            }
        }

        [Fact]
        public void RelationKeyHasRelationTypeAndExtendPropertyIsOnePerExistingTask()
        {
            var task = new PmTask { Id = Guid.NewGuid() };
            var relation = new PmTaskRelation { Object1Key = task.Id, Object2Key = Guid.NewGuid(), RelationTypeValue = 1 };
            Save(task, relation, new PmTaskExtendProperty { TaskId = task.Id });

            Save(new PmTaskRelation { Object1Key = task.Id, Object2Key = relation.Object2Key, RelationTypeValue = 2 });
            Assert.Throws<DbUpdateException>(() => Save(new PmTaskRelation { Object1Key = task.Id, Object2Key = relation.Object2Key, RelationTypeValue = 1 }));
            Assert.Throws<DbUpdateException>(() => Save(new PmTaskExtendProperty { TaskId = task.Id }));
            Assert.Throws<DbUpdateException>(() => Save(new PmTaskExtendProperty { TaskId = Guid.NewGuid() }));
        }
    }
}
