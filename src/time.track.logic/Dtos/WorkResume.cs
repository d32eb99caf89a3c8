/*
 * Table-tagged records for one employee's day of work and for the extra-hour intervals recorded
 * against such a day. WorkResumeDto holds the day as Day, Month and Year integers and also as a
 * Date value. It also carries schedule and work information ids, time values, approval flags,
 * display strings and export state. WorkResumeExtraHourDto carries the start, end and amount of
 * one extra-hours entry, plus its approval data and timestamps. Neither class has behavior;
 * callers fill and read the properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "WorkResume" ) ]
  public class WorkResumeDto
  {
    [ Key ]
    public Guid     IdWorkResume              { get; set; } = Guid.NewGuid();
    /// <summary>
    /// The employee, work information and schedule ids start as Guid.Empty, so an unassigned link
    /// can be detected by comparing with Guid.Empty.
    /// </summary>
    public Guid     IdEmployee                { get; set; } = Guid.Empty;
    public Guid     IdWorkInformation         { get; set; } = Guid.Empty;
    public Guid     IdSchedule                { get; set; } = Guid.Empty;
    /// <summary>
    /// Day, Month and Year repeat the calendar parts of Date; nothing here keeps them consistent,
    /// so a writer must set both forms.
    /// </summary>
    public int      Day                       { get; set; }
    public int      Month                     { get; set; }
    public int      Year                      { get; set; }
    /// <summary>
    /// Time amounts are held as DateTime values; these default to DateTime.MinValue, whose time
    /// part is 00:00:00.
    /// </summary>
    public DateTime MinWorkHours              { get; set; } = DateTime.MinValue;
    public DateTime EfectiveWorkHours         { get; set; } = DateTime.MinValue;
    public DateTime ExtraHours                { get; set; } = DateTime.MinValue;
    public string   Comments                  { get; set; } = string.Empty;
    public DateTime Date                      { get; set; } = DateTime.MinValue;
    public DateTime LateTime                  { get; set; } = DateTime.MinValue;
    public bool     IsOnVacancies             { get; set; }
    public bool     IsOnAbsences              { get; set; }
    /// <summary>
    /// DateTime.Parse with only a time fills in the current date, so an instance created on a given
    /// day defaults to midnight of that day; these two values therefore carry the creation date,
    /// unlike the fixed-date defaults further down.
    /// </summary>
    public DateTime ExpectedBreakHours        { get; set; } = DateTime.Parse( "00:00:00" );
    public DateTime BreakHours                { get; set; } = DateTime.Parse( "00:00:00" );
    public bool     ChangedSchedule           { get; set; }
    public bool     Isento                    { get; set; }
    public bool     Late                      { get; set; }
    public bool     Fault                     { get; set; }
    public bool     NotTratedExceptions       { get; set; }
    /// <summary>
    /// HasExceptions and ScaleDayHasErrors are ints, not bools, so they can hold values other than
    /// 0 and 1.
    /// </summary>
    public int      HasExceptions             { get; set; }
    /// <summary>
    /// Absence is held as separate hour and minute integers rather than as one time value.
    /// </summary>
    public int      AbsenceHours              { get; set; }
    public int      AbsenceMinutes            { get; set; }
    public bool     RemoveBreakHour           { get; set; }
    public int      AppLevel                  { get; set; }
    public bool     ExtraHoursManual          { get; set; }

    public bool     HasMovementsToApprove     { get; set; }
    public bool     HasAbsencesToApprove      { get; set; }
    public bool     HasVacationsToApprove     { get; set; }
    public bool     HasHoursPackageToApprove  { get; set; }

    public int      ScaleDayHasErrors         { get; set; }
    public bool     IsHoliday                 { get; set; }

    /// <summary>
    /// The explicit false defaults match what the type gives anyway; the string defaults differ,
    /// starting empty instead of null.
    /// </summary>
    public bool     Closed                    { get; set; } = false;
    public bool     EfectiveWorkHoursManual   { get; set; } = false;
    public string   ValidationObs             { get; set; } = string.Empty;

    public bool     ExtraHoursAproved         { get; set; } = false;
    public string   Compensation              { get; set; } = string.Empty;
    public string   Fundament                 { get; set; } = string.Empty;

    /// <summary>
    /// CompensatoryBreakSeconds is a plain count of seconds, kept apart from the CompensatoryBreak
    /// DateTime further down.
    /// </summary>
    public int      CompensatoryBreakSeconds  { get; set; } = 0;

    /// <summary>
    /// This and the following DateTime defaults parse one fixed date and time, so they are equal
    /// whatever day the object is created; ExpectedBreakHours and BreakHours instead shift with the
    /// creation date.
    /// </summary>
    public DateTime FullEfectiveWorkHours           { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );

    public int Meal                   { get; set; }
    public DateTime HoursPackage { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M1 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M2 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M3 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M4 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M5 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M6 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M7 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M8 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M9 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime M10 { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public int IsPackageHoursDay { get; set; }

    public DateTime ExtraDiurnal { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraStart { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraEnd { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraNight { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraNightStart { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraNightEnd { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime WeeklyComplementaryBreakUntil8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime WeeklyComplementaryBreakAfter8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime HolidayUntil8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime HolidayAfter8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime CompensatoryBreak { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime WeeklyRequiredBreakUntil8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime WeeklyRequiredBreakAfter8h { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );

    /// <summary>
    /// Display text and colors are plain strings with empty defaults, so a reader gets empty text,
    /// not null, unless a caller assigns null.
    /// </summary>
    public string ExtraHoursToDisplay { get; set; } = string.Empty;
    public string TextColor { get; set; } = string.Empty;
    public string BackColor { get; set; } = string.Empty;
    public string AbsenceDescription { get; set; } = string.Empty;
    public string AbsenceDescriptionDetails { get; set; } = string.Empty;
    public string AbsenceDescriptionCode { get; set; } = string.Empty;
    public string AbsenceDescriptionOnlyName { get; set; } = string.Empty;
    public bool     DriveHour { get; set; }
    public DateTime StartOfDay { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime EndOfDay { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime NightWork { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraHoursOriginalValue { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime ExtraHoursManualValue { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public DateTime EfectiveWorkHoursManualValue { get; set; } = DateTime.Parse( "2000-01-01 00:00:00" );
    public string Observations { get; set; } = string.Empty;

    /// <summary>
    /// Export validation and closing to employees are two independent flags.
    /// </summary>
    public bool ValidatedForExport { get; set; }
    public bool ClosedToEmployees { get; set; }
  }

  /// <summary>
  /// Each extra-hours entry starts with Guid.Empty as IdWorkResume, so it refers to no
  /// WorkResumeDto until that key is copied from one.
  /// </summary>
  [ TableName( "WorkResumeExtraHours" ) ]
  public class WorkResumeExtraHourDto
  {
    [ Key ]
    public Guid     IdWorkResumeExtraHours    { get; set; } = Guid.NewGuid();
    public Guid     IdWorkResume              { get; set; } = Guid.Empty;
    /// <summary>
    /// Start, end and amount default to DateTime.MinValue. ExtraHoursApproved here is spelled
    /// differently from WorkResumeDto.ExtraHoursAproved, so name-based copying between the two
    /// classes does not pair them.
    /// </summary>
    public DateTime ExtraStart                { get; set; } = DateTime.MinValue;
    public DateTime ExtraEnd                  { get; set; } = DateTime.MinValue;
    public DateTime ExtraHours                { get; set; } = DateTime.MinValue;
    public string   ValidationObs             { get; set; } = "";
    public bool     ExtraHoursApproved        { get; set; }
    public string   Compensation              { get; set; } = "";
    public string   Fundament                 { get; set; } = "";

    public DateTime CreatedAt                 { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt                 { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt                 { get; set; } = DateTime.MinValue;
  }
}
