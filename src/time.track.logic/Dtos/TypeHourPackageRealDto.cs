/*
 * Holds one hour-package type tagged with the table name "TypeHoursPackageReal"; unlike the string
 * codes in the other DTOs, Code here is an int that starts at 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TypeHoursPackageReal")]
    public class TypeHourPackageRealDto
    {
        [Key]
        public Guid IdTypeHourPackageReal { get; set; } = Guid.NewGuid();
        public string Description { get; set; } = "";
        public int Code { get; set; }
    }
}
