/*
 * Holds a request to change schedules for the "SchedulesChangesRequests" table: the requester, two
 * target employees with their schedules, a date and two status values. All references start as
 * Guid.Empty, so unfilled slots can be told apart from real ones.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchedulesChangesRequests")]
    public class ScheduleChangesRequestDto {
        [Key]
        public Guid     Id                     { get; set; } = Guid.NewGuid();
        public Guid     IdEmployeesRequest     { get; set; } = Guid.Empty;
        /// <summary>
        /// Target1 pairs with IdSchedulesEmployee1 and Target2 with IdSchedulesEmployee2 by name,
        /// and the code enforces no pairing.
        /// </summary>
        public Guid     IdEmployeesTarget1     { get; set; } = Guid.Empty;
        public Guid     IdEmployeesTarget2     { get; set; } = Guid.Empty;
        public Guid     IdSchedulesEmployee1   { get; set; } = Guid.Empty;
        public Guid     IdSchedulesEmployee2   { get; set; } = Guid.Empty;
        public DateTime Date                   { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Status and StatusSuperior start at 0.
        /// </summary>
        public int      Status                 { get; set; }
        public int      StatusSuperior         { get; set; }
        public DateTime CreatedAt              { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt              { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt              { get; set; } = DateTime.MinValue;
    }
}
