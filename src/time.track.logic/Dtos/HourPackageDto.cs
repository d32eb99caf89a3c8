/*
 * Holds a float Balance for one employee, with a Date and a Month and Year, tagged for the
 * HoursPackage table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackage")]
  public class HourPackageDto {
    [Key]
    public Guid IdHoursPackage { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    public DateTime Date { get; set; } = DateTime.MinValue;
    public int Month { get; set; }
    public int Year { get; set; }
    /// <summary>
    /// Single-precision float, unlike the int Balance in the manual adjustment record.
    /// </summary>
    public float Balance { get; set; }
  }
}
