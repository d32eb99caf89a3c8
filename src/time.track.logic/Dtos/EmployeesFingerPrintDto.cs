/*
 * Links an employee to a fingerprint record in the table EmployeesFingerPrint.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesFingerPrint")]
    public class EmployeeFingerPrintDto
    {
        [Key]
        public Guid IdEmployeesFingerPrint { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Unlike most links here, these default to new random GUIDs, so an unset link holds an id
        /// that matches no row.
        /// </summary>
        public Guid IdEmployees { get; set; } = Guid.NewGuid();
        public Guid IdFingerPrint { get; set; } = Guid.NewGuid();
    }
}
