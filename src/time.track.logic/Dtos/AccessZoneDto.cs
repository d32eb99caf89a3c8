/*
 * Describes an access zone with a code, a name, a maximum capacity and a time zone link. It also
 * holds up to two relay controls, each given by a device Guid, a relay number and an Inverse flag,
 * plus the last open or close status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("AccessZones")]
    public class AccessZoneDto {

        [Key]
        public Guid IdAccessZones { get; set; } = Guid.NewGuid();

        public Guid IdDevicesRelayControl { get; set; } = Guid.Empty;

        public string Code { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public bool Enable { get; set; }

        public int MaxCapacity { get; set; } = 0;

        public Guid IdTimeZones { get; set; } = Guid.Empty;

        /// <summary>
        /// The second relay control repeats the pattern of IdDevicesRelayControl, RelayNumber and
        /// Inverse with a 2 suffix, so RelayNumber2 and Inverse2 belong with this Guid.
        /// </summary>
        public Guid IdDevicesRelayControl2 { get; set; } = Guid.Empty;

        public int RelayNumber { get; set; } = 0;

        public int LastOpenCloseStatus { get; set; } = 0;

        public bool Inverse { get; set; } = false;

        public bool IgnoreAutomaticClose { get; set; } = false;

        public int RelayNumber2 { get; set; } = 0;

        public bool Inverse2 { get; set; } = false;

        public DateTime CreatedAt { get; set; } = DateTime.MinValue;

        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;

        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
