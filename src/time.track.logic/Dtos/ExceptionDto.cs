/*
 * One exception raised for an employee and a moviment, with its type, comments, priority and
 * Trated and Ignored flags, tagged for the Exceptions table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("Exceptions")]
  public class ExceptionDto {
    [Key]
    public Guid IdException { get; set; } = Guid.NewGuid();
    public DateTime Date { get; set; } = DateTime.MinValue;
    public Guid IdEmployee { get; set; } = Guid.NewGuid();
    /// <summary>
    /// The employee, moviment and type references all default to fresh random Guids.
    /// </summary>
    public Guid IdMoviment { get; set; } = Guid.NewGuid();
    public Guid ExceptionType { get; set; } = Guid.NewGuid();
    public string Comments { get; set; } = string.Empty;
    /// <summary>
    /// Day, Month and Year sit beside Date and are not derived from it here; all three start at 0.
    /// </summary>
    public int Day { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public int Priority { get; set; }
    public bool Trated { get; set; }
    public bool Ignored { get; set; }
  }
}
