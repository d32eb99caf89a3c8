/*
 * Holds one department record tagged with the table name "Department". Each new instance draws a
 * fresh GUID key, so an object built in code already has a distinct key before it is stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Department")]
    public class DepartmentDto
    {
        [Key]
        public Guid IdDepartment { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Starts as Guid.Empty rather than a fresh GUID like the key, and every string here starts
        /// as empty rather than null.
        /// </summary>
        public Guid IdFather { get; set; } = Guid.Empty;
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Css { get; set; } = string.Empty;
        public int MaxEmployeesInVacations { get; set; }
    }
}
