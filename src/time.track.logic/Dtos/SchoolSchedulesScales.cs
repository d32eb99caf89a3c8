/*
 * Assigns school schedules to an employee over a StartDate–EndDate range in the
 * "SchoolSchedulesScales" table, holding one string per weekday.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchoolSchedulesScales")]
    public class SchoolScheduleScaleDto {
        [Key]
        public Guid     IdSchoolSchedulesScales { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty until an employee is set.
        /// </summary>
        public Guid     IdEmployees             { get; set; } = Guid.Empty;
        /// <summary>
        /// Both dates start at DateTime.MinValue, and nothing here enforces that StartDate comes
        /// before EndDate.
        /// </summary>
        public DateTime StartDate               { get; set; } = DateTime.MinValue;
        public DateTime EndDate                 { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Each weekday has its own string, empty by default. The format of its contents is not
        /// defined in this class, so consumers must agree on how to write and read it.
        /// </summary>
        public string   MondaySchoolSchedules   { get; set; } = "";
        public string   TuesdaySchoolSchedules  { get; set; } = "";
        public string   WednesdaySchoolSchedules{ get; set; } = "";
        public string   ThursdaySchoolSchedules { get; set; } = "";
        public string   FridaySchoolSchedules   { get; set; } = "";
        public string   SaturdaySchoolSchedules { get; set; } = "";
        public string   SundaySchoolSchedules   { get; set; } = "";
        public DateTime CreatedAt               { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt               { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt               { get; set; } = DateTime.MinValue;
    }
}
