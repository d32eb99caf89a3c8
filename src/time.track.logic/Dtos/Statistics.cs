/*
 * Holds one dated snapshot of attendance statistics for the "Statistics" table. Every figure, from
 * employees in through connected devices and others, is a string, so nothing here fixes whether it
 * holds a count or a list.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("Statistics")]
    public class StatisticDto {
        [Key]
        public Guid     IdStatistics       { get; set; } = Guid.NewGuid();
        public DateTime Date               { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Each statistic starts as String.Empty, so readers must handle an empty value before
        /// parsing it.
        /// </summary>
        public string   EmployeesIn        { get; set; } = String.Empty;
        public string   EmployeesLate      { get; set; } = String.Empty;
        public string   EmployeesLateOut   { get; set; } = String.Empty;
        public string   EmployeesOnBreak   { get; set; } = String.Empty;
        public string   EmployeesFault     { get; set; } = String.Empty;
        public string   EmployeesVacation  { get; set; } = String.Empty;
        public string   EmployeesAbsences  { get; set; } = String.Empty;
        public string   EmployeesExtraHours{get; set; }  = String.Empty;
        public string   ConnectedDevices   { get; set; } = String.Empty;
        public string   EmployeesOthers    { get; set; } = String.Empty;
    }
}
