/*
 * Holds one raw task reading tagged with the table name "TaskManagementMoviments": a card number
 * and task number as strings, a date, an IP and an import marker, with timestamps starting at
 * DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagementMoviments")]
    public class TaskManagementMovimentDto
    {
        [Key]
        public Guid IdTaskManagementMoviments { get; set; } = Guid.NewGuid();
        public string CardNumber { get; set; } = "";
        public string TaskNumber { get; set; } = "";
        public DateTime Date { get; set; } = DateTime.MinValue;
        public string Ip { get; set; } = "";
        /// <summary>
        /// Imported is an int starting at 0, not a bool.
        /// </summary>
        public int Imported { get; set; } = 0;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
