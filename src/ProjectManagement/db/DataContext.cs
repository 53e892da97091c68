/*
 * Entity Framework Core context for projects, tasks, task relations, project templates and
 * categories. The caller supplies the provider and connection through the constructor's options,
 * and the model setup adds a composite key and lookup indexes.
 */
using Microsoft.EntityFrameworkCore;
using GALREVAN.ProjectManagement.Entities;
using PMProject = GALREVAN.ProjectManagement.Entities.PmProject;
using PMTask = GALREVAN.ProjectManagement.Entities.PmTask;
using PMTaskRelation = GALREVAN.ProjectManagement.Entities.PmTaskRelation;
using PMCategory = GALREVAN.ProjectManagement.Entities.PmCategory;

namespace GALREVAN.ProjectManagement.DB
{
    public class DataContext : DbContext
    {
        public DataContext(DbContextOptions<DataContext> options) : base(options) { }

        public DbSet<PMProject> Projects { get; set; }
        public DbSet<PMTask> Tasks { get; set; }
        public DbSet<PMTaskRelation> TaskRelations { get; set; }
        public DbSet<ProjectTemplate> ProjectTemplates { get; set; }
        public DbSet<PMCategory> Categories { get; set; }
        
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // A relation row is identified by its application, both object keys and the relation
            // type together, so the same pair of objects can be linked once per relation type.
            modelBuilder.Entity<PMTaskRelation>().HasKey(c => new { c.ApplicationId, c.Object1Key, c.Object2Key, c.RelationTypeValue });
            // Indexes on ApplicationId support filtering rows per application; categories get no
            // index here.
            modelBuilder.Entity<PMProject>().HasIndex(b => b.ApplicationId);
            modelBuilder.Entity<PMTask>().HasIndex(b => b.ApplicationId);
            // Speeds up loading the tasks of a single project.
            modelBuilder.Entity<PMTask>().HasIndex(b => b.ProjectId);
            modelBuilder.Entity<PMTaskRelation>().HasIndex(b => b.ApplicationId);
            modelBuilder.Entity<ProjectTemplate>().HasIndex(b => b.ApplicationId);
        }
    }
}
