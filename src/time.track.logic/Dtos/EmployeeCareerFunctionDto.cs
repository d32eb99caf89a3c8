/*
 * Links an employee to a career function over a period in the table EmployeeCareerFunction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeCareerFunction")]
    public class EmployeeCareerFunctionDto
    {
        [Key]
        public Guid IdEmployeeCareerFunction { get; set; } = Guid.NewGuid();
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public Guid IdCareerFunction { get; set; } = Guid.Empty;
        /// <summary>
        /// Both period ends start at DateTime.MinValue, so an unset end date sorts before every
        /// real date.
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }
}
