/*
 * Allocates a percentage of an employee to a cost center over a period in the table
 * EmployeesCostCenterAllocation, with manual-change and approval flags.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesCostCenterAllocation")]
    public class EmployeeCostCenterAllocationDto
    {
        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();
        public Guid IdCostCenter { get; set; } = Guid.Empty;
        public Guid IdEmployees { get; set; } = Guid.Empty;
        /// <summary>
        /// Has no initializer, so it starts at 0, while EmployeeScaleServiceDto.Percentage starts
        /// at 100; no range or total is checked here.
        /// </summary>
        public int Percentage { get; set; }
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        public bool ManualChange { get; set; } = false;
        /// <summary>
        /// Both flags start false, so a new allocation is unapproved until a caller sets Approved.
        /// </summary>
        public bool Approved { get; set; } = false;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
