/*
 * Records one employee's reservation of a menu plate with its reservation date. The later cancel
 * and check-in events are each kept as a flag paired with its own date, alongside a SendPhc flag
 * and audit timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("CanteenMenuReservations")]
    public class CanteenMenuReservationDto {

        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();
        public Guid IdCanteenMenuPlates { get; set; } = Guid.Empty;
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public DateTime DateReservation { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Canceled and CheckIn start false, and their dates start at DateTime.MinValue. Nothing in
        /// this class ties a flag to its date, so each is set on its own.
        /// </summary>
        public bool Canceled { get; set; } = false;
        public DateTime DateCancel { get; set; } = DateTime.MinValue;
        public bool CheckIn { get; set; } = false;
        public DateTime DateCheckIn { get; set; } = DateTime.MinValue;
        public bool SendPhc { get; set; } = false;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
