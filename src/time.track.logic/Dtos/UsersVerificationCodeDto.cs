/*
 * Holds one code for one user, tagged with the table name "UsersVerificationCode". The user link
 * starts at Guid.Empty, the code as an empty string, and timestamps at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersVerificationCode")]
    public class UserVerificationCodeDto
    {
        [Key]
        public Guid IdUsersVerificationCode { get; set; } = Guid.NewGuid();
        public Guid IdUsers { get; set; } = Guid.Empty;
        public string Code { get; set; } = "";
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
