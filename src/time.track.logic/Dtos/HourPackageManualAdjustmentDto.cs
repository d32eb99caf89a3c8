/*
 * Holds an integer Balance adjustment for one employee in a given Month and Year, tagged for the
 * HoursPackageManualAdjustments table, with creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackageManualAdjustments")]
  public class HourPackageManualAdjustmentDto {
    [Key]
    public Guid IdHoursPackageManualAdjustment { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    /// <summary>
    /// Whole numbers only, so an adjustment cannot hold a fraction; it starts at 0.
    /// </summary>
    public int Balance { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
