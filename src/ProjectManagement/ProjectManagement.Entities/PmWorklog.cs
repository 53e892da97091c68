/*
 * Worklog entity that adds no members to the inherited Id and ApplicationId.
 */
using GALREVAN.Framework.Entities;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmWorklog : BaseEntity
    {
    }
}
