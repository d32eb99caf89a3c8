/*
 * Links an employee to an RFID card in the table EmployeesRfidCards.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesRfidCards")]
    public class EmployeeRfidCardDto
    {
        [Key]
        public Guid IdEmployeesRfidCards { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both links default to new random GUIDs, not Guid.Empty.
        /// </summary>
        public Guid IdEmployees { get; set; } = Guid.NewGuid();
        public Guid IdRfidCards { get; set; } = Guid.NewGuid();
    }
}
