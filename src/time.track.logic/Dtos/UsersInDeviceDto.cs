/*
 * Holds one employee's entry on one device, tagged with the table name "UsersInDevice", with both
 * links starting at Guid.Empty and timestamps at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("UsersInDevice")]
    public class UserInDeviceDto
    {
        [Key]
        public Guid IdUsersInDevice { get; set; } = Guid.NewGuid();
        public Guid IdDevice { get; set; } = Guid.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// These settings and markers are all ints starting at 0, not bools, so code reading
        /// HasCard or Enable compares numbers.
        /// </summary>
        public int DoorsInBio { get; set; } = 0;
        public int Privilege { get; set; } = 0;
        public int HasPassword { get; set; } = 0;
        public int HasCard { get; set; } = 0;
        public int HasFingerPrint { get; set; } = 0;
        public int HasFace { get; set; } = 0;
        public int HasPalm { get; set; } = 0;
        public int Enable { get; set; } = 0;
        public int Number { get; set; } = 0;
    }
}
