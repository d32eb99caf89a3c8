/*
 * Links a function to a role, with a System flag, tagged for the FunctionsRoles table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("FunctionsRoles")]
  public class FunctionRoleDto {
    [Key]
    public Guid IdFunctionRole { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Both references default to fresh random Guids.
    /// </summary>
    public Guid IdFunction { get; set; } = Guid.NewGuid();
    public Guid IdRole { get; set; } = Guid.NewGuid();
    public bool System { get; set; }
  }
}
