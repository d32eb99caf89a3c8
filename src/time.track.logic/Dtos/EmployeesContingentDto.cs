/*
 * Assigns a contingent to an employee over a period in the table EmployeesContingent, with a
 * calculation mode, a fixed value, a period code and a days-or-hours setting.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesContingent")]
    public class EmployeeContingentDto
    {
        [Key]
        public Guid IdEmployeeContingent { get; set; } = Guid.NewGuid();
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public Guid IdContingent { get; set; } = Guid.Empty;
        public int CalcValues { get; set; } = 0;
        /// <summary>
        /// FixedValue is a float, so fractional amounts such as 0.5 can be stored.
        /// </summary>
        public float FixedValue { get; set; } = 0;
        public int Period { get; set; } = 0;
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Has no initializer, so it starts at 0; its codes are not defined here.
        /// </summary>
        public int DaysOrHours { get; set; }
    }
}
