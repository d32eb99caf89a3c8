/*
 * Holds one email queued for an employee alert in the table AlertsEmail, with its recipients,
 * subject, body, attachment path and send date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AlertsEmail")]
    public class AlertsEmailDto
    {
        [Key]
        public Guid IdAlertsEmail { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Same name and type as the key of EmployeeAlertDto.
        /// </summary>
        public Guid IdEmployeesAlerts { get; set; } = Guid.Empty;
        /// <summary>
        /// The recipients are kept as one string, and any separator format is left to the code that
        /// fills it.
        /// </summary>
        public string EmailsToSend { get; set; } = string.Empty;
        public string SubjecToSend { get; set; } = string.Empty;
        public string BodyToSend { get; set; } = string.Empty;
        public string AttachPath { get; set; } = string.Empty;
        /// <summary>
        /// DateSend stays at DateTime.MinValue until some caller assigns a send time.
        /// </summary>
        public DateTime DateSend { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
