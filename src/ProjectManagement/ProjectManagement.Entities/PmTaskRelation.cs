/*
 * Relation entity that joins two Guid keys and tags the link with an integer relation type.
 */
using System;
using GALREVAN.Framework.Entities;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmTaskRelation : BaseEntity
    {
        public Guid Object1Key { get; set; }
        public Guid Object2Key { get; set; }
        public int RelationTypeValue { get; set; }
    }
}
