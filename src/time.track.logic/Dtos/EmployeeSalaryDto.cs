/*
 * Salary entry for one employee: a Value of one salary type on a Date, with an attached document
 * kept as a name plus bytes, tagged for the EmployeesSalary table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesSalary")]
  public class EmployeeSalaryDto {
    [Key]
    public Guid IdEmployeesSalary { get; set; } = Guid.NewGuid();
    public Guid IdSalaryType { get; set; } = Guid.Empty;
    public Guid IdEmployees { get; set; } = Guid.Empty;
    /// <summary>
    /// Single-precision float, so it keeps only about seven significant digits.
    /// </summary>
    public float Value { get; set; }
    public DateTime Date { get; set; } = DateTime.MinValue;
    public string DocumentName { get; set; } = "";
    /// <summary>
    /// An empty array, not null, when no document bytes are given.
    /// </summary>
    public byte[] DocumentBytes { get; set; } = new byte[0];
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
