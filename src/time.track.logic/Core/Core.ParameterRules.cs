/*
 * Applies configurable attendance rules to one employee's day. It records absences for uncovered
 * fixed-schedule windows, early break exits, unpunched breaks and missing mandatory movements, and
 * it adjusts extra and effective work hours for break overruns, entry/exit tolerance, late dinners
 * and daily, weekly, monthly and yearly caps. The methods read the day's movements from a table
 * with "date" and "movimentType" columns and the settings from _logic.Parameters.ParametersDto.
 * Absences are passed to CheckIfCanAddAbsence, which accumulates them in the shared ref
 * dtAbsencessAdded and tsTotalAbsences. The extra-hour handlers overwrite or reduce the ref
 * tsExtraHours in place, so the result depends on the order in which the caller applies them.
 */
using log4net;
using time.track.logic.DAL;
using time.track.logic.Dtos;
using time.track.utils;
using Shared = time.track.utils.Shared;
using Utils = time.track.utils.Utils;
using System;
using System.Data;
using System.Windows.Forms;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Offers an absence when an exit movement falls before the permitted start of the break
        /// that GetCorrectBreak picks for that moment; nothing happens when no break matches.
        /// </summary>
        private void HandleBreakExit(string idEmployee, DateTime date, Schedules schedule, DateTime dateMoviment,
        ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            var currentBreak = GetCorrectBreak(schedule, dateMoviment);

            if (currentBreak != null)
            {
                // dateMoviment is passed by ref, so the comparison below uses whatever value
                // AdjustForFixedSchedule leaves in it.
                AdjustForFixedSchedule(schedule, date, ref dateMoviment, false);

                if (dateMoviment < currentBreak.StartEntryHour)
                {
                    // With ToleranceCountToEarlyExit set, the absence runs to the break's
                    // EntryHour, otherwise only to StartEntryHour. Example: StartEntryHour 12:50,
                    // EntryHour 13:00, exit at 12:30 gives 12:30–13:00 with the flag and
                    // 12:30–12:50 without it.
                    CheckIfCanAddAbsence(idEmployee, dateMoviment, _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? currentBreak.EntryHour : currentBreak.StartEntryHour
                        , "64696ecc-4ffd-4e76-b646-67b947444cbe", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                }
            }
        }
        /// <summary>
        /// Runs only when the employee is not on vacancies, FaultInCaseOfMissingFixedSchedule is
        /// set, the employee has a schedule, and the day is not a holiday or holidays count as
        /// normal days. The two fixed periods are checked independently, each only when its own
        /// Fixed flag is set, so both can add absences on the same day.
        /// </summary>
        private void HandleFixedSchedules(DataTable todayMoviments, DateTime date, bool isHoliday, bool onVacancies, Schedules schedule, string idEmployees,
        ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            if (!onVacancies && _logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule && schedule.SchedulesDto.EmployeeHasSchedule &&
                (!isHoliday || isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule))
            {
                if (todayMoviments.Rows.Count > 0)
                {
                    if (schedule.SchedulesDto.Fixed1)
                    {
                        ProcessFixedSchedule(todayMoviments, date, schedule.SchedulesDto.FixedStart1Date, schedule.SchedulesDto.FixedStop1Date, idEmployees, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }

                    if (schedule.SchedulesDto.Fixed2)
                    {
                        ProcessFixedSchedule(todayMoviments, date, schedule.SchedulesDto.FixedStart2Date, schedule.SchedulesDto.FixedStop2Date, idEmployees, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }
                }
                else if (todayMoviments.Rows.Count == 0)
                {
                    if (schedule.SchedulesDto.Fixed1)
                    {
                        ProcessFixedScheduleWithoutMovements(date, schedule.SchedulesDto.FixedStart1Date, schedule.SchedulesDto.FixedStop1Date, idEmployees, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }

                    if (schedule.SchedulesDto.Fixed2)
                    {
                        ProcessFixedScheduleWithoutMovements(date, schedule.SchedulesDto.FixedStart2Date, schedule.SchedulesDto.FixedStop2Date, idEmployees, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the day's movements and offers an absence for each stretch of [startFixedDate,
        /// stopFixedDate] in which the employee was out. problemFound records whether any offered
        /// stretch came back with a positive length; if none did, the final block checks whether
        /// the employee was out across the whole window.
        /// </summary>
        private void ProcessFixedSchedule(DataTable todayMoviments, DateTime date, DateTime startFixedDate, DateTime stopFixedDate, string idEmployees, Schedules schedule,
        ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            // A single movement cannot show presence through the window, so the whole fixed window
            // is offered and no movement is examined.
            if (todayMoviments.Rows.Count == 1)
            {
                CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                return;
            }

            bool problemFound = false;
            for (int i = 0; i < todayMoviments.Rows.Count; i++)
            {
                string movimentType = todayMoviments.Rows[i]["movimentType"].ToString();
                DateTime mDateTime = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"], false);

                // When IgnoreSecondsOfMovements is set, seconds are dropped only for the
                // comparisons; mDateTime keeps its seconds for building the Select filters below.
                DateTime dateToCompare = _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements ? SharedUtils.IgnoreSeconds(mDateTime) : mDateTime;

                if (SharedUtils.IsEntryMovement(movimentType, false))
                {
                    // An entry strictly inside the window means the employee was out before it.
                    // The gap starts at the first row that the filter returns between the window
                    // start and this entry, or at startFixedDate when there is no such row.
                    // Example: window 10:00–11:00 with a first movement that is an entry at 10:20
                    // gives 10:00–10:20.
                    if (dateToCompare > startFixedDate && dateToCompare < stopFixedDate)
                    {
                        // Subtracting one second keeps the entry row itself out of the filter, so
                        // it cannot be taken as its own start.
                        DataRow[] previousMoviment = todayMoviments.Select("date > '" + Utils.DateTimeToString(startFixedDate) + "' AND date <= '" +
                                                                           Utils.DateTimeToString(mDateTime.AddSeconds(-Constants.OneSecond)) + "'");
                        DateTime start = startFixedDate;
                        if (previousMoviment.Length > 0)
                        {
                            start = Convert.ToDateTime(previousMoviment[0]["date"]);
                        }

                        TimeSpan ts = CheckIfCanAddAbsence(idEmployees, start, dateToCompare, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        if (ts.TotalMinutes > 0)
                        {
                            problemFound = true;
                        }
                    }
                    else if (i == 0 && dateToCompare > stopFixedDate)
                    {
                        TimeSpan ts = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        if (ts.TotalMinutes > 0)
                        {
                            problemFound = true;
                        }
                    }
                }
                else if (SharedUtils.IsExitMovement(movimentType, false))
                {
                    // An exit inside the window opens a gap that ends at the first row the filter
                    // returns before stopFixedDate, or at stopFixedDate. Example: window
                    // 10:00–11:00, exit 10:15 and entry 10:40 give 10:15–10:40.
                    if (dateToCompare > startFixedDate && dateToCompare < stopFixedDate)
                    {
                        DataRow[] nextMoviment = todayMoviments.Select("date >= '" + Utils.DateTimeToString(mDateTime.AddSeconds(Constants.OneSecond)) + "' AND date < '" + Utils.DateTimeToString(stopFixedDate) + "'");
                        DateTime end = stopFixedDate;
                        if (nextMoviment.Length > 0)
                        {
                            end = Convert.ToDateTime(nextMoviment[0]["date"]);
                            // Advances past one extra row when a closing movement was found, so
                            // the loop does not evaluate the row after this exit as a separate
                            // entry and offer the same gap a second time.
                            i += 1;
                        }

                        TimeSpan ts = CheckIfCanAddAbsence(idEmployees, dateToCompare, end, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        if (ts.TotalMinutes > 0)
                        {
                            problemFound = true;
                        }
                    }
                    else if (i == todayMoviments.Rows.Count - 1 && dateToCompare < startFixedDate)
                    {
                        TimeSpan ts = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        if (ts.TotalMinutes > 0)
                        {
                            problemFound = true;
                        }
                    }
                }
            }

            // Handles a window that holds no movements at all. If the last movement at or before
            // the start is an exit and the first at or after the stop is an entry, the whole
            // window was spent out. Example: exit 09:50 and entry 11:10 around a 10:00–11:00
            // window give 10:00–11:00.
            if (!problemFound)
            {
                DataRow[] momentBeforeTheFixedDate = todayMoviments.Select("date <= '" + Utils.DateTimeToString(startFixedDate) + "'");
                if (momentBeforeTheFixedDate.Length > 0)
                {
                    // Takes the last of the rows the filter returns at or before the start and,
                    // below, the first of the rows returned at or after the stop.
                    string lastMovimentType = momentBeforeTheFixedDate[momentBeforeTheFixedDate.Length - 1]["movimentType"].ToString();
                    DataRow[] momentAfterTheFixedDate = todayMoviments.Select("date >= '" + Utils.DateTimeToString(stopFixedDate) + "'");
                    if (momentAfterTheFixedDate.Length > 0)
                    {
                        string firstMovimentType = momentAfterTheFixedDate[0]["movimentType"].ToString();
                        if (SharedUtils.IsExitMovement(lastMovimentType, false) && SharedUtils.IsEntryMovement(firstMovimentType, false))
                        {
                            CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Offers the whole fixed window first. When that call returns zero, it walks the absences
        /// already in dtAbsencessAdded and offers only the stretches between them, from
        /// startFixedDate up to stopFixedDate. Example: window 10:00–12:00 with an existing absence
        /// 10:30–11:00 offers 10:00–10:30 in the loop and 11:00–12:00 after it.
        /// </summary>
        private void ProcessFixedScheduleWithoutMovements(DateTime date, DateTime startFixedDate, DateTime stopFixedDate, string idEmployees, Schedules schedule, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            TimeSpan ts = CheckIfCanAddAbsence(idEmployees, startFixedDate, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
            if (ts.TotalMinutes == 0)
            {
                DateTime lastDateFound = startFixedDate;
                foreach (DataRow dr in dtAbsencessAdded.Rows)
                {
                    DateTime start = Convert.ToDateTime(dr["start"]);
                    if (lastDateFound < start)
                    {
                        CheckIfCanAddAbsence(idEmployees, lastDateFound, start, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }
                    // lastDateFound moves to each absence's stop, so the next gap is measured from
                    // the end of the previous absence.
                    lastDateFound = Convert.ToDateTime(dr["stop"]);
                }

                if (lastDateFound < stopFixedDate)
                {
                    CheckIfCanAddAbsence(idEmployees, lastDateFound, stopFixedDate, "64696ecc-4ffd-4e76-b646-67b947444cbc", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                }
            }
        }

        /// <summary>
        /// With AddAbsenceIfNoBreakMovements set and exactly two movements, every break that lies
        /// wholly between them and was never punched is offered as an absence. Holidays count only
        /// when they are treated as normal days for employees with a schedule.
        /// </summary>
        public void HandleAddAbsenceIfNoBreakMovements(string idEmployees, DataTable todayMoviments, bool isHoliday, bool onVacancies, Schedules schedule, DateTime date, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            if (_logic.Parameters.ParametersDto.AddAbsenceIfNoBreakMovements && todayMoviments.Rows.Count == 2)
            {
                if (!isHoliday || (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule))
                {
                    if (!onVacancies && schedule.SchedulesDto.EmployeeHasSchedule)
                    {
                        // Row 0 and row 1 are taken as the first and last movements. They are
                        // converted with Convert.ToDateTime, so IgnoreSecondsOfMovements does not
                        // apply here.
                        DateTime firstMomentMarked = Convert.ToDateTime(todayMoviments.Rows[0]["date"]);
                        DateTime lastMomentMarked = Convert.ToDateTime(todayMoviments.Rows[1]["date"]);
                        foreach (BreakDto breakSchedule in schedule.SchedulesDto.BreaksList)
                        {
                            if (firstMomentMarked < breakSchedule.EntryHour && lastMomentMarked > breakSchedule.ExitHour)
                            {
                                // When TsInterval exceeds TsDuration, the absence is cut to
                                // TsDuration from EntryHour, otherwise it runs to ExitHour.
                                // Example: EntryHour 12:00, TsInterval 2h and TsDuration 1h give
                                // 12:00–13:00.
                                CheckIfCanAddAbsence(idEmployees, breakSchedule.EntryHour, (breakSchedule.TsInterval > breakSchedule.TsDuration ?
                                    breakSchedule.EntryHour.Add(breakSchedule.TsDuration) : breakSchedule.ExitHour), "64696ecc-4ffd-4e76-b646-67b947444cbb",
                                    false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every exit followed by an entry, the time beyond the matching break's TsDuration is
        /// subtracted from extra hours and from full effective hours, each floored at zero.
        /// Exceptions are logged and swallowed, so the ref values may be left partly updated.
        /// </summary>
        public void HandleAddAbsenceIfBreakLongerThanDuration(DataTable todayMoviments, bool isHoliday, bool onVacancies, Schedules schedule, ref TimeSpan tsExtraHours,
        ref TimeSpan tsFullEffectiveWorkHours, ref TimeSpan tsEffectiveWorkHours, TimeSpan tsExpectedWorkHours, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            try
            {
                if (_logic.Parameters.ParametersDto.AddAbsenceIfBreakLongerThanDuration)
                {
                    if (!isHoliday || (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule))
                    {
                        if (!onVacancies && schedule.SchedulesDto.EmployeeHasSchedule && todayMoviments.Rows.Count > 2)
                        {
                            // Starting at row 1 means the pair made of the first two movements is
                            // never treated as a break.
                            for (int i = 1; i < todayMoviments.Rows.Count - 1; i++)
                            {
                                string mt1 = todayMoviments.Rows[i]["movimentType"].ToString();
                                string mt2 = todayMoviments.Rows[i + 1]["movimentType"].ToString();
                                if (SharedUtils.IsExitMovement(mt1, false) && SharedUtils.IsEntryMovement(mt2, false))
                                {
                                    DateTime exitCompany = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                    DateTime entryCompany = SharedUtils.GetDateTime(todayMoviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                    // The break is chosen by the exit time; pairs whose exit
                                    // matches no break are skipped.
                                    var currentBreak = GetCorrectBreak(schedule, exitCompany);
                                    if (currentBreak != null)
                                    {
                                        TimeSpan currentBreakTime = entryCompany - exitCompany;
                                        if (currentBreakTime > currentBreak.TsDuration)
                                        {
                                            // Example: TsDuration 1h, exit 12:00 and entry 13:20
                                            // give a 20-minute overrun, so extra hours of 30
                                            // minutes become 10 and full effective hours of 8:10
                                            // become 7:50.
                                            TimeSpan tsBreakOverrun = currentBreakTime - currentBreak.TsDuration;
                                            tsExtraHours = tsExtraHours.Add(-tsBreakOverrun);
                                            if (tsExtraHours.TotalMinutes < 0)
                                            {
                                                tsExtraHours = new TimeSpan();
                                            }

                                            tsFullEffectiveWorkHours = tsFullEffectiveWorkHours.Add(-tsBreakOverrun);
                                            if (tsFullEffectiveWorkHours.TotalMinutes < 0)
                                            {
                                                tsFullEffectiveWorkHours = new TimeSpan();
                                            }

                                            // Effective hours are overwritten only when the
                                            // reduced full figure drops below the expected hours;
                                            // otherwise tsEffectiveWorkHours keeps its value.
                                            if (tsFullEffectiveWorkHours < tsExpectedWorkHours)
                                            {
                                                tsEffectiveWorkHours = tsFullEffectiveWorkHours;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "", ex);
            }
        }

        /// <summary>
        /// Offers absences when an employee with a schedule made fewer movements than their
        /// parameters require. The two-movement rule is checked first, and because of the else-if
        /// the four-movement rule applies only when it is not set.
        /// </summary>
        public void HandleMandatoryMovements(string idEmployees, EmployeeParametersDto employeeParameters, DataTable todayMoviments, Schedules schedule,
        ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            if (schedule.SchedulesDto.EmployeeHasSchedule)
            {
                if (employeeParameters.MandatoryToMake2Movements)
                {
                    if (todayMoviments.Rows.Count == 1)
                    {
                        // Half the expected hours is taken by integer division of ticks, and the
                        // absence ends at ExitHourDate. Example: 8h expected and exit 18:00 give
                        // 14:00–18:00.
                        TimeSpan halfDayPeriodTime = TimeSpan.FromTicks(schedule.SchedulesDto.TsExpectedWorkHours.Ticks / Constants.Two);
                        DateTime startIntervalMissignMoviment = schedule.SchedulesDto.ExitHourDate.AddMinutes(-halfDayPeriodTime.TotalMinutes);
                        CheckIfCanAddAbsence(idEmployees, startIntervalMissignMoviment, schedule.SchedulesDto.ExitHourDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                        return;
                    }
                }
                else if (employeeParameters.MandatoryToMake4Movements)
                {
                    if (todayMoviments.Rows.Count == 1)
                    {
                        // With a single movement under the four-movement rule, the whole span from
                        // entry to exit is offered, and TsExpectedWorkHours is passed as the extra
                        // argument.
                        CheckIfCanAddAbsence(idEmployees, schedule.SchedulesDto.EntryHourDate, schedule.SchedulesDto.ExitHourDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences, schedule.SchedulesDto.TsExpectedWorkHours);
                        return;
                    }

                    // Two or three movements under the four-movement rule get the same half-day
                    // span ending at ExitHourDate as the two-movement rule.
                    if ((todayMoviments.Rows.Count == 2 || todayMoviments.Rows.Count == 3))
                    {
                        TimeSpan halfDayPeriodTime = TimeSpan.FromTicks(schedule.SchedulesDto.TsExpectedWorkHours.Ticks / Constants.Two);
                        DateTime startIntervalMissignMoviment = schedule.SchedulesDto.ExitHourDate.AddMinutes(-halfDayPeriodTime.TotalMinutes);
                        CheckIfCanAddAbsence(idEmployees, startIntervalMissignMoviment, schedule.SchedulesDto.ExitHourDate, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                    }
                }
            }
        }

        /// <summary>
        /// When the rule is enabled and the employee has a schedule and is not Isento, the extra
        /// hours are replaced by the time worked outside the schedule. That time is counted from
        /// entries made before the entry tolerance window and from exits made after the exit
        /// tolerance window.
        /// </summary>
        public void HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(DataTable todayMoviments, bool isHoliday, Schedules schedule, ref TimeSpan tsExtraHours)
        {
            if (_logic.Parameters.ParametersDto.AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours && !schedule.SchedulesDto.Isento && schedule.SchedulesDto.EmployeeHasSchedule && todayMoviments.Rows.Count > 0)
            { 
            if (!isHoliday || (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule))
                {
                    if (schedule.SchedulesDto.EmployeeHasSchedule && todayMoviments.Rows.Count > 0)
                    {
                        // Resetting here discards any extra hours that were computed before this
                        // call.
                        tsExtraHours = new TimeSpan();
                        for (int i = 0; i < todayMoviments.Rows.Count; i++)
                        {
                            DateTime movDate = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                            string typeMvt = todayMoviments.Rows[i]["movimentType"].ToString();
                            if (SharedUtils.IsEntryMovement(typeMvt, false))
                            {
                                // An early entry counts until EntryHourDate, or until the next
                                // movement when that movement is an exit made before
                                // EntryHourDate. Example: entry 07:00 with EntryHourDate 09:00
                                // adds 2h, while entry 07:00 and exit 08:00 add only 1h.
                                if (movDate < schedule.SchedulesDto.StartEntryHourDate)
                                {
                                    DateTime extraEnd = schedule.SchedulesDto.EntryHourDate;
                                    if (i + 1 < todayMoviments.Rows.Count)
                                    {
                                        DateTime nextMovDate = SharedUtils.GetDateTime(todayMoviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                        string nextTypeMvt = todayMoviments.Rows[i + 1]["movimentType"].ToString();
                                        if (nextMovDate < schedule.SchedulesDto.EntryHourDate && SharedUtils.IsExitMovement(nextTypeMvt, false))
                                        {
                                            extraEnd = nextMovDate;
                                        }
                                    }
                                    tsExtraHours = tsExtraHours.Add(extraEnd - movDate);
                                }
                            }
                            else if (SharedUtils.IsExitMovement(typeMvt, false))
                            {
                                // A late exit counts from ExitHourDate, or from the previous
                                // movement when that movement is an entry made after ExitHourDate.
                                // Example: ExitHourDate 18:00, StopExitHourDate 18:15 and exit
                                // 19:30 add 1h30.
                                if (movDate > schedule.SchedulesDto.StopExitHourDate)
                                {
                                    DateTime extraStart = schedule.SchedulesDto.ExitHourDate;
                                    if (i > 0)
                                    {
                                        DateTime prevMovDate = SharedUtils.GetDateTime(todayMoviments.Rows[i - 1]["date"],
                                            _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                                        string prevTypeMvt = todayMoviments.Rows[i - 1]["movimentType"].ToString();
                                        if (prevMovDate > schedule.SchedulesDto.ExitHourDate && SharedUtils.IsEntryMovement(prevTypeMvt, false))
                                        {
                                            extraStart = prevMovDate;
                                        }
                                    }
                                    tsExtraHours = tsExtraHours.Add(movDate - extraStart);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts Constants.OneHourToDiscount hours from positive extra hours once, when a
        /// movement falls at or after hour 20 or on a different day of the month than the first
        /// movement. The result is floored at zero.
        /// </summary>
        public void HandleDiscountOneHourDinnerAfter20h(DataTable todayMoviments, ref TimeSpan tsExtraHours)
        {
            if (_logic.Parameters.ParametersDto.DiscountOneHourDinnerAfter20h && tsExtraHours.TotalSeconds > 0)
            {
                try
                {
                    DateTime date = DateTime.Now;
                    for (int i = 0; i < todayMoviments.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            date = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"],
                                _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                        }
                        DateTime dt = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"],
                            _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                        // Only the Day component is compared with the first movement's date.
                        // Example: first movement at 09:00 and a later one at 01:30 on the next
                        // day trigger the discount. The break keeps the discount to a single
                        // subtraction.
                        if (dt.Hour >= 20 || dt.Day != date.Day)
                        {
                            tsExtraHours = tsExtraHours.Subtract(TimeSpan.FromHours(Constants.OneHourToDiscount));
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Shared.Log.Error((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "Error discountOneHourDinnerAfter20h, for employee(id):  ", ex);
                }

                // The floor at zero also runs after a logged exception.
                if (tsExtraHours.TotalSeconds < 0)
                {
                    tsExtraHours = new TimeSpan();
                }
            }
        }
        /// <summary>
        /// Recomputes effective hours from the full effective hours by removing the tolerance time
        /// that was actually used. It takes out the minutes between an early movement and
        /// EntryHourDate, and between ExitHourDate and a late movement, and then caps the result at
        /// the expected hours. Half holidays qualify as well as normal days.
        /// </summary>
        public void HandleToleranceTimeDoesNotCountToEffectiveHours(ref TimeSpan tsEffectiveWorkHours, Schedules schedule, bool isHoliday, bool halfHoliday,
        TimeSpan tsFullEffectiveWorkHours, DataTable todayMoviments, TimeSpan tsExpectedWorkHours)
        {
            if (_logic.Parameters.ParametersDto.ToleranceTimeDoesNotCountToEffectiveHours && !schedule.SchedulesDto.Isento && (!isHoliday || isHoliday & halfHoliday ||
                (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule)))
            {
                if (schedule.SchedulesDto.EmployeeHasSchedule)
                {
                    try
                    {
                        TimeSpan auxEffective = tsFullEffectiveWorkHours;
                        for (int i = 0; i < todayMoviments.Rows.Count; i++)
                        {
                            DateTime dateMov = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"],
                                _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                            // The movement type is not checked, so any movement that falls inside
                            // the entry or exit tolerance window is counted.
                            if (dateMov >= schedule.SchedulesDto.StartEntryHourDate &&
                                dateMov <= schedule.SchedulesDto.StopEntryHourDate)
                            {
                                double differenceMinuteIn = (schedule.SchedulesDto.EntryHourDate - dateMov).TotalMinutes;
                                if (differenceMinuteIn > 0)
                                {
                                    auxEffective = auxEffective.Subtract(TimeSpan.FromMinutes(differenceMinuteIn));
                                }
                            }

                            if (dateMov >= schedule.SchedulesDto.StartExitHourDate &&
                                dateMov <= schedule.SchedulesDto.StopExitHourDate)
                            {
                                double differenceMinuteOut =
                                    (dateMov - schedule.SchedulesDto.ExitHourDate).TotalMinutes;
                                if (differenceMinuteOut > 0)
                                {
                                    auxEffective = auxEffective.Subtract(TimeSpan.FromMinutes(differenceMinuteOut));
                                }
                            }
                        }

                        // Example: full 8:20, entry 08:50 against EntryHourDate 09:00 and exit
                        // 18:10 against ExitHourDate 18:00 remove 20 minutes and leave 8:00, which
                        // an 8h expected value does not cut further.
                        if (auxEffective > tsExpectedWorkHours)
                        {
                            auxEffective = tsExpectedWorkHours;
                        }
                        tsEffectiveWorkHours = auxEffective;
                    }
                    catch (Exception ex)
                    {
                        Shared.Log.Error((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "Error extraHoursDiscountTolerancePeriod:  ", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Applies up to five caps in sequence, each of which can only lower tsExtraHours. There is
        /// a per-day cap for working days and another for days without a schedule or holidays. The
        /// weekly, monthly and yearly caps add today's minutes to the "HoursExtra" minutes already
        /// stored by GetWorkResume for earlier days in the period.
        /// </summary>
        public void HandleExtraHoursLimits(DateTime date, ref TimeSpan tsExtraHours, bool isHoliday, Schedules schedule, string idEmployees)
        {
            if (_logic.Parameters.ParametersDto.MaxExtraHoursWorkDays > 0 && schedule.SchedulesDto.EmployeeHasSchedule)
            {
                if (!isHoliday || (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule))
                {
                    if (tsExtraHours.TotalMinutes > 0)
                    {
                        // Limits are configured in hours and converted to minutes through
                        // Constants.SixtyMinutes.
                        int maxExtraMinutesWorkDays = _logic.Parameters.ParametersDto.MaxExtraHoursWorkDays * Constants.SixtyMinutes;
                        if (tsExtraHours.TotalMinutes > maxExtraMinutesWorkDays)
                        {
                            tsExtraHours = TimeSpan.FromMinutes(maxExtraMinutesWorkDays);
                        }
                    }
                }
            }

            int maxExtraHoursInMinutes;
            // A holiday treated as a normal day can pass both this cap and the working-day cap,
            // and the smaller limit then wins.
            if (_logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays > 0 && (!schedule.SchedulesDto.EmployeeHasSchedule || isHoliday) && tsExtraHours.TotalMinutes > 0)
            {
                maxExtraHoursInMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursNotWorkDays * Constants.SixtyMinutes;
                if (tsExtraHours.TotalMinutes > maxExtraHoursInMinutes)
                {
                    tsExtraHours = TimeSpan.FromMinutes(maxExtraHoursInMinutes);
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursWeek > 0 && tsExtraHours.TotalMinutes > 0)
            {
                maxExtraHoursInMinutes = _logic.Parameters.ParametersDto.MaxExtraHoursWeek * Constants.SixtyMinutes;
                // The week starts on Sunday because DayOfWeek counts Sunday as zero. The range is
                // cut to one second before today's midnight, so only earlier days are summed.
                // Example: a 600-minute limit with 540 minutes already stored and 90 today cuts
                // today to 60 minutes.
                DateTime dateFrom = date.Date.AddDays(-(int)date.DayOfWeek);
                DateTime dateTo = dateFrom.AddDays(Constants.SevenDaysOfWeek).AddSeconds(-Constants.OneSecond);
                if (dateTo > date)
                {
                    dateTo = date.Date.AddSeconds(-Constants.OneSecond);
                }
                DataTable dt = _logic.DbMethods.GetWorkResume(dateFrom, dateTo, idEmployees, "", false, false, false, false, false, false);
                int auxMinExtra = Constants.ZeroMinutes;
                foreach (DataRow dr in dt.Rows)
                {
                    auxMinExtra += int.Parse(dr["HoursExtra"].ToString());
                }

                if (auxMinExtra + tsExtraHours.TotalMinutes > maxExtraHoursInMinutes)
                {
                    // Math.Max keeps today's extra hours at zero when earlier days have already
                    // exceeded the limit.
                    int iLimit = Math.Max(maxExtraHoursInMinutes - auxMinExtra, 0);
                    tsExtraHours = TimeSpan.FromMinutes(iLimit);
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursMonth > 0 && tsExtraHours.TotalMinutes > 0)
            {
                int limitMaxExtraHours = _logic.Parameters.ParametersDto.MaxExtraHoursMonth * Constants.SixtyMinutes;
                // The month range runs from the first day of the month and is clipped to the end
                // of the previous day, in the same way as the week.
                DateTime dtFromMonth = new DateTime(date.Year, date.Month, Constants.FirstDayOfMonth, 0, 0, 0);
                DateTime dtToMonth = dtFromMonth.AddMonths(Constants.OneMonth).AddSeconds(-Constants.OneSecond);
                if (dtToMonth > date)
                {
                    dtToMonth = date.Date.AddSeconds(-Constants.OneSecond);
                }
                DataTable dtMonth = _logic.DbMethods.GetWorkResume(dtFromMonth, dtToMonth, idEmployees, "", false, false, false, false, false, false);
                int auxMinExtraMonth = Constants.ZeroMinutes;
                foreach (DataRow dr in dtMonth.Rows)
                {
                    auxMinExtraMonth += int.Parse(dr["HoursExtra"].ToString());
                }

                if (auxMinExtraMonth + tsExtraHours.TotalMinutes > limitMaxExtraHours)
                {
                    int iLimit = Math.Max(limitMaxExtraHours - auxMinExtraMonth, 0);
                    tsExtraHours = TimeSpan.FromMinutes(iLimit);
                }
            }

            if (_logic.Parameters.ParametersDto.MaxExtraHoursYear > 0 && tsExtraHours.TotalMinutes > 0)
            {
                int limitMaxExtraHours = _logic.Parameters.ParametersDto.MaxExtraHoursYear * Constants.SixtyMinutes;
                // The year range starts on 1 January and is clipped the same way, so the yearly
                // cap compares today's minutes against everything stored earlier in the year.
                DateTime dtFromMonth = new DateTime(date.Year, Constants.FirstMonthOfYear, Constants.FirstDayOfMonth, 0, 0, 0);
                DateTime dtToMonth = dtFromMonth.AddYears(Constants.OneYear).AddSeconds(-Constants.OneSecond);
                if (dtToMonth > date)
                {
                    dtToMonth = date.Date.AddSeconds(-Constants.OneSecond);
                }
                DataTable dtMonth = _logic.DbMethods.GetWorkResume(dtFromMonth, dtToMonth, idEmployees, "", false, false, false, false, false, false);
                int auxMinExtraMonth = Constants.ZeroMinutes;
                foreach (DataRow dr in dtMonth.Rows)
                {
                    auxMinExtraMonth += int.Parse(dr["HoursExtra"].ToString());
                }

                if (auxMinExtraMonth + tsExtraHours.TotalMinutes > limitMaxExtraHours)
                {
                    int iLimit = Math.Max(limitMaxExtraHours - auxMinExtraMonth, 0);
                    tsExtraHours = TimeSpan.FromMinutes(iLimit);
                }
            }
        }
    }
}
