/*
 * Access-list entity that adds no members to the inherited Id and ApplicationId.
 */
using GALREVAN.Framework.Entities;

namespace GALREVAN.Metadata.Entities
{
    public class ACLItemEntity : BaseEntity
    {
    }
}
