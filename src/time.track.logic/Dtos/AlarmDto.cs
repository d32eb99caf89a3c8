using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("Alarm")]
    public class AlarmDto {

        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public Guid IdAlarm { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Time (without date)
        /// </summary>
        public string Time { get; set; } = string.Empty;

        /// <summary>
        /// Date
        /// </summary>
        public DateTime Date { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Active
        /// </summary>
        public int Active { get; set; }

        /// <summary>
        /// Days to repeat
        /// </summary>
        public string DaysToRepeat { get; set; } = string.Empty;

        /// <summary>
        /// Repeat for x times the alarm
        /// </summary>
        public int Repeat { get; set; } = 0;

        /// <summary>
        /// AllDevices
        /// </summary>
        public bool AllDevices { get; set; } = true;

        /// <summary>
        /// Devices ids
        /// </summary>
        public string DevicesIds { get; set; } = string.Empty;

        /// <summary>
        /// Seconds the alarm will play
        /// </summary>
        public int SecondsToPlay { get; set; } = 0;

        /// <summary>
        /// Alarm relay
        /// </summary>
        public int Relay { get; set; } = 0;
    }
}
