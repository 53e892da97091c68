/*
 * Category entity that adds no members to the inherited Id and ApplicationId.
 */
using GALREVAN.Framework.Entities;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmCategory : BaseEntity
    {
    }
}
