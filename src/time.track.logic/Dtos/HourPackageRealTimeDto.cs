/*
 * Holds an NMinutes count of a given type for one employee on a Date, tagged for the
 * HoursPackageRealTime table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackageRealTime")]
  public class HourPackageRealTimeDto {
    [Key]
    public Guid IdHoursPackageRealTime { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    public Guid IdType { get; set; } = Guid.Empty;
    public DateTime Date { get; set; } = DateTime.MinValue;
    /// <summary>
    /// A whole number of minutes, 0 by default, for example 90 for one and a half hours.
    /// </summary>
    public int NMinutes { get; set; }
  }
}
