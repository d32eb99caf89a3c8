/*
 * Ties a reason id to a number of minutes, tagged for the HoursPackageReasonsConfigurations table,
 * with creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackageReasonsConfigurations")]
  public class HourPackageReasonConfigurationDto {
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();
    public Guid IdReasons { get; set; } = Guid.Empty;
    /// <summary>
    /// Whole minutes, 0 until set.
    /// </summary>
    public int NumberMinutes { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
