/*
 * Links one user to one device, tagged with the table name "UsersDevices". The key is a fresh
 * GUID, both links start at Guid.Empty, and timestamps at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersDevices")]
    public class UserDeviceDto
    {
        [Key]
        public Guid IdUsersDevice { get; set; } = Guid.NewGuid();
        public Guid IdUser { get; set; } = Guid.Empty;
        public Guid IdDevice { get; set; } = Guid.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
