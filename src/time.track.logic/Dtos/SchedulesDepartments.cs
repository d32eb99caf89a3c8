/*
 * Links a schedule to a department as one row of the "SchedulesDepartments" table, with its own
 * key and created, updated and deleted timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchedulesDepartments")]
    public class ScheduleDepartmentDto {
        [Key]
        public Guid     IdSchedulesDepartments { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both references start as Guid.Empty until they are set.
        /// </summary>
        public Guid     IdSchedules            { get; set; } = Guid.Empty;
        public Guid     IdDepartment           { get; set; } = Guid.Empty;
        public DateTime CreatedAt              { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt              { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt              { get; set; } = DateTime.MinValue;
    }
}
