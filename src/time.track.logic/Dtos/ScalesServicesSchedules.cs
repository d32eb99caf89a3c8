/*
 * Ties a schedule to a scale service for the "ScalesServicesSchedules" table, with an employee
 * count, a set of boolean day flags and compensation hours. All flags start false, so a new row
 * selects no day until its flags are set.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ScalesServicesSchedules")]
    public class ScaleServiceScheduleDto {
        [Key]
        public Guid   IdScaleServiceSchedule    { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both references default to fresh random Guids.
        /// </summary>
        public Guid   IdScaleService            { get; set; } = Guid.NewGuid();
        public Guid   IdSchedule                { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Starts at 1, so a new row asks for one employee.
        /// </summary>
        public int    NumberOfEmployees         { get; set; } = 1;
        /// <summary>
        /// Seg through AFer are ten independent flags, and nothing here makes them exclusive.
        /// </summary>
        public bool   Seg                       { get; set; }
        public bool   Ter                       { get; set; }
        public bool   Qua                       { get; set; }
        public bool   Qui                       { get; set; }
        public bool   Sex                       { get; set; }
        public bool   Sab                       { get; set; }
        public bool   Dom                       { get; set; }
        public bool   Fer                       { get; set; }
        public bool   VFer                      { get; set; }
        public bool   AFer                      { get; set; }
        /// <summary>
        /// Starts at 0.
        /// </summary>
        public int    NumberOfHoursCompensation { get; set; }
        }
}
