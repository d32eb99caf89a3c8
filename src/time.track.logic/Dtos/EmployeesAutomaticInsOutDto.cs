/*
 * Describes an automatic movement rule for one employee in the table EmployeesAutomaticInsOuts. It
 * holds a movement type, a time or schedule option, a date range, repeat days, flags for which
 * movements to add, and the last run time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesAutomaticInsOuts")]
    public class EmployeeAutomaticInOutDto
    {
        [Key]
        public Guid IdEmployeeAutomaticInOut { get; set; } = Guid.NewGuid();
        public Guid IdEmployee { get; set; } = Guid.Empty;
        /// <summary>
        /// MovimentType is a GUID reference, not an enum.
        /// </summary>
        public Guid MovimentType { get; set; } = Guid.Empty;
        /// <summary>
        /// AccordingToSchedule, Active and Repeat are ints with no initializer, so they start at 0.
        /// </summary>
        public int AccordingToSchedule { get; set; }
        public int Active { get; set; }
        public string Time { get; set; } = string.Empty;
        public DateTime BeginDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        public int Repeat { get; set; }
        public string DaysToRepeat { get; set; } = string.Empty;
        public DateTime LastRun { get; set; } = DateTime.MinValue;
        public bool OnlyAddIfHaveMovements { get; set; } = false;
        public bool AddEntryExitMovements { get; set; } = false;
        public bool AddBreakMovements { get; set; } = false;
        /// <summary>
        /// Defaults to 2000-01-01 rather than DateTime.MinValue.
        /// </summary>
        public DateTime RandomTime { get; set; } = new(2000,1,1);
    }
}
