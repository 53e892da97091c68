/*
 * Builds the Entity Framework Core model for project-management data, with shared metadata and
 * access-list entities in the same database context. OnModelCreating sends each entity type to a
 * static configure helper. The helpers chain from general to specific: ConfigurePmBaseEntity runs
 * ConfigureBaseEntity, which indexes ApplicationId, and then adds date conversions. Metadata and
 * ACL entities are set up by configuration classes that live outside this context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GALREVAN.Framework.DB;
using GALREVAN.Framework.DB.EntityConverters;
using GALREVAN.Framework.Entities;
using GALREVAN.Metadata.DB.EntityConfigurations;
using System.Linq.Expressions;
using GALREVAN.Metadata.Entities;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.DB
{
    public class ProjectMngDbContext : DbContext
    {
        public ProjectMngDbContext(DbContextOptions<ProjectMngDbContext> options) : base(options) { }
        public DbSet<PmProject> Projects { get; set; }
        public DbSet<PmTask> Tasks { get; set; }
        public DbSet<PmTaskRelation> TaskRelations { get; set; }
        public DbSet<PmTaskExtendProperty> TaskExtendProperties { get; set; }
        public DbSet<ProjectTemplate> ProjectTemplates { get; set; }
        public DbSet<PmCategory> Categories { get; set; }
        public DbSet<PmWorklog> Worklogs { get; set; }


        /// <summary>
        /// Metadata and ACL items live in this context's database next to the project tables, so
        /// one context instance reaches both.
        /// </summary>
        public DbSet<MetadataEntity> PMMetadataEntities { get; set; }
        public DbSet<ACLItemEntity> PMAclItemEntities { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.Entity<PmProject>(ConfigurePmProjectEntity);
            modelBuilder.Entity<PmTask>(ConfigurePmTaskEntity);
            modelBuilder.Entity<PmTaskRelation>(ConfigureBaseEntity);
            modelBuilder.Entity<PmTaskRelation>(ConfigurePmTaskRelation);
            modelBuilder.Entity<PmTaskExtendProperty>(ConfigurePmTaskExtendProperty);
            modelBuilder.Entity<ProjectTemplate>(ConfigureBaseEntity);
            modelBuilder.Entity<PmCategory>(ConfigureBaseEntity);
            modelBuilder.Entity<PmWorklog>(ConfigureBaseEntity);

            //configure metadata entities
            modelBuilder.ApplyConfiguration(new MetadataEntityTypeConfiguration());
            // These configuration classes own the mapping for the two shared entity types, so it
            // is kept out of the helpers below.
            modelBuilder.ApplyConfiguration(new ACLItemEntityTypeConfiguration());
        }

        protected static void ConfigurePmProjectEntity(EntityTypeBuilder<PmProject> builder)
        {
            ConfigurePmBaseEntity(builder);
        }
        protected static void ConfigurePmTaskEntity(EntityTypeBuilder<PmTask> builder)
        {
            ConfigurePmBaseEntity(builder);
            // ProjectId has no foreign key here, only an index to speed up loading the tasks of
            // one project.
            builder.HasIndex(b => b.ProjectId);
        }

        protected static void ConfigurePmTaskExtendProperty(EntityTypeBuilder<PmTaskExtendProperty> builder)
        {
            ConfigureBaseEntity(builder);
            builder.HasIndex(b => b.TaskId);
            // This is a one-to-one link with no navigation properties, so each extend property
            // needs an existing task through TaskId.
            builder.HasOne<PmTask>().WithOne().HasForeignKey<PmTaskExtendProperty>(e => e.TaskId).IsRequired();
        }

        protected static void ConfigurePmTaskRelation(EntityTypeBuilder<PmTaskRelation> builder)
        {
            ConfigureBaseEntity(builder);
            // With this four-part key, the same two objects can be linked several times under
            // different RelationTypeValue values. A second row with all four values equal is
            // rejected.
            builder.HasKey(c => new { c.ApplicationId, c.Object1Key, c.Object2Key, c.RelationTypeValue });
        }

        protected static void ConfigurePmBaseEntity<T>(EntityTypeBuilder<T> builder) where T : PmBaseEntity
        {
            ConfigureBaseEntity(builder);
            // Any new date property on PmBaseEntity needs its own line here, or it is stored
            // without this converter.
            builder.Property(r => r.CreatedOnDate)
                .HasConversion(EntityConverter.DateTimeConversionToUtcKind);
            builder.Property(r => r.LastModifiedOnDate)
                .HasConversion(EntityConverter.DateTimeConversionToUtcKind);
            builder.Property(r => r.EstimateFromDate)
                .HasConversion(EntityConverter.DateTimeConversionToUtcKind);
            builder.Property(r => r.FromDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
            builder.Property(r => r.ToDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
            builder.Property(r => r.FinishDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);

        }

        protected static void ConfigureBaseEntity<T>(EntityTypeBuilder<T> builder) where T : BaseEntity
        {
            // Every entity configured by these helpers gets this index, which keeps
            // per-application filtering indexed.
            builder.HasIndex(b => b.ApplicationId);
        }
    }
}
