/*
 * Holds the settings of one scheduled cloud service in the table CloudService. It covers when the
 * service runs, through date, time, repeat, day-of-month and repeat-time fields. It also holds
 * which data it takes (all employees or linked ones, how many days back, only since the last
 * export), its output target (company code, file name, SQL instance and login, API URL), and the
 * last and next run times. The class has no scheduling logic of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CloudService")]
    public class CloudServiceDto
    {
        [Key]
        public Guid IdCloudService { get; set; } = Guid.NewGuid();
        public Guid IdCloudServiceType { get; set; } = Guid.Empty;
        public string Name { get; set; } = string.Empty;
        public int Active { get; set; } = 0;
        public string Time { get; set; } = string.Empty;
        public DateTime Date { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Repeat is an int and DaysToRepeat a string, with no encoding fixed here.
        /// </summary>
        public int Repeat { get; set; } = 0;
        public string DaysToRepeat { get; set; } = string.Empty;
        public int NumberDaysBack { get; set; } = 0;
        /// <summary>
        /// TimeToRepeat and RepeatDuration are strings beside the bool RepeatTime, and their format
        /// is not enforced here.
        /// </summary>
        public string TimeToRepeat { get; set; } = string.Empty;
        public bool RepeatTime { get; set; } = false;
        public string RepeatDuration { get; set; } = string.Empty;
        /// <summary>
        /// AllEmployees is the only flag in this class that defaults to true; every other bool
        /// starts false.
        /// </summary>
        public bool AllEmployees { get; set; } = true;
        public bool OnlyFromLastExport { get; set; } = false;
        public string CompanyCode { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public bool ProccessEmployeeData { get; set; } = false;
        public string SqlInstance { get; set; } = string.Empty;
        public string SqlDatabase { get; set; } = string.Empty;
        public string SqlLogin { get; set; } = string.Empty;
        public string SqlPass { get; set; } = string.Empty;
        public string ApiUrl { get; set; } = string.Empty;
        /// <summary>
        /// Starts at 1, so a new service with OneTimePerMonth set already has a valid day.
        /// </summary>
        public int DayOfMonth { get; set; } = 1;
        public bool OneTimePerMonth { get; set; } = false;
        public DateTime LastRun { get; set; } = DateTime.MinValue;
        /// <summary>
        /// LastRun and NextRun both start at DateTime.MinValue, and nothing in this class computes
        /// NextRun from the schedule fields.
        /// </summary>
        public DateTime NextRun { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
