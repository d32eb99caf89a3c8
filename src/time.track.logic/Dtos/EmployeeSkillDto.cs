/*
 * Links an employee to a skill with a DateEnd and a RecicleDate, tagged for the EmployeeSkill
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeeSkill")]
  public class EmployeeSkillDto {
    [Key]
    public Guid IdEmployeeSkill { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Unlike most references in this namespace, both default to fresh random Guids rather than
    /// Guid.Empty.
    /// </summary>
    public Guid IdEmployee { get; set; } = Guid.NewGuid();
    public Guid IdSkill { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Parsed from the text 1900-01-01, so it starts at midnight on 1 January 1900.
    /// </summary>
    public DateTime DateEnd { get; set; } = DateTime.Parse("1900-01-01");
    /// <summary>
    /// Nullable, yet it starts at that same date, not at null.
    /// </summary>
    public DateTime? RecicleDate { get; set; } = DateTime.Parse("1900-01-01");
  }
}
