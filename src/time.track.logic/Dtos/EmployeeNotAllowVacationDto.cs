/*
 * Holds a StartDate to EndDate span for one employee, tagged for the EmployeesNotAllowVacations
 * table, with creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesNotAllowVacations")]
  public class EmployeeNotAllowVacationDto {
    [Key]
    public Guid IdEmployeesNotAllowVacations { get; set; } = Guid.NewGuid();
    public Guid IdEmployees { get; set; } = Guid.Empty;
    /// <summary>
    /// Both ends start at DateTime.MinValue, and nothing in this class checks that StartDate comes
    /// before EndDate.
    /// </summary>
    public DateTime StartDate { get; set; } = DateTime.MinValue;
    public DateTime EndDate { get; set; } = DateTime.MinValue;
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
