/*
 * Describes a group with name, code, base and description texts and optional responsible, enable
 * and entry-count settings, tagged for the Groups table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("Groups")]
  public class GroupDto {
    [Key]
    public Guid IdGroup { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string Code { get; set; } = string.Empty;
    /// <summary>
    /// Starts as a single space, not an empty string.
    /// </summary>
    public string Base { get; set; } = " ";
    public string Description { get; set; } = string.Empty;
    /// <summary>
    /// These four are nullable, so null means no value given, which is distinct from false or 0.
    /// </summary>
    public Guid? IdResp { get; set; }
    public bool? Enable { get; set; }
    public int? DailyEntries { get; set; }
    public int? WeekEntries { get; set; }
  }
}
