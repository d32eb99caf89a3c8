/*
 * Records one changed employee field in the table EmployeesDataChanged, with its old and new
 * values, an approval flag and the user id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesDataChanged")]
    public class EmployeeDataChangedDto
    {
        [Key]
        public Guid IdEmployeesDataChanged { get; set; } = Guid.NewGuid();
        public Guid IdEmployees { get; set; } = Guid.Empty;
        /// <summary>
        /// The string fields start as "", which equals string.Empty.
        /// </summary>
        public string Name { get; set; } = "";
        public string OldValue { get; set; } = "";
        public string Value { get; set; } = "";
        /// <summary>
        /// Defaults to true, so a new change record counts as approved unless a caller clears it.
        /// </summary>
        public bool Approved { get; set; } = true;
        /// <summary>
        /// Defaults to one fixed GUID rather than Guid.Empty whenever the caller sets no user.
        /// </summary>
        public Guid IdUsers { get; set; } = Guid.Parse("4a4ba34f-3395-4544-843c-db227dd9c1fb");
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
