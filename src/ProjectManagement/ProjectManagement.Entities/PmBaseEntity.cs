/*
 * Extends the base entity with creation and modification timestamps, plus optional estimate,
 * start, end and finish dates, where null means not set.
 */
using System;
using GALREVAN.Framework.Entities;

namespace GALREVAN.ProjectManagement.Entities
{
    public class PmBaseEntity : BaseEntity
    {
        public DateTime CreatedOnDate { get; set; }
        public DateTime LastModifiedOnDate { get; set; }
        public DateTime? EstimateFromDate { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? FinishDate { get; set; }
    }
}
