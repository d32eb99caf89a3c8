/*
 * Describes one school timetable entry for the "SchoolSchedules" table: a cost centre, number and
 * name, course, academic group, matter, a time slot, class section and model, plus the usual
 * timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SchoolSchedules")]
    public class SchoolScheduleDto {
        [Key]
        public Guid     IdSchoolSchedules { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty until a cost centre is assigned.
        /// </summary>
        public Guid     IdCostCenter      { get; set; } = Guid.Empty;
        /// <summary>
        /// Number and CourseNumber are strings, not ints, so leading zeros or letters are kept.
        /// </summary>
        public string   Number            { get; set; } = "";
        public string   Name              { get; set; } = "";
        public string   CourseNumber      { get; set; } = "";
        public string   Course            { get; set; } = "";
        public string   AcademicGroup     { get; set; } = "";
        public string   Matter            { get; set; } = "";
        /// <summary>
        /// StartTime and EndTime are full DateTime values that start at MinValue, and nothing here
        /// checks their order.
        /// </summary>
        public DateTime StartTime         { get; set; } = DateTime.MinValue;
        public DateTime EndTime           { get; set; } = DateTime.MinValue;
        public string   ClassSection      { get; set; } = "";
        public string   Model             { get; set; } = "";
        public DateTime CreatedAt         { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt         { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt         { get; set; } = DateTime.MinValue;
    }
}
