/*
 * Links an employee to a face record in the table EmployeesFace.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesFace")]
    public class EmployeeFaceDto
    {
        [Key]
        public Guid IdEmployeeFace { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both links start as Guid.Empty and must be set by the caller.
        /// </summary>
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public Guid IdFace { get; set; } = Guid.Empty;
    }
}
