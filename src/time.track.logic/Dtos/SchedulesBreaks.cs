/*
 * Links a break to a schedule as one row of the "SchedulesBreaks" table, and every key and
 * reference starts as a fresh Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchedulesBreaks")]
    public class ScheduleBreakDto {
        [Key]
        public Guid   IdScheduleBreak { get; set; } = Guid.NewGuid();
        public Guid   IdSchedule      { get; set; } = Guid.NewGuid();
        public Guid   IdBreak         { get; set; } = Guid.NewGuid();
    }
}
