/*
 * Holds one training entry tagged with the table name "Trainings": descriptive text, an employee
 * link, a date, a value, hours, presence and efficiency. Strings start empty and the key is a
 * fresh GUID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Trainings")]
    public class TrainingDto
    {
        [Key]
        public Guid IdTraining { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; } = Guid.NewGuid();
        public string Area { get; set; } = string.Empty;
        public string Initiative { get; set; } = string.Empty;
        public string Schedule { get; set; } = string.Empty;
        public string Entity { get; set; } = string.Empty;
        public string Certified { get; set; } = string.Empty;
        public string Theme { get; set; } = string.Empty;
        public string EntityName { get; set; } = string.Empty;
        /// <summary>
        /// These five are nullable and start as null, so each can hold no value; ValueTraining
        /// between them is a string, not a number.
        /// </summary>
        public DateTime? DateTraining { get; set; } = null;
        public string ValueTraining { get; set; } = string.Empty;
        public int? NumberOfHours { get; set; } = null;
        public bool? Presence { get; set; } = null;
        public int? Efficiency { get; set; } = null;
    }
}
