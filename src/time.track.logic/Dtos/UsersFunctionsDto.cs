/*
 * Links one user to one function, tagged with the table name "UsersFunctions"; the key and both
 * links each get a fresh GUID on construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersFunctions")]
    public class UserFunctionDto
    {
        [Key]
        public Guid IdUserFunction { get; set; } = Guid.NewGuid();
        public Guid IdUser { get; set; } = Guid.NewGuid();
        public Guid IdFunction { get; set; } = Guid.NewGuid();
    }
}
