/*
 * Links one employee to one alert in the table EmployeesAlerts and keeps that pair's own last
 * processing time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesAlerts")]
    public class EmployeeAlertDto
    {
        [Key]
        public Guid IdEmployeesAlerts { get; set; } = Guid.NewGuid();
        public Guid IdEmployees { get; set; } = Guid.Empty;
        /// <summary>
        /// Same name and type as the key of AlertDto.
        /// </summary>
        public Guid IdAlerts { get; set; } = Guid.Empty;
        /// <summary>
        /// Kept for each employee and alert pair, apart from AlertDto.LastProcess on the alert
        /// itself.
        /// </summary>
        public DateTime LastProcess { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
