/*
 * Holds one named task profile, tagged with the table name "TaskManagementProfile", keyed by a
 * GUID drawn fresh per instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagementProfile")]
    public class TaskManagementProfileDto
    {
        [Key]
        public Guid IdTaskManagementProfile { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
    }
}
