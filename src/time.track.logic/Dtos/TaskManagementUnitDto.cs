/*
 * Holds one named task unit tagged with the table name "TaskManagementUnits", keyed by a fresh
 * GUID, with created, updated and deleted timestamps starting at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagementUnits")]
    public class TaskManagementUnitDto
    {
        [Key]
        public Guid IdTaskManagementUnits { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
