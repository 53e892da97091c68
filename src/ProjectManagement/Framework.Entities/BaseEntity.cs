/*
 * Shared base that gives derived entities a Guid Id and an ApplicationId.
 */
using System;

namespace GALREVAN.Framework.Entities
{
    public class BaseEntity
    {
        public Guid Id { get; set; }
        public Guid ApplicationId { get; set; }
    }
}
