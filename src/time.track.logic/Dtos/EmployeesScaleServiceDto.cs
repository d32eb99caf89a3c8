/*
 * Assigns an employee to a scale service in the table EmployeesScalesServices, with a percentage
 * and a validity period.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesScalesServices")]
    public class EmployeeScaleServiceDto
    {
        [Key]
        public Guid IdEmployeeScaleService { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both links default to new random GUIDs, not Guid.Empty.
        /// </summary>
        public Guid IdEmployee { get; set; } = Guid.NewGuid();
        public Guid IdScaleService { get; set; } = Guid.NewGuid();
        /// <summary>
        /// A new row starts at 100 percent, valid from 2000-01-01 to 2100-01-01, unless the caller
        /// changes these values.
        /// </summary>
        public int Percentage { get; set; } = 100;
        public DateTime StartDate { get; set; } = DateTime.Parse("2000-01-01");
        public DateTime EndDate { get; set; } = DateTime.Parse("2100-01-01");
    }
}
