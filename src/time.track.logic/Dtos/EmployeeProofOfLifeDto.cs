/*
 * Entry for one employee in the EmployeesProofOfLife table, with three dates, a Coordinates text
 * and a Readed flag, plus creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesProofOfLife")]
  public class EmployeeProofOfLifeDto {
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();
    public Guid IdEmployees { get; set; } = Guid.Empty;
    /// <summary>
    /// All three dates start at DateTime.MinValue and are set on their own; nothing here derives
    /// DateNextProofOfLife or DateRealProofOfLife from DateProofOfLife.
    /// </summary>
    public DateTime DateProofOfLife { get; set; } = DateTime.MinValue;
    public DateTime DateNextProofOfLife { get; set; } = DateTime.MinValue;
    public DateTime DateRealProofOfLife { get; set; } = DateTime.MinValue;
    /// <summary>
    /// Plain text, not parsed here, and empty by default.
    /// </summary>
    public string Coordinates { get; set; } = "";
    public bool Readed { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
