/*
 * Records one stretch of work by an employee or machine on a task and sector, tagged with the
 * table name "TaskManagementEmployeesOrMachinesMovements", with who started and finished it, its
 * start and end, hour totals, state flags and timestamps. Links start at Guid.Empty and a new
 * movement starts as approved, not done and not on break.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagementEmployeesOrMachinesMovements")]
    public class TaskManagementEmployeeOrMachineMovementDto
    {
        [Key]
        public Guid IdTaskManagementEmployeesOrMachinesMovements { get; set; } = Guid.NewGuid();
        public Guid IdTaskManagement { get; set; } = Guid.Empty;
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public Guid IdMachines { get; set; } = Guid.Empty;
        public Guid IdSectors { get; set; } = Guid.Empty;
        public Guid IdEmployeesThatStarted { get; set; } = Guid.Empty;
        public Guid IdEmployeesThatFinished { get; set; } = Guid.Empty;
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        public bool Approved { get; set; } = true;
        /// <summary>
        /// NormalHours starts at DateTime.MinValue, while the next three hour totals start at
        /// midnight on 2000-01-01, so the two groups do not share the same zero point.
        /// </summary>
        public DateTime NormalHours { get; set; } = DateTime.MinValue;
        public DateTime ExtraHours { get; set; } = DateTime.Parse("2000-01-01 00:00:00");
        public DateTime BreakHours { get; set; } = DateTime.Parse("2000-01-01 00:00:00");
        public DateTime DriveHours { get; set; } = DateTime.Parse("2000-01-01 00:00:00");
        public string Observations { get; set; } = "";
        public bool Done { get; set; } = false;
        public bool OnBreak { get; set; } = false;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
