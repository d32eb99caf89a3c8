/*
 * Links one user to one department, tagged with the table name "UsersDepartment". The key and both
 * links are each drawn fresh on construction, so none starts as Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersDepartment")]
    public class UserDepartmentDto
    {
        [Key]
        public Guid IdUsersDepartment { get; set; } = Guid.NewGuid();
        public Guid IdUsers { get; set; } = Guid.NewGuid();
        public Guid IdDepartment { get; set; } = Guid.NewGuid();
    }
}
