/*
 * Row shape of the Employees table, keyed by IdEmployees, with number, name, active flag, country,
 * work city and per-employee holiday, extra-hour and lunch settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Employees")]
    public class EmployeeDto
    {
        [Key]
        public Guid IdEmployees { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Active { get; set; } = true;
        public Guid Country { get; set; } = Guid.Empty;
        public Guid WorkCity { get; set; } = Guid.Parse("34e64f4f-07a3-4723-a660-27a1eef32f0d");
        public bool IgnoreHolidays { get; set; }
        public bool IgnoreExtraHours { get; set; }
        public int RemoveLunchHour { get; set; }
    }
}
