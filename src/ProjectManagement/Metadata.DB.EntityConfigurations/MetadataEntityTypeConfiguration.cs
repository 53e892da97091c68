/*
 * Configures the MetadataEntity mapping so the schema gets a database index on ApplicationId, for
 * queries that filter by that column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GALREVAN.Metadata.Entities;

namespace GALREVAN.Metadata.DB.EntityConfigurations
{
    public class MetadataEntityTypeConfiguration : IEntityTypeConfiguration<MetadataEntity>
    {
        public void Configure(EntityTypeBuilder<MetadataEntity> builder)
        {
            builder.HasIndex(b => b.ApplicationId);
        }
    }
}
