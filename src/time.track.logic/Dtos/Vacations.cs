/*
 * Two table-tagged records for vacations. One is a per-employee, per-year resume of totals. The
 * other is a configuration row bounded by a first and a last year. Every key defaults to a fresh
 * Guid, so a new instance already has an identity before it is stored.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "VacationsResume" ) ]
  public class VacationResumeDto
  {
    [ Key ]
    public Guid     IdVacationResume     { get; set; } = Guid.NewGuid();
    /// <summary>
    /// IdEmployee also starts as a new random Guid, like the key, until a caller assigns the real
    /// employee id.
    /// </summary>
    public Guid     IdEmployee           { get; set; } = Guid.NewGuid();
    public string   Code                 { get; set; } = string.Empty;
    public int      Year                 { get; set; }
    /// <summary>
    /// Total, Used and Older are float, so fractional amounts such as 0.5 can be held.
    /// </summary>
    public float    Total                { get; set; }
    public float    Used                 { get; set; }
    public float    Older                { get; set; }
    public string   Notes                { get; set; } = string.Empty;
    public bool     OlderFixed           { get; set; }
    /// <summary>
    /// OlderApproved starts true, unlike the other bools here, which default to false.
    /// </summary>
    public bool     OlderApproved        { get; set; } = true;
    public bool     ManualyClassified    { get; set; }
  }

  [ TableName( "VacationsConfiguration" ) ]
  public class VacationConfigurationDto
  {
    [ Key ]
    public Guid     IdVacationsConfiguration { get; set; } = Guid.NewGuid();
    public int      FirstYear                { get; set; }
    public int      LastYear                 { get; set; }
    public int      NumberDaysToAdd          { get; set; }
    public bool     TwoDayForEachMonthOfWork { get; set; }
    public bool     OneDayForEachMonthOfWork { get; set; }

    /// <summary>
    /// These timestamps are non-nullable, so they start at DateTime.MinValue instead of null.
    /// </summary>
    public DateTime CreatedAt                { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt                { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt                { get; set; } = DateTime.MinValue;
  }
}
