/*
 * Work schedule from the Schedules table plus values for one working day. Mapped columns hold
 * times of day as DateTime on the base date from SharedUtils.GetMinimunDate, so only their time
 * part carries meaning. The NotMapped members are not columns of the table; they describe one
 * employee's day (date, day window, dated entry, exit and fixed-presence times, breaks and
 * expected hours) and start at empty values. MapDataRowToObject fills members by column name and
 * turns a DateTime into its time of day for any TimeSpan target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Schedules")]
    public class ScheduleDto
    {
        [Key]
        public Guid IdSchedules { get; set; } = Guid.Parse("0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af");
        public string Name { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Abbreviation { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to White on Black; in the calendar test a schedule's Color and TextColor become
        /// the day's back and text colours.
        /// </summary>
        public string Color { get; set; } = "White";
        public string TextColor { get; set; } = "Black";
        /// <summary>
        /// Holds a time of day on 2000-01-01, so 09:00 is stored as 2000-01-01 09:00; compare only
        /// TimeOfDay.
        /// </summary>
        public DateTime MinWorkHours { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime EntryHour { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime ExitHour { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime StartEntryHour { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime StopEntryHour { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime StartExitHour { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime StopExitHour { get; set; } = SharedUtils.GetMinimunDate();
        public bool Isento { get; set; }
        public DateTime IsentoBreakTime { get; set; } = SharedUtils.GetMinimunDate();
        public bool IgnoreBreakHours { get; set; }
        public bool WeekSchedule { get; set; }
        public DateTime MinWeekWorkHours { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime ToleranceWeekIsento { get; set; } = SharedUtils.GetMinimunDate();
        public bool MonthIsento { get; set; }
        public DateTime MinMonthWorkHours { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime ToleranceMonthIsento { get; set; } = SharedUtils.GetMinimunDate();
        /// <summary>
        /// Also a time on the base date; SharedUtils.CorrectDate can place such times inside the
        /// StartOfDay to EndOfDay window.
        /// </summary>
        public DateTime HourToChangeDay { get; set; } = SharedUtils.GetMinimunDate();
        public bool StartPreviousDay { get; set; }
        public bool Fixed1 { get; set; }
        public DateTime FixedStart1 { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime FixedStop1 { get; set; } = SharedUtils.GetMinimunDate();
        public bool Fixed2 { get; set; }
        public DateTime FixedStart2 { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime FixedStop2 { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime NotDiscountBreakIfWorkLessThan { get; set; } = SharedUtils.GetMinimunDate();
        public bool AvailableToAllDepartments { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool WeeklyComplementaryBreak { get; set; }
        public bool WeeklyRequiredBreak { get; set; }
        public bool CountAsNightHours { get; set; }

        [NotMapped]
        public Guid IdEmployees { get; set; } = Guid.Empty;
        [NotMapped]
        public DateTime Date { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public bool EmployeeHasSchedule { get; set; }
        [NotMapped]
        public bool IsEmpty { get; set; } = true;
        [NotMapped]
        public bool ChangedSchedule { get; set; }
        [NotMapped]
        public bool SchoolSchedule { get; set; }
        [NotMapped]
        public TimeSpan TsExpectedWorkHours { get; set; }
        [NotMapped]
        public TimeSpan TsIsentoBreakTime { get; set; }
        [NotMapped]
        public int NotDiscountBreakIfWorkLessThanMinutes { get; set; }
        /// <summary>
        /// Starts as an empty list, so breaks can be added without a null check.
        /// </summary>
        [NotMapped]
        public List<BreakDto> BreaksList { get; set; } = new List<BreakDto>();
        [NotMapped]
        public DateTime StartOfDay { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime EndOfDay { get; set; } = SharedUtils.GetMinimunDate();
        /// <summary>
        /// Dated forms of the base-date times above; like every DateTime here they start at
        /// 2000-01-01 00:00.
        /// </summary>
        [NotMapped]
        public DateTime EntryHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime StartEntryHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime StopEntryHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime ExitHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime StartExitHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime StopExitHourDate { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime FixedStart1Date { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime FixedStop1Date { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime FixedStart2Date { get; set; } = SharedUtils.GetMinimunDate();
        [NotMapped]
        public DateTime FixedStop2Date { get; set; } = SharedUtils.GetMinimunDate();
    }
}
