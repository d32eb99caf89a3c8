/*
 * Links one task to one sector, tagged with the table name "TaskManagementSectors", with an order
 * number, a done flag, an availability flag and timestamps. Both links start at Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagementSectors")]
    public class TaskManagementSectorDto
    {
        [Key]
        public Guid IdTaskManagementSectors { get; set; } = Guid.NewGuid();
        public Guid IdTaskManagement { get; set; } = Guid.Empty;
        public Guid IdSectors { get; set; } = Guid.Empty;
        public bool Done { get; set; } = false;
        /// <summary>
        /// Starts at 0, so a new link has no set position until one is assigned.
        /// </summary>
        public int OrderSectors { get; set; } = 0;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Both flags, IsAvailable and Done above, start as false.
        /// </summary>
        public bool IsAvailable { get; set; } = false;
    }
}
