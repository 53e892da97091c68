/*
 * Task entity that carries the shared date fields and its project's Guid.
 */
using System;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmTask : PmBaseEntity
    {
        public Guid ProjectId { get; set; }
    }
}
