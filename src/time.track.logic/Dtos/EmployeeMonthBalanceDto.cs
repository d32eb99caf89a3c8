/*
 * Holds an integer Balance for one employee in a given Month and Year, tagged for the
 * EmployeesMonthBalance table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesMonthBalance")]
  public class EmployeeMonthBalanceDto {
    [Key]
    public Guid IdEmployeesMonthBalance { get; set; } = Guid.NewGuid();
    public Guid IdEmployees { get; set; } = Guid.Empty;
    /// <summary>
    /// Whole numbers only, so a fractional balance cannot be held; Balance, Month and Year all
    /// start at 0 until set.
    /// </summary>
    public int Balance { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
