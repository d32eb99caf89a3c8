/*
 * Assigns a month schedule to a profile for a given Year and Month in the "ProfileMonthSchedules"
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ProfileMonthSchedules")]
    public class ProfileMonthScheduleDto {
        [Key]
        public Guid IdProfileMonthSchedule { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both references default to fresh random Guids rather than Guid.Empty.
        /// </summary>
        public Guid IdProfile              { get; set; } = Guid.NewGuid();
        public Guid IdMonthSchedule        { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Year and Month start at 0, and no range is checked here.
        /// </summary>
        public int  Year                   { get; set; }
        public int  Month                  { get; set; }
    }
}
