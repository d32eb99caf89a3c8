/*
 * Describes a named access schedule with a code, a Start to Stop period, an Enable flag, and
 * creation, update and deletion timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("AccessSchedules")]
    public class AccessScheduleDto {

        [Key]
        public Guid IdAccessSchedules { get; set; } = Guid.NewGuid();

        public string Code { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// DateTime is not nullable, so Start, Stop and the three timestamps start at
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        public DateTime Start { get; set; } = DateTime.MinValue;

        public DateTime Stop { get; set; } = DateTime.MinValue;

        public bool Enable { get; set; }

        public DateTime CreatedAt { get; set; } = DateTime.MinValue;

        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;

        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
