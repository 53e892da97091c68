/*
 * Project entity that takes all its date fields from PmBaseEntity.
 */
namespace GALREVAN.ProjectManagement.Entities
{
    public class PmProject : PmBaseEntity
    {
    }
}
