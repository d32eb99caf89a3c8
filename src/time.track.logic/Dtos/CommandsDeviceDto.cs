/*
 * Holds one command for a device in the table CommandsDevices, with its type, the user who issued
 * it, message text and a done flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("CommandsDevices")]
    public class CommandsDeviceDto
    {
        [Key]
        public Guid IdCommandsDevices { get; set; } = Guid.NewGuid();
        public Guid IdDevices { get; set; } = Guid.Empty;
        public Guid IdCommandsDevicesType { get; set; } = Guid.Empty;
        public Guid IdUsers { get; set; } = Guid.Empty;
        public string Command { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// LastMessage and LogMessage are separate text fields, and neither is written by this
        /// class.
        /// </summary>
        public string LastMessage { get; set; } = string.Empty;
        public string LogMessage { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so a new command starts with Done false.
        /// </summary>
        public bool Done { get; set; }
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
