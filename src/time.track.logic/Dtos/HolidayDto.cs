/*
 * A holiday with a name, a description and a Day, Month and Year, tagged for the Holidays table,
 * plus Fixed, HalfDay and a HolidayCity reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("Holidays")]
  public class HolidayDto {
    [Key]
    public Guid IdHolidays { get; set; } = Guid.NewGuid();

    public string Name { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Day, Month and Year are separate ints, all 0 until set, and are not checked here as a valid
    /// date.
    /// </summary>
    public int Day { get; set; }

    public int Month { get; set; }

    public int Year { get; set; }

    public bool Fixed { get; set; }

    /// <summary>
    /// A Guid reference that starts as Guid.Empty.
    /// </summary>
    public Guid HolidayCity { get; set; } = Guid.Empty;

    public bool HalfDay { get; set; }
  }
}
