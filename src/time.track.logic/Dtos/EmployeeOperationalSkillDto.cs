/*
 * Links an employee to an operational requirement in the table EmployeeOperationalSkill, with an
 * end date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeOperationalSkill")]
    public class EmployeeOperationalSkillDto
    {
        [Key]
        public Guid IdEmployeeOperationalSkill { get; set; } = Guid.NewGuid();
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public Guid IdOperationalRequirements { get; set; } = Guid.Empty;
        /// <summary>
        /// DateEnd stays at DateTime.MinValue unless a caller sets it.
        /// </summary>
        public DateTime DateEnd { get; set; } = DateTime.MinValue;
    }
}
