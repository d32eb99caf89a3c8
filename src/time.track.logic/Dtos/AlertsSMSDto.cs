/*
 * Holds one SMS queued for an employee alert in the table AlertsSMS, with its number, text, and
 * send and confirmation times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AlertsSMS")]
    public class AlertsSMSDto
    {
        [Key]
        public Guid IdAlertsSMS { get; set; } = Guid.NewGuid();
        public Guid IdEmployeesAlerts { get; set; } = Guid.Empty;
        /// <summary>
        /// A separate int next to the GUID key; only IdAlertsSMS carries the Key attribute.
        /// </summary>
        public int Id { get; set; }
        public string NumberToSend { get; set; } = string.Empty;
        public string MessageToSend { get; set; } = string.Empty;
        public DateTime DateSend { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts at DateTime.MinValue on its own, independent of DateSend, so a sent but
        /// unconfirmed message keeps MinValue here.
        /// </summary>
        public DateTime DateConfirmation { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
