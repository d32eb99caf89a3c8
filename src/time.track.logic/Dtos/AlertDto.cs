/*
 * Holds one alert definition as a flat record mapped to the table name Alerts: its schedule, who
 * receives it by email or SMS, the subject and body templates for employees and superiors, and
 * audit timestamps. The class has no behaviour. Every string property starts as an empty string
 * rather than null, and every date starts at DateTime.MinValue, so an unset value reads as one of
 * those defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Alerts")]
    public class AlertDto
    {
        [Key]
        public Guid IdAlerts { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Starts as Guid.Empty, so an alert built without a type carries the all-zero GUID rather
        /// than a random one.
        /// </summary>
        public Guid IdAlertType { get; set; } = Guid.Empty;
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Active is an int, not a bool like the send flags below, and no range is enforced here.
        /// </summary>
        public int Active { get; set; }
        /// <summary>
        /// Time is free text with no format checked here.
        /// </summary>
        public string Time { get; set; } = string.Empty;
        public DateTime Date { get; set; } = DateTime.MinValue;
        public int Repeat { get; set; }
        public string DaysToRepeat { get; set; } = string.Empty;
        public bool SendToEmployees { get; set; }
        public bool SendToSuperior { get; set; }
        public string EmployeesSubjectTemplate { get; set; } = string.Empty;
        public string EmployeesBodyTemplate { get; set; } = string.Empty;
        public string SuperiorSubjectTemplate { get; set; } = string.Empty;
        public string SuperiorBodyTemplate { get; set; } = string.Empty;
        public string Properties { get; set; } = string.Empty;
        /// <summary>
        /// Stays at DateTime.MinValue until some caller assigns a processing time.
        /// </summary>
        public DateTime LastProcess { get; set; } = DateTime.MinValue;
        public bool OneTimePerMonth { get; set; }
        /// <summary>
        /// Has no initializer, so it starts at 0, unlike CloudServiceDto.DayOfMonth, which starts
        /// at 1.
        /// </summary>
        public int DayOfMonth { get; set; }
        public bool SendToEmployeesSMS { get; set; }
        public bool SendToSuperiorSMS { get; set; }
        public bool AssociateWithNewEmployees { get; set; }
        public bool OnlySendIfEmployeeHasFingerPrint { get; set; }
        public bool OnlySendOnScheduledTime { get; set; }
        public string SendToSpecificEmail { get; set; } = string.Empty;
        public string SendToSpecificSMS { get; set; } = string.Empty;
        public bool MergeEmailsIntoOne { get; set; }
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
