/*
 * Links one user to one reason, tagged with the table name "UsersReasons". The key is a fresh
 * GUID, both links start at Guid.Empty, and timestamps at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersReasons")]
    public class UserReasonDto
    {
        [Key]
        public Guid IdUsersReasons { get; set; } = Guid.NewGuid();
        public Guid IdUsers { get; set; } = Guid.Empty;
        public Guid IdReasons { get; set; } = Guid.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
