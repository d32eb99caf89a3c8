/*
 * Links an employee to a profile over a period in the table EmployeeProfile.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeProfile")]
    public class EmployeeProfileDto
    {
        [Key]
        public Guid IdEmployeeProfile { get; set; } = Guid.NewGuid();
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public Guid IdProfile { get; set; } = Guid.Empty;
        /// <summary>
        /// DataInit and DataEnd both start at DateTime.MinValue, and no ordering between them is
        /// enforced.
        /// </summary>
        public DateTime DataInit { get; set; } = DateTime.MinValue;
        public DateTime DataEnd { get; set; } = DateTime.MinValue;
    }
}
