/*
 * Holds one break setting tagged with the table name "Breaks", as a mix of DateTime and TimeSpan
 * values and two flags. No property has an initializer, so a new instance starts with
 * DateTime.MinValue, TimeSpan.Zero and false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Breaks")]
    public class BreakDto
    {
        /// <summary>
        /// Unlike the Guid keys in the other DTOs, this key is a string with no initializer, so a
        /// new instance holds null until it is assigned.
        /// </summary>
        [Key]
        public string IdBreaks { get; set; }
        public DateTime Duration { get; set; }
        public TimeSpan TsDuration { get; set; }
        public TimeSpan TsInterval { get; set; }
        public DateTime EntryHour { get; set; }
        public DateTime ExitHour { get; set; }
        public DateTime StartEntryHour { get; set; }
        public DateTime StopEntryHour { get; set; }
        public DateTime StartExitHour { get; set; }
        public DateTime StopExitHour { get; set; }
        public bool CountToRemoveLunchHour { get; set; }
        public bool ProccessTimeAndMovs { get; set; }
    }
}
