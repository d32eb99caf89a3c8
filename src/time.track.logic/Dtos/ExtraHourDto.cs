/*
 * One extra-hours quantity for an employee on a Date, with its type, its country-specific type and
 * DateOfProccess, tagged for the ExtraHours table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("ExtraHours")]
  public class ExtraHourDto {
    [Key]
    public Guid IdExtraHour { get; set; } = Guid.NewGuid();
    public DateTime Date { get; set; } = DateTime.MinValue;
    public DateTime DateOfProccess { get; set; } = DateTime.MinValue;
    /// <summary>
    /// Decimal, so a value such as 1.25 is kept exact; it starts at 0.00.
    /// </summary>
    public decimal Quantity { get; set; } = 0.00M;
    /// <summary>
    /// The three references default to fresh random Guids.
    /// </summary>
    public Guid IdTypeExtraHour { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.NewGuid();
    public Guid IdTypeExtraHourByCountry { get; set; } = Guid.NewGuid();
  }
}
