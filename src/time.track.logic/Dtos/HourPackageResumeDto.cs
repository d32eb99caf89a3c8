/*
 * A total of one type for one employee on a Date, also split into Day, Month and Year, with
 * approval, lock, justification and manual-override fields, tagged for the HoursPackageResume
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("HoursPackageResume")]
  public class HourPackageResumeDto {
    [Key]
    public Guid IdHoursPackageResume { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    public DateTime Date { get; set; } = DateTime.MinValue;
    public Guid IdTypeHourPackageReal { get; set; } = Guid.Empty;
    /// <summary>
    /// Float total; Day, Month and Year sit beside Date and are not derived from it here.
    /// </summary>
    public float Total { get; set; }
    public int Day { get; set; }
    public int Month { get; set; }
    public int Year { get; set; }
    public bool Approved { get; set; }
    public bool Locked { get; set; }
    /// <summary>
    /// Starts as true, unlike the other flags, which start false.
    /// </summary>
    public bool JustificationByEmployee { get; set; } = true;
    public string NotesByEmployee { get; set; } = "";
    public bool Manual { get; set; }
    /// <summary>
    /// Kept beside Total, with Manual as a separate flag; nothing here chooses between them.
    /// </summary>
    public float TotalManual { get; set; }
  }
}
