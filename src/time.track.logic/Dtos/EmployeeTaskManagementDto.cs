/*
 * Assigns one employee to one TaskManagement record, tagged for the EmployeesTaskManagement table,
 * with creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesTaskManagement")]
  public class EmployeeTaskManagementDto {
    [Key]
    public Guid IdEmployeesTaskManagement { get; set; } = Guid.NewGuid();
    public Guid IdTaskManagement { get; set; } = Guid.Empty;
    public Guid IdEmployees { get; set; } = Guid.Empty;
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
