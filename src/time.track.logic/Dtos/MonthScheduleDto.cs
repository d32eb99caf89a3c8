/*
 * Holds one employee's schedule for a single Year and Month, tagged for the MonthSchedules table.
 * Beside the employee, user, data type and status references and an EntryDate and ExitDate, it
 * keeps one Guid per day of the month in Day1 to Day31. Nothing in this class checks the day
 * fields against the month's real length or against the entry and exit dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("MonthSchedules")]
  public class MonthScheduleDto {
    [Key]
    public Guid IdMonthSchedule { get; set; } = Guid.NewGuid();
    public Guid IdMonthDataType { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Year and Month both start at 1, not 0.
    /// </summary>
    public int Year { get; set; } = 1;
    public int Month { get; set; } = 1;
    /// <summary>
    /// EntryDate and ExitDate both start at DateTime.MinValue.
    /// </summary>
    public DateTime EntryDate { get; set; } = DateTime.MinValue;
    public DateTime ExitDate { get; set; } = DateTime.MinValue;
    public Guid IdUser { get; set; } = Guid.NewGuid();
    public Guid IdScaleStatus { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Day1 to Day31 hold one Guid for each day number. Every one defaults to a fresh random Guid,
    /// so in a 28-day month Day29 to Day31 still hold random values unless they are assigned.
    /// </summary>
    public Guid Day1 { get; set; } = Guid.NewGuid();
    public Guid Day2 { get; set; } = Guid.NewGuid();
    public Guid Day3 { get; set; } = Guid.NewGuid();
    public Guid Day4 { get; set; } = Guid.NewGuid();
    public Guid Day5 { get; set; } = Guid.NewGuid();
    public Guid Day6 { get; set; } = Guid.NewGuid();
    public Guid Day7 { get; set; } = Guid.NewGuid();
    public Guid Day8 { get; set; } = Guid.NewGuid();
    public Guid Day9 { get; set; } = Guid.NewGuid();
    public Guid Day10 { get; set; } = Guid.NewGuid();
    public Guid Day11 { get; set; } = Guid.NewGuid();
    public Guid Day12 { get; set; } = Guid.NewGuid();
    public Guid Day13 { get; set; } = Guid.NewGuid();
    public Guid Day14 { get; set; } = Guid.NewGuid();
    public Guid Day15 { get; set; } = Guid.NewGuid();
    public Guid Day16 { get; set; } = Guid.NewGuid();
    public Guid Day17 { get; set; } = Guid.NewGuid();
    public Guid Day18 { get; set; } = Guid.NewGuid();
    public Guid Day19 { get; set; } = Guid.NewGuid();
    public Guid Day20 { get; set; } = Guid.NewGuid();
    public Guid Day21 { get; set; } = Guid.NewGuid();
    public Guid Day22 { get; set; } = Guid.NewGuid();
    public Guid Day23 { get; set; } = Guid.NewGuid();
    public Guid Day24 { get; set; } = Guid.NewGuid();
    public Guid Day25 { get; set; } = Guid.NewGuid();
    public Guid Day26 { get; set; } = Guid.NewGuid();
    public Guid Day27 { get; set; } = Guid.NewGuid();
    public Guid Day28 { get; set; } = Guid.NewGuid();
    public Guid Day29 { get; set; } = Guid.NewGuid();
    public Guid Day30 { get; set; } = Guid.NewGuid();
    public Guid Day31 { get; set; } = Guid.NewGuid();
  }
}
