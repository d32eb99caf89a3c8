/*
 * Records whether one employee has read one warning, tagged for the EmployeeWarnings table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeeWarnings")]
  public class EmployeeWarningDto {
    [Key]
    public Guid IdEmployeeWarning { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.NewGuid();
    public Guid IdWarning { get; set; } = Guid.NewGuid();
    public bool Readed { get; set; }
    /// <summary>
    /// Nullable and null by default, and set separately from Readed.
    /// </summary>
    public DateTime? DateReaded { get; set; }
    /// <summary>
    /// An int rather than a bool, and it starts at 1.
    /// </summary>
    public int Active { get; set; } = 1;
  }
}
