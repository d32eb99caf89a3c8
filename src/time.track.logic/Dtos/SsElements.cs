/*
 * Places a schedule at position Number within a schedule sequence, as one row of the "SSElement"
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SSElement")]
    public class SsElementDto {
        [Key]
        public Guid IdSsElement        { get; set; } = Guid.NewGuid();
        public Guid IdScheduleSequence { get; set; } = Guid.NewGuid();
        public Guid IdSchedule         { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Number starts at 0.
        /// </summary>
        public int  Number             { get; set; }
    }
}
