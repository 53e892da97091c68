using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;
using Xunit;

namespace GALREVAN.ProjectManagement.Tests
{
    public class DataContextTests : SqliteTest<DataContext>
    {
        public DataContextTests() : base(options => new DataContext(options)) { }

        [Fact]
        public void SetsRoundTripAndRelationKeyHasNoRelationType()
        {
            var project = new PmProject { Id = Guid.NewGuid() };
            var relation = new PmTaskRelation { Object1Key = Guid.NewGuid(), Object2Key = Guid.NewGuid(), RelationTypeValue = 1 };
            Save(project, new PmTask { ProjectId = project.Id }, relation, new ProjectTemplate(), new PmCategory());

            using (var context = NewContext())
            {
                Assert.Equal(project.Id, context.Projects.Single().Id);
                Assert.Single(context.Tasks.Where(t => t.ProjectId == project.Id));
                Assert.Equal(relation.Object2Key, context.TaskRelations.Single().Object2Key);
                Assert.Single(context.ProjectTemplates);
                Assert.Single(context.Categories);
            }
            Assert.Throws<DbUpdateException>(() => Save(new PmTaskRelation { Object1Key = relation.Object1Key, Object2Key = relation.Object2Key, RelationTypeValue = 2 }));
        }
    }
}
