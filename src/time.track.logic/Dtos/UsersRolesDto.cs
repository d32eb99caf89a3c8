/*
 * Links one user to one role, tagged with the table name "UsersRoles"; the key and both links each
 * get a fresh GUID on construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersRoles")]
    public class UserRoleDto
    {
        [Key]
        public Guid IdUserRole { get; set; } = Guid.NewGuid();
        public Guid IdUser { get; set; } = Guid.NewGuid();
        public Guid IdRole { get; set; } = Guid.NewGuid();
    }
}
