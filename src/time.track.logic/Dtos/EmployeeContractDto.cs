/*
 * Links an employee to a contract over a period in the table EmployeeContract.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeeContract")]
    public class EmployeeContractDto
    {
        [Key]
        public Guid IdEmployeeContract { get; set; } = Guid.NewGuid();
        public Guid IdContract { get; set; } = Guid.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
        /// <summary>
        /// Start and end both default to DateTime.MinValue; no ordering between them is checked
        /// here.
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }
}
