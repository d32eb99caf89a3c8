/*
 * Works out an employee's attendance results against a schedule. It decides whether a day counts
 * as a fault, measures how late an entry was, sums the break time a schedule expects, and writes
 * or deletes automatic absence records. Schedule data comes from a Schedules object or from
 * HasEmployeeSchedule, movements and absences arrive as DataTables, and writes go through
 * _logic.DbMethods under the switches in _logic.Parameters.ParametersDto. Absence writes in this
 * code go through CheckIfCanAddAbsence, which skips any window overlapping a row in a caller-owned
 * DataTable and then records what it wrote in that table, so callers pass the same table and
 * running total by ref across calls. The week routine clears system faults and extra hours for a
 * Monday-to-Sunday week, recomputes the balance, writes either absences or extra hours, and then
 * refreshes the fault-day info.
 */
using time.track.logic.Dtos;
using time.track.utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace time.track.logic
{
    /// <summary>
    /// Core class for time tracking operations and calculations
    /// Handles attendance tracking, fault detection, late calculations, and schedule management
    /// </summary>
    /// <remarks>
    /// This class provides core functionality for:
    /// - Absence and extra hours management
    /// - Fault validation and calculation
    /// - Late time tracking and break management
    /// - Schedule verification and work hour calculations
    /// - Holiday and exempt schedule handling
    /// </remarks>
    public partial class Core
    {
        /// <summary>
        /// Checks and adjusts absences and extra hours for a given date based on the employee's week schedule
        /// </summary>
        /// <param name="employeesWorkResumeInformation">Information about the employee's work resume</param>
        /// <param name="date">The date to check and adjust</param>
        /// <param name="schedule">The schedule to use for calculations</param>
        /// <remarks>
        /// This method performs the following operations:
        /// - Calculates the working week dates based on the input date
        /// - Adjusts expected work hours based on employee's schedule
        /// - Removes existing absences and extra hours for the period
        /// - Recalculates total minutes worked and compares with expected hours
        /// - Adds or removes extra hours in the appropriate day based on the calculation
        /// </remarks>
        public void CheckAbsencesAndExtraHoursOnWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, Schedules schedule)
        {
            // The week recalculation runs only for week schedules and only when the parameter for
            // absences and extra hours in exempt schedules is on; otherwise the method returns
            // without touching any data.
            if (schedule.SchedulesDto.WeekSchedule && _logic.Parameters.ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules)
            {
                // The range starts at midnight and ends at 23:59:59 of the given day, and the
                // switch below widens it to the Monday-to-Sunday week that contains the day.
                DateTime startDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                DateTime endDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
                // Example: a Thursday moves the start back 3 days to Monday 00:00 and the end
                // forward 3 days to Sunday 23:59:59.
                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        startDate = startDate.AddDays(0);
                        endDate = endDate.AddDays(6);
                        break;
                    case DayOfWeek.Tuesday:
                        startDate = startDate.AddDays(-1);
                        endDate = endDate.AddDays(5);
                        break;
                    case DayOfWeek.Wednesday:
                        startDate = startDate.AddDays(-2);
                        endDate = endDate.AddDays(4);
                        break;
                    case DayOfWeek.Thursday:
                        startDate = startDate.AddDays(-3);
                        endDate = endDate.AddDays(3);
                        break;
                    case DayOfWeek.Friday:
                        startDate = startDate.AddDays(-4);
                        endDate = endDate.AddDays(2);
                        break;
                    case DayOfWeek.Saturday:
                        startDate = startDate.AddDays(-5);
                        endDate = endDate.AddDays(1);
                        break;
                    case DayOfWeek.Sunday:
                        startDate = startDate.AddDays(-6);
                        endDate = endDate.AddDays(0);
                        break;
                }

                // MinWeekWorkHours holds the weekly target as a distance from 2001-01-01, so
                // subtracting that base date turns it into a TimeSpan; for example, 2001-01-02
                // 16:00 gives 40 hours.
                TimeSpan expectedMinWorkTime = schedule.SchedulesDto.MinWeekWorkHours - new DateTime(2001, 01, 01);
                // Only the clock part of ToleranceWeekIsento is read, so the tolerance always
                // stays under 24 hours.
                TimeSpan expectedToleraceWeekIsento = schedule.SchedulesDto.ToleranceWeekIsento.TimeOfDay;

                // The weekly target is spread over five weekdays, so 40 hours gives 8 hours per
                // day. This share is taken off the target for each day that should not count.
                double hoursPerDay = expectedMinWorkTime.TotalHours / 5;

                // When the week began in the previous month, the loop walks forward from Monday
                // until it reaches a day with a schedule or the given date, and takes a day's
                // share off for each weekday it passes. Example: for Wednesday the 1st with no
                // schedule on Monday or Tuesday, the target falls from 40h to 24h and startDate
                // becomes Wednesday. Every later step uses this moved startDate.
                if (startDate.Month != date.Month) // mudanca de mes
                {
                    DataTable dtSchedule;
                    bool changedSchedule;
                    bool schoolSchedule;
                    while (!HasEmployeeSchedule(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), startDate, out dtSchedule, out changedSchedule, out schoolSchedule) && startDate < date)
                    {
                        if (startDate.DayOfWeek == DayOfWeek.Monday || startDate.DayOfWeek == DayOfWeek.Tuesday || startDate.DayOfWeek == DayOfWeek.Wednesday || startDate.DayOfWeek == DayOfWeek.Thursday || startDate.DayOfWeek == DayOfWeek.Friday)
                        {
                            expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
                        }
                        startDate = startDate.AddDays(1);
                    }
                }

                // Fault days are captured before the removal below and handed to
                // UpdateAbsencesInfoOfFaultDays at the end, so the list reflects the week as it
                // stood before recalculation.
                List<DateTime> faultDays = GetSystemFaultDays(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), startDate, endDate);
                // The new info object carries only Employee, which leaves DtAbsences null and
                // sends RemoveFaultToAbsences down its database path, with isento false and the
                // week start as the reference date.
                RemoveFaultToAbsences(new EmployeesWorkResumeInformation { Employee = employeesWorkResumeInformation.Employee }, startDate, endDate, startDate, false); // da base de dados: inclui as faltas deste cálculo

                // Extra hours for the whole week are deleted before the balance is computed, so
                // the single block written by AddExtraHoursWeekSchedule below takes the place of
                // anything an earlier run wrote instead of adding to it.
                _logic.DbMethods.DeleteExtraHoursFromEmployeeOnPeriod($"'{employeesWorkResumeInformation.Employee.IdEmployees}'", startDate, endDate);

                // dt starts at midnight and endDate is Sunday 23:59:59, so the loop visits each
                // day from startDate through Sunday.
                for (DateTime dt = startDate; dt < endDate; dt = dt.AddDays(1))
                {
                    bool changedSchedule;
                    bool schoolScheduleAux;
                    // Only days that have a schedule row are compared with this schedule's id.
                    // Days with no schedule at all fall through to the absence, vacation and
                    // holiday checks.
                    if (HasEmployeeSchedule(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dt, out DataTable schedulesData, out changedSchedule, out schoolScheduleAux))
                    {
                        // A day run under a different schedule takes its share off the target and
                        // skips the remaining checks for that day, so the same day is not
                        // discounted a second time.
                        if (schedulesData.Rows[0]["idSchedules"].ToString() != schedule.SchedulesDto.IdSchedules.ToString())
                        {
                            expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
                            continue;
                        }
                    }

                    // Fetches the absences from midnight to 23:59:59 of dt.
                    var absences = _logic.DbMethods.GetEmployeeAbsencesFromDate(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dt, dt.AddDays(1).AddSeconds(-1), dt, true, false, true).AsEnumerable().ToList();

                    for (int i = 0; i < absences.Count; i++)
                    {
                        // Absences whose reason is a system fault are not subtracted. Every other
                        // absence lowers the target by its recorded hours and minutes; for
                        // example, 2h 30m takes 40h down to 37h30.
                        if (!SharedUtils.IsSystemFault(absences[i]["idReason"].ToString(), true))
                        {
                            int hours = Convert.ToInt32(absences[i]["hours"]);
                            int minutes = Convert.ToInt32(absences[i]["minutes"]);

                            expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hours));
                            expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromMinutes(minutes));
                        }
                    }

                    // A vacation day takes a day's share off on any weekday, weekends included.
                    // Holidays below only count from Monday to Friday.
                    if (IsEmployeeOnVacations(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dt, out int _))
                    {
                        expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
                    }

                    if (dt.DayOfWeek != DayOfWeek.Sunday && dt.DayOfWeek != DayOfWeek.Saturday)
                    {
                        if (VerifyHolidays(dt, employeesWorkResumeInformation.Employee.IdEmployees.ToString()))
                        {
                            expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
                        }
                    }
                }

                // Worked minutes are summed from the GetWorkResume rows for the same week range
                // that the target was built on.
                int totalMinutesTimeWorked = 0;
                DataTable totalTimeWorkedTable = _logic.DbMethods.GetWorkResume(startDate, endDate, employeesWorkResumeInformation.Employee.IdEmployees.ToString(),
                                                                                    idEmployeeUserLogged: "", checkDateTimesOnOneLine: false, forCheckInOut: false, detailedList: false, sync: false, fromGoogleCalendar: false, fromOffice365Calendar: false);

                for (int i = 0; i < totalTimeWorkedTable.Rows.Count; i++)
                {
                    // Both columns are read as DateTimes whose clock part holds a duration. Only
                    // the hour and minute are used, so seconds are dropped.
                    DateTime timeWorked = Convert.ToDateTime(totalTimeWorkedTable.Rows[i]["efectiveWorkHours"]);
                    DateTime extraHours = Convert.ToDateTime(totalTimeWorkedTable.Rows[i]["extraHours"]);

                    // With FullEffectiveHours on, extra hours are replaced by today's midnight,
                    // whose hour and minute are zero, so only effective hours count.
                    if (_logic.Parameters.ParametersDto.FullEffectiveHours)
                    {
                        extraHours = DateTime.Now.Date;
                    }
                    // Example: efectiveWorkHours 07:30 and extraHours 01:15 add 450 + 75 = 525
                    // minutes.
                    totalMinutesTimeWorked += (timeWorked.Hour * 60) + timeWorked.Minute + (extraHours.Hour * 60) + extraHours.Minute;
                }

                // A positive value means worked over the target and a negative value means under
                // it; the cast drops fractional minutes. Example: a 2400-minute target and 2380
                // minutes worked give -20.
                int timeWorkedDifference = (int)(totalMinutesTimeWorked - expectedMinWorkTime.TotalMinutes);

                // A tolerance of zero turns this check off. Otherwise a difference whose absolute
                // value is strictly below the tolerance becomes zero: with 00:30, -20 becomes 0
                // but -30 stays.
                if (expectedToleraceWeekIsento.TotalMinutes > 0)
                {
                    if ((timeWorkedDifference < 0 ? timeWorkedDifference * -1 : timeWorkedDifference) < expectedToleraceWeekIsento.TotalMinutes)
                    {
                        timeWorkedDifference = 0;
                    }
                }

                if (timeWorkedDifference < 0)
                {
                    // A deficit is written only once the whole week has ended, so a week still in
                    // progress gets no absences. A surplus, in the branch below, is written at any
                    // time.
                    if (endDate < DateTime.Now)
                    {
                        timeWorkedDifference *= -1;
                        // Each day absorbs at most one day's share, truncated to whole minutes; 8
                        // hours gives 480.
                        int maxMinsToRemove = (int)(hoursPerDay * 60);

                        // Walks backward from Sunday so the deficit lands on the latest scheduled
                        // days first. Example: a 600-minute deficit with no schedule on Saturday
                        // or Sunday puts 480 minutes on Friday and 120 on Thursday.
                        for (DateTime dt = endDate.Date; dt >= startDate; dt = dt.AddDays(-1))
                        {
                            if (HasEmployeeSchedule(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dt, out DataTable schedulesData, out bool scheduleChanged, out bool schoolScheduleChanged))
                            {
                                DateTime endOfDay = Convert.ToDateTime(schedulesData.Rows[0]["endOfDay"]);
                                int minutesToRemove = 0;
                                // The remaining deficit is reduced before the absence is
                                // attempted, so minutes that CheckIfCanAddAbsence does not write
                                // still count as placed.
                                if (timeWorkedDifference > maxMinsToRemove)
                                {
                                    minutesToRemove = maxMinsToRemove;
                                    timeWorkedDifference -= maxMinsToRemove;
                                }
                                else
                                {
                                    minutesToRemove = timeWorkedDifference;
                                    timeWorkedDifference = 0;
                                }

                                // A fresh, empty table each day means the overlap check in
                                // CheckIfCanAddAbsence finds nothing to block, leaving only its
                                // one-minute floor. The schedule argument is null, which that call
                                // tolerates because both break checks are off.
                                DataTable dtAbsencessAdded = new DataTable();
                                dtAbsencessAdded.Columns.Add("start", typeof(DateTime));
                                dtAbsencessAdded.Columns.Add("stop", typeof(DateTime));
                                TimeSpan tsTotalAbsences = new TimeSpan();
                                // The absence window ends at the day's endOfDay and reaches back
                                // by minutesToRemove; for example, 480 minutes before an 18:00
                                // endOfDay gives 10:00–18:00.
                                CheckIfCanAddAbsence(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), endOfDay.AddMinutes(-minutesToRemove), endOfDay, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, null, ref dtAbsencessAdded, ref tsTotalAbsences);
                            }

                            // The walk ends once the whole deficit has been placed. Days without a
                            // schedule are passed over without using any of it.
                            if (timeWorkedDifference <= 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (timeWorkedDifference > 0)
                {
                    DataTable dtSchedule;
                    // The whole surplus goes onto the latest scheduled day of the week and the
                    // loop then stops. If no day in the week has a schedule, no extra hours are
                    // written.
                    for (DateTime dt = endDate.Date; dt >= startDate && timeWorkedDifference > 0; dt = dt.AddDays(-1))
                    {
                        bool changedSchedule;
                        bool schoolSchedule;
                        if (HasEmployeeSchedule(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), dt, out dtSchedule, out changedSchedule, out schoolSchedule))
                        {
                            AddExtraHoursWeekSchedule(employeesWorkResumeInformation, dt, TimeSpan.FromMinutes(timeWorkedDifference));
                            break;
                        }
                    }
                }

                // Runs after the absences or extra hours have been written, and also when the
                // balance came out as zero.
                UpdateAbsencesInfoOfFaultDays(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), startDate, endDate, faultDays);
            }
        }

        /// <summary>
        /// Verifies if there are faults in employee attendance based on their schedule
        /// </summary>
        /// <param name="schedule">The employee's schedule</param>
        /// <param name="dtMovements">DataTable containing employee movements</param>
        /// <returns>True if there are faults (missing movements), false if attendance is correct</returns>
        public bool VerifyFault(Schedules schedule, DataTable dtMovements)
        {
            // A day without a schedule is never a fault. A true result means the day is a fault.
            if (schedule.SchedulesDto.EmployeeHasSchedule)
            {
                // For Isento schedules, any movement at any hour clears the day.
                if (schedule.SchedulesDto.Isento)
                {
                    // exemptos basta apenas um movimento

                    if (dtMovements != null && dtMovements.Rows.Count > 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // For other schedules, a null or empty movement table is a fault.
                    if (dtMovements == null || dtMovements.Rows.Count == 0)
                    {
                        return true;
                    }

                    // verify fault only with movements on schedule (with adicional entry and adcional exit added/removed, for example)
                    bool hasMoviments = dtMovements.AsEnumerable().Where(row => row.Field<DateTime>("date") >= schedule.SchedulesDto.StartOfDay && row.Field<DateTime>("date") <= schedule.SchedulesDto.EndOfDay).Any();
                    // Only movements between StartOfDay and EndOfDay inclusive count, so a day
                    // whose movements all fall outside that window is still a fault. The "date"
                    // column must hold DateTime values for Field<DateTime> to read it.
                    return !hasMoviments;
                }
            }

            return false;
        }

        /// <summary>
        /// Calculates the late time for an employee based on their movements and schedule
        /// </summary>
        /// <param name="dtMovements">DataTable containing employee movements</param>
        /// <param name="schedule">The employee's schedule</param>
        /// <returns>TimeSpan representing the late time</returns>
        public TimeSpan VerifyLate(DataTable dtMovements, Schedules schedule)
        {
            // A day without a schedule, or with an Isento schedule, has no late time.
            if (!schedule.SchedulesDto.EmployeeHasSchedule || schedule.SchedulesDto.Isento)
            {
                return new TimeSpan();
            }

            TimeSpan late = new TimeSpan();
            Absences absences = new Absences(_logic);
            // Absences between StartOfDay and EndOfDay are fetched once and handed to
            // GetAbsenceTime.
            ArrayList absencesList = absences.GetAbsencesArrayList(schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, schedule.SchedulesDto.IdEmployees.ToString(), false);
            // Only the first break is considered; brk is null when BreaksList is null or empty.
            BreakDto brk = schedule.SchedulesDto.BreaksList?.FirstOrDefault();

            if (dtMovements != null && dtMovements.Rows.Count > 0)
            {
                // Rows are scanned in order. The first entry movement at or before
                // StopEntryHourDate ends the scan with zero, and a late entry is only scored when
                // it is the table's first row. A late entry found further down leaves the scan
                // running, and if nothing returns, the result is zero.
                foreach (DataRow row in dtMovements.Rows)
                {
                    // An exception while reading one row is logged, and the scan carries on with
                    // the next row.
                    try
                    {
                        if (SharedUtils.IsEntryMovement(row["movimentType"].ToString(), false))
                        {
                            DateTime movDate = Convert.ToDateTime(row["date"]);

                            if (movDate <= schedule.SchedulesDto.StopEntryHourDate)
                            {
                                return new TimeSpan(); // está na tolerancia
                            }
                            else if (movDate > schedule.SchedulesDto.StopEntryHourDate && dtMovements.Rows.IndexOf(row) == 0)
                            {
                                // Example with an empty absence list and BreakCountToLateTime on:
                                // EntryHourDate 09:00, StopEntryHourDate 09:15 and an entry at
                                // 09:20 give 20 minutes with ToleranceCountToLateEntry on, or 5
                                // minutes with it off.
                                return GetAbsenceTime(movDate,

                                                _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ?     // vai contar os minutos de atraso desde a hora de entrada
                                                    schedule.SchedulesDto.EntryHourDate
                                                : 
                                                    schedule.SchedulesDto.StopEntryHourDate, // vai contar os minutos de atraso desde a tolerancia de entrada

                                                absencesList, brk);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // In cloud mode the log line is prefixed with the client id.
                        time.track.utils.Shared.Log.Error((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "ApplicationCore (verifyFault) - Verifying mov type.", ex);
                    }
                }
            }

            return late;
        }

        /// <summary>
        /// Calculates the absence time for a movement considering absences and breaks
        /// </summary>
        /// <param name="movDate">Date of the movement</param>
        /// <param name="stopEntryHour2">Stop entry hour to consider</param>
        /// <param name="absencesList">List of absences</param>
        /// <param name="brk">Break information</param>
        /// <returns>TimeSpan representing the absence time</returns>
        public TimeSpan GetAbsenceTime(DateTime movDate, DateTime stopEntryHour2, ArrayList absencesList, BreakDto brk)
        {
            // hasAbsences set to true selects the plain-difference path below. It is set when
            // there is no absence list, or when the matched absence has the reason id checked
            // below.
            bool hasAbsences = false;

            if (absencesList == null || absencesList.Count == 0)
            {
                hasAbsences = true;
            }

            Absences currentAbsences = null;
            if (!hasAbsences)
            {
                // Looks up the absence whose start is at or before the movement.
                currentAbsences = GetCurrentAbsence(absencesList, movDate);

                if (currentAbsences != null && currentAbsences.IdReason == "de0032ab-357b-42e9-9188-d61592dbe2c5")
                {
                    hasAbsences = true;
                }
            }

            // On this path, late time is movDate minus stopEntryHour2. The only exception is when
            // BreakCountToLateTime is off and a break exists; then the break time lying between
            // the two is taken out.
            if (hasAbsences)
            {
                // if not have an injustified absence
                // sempre que n exista ausencias apesar de o sistema de falta de almoco estar ativo a falta esta sempre a contar
                // ignora o hasAbsences pois se n vem uma brk a null mais nao fazia sentido termos
                // break count to late time desativo e o atraso estava a contar do fim do almoco
                if (_logic.Parameters.ParametersDto.BreakCountToLateTime || brk == null)
                {
                    return movDate - stopEntryHour2;
                }
                else
                {
                    // lt and bt are the break's entry and exit on the movement's day, at whole
                    // minutes. Each is pushed to the next day when it falls before the reference
                    // time, which covers breaks after midnight.
                    var lt = new DateTime(movDate.Year, movDate.Month, movDate.Day, brk.EntryHour.Hour, brk.EntryHour.Minute, 0);
                    var bt = new DateTime(movDate.Year, movDate.Month, movDate.Day, brk.ExitHour.Hour, brk.ExitHour.Minute, 0);

                    if (lt < stopEntryHour2)
                    {
                        lt = lt.AddDays(1);
                    }

                    if (bt < stopEntryHour2)
                    {
                        bt = bt.AddDays(1);
                    }

                    // Example with reference 09:00 and break 13:00–14:00: a movement at 13:30
                    // gives 4h30 minus 30m = 4h; at 15:00 it gives 6h minus 1h = 5h; at 12:00 it
                    // gives 3h.
                    if (movDate > lt && movDate < bt)
                    {
                        return movDate - stopEntryHour2 - (movDate - lt);
                    }
                    else if (movDate > lt && movDate > bt)
                    {
                        return movDate - stopEntryHour2 - (bt - lt);
                    }
                    return movDate - stopEntryHour2;
                }
            }

            TimeSpan absenceTimeToFind = new TimeSpan();
            TimeSpan extraAbsences = new TimeSpan();

            // Repeats the lookup. When no absence starts at or before movDate, late time is the
            // plain difference from the reference.
            if (currentAbsences == null)
            {
                currentAbsences = GetCurrentAbsence(absencesList, movDate);
            }

            if (currentAbsences == null)
            {
                return movDate - stopEntryHour2;
            }

            // extraAbsences is the gap between the reference time and the absence start. It stays
            // zero when the absence began at or before the reference.
            if (currentAbsences.StartDate > stopEntryHour2)
            {
                extraAbsences = currentAbsences.StartDate.Subtract(stopEntryHour2);
            }

            // A movement inside the absence counts only that gap. Example: reference 09:00,
            // absence 10:00–11:00 and a movement at 10:30 give 1h.
            if (movDate >= currentAbsences.StartDate && movDate <= currentAbsences.EndDate)
            {
                absenceTimeToFind = absenceTimeToFind.Add(extraAbsences);
            }

            // A movement after the absence ends adds the gap to the time after the absence.
            // Without a break, a movement at 11:30 in the example above gives 1h + 30m = 1h30.
            // With a break, GetLateAfterAbsence leaves the break out.
            if (movDate > currentAbsences.EndDate)
            {
                if (brk == null)
                {
                    TimeSpan trueAbsence = movDate.Subtract(currentAbsences.EndDate);
                    // extraAbsences is zero or positive here, so it is always added. trueAbsence
                    // is positive because movDate is past the absence end.
                    if (extraAbsences >= TimeSpan.Zero)
                    {
                        absenceTimeToFind = absenceTimeToFind.Add(extraAbsences);
                    }

                    if (trueAbsence >= TimeSpan.Zero)
                    {
                        absenceTimeToFind = absenceTimeToFind.Add(trueAbsence);
                    }
                }
                else
                {
                    TimeSpan trueAbsence = GetLateAfterAbsence(brk, movDate, currentAbsences.EndDate);
                    if (extraAbsences >= TimeSpan.Zero)
                    {
                        absenceTimeToFind = absenceTimeToFind.Add(extraAbsences);
                    }

                    if (trueAbsence >= TimeSpan.Zero)
                    {
                        absenceTimeToFind = absenceTimeToFind.Add(trueAbsence);
                    }
                }
            }
            // A movement before the absence start cannot reach here, because the lookup only
            // returns absences that start at or before movDate.
            return absenceTimeToFind;
        }

        /// <summary>
        /// Gets the current absence from a list of absences based on movement date
        /// </summary>
        /// <param name="absencesList">List of absences</param>
        /// <param name="mov">Movement date</param>
        /// <returns>Current absence or null if none found</returns>
        public Absences GetCurrentAbsence(ArrayList absencesList, DateTime mov)
        {
            // Returns the first absence, in list order, whose start is at or before mov; the end
            // is not checked. Example: with absences at 08:00 and 10:00 listed in that order, a
            // movement at 11:00 returns the 08:00 one.
            foreach (Absences absences in absencesList)
            {
                if (mov >= absences.StartDate)
                {
                    return absences;
                }
            }

            return null;
        }

        /// <summary>
        /// Calculates the late time after an absence period
        /// </summary>
        /// <param name="brk">Break information</param>
        /// <param name="movDate">Movement date</param>
        /// <param name="absenceStop">Absence end time</param>
        /// <returns>TimeSpan representing the late time after absence</returns>
        public TimeSpan GetLateAfterAbsence(BreakDto brk, DateTime movDate, DateTime absenceStop)
        {
            // Examples use an absence ending at 10:00 and a break from 13:00 to 14:00. Case one: a
            // movement at 11:00, before the break, gives 1h.
            if (movDate <= brk.EntryHour && movDate >= absenceStop)
            {
                return movDate.Subtract(absenceStop);
            }
            else if (movDate >= brk.EntryHour && movDate <= brk.ExitHour && brk.EntryHour >= absenceStop)
            {
                return brk.EntryHour.Subtract(absenceStop);
            }
            else if (movDate >= brk.ExitHour)
            {
                TimeSpan lateAfterAbscence = new TimeSpan();
                lateAfterAbscence = lateAfterAbscence.Add(movDate.Subtract(brk.ExitHour));

                if (brk.EntryHour >= absenceStop)
                {
                    lateAfterAbscence = lateAfterAbscence.Add(brk.EntryHour.Subtract(absenceStop));
                }

                return lateAfterAbscence;
            }

            // Every other case gives zero, for example a movement before the absence end, or one
            // inside a break that began before the absence ended.
            return new TimeSpan();
        }

        /// <summary>
        /// Gets the expected break time from a schedule
        /// </summary>
        /// <param name="schedule">The employee's schedule</param>
        /// <param name="breakTimeToRemove">Break time to be removed</param>
        /// <returns>TimeSpan representing the expected break time</returns>
        public TimeSpan GetExpectedBreakTimeFromSchedule(Schedules schedule, out TimeSpan breakTimeToRemove)
        {
            // Both results stay zero when the schedule is not Isento and has no breaks.
            TimeSpan expectedBreakTime = new TimeSpan();
            breakTimeToRemove = new TimeSpan();
            // For Isento schedules, the expected break and the break to remove are the same value.
            if (schedule.SchedulesDto.Isento)
            {
                expectedBreakTime = schedule.SchedulesDto.TsIsentoBreakTime;
                breakTimeToRemove = schedule.SchedulesDto.TsIsentoBreakTime;
            }
            else if (schedule.SchedulesDto.BreaksList != null && schedule.SchedulesDto.BreaksList.Count > 0)
            {
                // Every break adds to the expected total, and only flagged breaks add to the part
                // to remove. Example: a flagged 60-minute break and an unflagged 15-minute one
                // give 75 minutes returned and 60 minutes out.
                foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                {
                    expectedBreakTime += brk.TsDuration;
                    if (brk.CountToRemoveLunchHour)
                    {
                        breakTimeToRemove += brk.TsDuration;
                    }
                }
            }

            return expectedBreakTime;
        }

        /// <summary>
        /// Verifies the hour to change day when no schedule is present
        /// </summary>
        /// <param name="idEmployee">Employee ID</param>
        /// <param name="date">The date to check</param>
        /// <param name="hourToChangeDay">Hour to change day</param>
        /// <param name="startPreviousDay">Output parameter indicating if should start previous day</param>
        /// <returns>The updated hour to change day</returns>
        public DateTime VerifyHourToChangeDayWithoutSchedule(string idEmployee, DateTime date, DateTime hourToChangeDay, out bool startPreviousDay)
        {
            // By default the given hour is kept and startPreviousDay is false.
            startPreviousDay = false;

            // The previous day is tried first. If it has a schedule, the next day is not
            // consulted, even when the previous day's table turns out to be empty.
            if (HasEmployeeSchedule(idEmployee, date.AddDays(-1), out DataTable dtSchedule, out _, out _))
            {
                if (dtSchedule != null && dtSchedule.Rows.Count > 0)
                {
                    hourToChangeDay = Convert.ToDateTime(dtSchedule.Rows[0]["hourToChangeDay"]);
                    startPreviousDay = Convert.ToBoolean(dtSchedule.Rows[0]["startPreviousDay"]);
                }
            }
            else if (HasEmployeeSchedule(idEmployee, date.AddDays(1), out dtSchedule, out _, out _) && dtSchedule != null && dtSchedule.Rows.Count > 0)
            {
                hourToChangeDay = Convert.ToDateTime(dtSchedule.Rows[0]["hourToChangeDay"]);
                startPreviousDay = Convert.ToBoolean(dtSchedule.Rows[0]["startPreviousDay"]);
            }

            // When neither neighbouring day has a schedule, the given hourToChangeDay comes back
            // unchanged.
            return hourToChangeDay;
        }

        /// <summary>
        /// Removes fault records from employee absences within a specified date range
        /// </summary>
        /// <param name="employeesWorkResumeInformation">Information about the employee's work resume</param>
        /// <param name="startDate">Start date of the period to check</param>
        /// <param name="endDate">End date of the period to check</param>
        /// <param name="date">Reference date</param>
        /// <param name="isento">Whether the employee is exempt from schedules</param>
        /// <remarks>
        /// This method performs the following operations:
        /// - For non-null DtAbsences: filters uncommented absences in the period and removes only system faults
        /// - For null DtAbsences: retrieves the absences to remove for the period and removes them
        /// </remarks>
        public void RemoveFaultToAbsences(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // On the database path, every row returned by GetEmployeeAbsencesToRemove is deleted,
            // with no further filter here on reason or comment.
            if (employeesWorkResumeInformation.DtAbsences == null)
            {
                DataTable absencessToRemove = _logic.DbMethods.GetEmployeeAbsencesToRemove(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), startDate, endDate, date, isento);
                if (absencessToRemove != null && absencessToRemove.Rows.Count > 0)
                {
                    foreach (DataRow absence in absencessToRemove.Rows)
                    {
                        _logic.DbMethods.delEmployeeAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), absence["idAbsences"].ToString());
                    }
                }
            }
            else
            {
                // On the in-memory path, rows without a comment are picked when they overlap the
                // period in one of three ways: the row starts inside it, the row contains its
                // start, or the row contains its end. Example: for a Monday-to-Sunday period, an
                // absence from the previous Sunday 22:00 to Monday 02:00 matches through the
                // second test.
                DataRow[] absencesToRemove = employeesWorkResumeInformation.DtAbsences.Select(
                $@" (comments IS NULL OR comments = '')
                AND ((startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND startDate <= '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}') 
                    OR ('{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' >= startDate AND '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' <= endDate)
                    OR ('{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' >= startDate AND '{SharedUtils.DateTimeToString(endDate, "yyyy-MM-dd HH:mm:ss")}' <= endDate)
                    )");

                if (absencesToRemove != null && absencesToRemove.Length > 0)
                {
                    // Looping over the array from Select, rather than the Rows collection, lets
                    // rows be deleted inside the loop. Deleted rows then drop out of later Select
                    // calls on the same table.
                    foreach (DataRow absence in absencesToRemove)
                    {
                        // Only system faults are removed; other matched rows stay in both the
                        // database and the table.
                        if (SharedUtils.IsSystemFault(absence["idReason"].ToString(), true))
                        {
                            _logic.DbMethods.delEmployeeAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), absence["idAbsences"].ToString());
                            absence.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks if an absence can be added and returns the time to add
        /// </summary>
        /// <param name="idEmployees">Employee ID</param>
        /// <param name="startAbsenceDate">Start date of absence</param>
        /// <param name="endAbsenceDate">End date of absence</param>
        /// <param name="idReason">Absence reason ID</param>
        /// <param name="checkBreakForLate">Check break for late time</param>
        /// <param name="checkBreakForEarlyExit">Check break for early exit</param>
        /// <param name="schedule">The employee's schedule</param>
        /// <param name="dtAbsencessAdded">DataTable of added absences</param>
        /// <param name="tsTotalAbsences">Total absences time</param>
        /// <param name="ts">Optional time span to add directly</param>
        /// <returns>TimeSpan representing the absence time to add</returns>
        public TimeSpan CheckIfCanAddAbsence(string idEmployees, DateTime startAbsenceDate, DateTime endAbsenceDate, string idReason, bool checkBreakForLate, bool checkBreakForEarlyExit, Schedules schedule, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences, TimeSpan? ts = null)
        {
            // Zero comes back when the window overlaps one already written.
            TimeSpan tsToAdd = new TimeSpan();

            // A window overlaps an earlier one when the earlier window starts inside [start, end),
            // stops inside (start, end], or spans both ends. Windows that only touch do not
            // overlap; for example, 09:00–10:00 and 10:00–11:00 are both written.
            if (dtAbsencessAdded.Select($"(start >= '{Utils.DateTimeToString(startAbsenceDate)}' AND start < '{Utils.DateTimeToString(endAbsenceDate)}') OR " +
                $"(stop > '{Utils.DateTimeToString(startAbsenceDate)}' AND stop <= '{Utils.DateTimeToString(endAbsenceDate)}') OR " +
                $"(start < '{Utils.DateTimeToString(startAbsenceDate)}' AND stop > '{Utils.DateTimeToString(endAbsenceDate)}')").Length == 0)
            {
                // The length comes from the window unless ts is given; then ts is used even when
                // it differs from the window's length.
                if (ts == null)
                {
                    tsToAdd = endAbsenceDate - startAbsenceDate;
                }
                else
                {
                    tsToAdd = ts.Value;
                }

                // The late-time break deduction needs a non-null schedule. A window ending after
                // the whole break loses the break's length, capped at TsDuration; one ending
                // inside the break loses the part already elapsed. Example with break 13:00–14:00:
                // an end at 14:30 subtracts 60m, and an end at 13:20 subtracts 20m.
                if (checkBreakForLate && !_logic.Parameters.ParametersDto.BreakCountToLateTime)
                {
                    foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                    {
                        if (endAbsenceDate > brk.EntryHour && endAbsenceDate > brk.ExitHour)
                        {
                            TimeSpan brkDuration = brk.ExitHour - brk.EntryHour;

                            if (brkDuration > brk.TsDuration)
                            {
                                brkDuration = brk.TsDuration;
                            }
                            tsToAdd -= brkDuration;
                        }
                        else if (endAbsenceDate > brk.EntryHour && endAbsenceDate < brk.ExitHour)
                        {
                            TimeSpan brkDuration = endAbsenceDate - brk.EntryHour;

                            if (brkDuration > brk.TsDuration)
                            {
                                brkDuration = brk.TsDuration;
                            }
                            tsToAdd -= brkDuration;
                        }
                    }
                }

                // The early-exit deduction does not depend on BreakCountToLateTime. A break
                // starting after the window start subtracts its full TsDuration, and a window
                // starting inside a break subtracts the rest of that break, capped. Example with
                // break 13:00–14:00: a start at 12:30 subtracts 60m, and a start at 13:40
                // subtracts 20m.
                if (checkBreakForEarlyExit)
                {
                    foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                    {
                        if (startAbsenceDate < brk.EntryHour)
                        {
                            tsToAdd = tsToAdd.Subtract(brk.TsDuration);
                        }
                        else if (startAbsenceDate < brk.ExitHour)
                        {
                            TimeSpan brkDuration = brk.ExitHour - startAbsenceDate;

                            if (brkDuration > brk.TsDuration)
                            {
                                tsToAdd = tsToAdd.Subtract(brk.TsDuration);
                            }
                            else
                            {
                                tsToAdd = tsToAdd.Subtract(brkDuration);
                            }
                        }
                    }
                }

                // A record is written only for at least one minute. Only the Hours and Minutes
                // components are passed, so seconds are dropped.
                if (tsToAdd.TotalMinutes >= 1)
                {
                    _logic.DbMethods.addEmployeeAbsences(idEmployees, startAbsenceDate, endAbsenceDate, 1, idReason, string.Empty, 
                                                            _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults, tsToAdd.Hours, tsToAdd.Minutes, "", out _, _logic.Parameters.ParametersDto.AutomaticApproveSystemFaults);
                    // The running total and the table of written windows grow only when a record
                    // was written.
                    tsTotalAbsences = tsTotalAbsences.Add(tsToAdd);
                    dtAbsencessAdded.Rows.Add(startAbsenceDate, endAbsenceDate);
                }
            }
            // The value is returned even when it was under a minute and not written. Callers
            // subtract it from the time they still have to place.
            return tsToAdd;
        }

        /// <summary>
        /// Adds fault absences for an employee on a specific date
        /// </summary>
        /// <param name="idEmployee">Employee ID</param>
        /// <param name="date">The date to add fault</param>
        /// <param name="full">Whether to add full day fault</param>
        /// <param name="ts">Time span for the fault</param>
        /// <param name="todayMoviments">Today's movements</param>
        /// <param name="schedule">The employee's schedule</param>
        /// <param name="dtAbsencessAdded">DataTable of added absences</param>
        /// <param name="tsTotalAbsences">Total absences time</param>
        /// <param name="drAbsences">Array of existing absence data rows</param>
        public void addFaultToAbsences(string idEmployee, DateTime date, bool full, TimeSpan ts, DataTable todayMoviments, Schedules schedule, 
            ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences, DataRow[] drAbsences)
        {
            // absenceTime is the time still to place. Without a schedule it stays zero, so the
            // method ends at the zero check further down without writing.
            TimeSpan absenceTime = TimeSpan.Zero;
            DateTime absenceStart = date;
            DateTime absenceEnd = date;
            if (schedule.SchedulesDto.EmployeeHasSchedule)
            {
                // A full-day fault covers the whole window in a single write and then returns.
                if (full)
                {
                    if (schedule.SchedulesDto.Isento)
                    {
                        absenceStart = schedule.SchedulesDto.StartOfDay;
                        absenceEnd = schedule.SchedulesDto.EndOfDay;
                    }
                    else
                    {
                        absenceStart = schedule.SchedulesDto.EntryHourDate;
                        absenceEnd = schedule.SchedulesDto.ExitHourDate;
                    }

                    // CalculateAbsenceTime supplies the recorded length, which is passed as ts and
                    // so may differ from the window's length.
                    absenceTime = CalculateAbsenceTime(schedule, date.Date, absenceStart, absenceEnd, TimeSpan.Zero);
                    CheckIfCanAddAbsence(idEmployee, absenceStart, absenceEnd, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences, absenceTime);
                    return;
                }
                else
                {
                    // For a partial fault, ts is the budget. Each piece placed reduces it by what
                    // CheckIfCanAddAbsence returns.
                    absenceTime = ts;

                    if (todayMoviments.Rows.Count == 0)
                    {
                        if (schedule.SchedulesDto.Isento)
                        {
                            absenceStart = schedule.SchedulesDto.StartOfDay;
                        }
                        else
                        {
                            // With no movements but existing absences, the gap from the entry hour
                            // up to each later absence is filled first. Example: entry 09:00, an
                            // absence at 11:00 and a 3h budget: startDate becomes 10:59, the
                            // window runs 09:00–10:58, 1h58 is written and 1h02 remains.
                            if (drAbsences != null && drAbsences.Length > 0)
                            {
                                foreach (DataRow absence in drAbsences)
                                {
                                    DateTime startDate = Convert.ToDateTime(absence["startDate"]);
                                    if (startDate > schedule.SchedulesDto.EntryHourDate)
                                    {
                                        startDate = startDate.AddMinutes(-1);
                                        if ((startDate - schedule.SchedulesDto.EntryHourDate) > absenceTime)
                                        {
                                            startDate = schedule.SchedulesDto.EntryHourDate.Add(absenceTime);
                                        }
                                        absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, schedule.SchedulesDto.EntryHourDate, startDate.AddMinutes(-1), "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                        if (absenceTime.TotalMinutes <= 0)
                                        {
                                            break;
                                        }
                                    }
                                }

                                // The rest goes at the end of the day, in a window ending at
                                // ExitHourDate and starting ts minutes earlier, not the remaining
                                // amount earlier. The recorded length is absenceTime, passed at
                                // the final call.
                                if (absenceTime.TotalMinutes > 0)
                                {
                                    absenceEnd = schedule.SchedulesDto.ExitHourDate;
                                    absenceStart = absenceEnd.AddMinutes(-ts.TotalMinutes);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else 
                            {
                                absenceEnd = schedule.SchedulesDto.ExitHourDate;
                                absenceStart = absenceEnd.AddMinutes(-ts.TotalMinutes);
                            }
                        }
                    }
                    else
                    {
                        if (schedule.SchedulesDto.Isento)
                        {
                            absenceStart = schedule.SchedulesDto.StartOfDay;
                        }
                        else
                        {
                            // With movements on a non-Isento schedule, the movements are walked in
                            // order, filling gaps against the schedule until the budget is spent.
                            for (int i = 0; i < todayMoviments.Rows.Count; i++)
                            {
                                DateTime movDate = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                string mov = todayMoviments.Rows[i]["movimentType"].ToString();

                                if (SharedUtils.IsEntryMovement(mov, false))
                                {
                                    // A first-row entry after the entry hour fills the gap from
                                    // the entry hour, capped at the budget. Example: entry hour
                                    // 09:00, movement 09:40 and a 30-minute budget give
                                    // 09:00–09:30.
                                    if (i == 0)
                                    {
                                        if (movDate > schedule.SchedulesDto.EntryHourDate)
                                        {
                                            if (movDate - schedule.SchedulesDto.EntryHourDate > absenceTime)
                                            {
                                                movDate = schedule.SchedulesDto.EntryHourDate.Add(absenceTime);
                                            }
                                            absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, schedule.SchedulesDto.EntryHourDate, movDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                            if (absenceTime.TotalMinutes <= 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A later entry fills, for each break it falls after, the
                                        // gap from that break's exit to the movement, capped at
                                        // the budget.
                                        foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                                        {
                                            DateTime dateAux = movDate;
                                            if (movDate > brk.ExitHour)
                                            {
                                                TimeSpan tsDiff = movDate - brk.ExitHour;
                                                if (tsDiff > absenceTime)
                                                {
                                                    movDate = brk.ExitHour.Add(absenceTime);
                                                }

                                                absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, brk.ExitHour, movDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));

                                                // dateAux is the movement time moved back by its gap
                                                // to the break exit. Without capping, this equals
                                                // the break's exit hour.
                                                dateAux = movDate.Add(-tsDiff);

                                                if (absenceTime.TotalMinutes <= 0)
                                                {
                                                    break;
                                                }
                                            }

                                            if (i > 0)
                                            {
                                                // When the previous row has the movement type
                                                // compared here, any time away beyond the break's
                                                // duration counts as absence ending at dateAux.
                                                // Example: exit 12:50, dateAux 14:00 and a 1h break
                                                // give 10 minutes, 13:50–14:00.
                                                if (todayMoviments.Rows[i - 1]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276") // exit
                                                {
                                                    DateTime prevExitMovDate = SharedUtils.GetDateTime(todayMoviments.Rows[i - 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                                    TimeSpan tsPrevExitToCurrDiff = dateAux - prevExitMovDate;
                                                    // The break's length is rebuilt from the clock parts
                                                    // of brk.Duration.
                                                    TimeSpan tsBreakDuration = new TimeSpan(brk.Duration.Hour, brk.Duration.Minute, brk.Duration.Second);

                                                    if (tsPrevExitToCurrDiff > tsBreakDuration)
                                                    {
                                                        TimeSpan tsLunch = tsPrevExitToCurrDiff - tsBreakDuration;
                                                        if (tsLunch > absenceTime)
                                                        {
                                                            tsLunch = absenceTime;
                                                        }

                                                        DateTime tempDate = dateAux.AddMinutes(-tsLunch.TotalMinutes);
                                                        if (dateAux - tempDate > absenceTime)
                                                        {
                                                            tempDate = dateAux.Add(-absenceTime);
                                                        }

                                                        absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, tempDate , dateAux, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                                        if (absenceTime.TotalMinutes <= 0)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (SharedUtils.IsExitMovement(mov, false))
                                {
                                    // When the last movement is an exit, the gap from it to each
                                    // later break start is filled, the break's duration is
                                    // skipped, and the gap to the exit hour is filled after that.
                                    // Example: exit 11:00, a 60-minute break at 13:00, exit hour
                                    // 18:00 and a 3h budget give 11:00–13:00, then 17:00–18:00 for
                                    // the remaining 1h.
                                    if (i == todayMoviments.Rows.Count - 1)
                                    {
                                        foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                                        {
                                            if (movDate < brk.EntryHour)
                                            {
                                                DateTime breakStart = brk.EntryHour;
                                                if (breakStart - movDate > absenceTime)
                                                {
                                                    breakStart = movDate.Add(absenceTime);
                                                }

                                                absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, movDate, breakStart, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                                movDate = breakStart.Add(brk.TsDuration);

                                                if (absenceTime.TotalMinutes <= 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        if (movDate < schedule.SchedulesDto.ExitHourDate)
                                        {
                                            if (schedule.SchedulesDto.ExitHourDate - movDate > absenceTime)
                                            {
                                                movDate = schedule.SchedulesDto.ExitHourDate.Add(-absenceTime);
                                            }

                                            absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, movDate, schedule.SchedulesDto.ExitHourDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                            if (absenceTime.TotalMinutes <= 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An exit that is not the last movement fills only the gap
                                        // up to each later break start.
                                        foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                                        {
                                            if (movDate < brk.EntryHour)
                                            {
                                                DateTime breakStart = brk.EntryHour;
                                                if (breakStart - movDate > absenceTime)
                                                {
                                                    breakStart = movDate.Add(absenceTime);
                                                }

                                                absenceTime = absenceTime.Add(-CheckIfCanAddAbsence(idEmployee, movDate, breakStart, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences));
                                                if (absenceTime.TotalMinutes <= 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The walk stops as soon as the budget is spent.
                                if (absenceTime.TotalMinutes <= 0)
                                {
                                    break;
                                }
                            }

                            if (absenceTime.TotalMinutes > 0)
                            {
                                // Any remaining time is placed starting one second after the last
                                // movement.
                                absenceStart = Convert.ToDateTime(todayMoviments.Rows[todayMoviments.Rows.Count - 1]["date"]).AddSeconds(1);
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
            }

            // The window is rebuilt on date's calendar day, keeping the clock times of
            // absenceStart and absenceEnd.
            DateTime correctStart = new DateTime(date.Year, date.Month, date.Day, absenceStart.Hour, absenceStart.Minute, absenceStart.Second);
            DateTime correctEnd = new DateTime(date.Year, date.Month, date.Day, absenceEnd.Hour, absenceEnd.Minute, absenceEnd.Second);

            // For Isento schedules, the window starts at absenceStart and lasts exactly
            // absenceTime.
            if (schedule.SchedulesDto.Isento)
            {
                correctStart = absenceStart;
                correctEnd = correctStart.Add(absenceTime);
            }

            // A start before StartOfDay moves to the next day, which covers shifts past midnight.
            // An end before the start is moved forward a day in the same way.
            if (correctStart < schedule.SchedulesDto.StartOfDay)
            {
                correctStart = correctStart.AddDays(1);
            }

            if (correctEnd < correctStart)
            {
                correctEnd = correctEnd.AddDays(1);
            }

            // Nothing is written when the remaining time has no whole hours or minutes; leftover
            // seconds alone are ignored.
            if (absenceTime.Hours == 0 && absenceTime.Minutes == 0)
            {
                return;
            }

            // The recorded length is absenceTime, whatever the window's span.
            CheckIfCanAddAbsence(idEmployee, correctStart, correctEnd, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences, absenceTime);
        }

        /// <summary>
        /// Checks if an employee has a schedule for a given date
        /// </summary>
        /// <param name="idEmployee">Employee ID</param>
        /// <param name="date">The date to check</param>
        /// <param name="dtSchedule">Output parameter for schedule data</param>
        /// <param name="changedSchedule">Output parameter indicating if schedule was changed</param>
        /// <param name="schoolSchedule">Output parameter indicating if it's a school schedule</param>
        /// <returns>True if employee has a schedule, false otherwise</returns>
        public bool HasEmployeeSchedule(string idEmployee, DateTime date, out DataTable dtSchedule, out bool changedSchedule, out bool schoolSchedule)
        {
            // A new Schedules object is created on each call; nothing is cached here.
            Schedules schedule = new Schedules(_logic);

            return schedule.HasEmployeeSchedule(idEmployee, date, out dtSchedule, out changedSchedule, out schoolSchedule);
        }

        /// <summary>
        /// Checks if the schedule data indicates an exempt employee
        /// </summary>
        /// <param name="dtSchedule">DataTable containing schedule information</param>
        /// <returns>True if the employee is exempt, false otherwise</returns>
        public bool IsEmployeeScheduleIsento(DataTable dtSchedule)
        {
            // Missing schedule data is treated as Isento.
            if (dtSchedule == null || dtSchedule.Rows.Count == 0)
            {
                return true;
            }

            // Only the first row's isento flag is read.
            return Convert.ToBoolean(dtSchedule.Rows[0]["isento"]);
        }
    }
}
