/*
 * Writes one project with two tasks a week apart and a relation between those tasks to a SQLite
 * file, then reopens the file with a new context and prints each project with its tasks.
 */
#:package Microsoft.EntityFrameworkCore.Sqlite@10.0.15
#:project ../src/ProjectManagement/ProjectManagement.csproj
#:property PublishAot=false
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GALREVAN.ProjectManagement.DB;
using GALREVAN.ProjectManagement.Entities;

var options = new DbContextOptionsBuilder<ProjectMngDbContext>().UseSqlite("Data Source=example.db").Options;
using (var context = new ProjectMngDbContext(options))
{
    // Deleting then creating resets example.db, so each run starts from an empty schema.
    context.Database.EnsureDeleted();
    context.Database.EnsureCreated();
    var project = new PmProject { Id = Guid.NewGuid(), CreatedOnDate = DateTime.Now };
    var first = new PmTask { Id = Guid.NewGuid(), ProjectId = project.Id, FromDate = DateTime.Now };
    var second = new PmTask { Id = Guid.NewGuid(), ProjectId = project.Id, FromDate = DateTime.Now.AddDays(7) };
    context.AddRange(project, first, second, new PmTaskRelation { Object1Key = first.Id, Object2Key = second.Id });
    context.SaveChanges();
}
using (var context = new ProjectMngDbContext(options))
{
    // ToList reads all projects first, so each nested task query runs after the project query has
    // finished.
    foreach (var project in context.Projects.ToList())
    {
        Console.WriteLine($"Project {project.Id}, created {project.CreatedOnDate:o}");
        foreach (var task in context.Tasks.Where(t => t.ProjectId == project.Id))
        {
            Console.WriteLine($"  Task {task.Id}, from {task.FromDate:o}");
        }
    }
}
