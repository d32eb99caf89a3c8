/*
 * Links an employee to a superior, with a TypeOfLevel text and an integer Level, tagged for the
 * EmployeeSuperior table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeeSuperior")]
  public class EmployeeSuperiorDto {
    [Key]
    public Guid IdEmployeeSuperior { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    /// <summary>
    /// Both references start as Guid.Empty; this class does not stop the same id from being set in
    /// both.
    /// </summary>
    public Guid IdEmployeesSuperior { get; set; } = Guid.Empty;
    public string TypeOfLevel { get; set; } = "";
    public int Level { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
