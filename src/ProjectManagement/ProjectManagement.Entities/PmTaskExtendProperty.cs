/*
 * Entity linked to one task through the Guid in TaskId.
 */
using System;
using GALREVAN.Framework.Entities;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmTaskExtendProperty : BaseEntity
    {
        public Guid TaskId { get; set; }
    }
}
