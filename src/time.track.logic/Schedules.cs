/*
 * Resolves which work schedule applies to an employee on a given day, or to a clock movement, and
 * works out the concrete time window and tolerance dates for it. Each constructor fills
 * SchedulesDto. It starts from the defaults in InitialiseClassVariables, then HasEmployeeSchedule
 * looks for a schedule change first, then the normal schedule, then a school scale built as a
 * synthetic row. BindClassVariables maps the chosen row, and BindDate turns its clock times into
 * dates. To do that, BindDate may build Schedules objects for the neighbouring days.
 * LoadScheduleBreaks must run after BindDate, because it anchors break times to the
 * StartOfDay/EndOfDay window that BindDate computes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using time.track.logic.Dtos;
using time.track.logic.Resources.Localization;
using time.track.utils;
using time.track.utils.Shared;

namespace time.track.logic
{
    public class Schedules
    {
        private readonly Logic _logic;
        /// <summary>
        /// Holds the state every method reads and writes. BindClassVariables replaces this whole
        /// object, so any field set before a bind must be set again afterwards.
        /// </summary>
        public ScheduleDto SchedulesDto { get; set; }
        public ScheduleDto SchedulesDayBefore { get; set; }
        public ScheduleDto SchedulesDayAfter { get; set; }

        /// <summary>
        /// Starts from a bare ScheduleDto rather than the defaults from InitialiseClassVariables,
        /// and loads nothing.
        /// </summary>
        public Schedules(Logic logic)
        {
            _logic = logic;
            SchedulesDto = new ScheduleDto();
        }

        /// <summary>
        /// Loads a schedule by its own id, with no employee or date. The breaks and the day window
        /// are not computed here.
        /// </summary>
        public Schedules(Logic logic, string idSchedules)
        {
            _logic = logic;
            InitialiseClassVariables();
            // This DTO only survives when no row is found below, because BindClassVariables
            // replaces it with the mapped row.
            SchedulesDto = _logic.DbMethods.GetScheduleDto(Guid.Parse(idSchedules));
            DataTable getSchedule = _logic.DbMethods.GetSchedule(idSchedules);
            if (getSchedule == null || getSchedule.Rows.Count == 0)
            {
                Log.Error("Error on load Schedules(" + idSchedules + ")");
                SchedulesDto.EmployeeHasSchedule = false;
                SchedulesDto.IsEmpty = true;
                return;
            }

            BindClassVariables(getSchedule.Rows[0]);
            // The mapped id is compared with the one requested. A mismatch leaves the object
            // flagged as having no schedule, even though a row was bound.
            if (SchedulesDto.IdSchedules.ToString() != idSchedules)
            {
                SchedulesDto.EmployeeHasSchedule = false;
                SchedulesDto.IsEmpty = true;
            }
            else
                SchedulesDto.EmployeeHasSchedule = true;
        }

        /// <summary>
        /// Shortcut that binds only the schedule row for the day. Because loadDetails and
        /// loadBreaks are false, the window dates and breaks keep whatever the mapping or the
        /// defaults gave.
        /// </summary>
        public Schedules(Logic logic, string idEmployee, DateTime date) : this(
            logic, idEmployee, date, false, false, true, false)
        {
        }

        /// <summary>
        /// Builds from the cached schedule table in Parameters.AllAuxTab instead of querying per
        /// employee. The caller supplies the previous day's Schedules, so BindDate does not load it
        /// again.
        /// </summary>
        public Schedules(Logic logic, string idEmployee, string idSchedules, DateTime date,
            Schedules dayBefore, bool changes)
        {
            _logic = logic;
            InitialiseClassVariables();
            SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
            SchedulesDto.Date = date;

            // Neither of these two ids is looked up. The first is the same id that
            // InitialiseClassVariables assigns and BindClassVariables treats as empty, so the
            // object keeps its no-schedule defaults but still gets its day window computed below.
            if (idSchedules != "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af" &&
                idSchedules != "00000000-0000-0000-0000-000000000000")
            {
                DataRow[] dataRows = _logic.Parameters.AllAuxTab.Schedules.Select("idSchedules = '" + idSchedules + "'");
                if (dataRows != null && dataRows.Length > 0)
                {
                    BindClassVariables(dataRows[0]);
                    SchedulesDto.ChangedSchedule = changes;
                    SchedulesDto.SchoolSchedule = false;
                    SchedulesDto.EmployeeHasSchedule = true;
                    // Set again because BindClassVariables replaced SchedulesDto and the mapped
                    // row carries no employee or date.
                    SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
                    SchedulesDto.Date = date;
                }
            }

            // The previous day comes from the dayBefore argument, but the next day is not ignored.
            // If this day has no schedule, BindDate may still build the following day's Schedules
            // to close the window.
            BindDate(true, false, dayBefore);
            // Reads breaks from the cached Breaks table (fromDatabase false), matching the cached
            // schedule source used above.
            LoadScheduleBreaks(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay, false);
        }

        /// <summary>
        /// Main constructor. isMovement switches to locating the schedule whose window contains the
        /// timestamp, which may belong to the previous or next day. Otherwise the schedule for the
        /// calendar day is bound, and details and breaks are optional.
        /// </summary>
        public Schedules(Logic logic, string idEmployee, DateTime date, bool loadDetails,
                            bool loadBreaks, bool ignoreDayBeforeAndAfter, bool isMovement)
        {
            _logic = logic;
            InitialiseClassVariables();

            SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
            // Only the date part is kept here, but HasEmployeeSchedule below still receives the
            // full timestamp.
            SchedulesDto.Date = date.Date;
            if (isMovement)
            {
                // The movement path computes its own window and never loads breaks, whatever
                // loadBreaks says.
                GetScheduleFromMovementDate(date);
                return;
            }
            else if (HasEmployeeSchedule(idEmployee, date, out DataTable dtSchedule, out bool changedSchedule, out bool schoolSchedule))
            {
                BindClassVariables(dtSchedule.Rows[0]);
                SchedulesDto.ChangedSchedule = changedSchedule;
                SchedulesDto.SchoolSchedule = schoolSchedule;
                SchedulesDto.EmployeeHasSchedule = true;
                SchedulesDto.IdEmployees = Guid.Parse(idEmployee);
                SchedulesDto.Date = date.Date;
            }

            if (loadDetails)
            {
                // The same flag is passed for both neighbours, so the window is either adjusted
                // against both adjacent days or against neither.
                BindDate(ignoreDayBeforeAndAfter, ignoreDayBeforeAndAfter, null);
            }

            if (loadBreaks)
            {
                // Must follow BindDate. Without it StartOfDay/EndOfDay still hold the defaults and
                // break times would be anchored to the wrong day.
                LoadScheduleBreaks(SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
            }
        }

        /// <summary>
        /// Finds which day's schedule a timestamp belongs to. Example with a day that changes at
        /// 06:00: a movement at 03:00 on day D first tests D, whose window runs from D 06:00 to D+1
        /// 05:59:59. The movement is before the start, so D-1 is tried, whose window runs to D
        /// 05:59:59, and D-1 is bound.
        /// </summary>
        private void GetScheduleFromMovementDate(DateTime movementDate)
        {
            DateTime startOfDay = movementDate.Date;
            // This calendar-day window is only the fallback bounds used when the first check finds
            // no schedule.
            DateTime endOfDay = SharedUtils.GetEndDay(startOfDay);

            // Check if movement is within current day's schedule
            if (CheckAndInitializeSchedule(movementDate, movementDate, ref startOfDay, ref endOfDay))
                return;

            // If not, check adjacent days
            if (movementDate > endOfDay || movementDate < startOfDay)
            {
                // When a schedule was found but the movement falls outside it, the ref values now
                // hold that schedule's window, so only one neighbouring day needs testing.
                DateTime adjacentDate = movementDate > endOfDay ? movementDate.AddDays(1) : movementDate.AddDays(-1);
                CheckAndInitializeSchedule(movementDate, adjacentDate, ref startOfDay, ref endOfDay);
                return;
            }

            // Reached when the window still contains the movement, which in practice means no
            // schedule was found for the movement's own day. Both neighbours are then tried, the
            // previous day first.
            DateTime previousDate = movementDate.AddDays(-1);
            DateTime nextDate = movementDate.AddDays(1);

            if (!CheckAndInitializeSchedule(movementDate, previousDate, ref startOfDay, ref endOfDay))
            {
                CheckAndInitializeSchedule(movementDate, nextDate, ref startOfDay, ref endOfDay);
            }
        }

        /// <summary>
        /// Returns true only if the day has a schedule and the movement lies inside its window,
        /// inclusive at both ends. When a schedule exists, startOfDay/endOfDay are overwritten even
        /// if the movement is outside, and the caller relies on that.
        /// </summary>
        private bool CheckAndInitializeSchedule(DateTime movementDate, DateTime scheduleDate, ref DateTime startOfDay, ref DateTime endOfDay)
        {
            if (HasEmployeeSchedule(SchedulesDto.IdEmployees.ToString(),
                                    scheduleDate,
                                    out DataTable dtSchedule,
                                    out bool changedSchedule,
                                    out bool schoolSchedule))
            {
                // These columns exist because HasEmployeeSchedule always passes its result through
                // AddColumnsStartAndEndOfDay.
                startOfDay = Convert.ToDateTime(dtSchedule.Rows[0]["startOfDay"]);
                endOfDay = Convert.ToDateTime(dtSchedule.Rows[0]["endOfDay"]);

                if (movementDate >= startOfDay && movementDate <= endOfDay)
                {
                    BindClassVariables(dtSchedule.Rows[0]);
                    // Date becomes the schedule's own day, not the movement's, so a 03:00 movement
                    // bound to the previous day carries the previous date.
                    SchedulesDto.Date = scheduleDate.Date;
                    SchedulesDto.ChangedSchedule = changedSchedule;
                    SchedulesDto.SchoolSchedule = schoolSchedule;
                    SchedulesDto.EmployeeHasSchedule = true;
                    // Both neighbours are ignored here, so the window is not adjusted against
                    // adjacent days.
                    BindDate(true, true, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Priority is schedule change, then normal schedule, then school scale, and the first
        /// source that yields a row wins. On false, dtSchedule is an empty table and both flags are
        /// false.
        /// </summary>
        public bool HasEmployeeSchedule(string idEmployee, DateTime date, out DataTable dtSchedule, out bool changedSchedule, out bool schoolSchedule)
        {
            dtSchedule = new DataTable();
            changedSchedule = false;
            schoolSchedule = false;
            DataTable dtScheduleAux = _logic.DbMethods.GetEmployeeScheduleFromDate(idEmployee, date);
            DataTable dtChangeAux = _logic.DbMethods.GetEmployeeScheduleChangeFromDate(idEmployee, date);
            bool employeeHasNormalSchedule = GetHasNormalSchedule(dtScheduleAux);
            // Only the first change row is used, and a change whose target schedule cannot be
            // loaded falls through to the normal schedule.
            if (GetHasSchedulesChanges(dtChangeAux))
            {
                string idScheduleAfter = dtChangeAux.Rows[0]["idScheduleAfter"].ToString();
                DataTable dtScheduleChangeAux = _logic.DbMethods.GetSchedule(idScheduleAfter);
                if (dtScheduleChangeAux != null && dtScheduleChangeAux.Rows.Count > 0)
                {
                    changedSchedule = true;
                    dtSchedule = AddColumnsStartAndEndOfDay(dtScheduleChangeAux.Copy(), date);
                    return true;
                }
            }

            if (employeeHasNormalSchedule)
            {
                // Copy keeps the columns added next out of the table returned by DbMethods.
                dtSchedule = AddColumnsStartAndEndOfDay(dtScheduleAux.Copy(), date);
                return true;
            }

            // A failure while building the school schedule is logged with only the client id (in
            // cloud mode) and results in false rather than an exception.
            try
            {
                DataTable dtEmployeeSchoolSchedule = _logic.DbMethods.GetSchoolSchedulesScalesByEmployeeAndDate(idEmployee, date);
                if (dtEmployeeSchoolSchedule != null && dtEmployeeSchoolSchedule.Rows.Count > 0)
                    return LoadSchoolSchedule(date, dtEmployeeSchoolSchedule, ref schoolSchedule, ref dtSchedule);
            }
            catch (Exception e)
            {
                Log.Error($"{(_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "")}", e);
            }

            return false;
        }

        /// <summary>
        /// Adds the startOfDay/endOfDay columns to the first row only. Example: with
        /// hourToChangeDay 06:00 and startPreviousDay false, the row gets D 06:00 to D+1 05:59:59.
        /// With startPreviousDay true it gets D-1 06:00 to D 05:59:59. An empty or null table is
        /// returned unchanged.
        /// </summary>
        public DataTable AddColumnsStartAndEndOfDay(DataTable dtSchedule, DateTime date)
        {
            if (dtSchedule == null || dtSchedule.Rows.Count == 0)
            {
                return dtSchedule;
            }

            if (!dtSchedule.Columns.Contains("startOfDay"))
            {
                dtSchedule.Columns.Add("startOfDay", typeof(DateTime));
            }

            if (!dtSchedule.Columns.Contains("endOfDay"))
            {
                dtSchedule.Columns.Add("endOfDay", typeof(DateTime));
            }

            DataRow drSchedule = dtSchedule.Rows[0];
            // Rebuilt from the date parts so any time on the passed date is dropped.
            DateTime startOfDay = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // The empty-schedule id has no change-of-day hour, so its window stays midnight to
            // 23:59:59.
            if (drSchedule["idSchedules"].ToString() != "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af")
            {
                DateTime hourToChangeDay = Convert.ToDateTime(drSchedule["hourToChangeDay"]);
                bool startPreviousDay = SharedUtils.GetBool(drSchedule["startPreviousDay"], false);
                // Only hour and minute are taken. Seconds in hourToChangeDay are ignored.
                startOfDay = startOfDay.AddHours(hourToChangeDay.Hour).AddMinutes(hourToChangeDay.Minute);
                if (startPreviousDay)
                {
                    startOfDay = startOfDay.AddDays(-1);
                }
            }

            // Windows are inclusive, so the end is one second before the next start.
            DateTime endOfDay = startOfDay.AddDays(1).AddSeconds(-1);
            drSchedule["startOfDay"] = startOfDay;
            drSchedule["endOfDay"] = endOfDay;
            return dtSchedule;
        }

        private bool GetHasSchedulesChanges(DataTable dtChangeAux)
        {
            if (dtChangeAux == null || dtChangeAux.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        private bool GetHasNormalSchedule(DataTable dtSchAux)
        {
            // The first row only counts if its id is not the empty-schedule id that
            // InitialiseClassVariables uses.
            if (dtSchAux == null || dtSchAux.Rows.Count == 0 ||
                dtSchAux.Rows[0]["idSchedules"].ToString() == "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds BreaksList from scratch, so calling it twice does not duplicate breaks. It
        /// stays empty when the employee has no schedule or no break rows exist.
        /// </summary>
        public void LoadScheduleBreaks(DateTime startOfDay, DateTime endOfDay, bool fromDatabase = true)
        {
            SchedulesDto.BreaksList = new List<BreakDto>();

            if (!SchedulesDto.EmployeeHasSchedule)
                return;

            DataRow[] breaks;
            if (fromDatabase)
            {
                DataTable breaksDataTable = _logic.DbMethods.getSchedulesBreaks(SchedulesDto.IdSchedules.ToString());
                if (breaksDataTable == null || breaksDataTable.Rows.Count == 0)
                    return;

                breaks = breaksDataTable.Select();
            }
            else
            {
                breaks = _logic.Parameters.AllAuxTab.Breaks.Select(
                    string.Format("idSchedules = '{0}'", SchedulesDto.IdSchedules));
            }

            if (breaks == null || breaks.Length == 0)
                return;

            foreach (DataRow breakDr in breaks)
            {
                string idBreak = breakDr["idBreaks"].ToString();
                DateTime duration = Convert.ToDateTime(breakDr["duration"]);
                // The break's clock times are passed to SharedUtils.CorrectDate with the day
                // window, so breaks follow a window that crosses midnight.
                DateTime exitHour = SharedUtils.CorrectDate(
                    Convert.ToDateTime(breakDr["exitHour"]), startOfDay, endOfDay);
                // Tolerances are durations stored as times of day. Example: exitHour 12:00 with
                // startEntryHour 00:10 and stopEntryHour 00:20 gives 11:50 to 12:20.
                DateTime startEntryHour = exitHour.Add(-Convert.ToDateTime(breakDr["startEntryHour"]).TimeOfDay);
                DateTime stopEntryHour = exitHour.Add(Convert.ToDateTime(breakDr["stopEntryHour"]).TimeOfDay);
                DateTime entryHour = SharedUtils.CorrectDate(
                    Convert.ToDateTime(breakDr["entryHour"]), startOfDay, endOfDay);
                DateTime startExitHour = entryHour.Add(-Convert.ToDateTime(breakDr["startExitHour"]).TimeOfDay);
                DateTime stopExitHour = entryHour.Add(Convert.ToDateTime(breakDr["stopExitHour"]).TimeOfDay);
                bool countToRemoveLunchHour = SharedUtils.GetBool(breakDr["countToRemoveLunchHour"], false);
                bool proccessTimeAndMovs = SharedUtils.GetBool(breakDr["proccessTimeAndMovs"], false);
                // Gap between the two break times. Example: 12:00 and 13:00 gives one hour, while
                // tsDuration is the configured duration field.
                TimeSpan tsInterval = entryHour - exitHour;
                TimeSpan tsDuration = duration.TimeOfDay;
                SchedulesDto.BreaksList.Add(new BreakDto
                {
                    IdBreaks = idBreak,
                    Duration = duration,
                    EntryHour = exitHour,
                    ExitHour = entryHour,
                    StartEntryHour = startEntryHour,
                    StopEntryHour = stopEntryHour,
                    StartExitHour = startExitHour,
                    StopExitHour = stopExitHour,
                    CountToRemoveLunchHour = countToRemoveLunchHour,
                    ProccessTimeAndMovs = proccessTimeAndMovs,
                    TsInterval = tsInterval,
                    TsDuration = tsDuration
                });
            }
        }

        /// <summary>
        /// Builds the short label shown for the day. An exempt schedule shows its minimum work
        /// hours, and any other schedule shows entry and exit.
        /// </summary>
        public string GetStartStopSchedule()
        {
            if (!SchedulesDto.EmployeeHasSchedule || SchedulesDto.IsEmpty)
            {
                return Resx.WithoutSchedule;
            }

            if (SchedulesDto.Isento)
            {
                return Resx.Free + " " + Utils.DateTimeToStringOnlyHourAbbreviated(SchedulesDto.MinWorkHours);
            }

            return Utils.DateTimeToStringOnlyHourAbbreviated(SchedulesDto.EntryHour) + " - " +
                   Utils.DateTimeToStringOnlyHourAbbreviated(SchedulesDto.ExitHour);
        }

        /// <summary>
        /// Defaults for "no schedule". BindClassVariables recognises this IdSchedules value and
        /// sets IsEmpty from it, so the two must stay identical.
        /// </summary>
        private void InitialiseClassVariables()
        {
            SchedulesDto = new ScheduleDto
            {
                IdEmployees = Oids.idEmployee,
                Date = SharedUtils.GetMinimunDate(),
                EmployeeHasSchedule = false,
                IsEmpty = true,
                ChangedSchedule = false,
                SchoolSchedule = false,
                IdSchedules = Guid.Parse("0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af"),
                Name = Resx.WithoutSchedule,
                MinWorkHours = SharedUtils.GetMinimunDate(),
                TsExpectedWorkHours = TimeSpan.Zero,
                EntryHour = SharedUtils.GetMinimunDate(),
                ExitHour = SharedUtils.GetMinimunDate(),
                StartEntryHour = SharedUtils.GetMinimunDate(),
                StopEntryHour = SharedUtils.GetMinimunDate(),
                StartExitHour = SharedUtils.GetMinimunDate(),
                StopExitHour = SharedUtils.GetMinimunDate(),
                Isento = false,
                WeekSchedule = false,
                Color = "White",
                TextColor = "Black",
                Abbreviation = string.Empty,
                IgnoreBreakHours = false,
                MinWeekWorkHours = SharedUtils.GetMinimunDate(),
                HourToChangeDay = SharedUtils.GetMinimunDate(),
                StartPreviousDay = false,
                Code = string.Empty,
                IsentoBreakTime = SharedUtils.GetMinimunDate(),
                TsIsentoBreakTime = TimeSpan.Zero,
                Fixed1 = false,
                FixedStart1 = SharedUtils.GetMinimunDate(),
                FixedStop1 = SharedUtils.GetMinimunDate(),
                Fixed2 = false,
                FixedStart2 = SharedUtils.GetMinimunDate(),
                FixedStop2 = SharedUtils.GetMinimunDate(),
                NotDiscountBreakIfWorkLessThan = SharedUtils.GetMinimunDate(),
                NotDiscountBreakIfWorkLessThanMinutes = 0,
                AvailableToAllDepartments = true,
                Enabled = true,
                WeeklyComplementaryBreak = false,
                WeeklyRequiredBreak = false,
                ToleranceWeekIsento = SharedUtils.GetMinimunDate(),
                MonthIsento = false,
                MinMonthWorkHours = SharedUtils.GetMinimunDate(),
                ToleranceMonthIsento = SharedUtils.GetMinimunDate(),
                CountAsNightHours = false,
                BreaksList = new List<BreakDto>(),
                StartOfDay = SharedUtils.GetMinimunDate(),
                EndOfDay = SharedUtils.GetMinimunDate().Add(new TimeSpan(23, 59, 59)),
                EntryHourDate = SharedUtils.GetMinimunDate(),
                StartEntryHourDate = SharedUtils.GetMinimunDate(),
                StopEntryHourDate = SharedUtils.GetMinimunDate(),
                ExitHourDate = SharedUtils.GetMinimunDate(),
                StartExitHourDate = SharedUtils.GetMinimunDate(),
                StopExitHourDate = SharedUtils.GetMinimunDate(),
                FixedStart1Date = SharedUtils.GetMinimunDate(),
                FixedStop1Date = SharedUtils.GetMinimunDate(),
                FixedStart2Date = SharedUtils.GetMinimunDate(),
                FixedStop2Date = SharedUtils.GetMinimunDate(),
            };
        }

        /// <summary>
        /// Maps the row onto a new ScheduleDto and derives the TimeSpan fields. Example:
        /// NotDiscountBreakIfWorkLessThan 01:30 gives 90 minutes. If mapping throws, the error is
        /// logged and the previous DTO is kept.
        /// </summary>
        private void BindClassVariables(DataRow dr)
        {
            try
            {
                SchedulesDto = SharedUtils.MapDataRowToObject<ScheduleDto>(dr, false);
                SchedulesDto.TsExpectedWorkHours = SchedulesDto.MinWorkHours.TimeOfDay;
                SchedulesDto.TsIsentoBreakTime = SchedulesDto.IsentoBreakTime.TimeOfDay;
                SchedulesDto.NotDiscountBreakIfWorkLessThanMinutes = SchedulesDto.NotDiscountBreakIfWorkLessThan.Hour * 60 + SchedulesDto.NotDiscountBreakIfWorkLessThan.Minute;
                // EmployeeHasSchedule is reset here from the id alone. Callers that need a
                // different value, such as after a schedule change, assign it after this call.
                SchedulesDto.IsEmpty = SchedulesDto.IdSchedules.ToString() == "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af";
                SchedulesDto.EmployeeHasSchedule = !SchedulesDto.IsEmpty;
            }
            catch (Exception e)
            {
                Log.Error("", e);
            }
        }

        /// <summary>
        /// Computes the day window and the dated entry, exit and tolerance times. Neighbour
        /// schedules are built with both neighbours ignored, so this recursion goes only one level
        /// deep.
        /// </summary>
        private void BindDate(bool ignoreDayBefore, bool ignoreDayAfter, Schedules scheduleDayBefore)
        {
            if (!ignoreDayBefore)
            {
                scheduleDayBefore = new Schedules(_logic, SchedulesDto.IdEmployees.ToString(),
                    SchedulesDto.Date.AddDays(-1), true, false, true, false);
            }

            // Example: Date D, HourToChangeDay 06:00, StartPreviousDay true gives a start of D-1
            // 06:00.
            SchedulesDto.StartOfDay = SchedulesDto.Date.Add(SchedulesDto.HourToChangeDay.TimeOfDay);
            SchedulesDto.StartOfDay = SchedulesDto.StartOfDay.AddDays(SchedulesDto.StartPreviousDay ? -1 : 0);
            // Overlap with the previous day is resolved in the previous day's favour, unless the
            // previous day has no schedule and this day has one. In that case this day keeps its
            // own start.
            if (scheduleDayBefore != null &&
                SchedulesDto.StartOfDay < scheduleDayBefore.SchedulesDto.EndOfDay)
            {
                if (scheduleDayBefore.SchedulesDto.EmployeeHasSchedule ||
                    !SchedulesDto.EmployeeHasSchedule)
                    SchedulesDto.StartOfDay = scheduleDayBefore.SchedulesDto.EndOfDay.AddSeconds(1);
            }

            // Always a full 24-hour window less one second, until the day-after adjustment below.
            SchedulesDto.EndOfDay = SchedulesDto.StartOfDay.Add(new TimeSpan(23, 59, 59));
            if (SchedulesDto.Isento)
            {
                // Exempt schedules have no fixed hours, so every entry limit sits at the window
                // start and every exit limit at its end.
                SchedulesDto.EntryHourDate = SchedulesDto.StartOfDay;
                SchedulesDto.StartEntryHourDate = SchedulesDto.StartOfDay;
                SchedulesDto.StopEntryHourDate = SchedulesDto.StartOfDay;

                SchedulesDto.ExitHourDate = SchedulesDto.EndOfDay;
                SchedulesDto.StartExitHourDate = SchedulesDto.EndOfDay;
                SchedulesDto.StopExitHourDate = SchedulesDto.EndOfDay;
            }
            else
            {
                SchedulesDto.EntryHourDate = SharedUtils.CorrectDate(
                    SchedulesDto.EntryHour, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
                // Example: EntryHourDate 09:00 with StartEntryHour 00:30 and StopEntryHour 00:15
                // gives an accepted entry range from 08:30 to 09:15.
                SchedulesDto.StartEntryHourDate = SchedulesDto.EntryHourDate.Add(-SchedulesDto.StartEntryHour.TimeOfDay);
                SchedulesDto.StopEntryHourDate = SchedulesDto.EntryHourDate.Add(SchedulesDto.StopEntryHour.TimeOfDay);

                SchedulesDto.ExitHourDate = SharedUtils.CorrectDate(
                    SchedulesDto.ExitHour, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
                SchedulesDto.StartExitHourDate = SchedulesDto.ExitHourDate.Add(-SchedulesDto.StartExitHour.TimeOfDay);
                SchedulesDto.StopExitHourDate = SchedulesDto.ExitHourDate.Add(SchedulesDto.StopExitHour.TimeOfDay);

                SchedulesDto.FixedStart1Date = SharedUtils.CorrectDate(SchedulesDto.FixedStart1, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
                SchedulesDto.FixedStop1Date = SharedUtils.CorrectDate(SchedulesDto.FixedStop1, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
                SchedulesDto.FixedStart2Date = SharedUtils.CorrectDate(SchedulesDto.FixedStart2, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
                SchedulesDto.FixedStop2Date = SharedUtils.CorrectDate(SchedulesDto.FixedStop2, SchedulesDto.StartOfDay, SchedulesDto.EndOfDay);
            }

            // A day without a schedule is shortened so it ends one second before the next
            // scheduled day starts.
            if (!SchedulesDto.EmployeeHasSchedule && !ignoreDayAfter)
            {
                Schedules scheduleDayAfter = new Schedules(_logic, SchedulesDto.IdEmployees.ToString(),
                    SchedulesDto.Date.AddDays(1), true, false, true, false);
                if (scheduleDayAfter != null &&
                    scheduleDayAfter.SchedulesDto.EmployeeHasSchedule)
                {
                    SchedulesDto.EndOfDay = scheduleDayAfter.SchedulesDto.StartOfDay.AddSeconds(-1);
                    if (scheduleDayBefore == null ||
                        !scheduleDayBefore.SchedulesDto.EmployeeHasSchedule)
                    {
                        // If the previous day gave no bound, the start is pulled forward to keep
                        // the window at most 24 hours. Example: the next day starts at D+1 06:00,
                        // so the end is D+1 05:59:59, the span is about 30 hours, and the start
                        // becomes D 06:00.
                        if ((SchedulesDto.EndOfDay - SchedulesDto.StartOfDay).TotalHours >= 24)
                            SchedulesDto.StartOfDay = SchedulesDto.EndOfDay.Add(-new TimeSpan(23, 59, 59));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a one-row schedule from the school scale. The earliest class start becomes
        /// entryHour, the latest end becomes exitHour, and the summed class lengths become
        /// minWorkHours. Example: classes 08:00–12:00 and 14:00–17:00 give entry 08:00, exit 17:00
        /// and minWorkHours 07:00. Returns false only when no school schedules exist at all.
        /// </summary>
        private bool LoadSchoolSchedule(DateTime date, DataTable dtEmployeeSchoolSchedule, ref bool schoolSchedule, ref DataTable dtSchedule)
        {
            dtSchedule = new DataTable();
            ConfigureScheduleDataTable(dtSchedule);
            DateTime minWorkHours = date.Date;
            DateTime startOfDay = date.Date;
            DateTime endOfDay = date.Date;
            bool isFirstSchedule = true;
            DataTable dtSchoolSchedules = _logic.DbMethods.GetAllSchoolSchedules();
            if (dtSchoolSchedules != null && dtSchoolSchedules.Rows.Count > 0)
            {
                string[] idsSchoolSchedules = GetSchoolSchedulesOfDay(date.DayOfWeek, dtEmployeeSchoolSchedule);

                foreach (string idSchoolSchedule in idsSchoolSchedules)
                {
                    DataRow[] drAux = dtSchoolSchedules.Select("idSchoolSchedules = '" + idSchoolSchedule.Trim() + "'");
                    // Class rows whose times are not exactly HH:mm:ss are skipped without error.
                    if (drAux.Length > 0 &&
                        DateTime.TryParseExact(drAux[0]["startTime"].ToString(),
                            "HH:mm:ss",
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out DateTime startTime) &&
                        DateTime.TryParseExact(drAux[0]["endTime"].ToString(),
                            "HH:mm:ss",
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out DateTime endTime))
                    {
                        startTime = date.Date.Add(startTime.TimeOfDay);
                        endTime = date.Date.Add(endTime.TimeOfDay);
                        if (isFirstSchedule)
                        {
                            startOfDay = startTime;
                            endOfDay = endTime;
                            minWorkHours = minWorkHours.Add(endTime - startTime);
                            isFirstSchedule = false;
                        }
                        else
                        {
                            minWorkHours = minWorkHours.Add(endTime - startTime);
                            if (startTime < startOfDay)
                            {
                                startOfDay = startTime;
                            }

                            if (endTime > endOfDay)
                            {
                                endOfDay = endTime;
                            }
                        }
                    }
                }

                // Values are positional and must match the column order in
                // ConfigureScheduleDataTable, which has 38 columns. The fourth and fifth values
                // fill entryHour and exitHour, and the tolerances are all zero.
                dtSchedule.Rows.Add(
                    dtEmployeeSchoolSchedule.Rows[0]["idSchoolSchedulesScales"].ToString(),
                    dtEmployeeSchoolSchedule.Rows[0]["name"].ToString(),
                    minWorkHours,
                    startOfDay,
                    endOfDay,
                    date.Date,
                    date.Date,
                    date.Date,
                    date.Date,
                    false,
                    "",
                    0,
                    false,
                    date.Date,
                    date.ToString("yyyy-MM-dd HH:mm:ss"),
                    false,
                    0,
                    0,
                    "",
                    "White",
                    "Black",
                    date.Date,
                    false,
                    date.Date,
                    date.Date,
                    false,
                    date.Date,
                    date.Date,
                    "",
                    date.Date,
                    true,
                    true,
                    false,
                    false,
                    date.Date,
                    false,
                    date.Date,
                    date.Date);

                // The scale id is never the empty-schedule id, so the change-of-day branch always
                // runs for this row.
                dtSchedule = AddColumnsStartAndEndOfDay(dtSchedule, date);
                schoolSchedule = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Column order is the contract for the positional Rows.Add in LoadSchoolSchedule. Adding
        /// or reordering a column here requires the same change there.
        /// </summary>
        private void ConfigureScheduleDataTable(DataTable dtSchedule)
        {
            dtSchedule.Columns.Add("idSchedules", typeof(string));
            dtSchedule.Columns.Add("name", typeof(string));
            dtSchedule.Columns.Add("minWorkHours", typeof(DateTime));
            dtSchedule.Columns.Add("entryHour", typeof(DateTime));
            dtSchedule.Columns.Add("exitHour", typeof(DateTime));
            dtSchedule.Columns.Add("startEntryHour", typeof(DateTime));
            dtSchedule.Columns.Add("stopEntryHour", typeof(DateTime));
            dtSchedule.Columns.Add("startExitHour", typeof(DateTime));
            dtSchedule.Columns.Add("stopExitHour", typeof(DateTime));
            dtSchedule.Columns.Add("isento", typeof(bool));
            dtSchedule.Columns.Add("idProfile", typeof(string));
            dtSchedule.Columns.Add("ignoreBreakHours", typeof(int));
            dtSchedule.Columns.Add("weekSchedule", typeof(bool));
            dtSchedule.Columns.Add("minWeekWorkHours", typeof(DateTime));
            dtSchedule.Columns.Add("hourToChangeDay", typeof(string));
            dtSchedule.Columns.Add("startPreviousDay", typeof(bool));
            dtSchedule.Columns.Add("minEmpQuant", typeof(int));
            dtSchedule.Columns.Add("maxEmpQuant", typeof(int));
            dtSchedule.Columns.Add("abbreviation", typeof(string));
            dtSchedule.Columns.Add("color", typeof(string));
            dtSchedule.Columns.Add("textColor", typeof(string));
            dtSchedule.Columns.Add("isentoBreakTime", typeof(DateTime));
            dtSchedule.Columns.Add("fixed1", typeof(bool));
            dtSchedule.Columns.Add("fixedStart1", typeof(DateTime));
            dtSchedule.Columns.Add("fixedStop1", typeof(DateTime));
            dtSchedule.Columns.Add("fixed2", typeof(bool));
            dtSchedule.Columns.Add("fixedStart2", typeof(DateTime));
            dtSchedule.Columns.Add("fixedStop2", typeof(DateTime));
            dtSchedule.Columns.Add("code", typeof(string));
            dtSchedule.Columns.Add("notDiscountBreakIfWorkLessThan", typeof(DateTime));
            dtSchedule.Columns.Add("availableToAllDepartments", typeof(bool));
            dtSchedule.Columns.Add("enabled", typeof(bool));
            dtSchedule.Columns.Add("weeklyComplementaryBreak", typeof(bool));
            dtSchedule.Columns.Add("weeklyRequiredBreak", typeof(bool));
            dtSchedule.Columns.Add("toleranceWeekIsento", typeof(DateTime));
            dtSchedule.Columns.Add("monthIsento", typeof(bool));
            dtSchedule.Columns.Add("minMonthWorkHours", typeof(DateTime));
            dtSchedule.Columns.Add("toleranceMonthIsento", typeof(DateTime));
        }

        /// <summary>
        /// Reads the weekday's column from the first scale row and splits it on commas. The ids may
        /// keep surrounding spaces, which the caller trims. An empty value gives an empty array,
        /// and LoadSchoolSchedule then still adds a row with zero work hours.
        /// </summary>
        private string[] GetSchoolSchedulesOfDay(DayOfWeek dayOfWeek, DataTable dtEmployeeSchoolSchedule)
        {
            string fieldName = "";

            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    fieldName = "mondaySchoolSchedules";
                    break;
                case DayOfWeek.Tuesday:
                    fieldName = "tuesdaySchoolSchedules";
                    break;
                case DayOfWeek.Wednesday:
                    fieldName = "wednesdaySchoolSchedules";
                    break;
                case DayOfWeek.Thursday:
                    fieldName = "thursdaySchoolSchedules";
                    break;
                case DayOfWeek.Friday:
                    fieldName = "fridaySchoolSchedules";
                    break;
                case DayOfWeek.Saturday:
                    fieldName = "saturdaySchoolSchedules";
                    break;
                case DayOfWeek.Sunday:
                    fieldName = "sundaySchoolSchedules";
                    break;
            }


            if (!string.IsNullOrEmpty(fieldName))
            {
                string schedulesString = dtEmployeeSchoolSchedule.Rows[0][fieldName].ToString();
                if (!string.IsNullOrEmpty(schedulesString))
                {
                    return schedulesString.Split(',');
                }
            }

            return new string[0];
        }
    }
}
