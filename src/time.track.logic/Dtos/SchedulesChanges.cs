/*
 * Records a change of an employee's schedule on one date for the "SchedulesChanges" table, keeping
 * both the schedule before and the one after.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchedulesChanges")]
    public class ScheduleChangeDto {
        [Key]
        public Guid     IdScheduleChange     { get; set; } = Guid.NewGuid();
        public DateTime Date                 { get; set; } = DateTime.MinValue;
        public Guid     IdEmployee           { get; set; } = Guid.NewGuid();
        /// <summary>
        /// The before and after references both default to new random Guids, so a new instance
        /// never has them equal by default.
        /// </summary>
        public Guid     IdScheduleAfter      { get; set; } = Guid.NewGuid();
        public Guid     IdScheduleBefore     { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Day, Month and Year sit beside Date, and nothing here keeps them consistent with it.
        /// </summary>
        public int      Day                  { get; set; }
        public int      Month                { get; set; }
        public int      Year                 { get; set; }
        public String   Comments             { get; set; } = String.Empty;
        /// <summary>
        /// Status starts at 1, while ScheduleChangesRequestDto.Status starts at 0.
        /// </summary>
        public int      Status               { get; set; } = 1;
    }
}
