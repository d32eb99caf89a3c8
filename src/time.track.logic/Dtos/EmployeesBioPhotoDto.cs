/*
 * Links an employee to a stored photo in the table EmployeesBioPhoto, with audit timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesBioPhoto")]
    public class EmployeeBioPhotoDto
    {
        [Key]
        public Guid IdEmployeeBioPhoto { get; set; } = Guid.NewGuid();
        public Guid IdEmployee { get; set; } = Guid.Empty;
        /// <summary>
        /// Same name and type as the key of BioPhotoDto; both links start as Guid.Empty.
        /// </summary>
        public Guid IdBioPhoto { get; set; } = Guid.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
