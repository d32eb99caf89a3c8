/*
 * Per-employee copy of an extra-hours type, keeping Code, Description, Factor and NumberHours
 * beside the type id, tagged for the EmployeesTypeExtraHours table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesTypeExtraHours")]
  public class EmployeeTypeExtraHourDto {
    [Key]
    public Guid IdEmployeesTypeExtraHours { get; set; } = Guid.NewGuid();
    public Guid IdTypeExtraHours { get; set; } = Guid.Empty;
    public Guid IdEmployees { get; set; } = Guid.Empty;
    public string Code { get; set; } = "";
    public string Description { get; set; } = "";
    /// <summary>
    /// Decimal keeps a factor such as 1.5 exact; it starts at zero.
    /// </summary>
    public decimal Factor { get; set; } = 0.0M;
    /// <summary>
    /// A whole number of hours, 0 by default.
    /// </summary>
    public int NumberHours { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
