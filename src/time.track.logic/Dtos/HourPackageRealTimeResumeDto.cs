/*
 * Holds a Total of a given type for one employee in a given Year and Month, tagged for the
 * HoursPackageRealTimeResume table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackageRealTimeResume")]
  public class HourPackageRealTimeResumeDto {
    [Key]
    public Guid IdHoursPackageRealResume { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    public Guid IdType { get; set; } = Guid.Empty;
    /// <summary>
    /// An int total kept apart from the entries it may summarise; nothing here recomputes it.
    /// </summary>
    public int Total { get; set; }
    public int Year { get; set; }
    public int Month { get; set; }
  }
}
