/*
 * Recalculates one employee's work summary for one date and saves it through SaveWorkResume. The
 * input tables preloaded in EmployeesWorkResumeInformation supply the existing summaries,
 * movements, absences and vacations, and the day's schedule is read from its list or built when
 * missing. ResumeWorkHours takes the path set by closed, holiday, vacation and schedule state, and
 * turns the day's movements into worked, break and extra hours plus a classification code.
 * CalculateWorkHours pairs entry and exit movements into worked time and is called in every branch
 * that has movements. The remaining methods query DbMethods for absences, vacations and
 * neighbouring days' schedules.
 */
using Shared = time.track.utils.Shared;
using log4net;
using System;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;

namespace time.track.logic {
    public partial class Core {
        /// <summary>
        /// calculate expected, real hours and update employee work resume
        /// </summary>
        /// <param name="employeesWorkResumeInformation"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool ResumeWorkHours(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, bool closeDays, bool recalcMovements) {
            // Any exception in the calculation is logged with the employee id and turns into a
            // false return. Otherwise the result is the return value of SaveWorkResume, or true
            // when the day is closed.
            try {
                // Existing summaries are matched by employee id and by date between the start of
                // the given date and SharedUtils.GetEndDay of it. Both bounds are formatted as
                // text so they can be used inside the DataTable.Select filter string.
                var dsDaySchedule = employeesWorkResumeInformation.DtWorkResumes.Select(string.Format("idEmployees = '{0}' AND date >= '{1}' AND date <= '{2}' ",
                     employeesWorkResumeInformation.Employee.IdEmployees, SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss"), SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date), "yyyy-MM-dd HH:mm:ss")));

                // When more than one summary exists for the day, every row after the first is
                // deleted in the database, and the first row is the one updated. The dsDaySchedule
                // array itself keeps all of its rows and is passed that way to SaveWorkResume.
                if (dsDaySchedule.Length > 1) {
                    // apagar workresumes repetidos
                    for (int i = 1; i < dsDaySchedule.Length; i++) {
                        _logic.DbMethods.delWorkResume(dsDaySchedule[i]["idWorkResume"].ToString());
                    }
                }

                // The value "0" is kept when no summary exists yet for the day. Otherwise it is
                // replaced by the id of the kept row.
                string idWorkResume = "0";

                // Accumulates a text trace of the branches taken, which is handed to
                // SaveWorkResume. It starts with "RECALCULATED ||" only when an earlier summary
                // existed.
                string script = string.Empty;

                bool closed = false;

                bool driveHour = false;
                bool extraHoursManual = false;
                // Used as the manual extra-hours value when there is no existing row to read one
                // from.
                DateTime extraHoursManualValue = SharedUtils.GetMinimunDate();
                bool missingExitOnPreviuosDay = false;
                bool breakTimeDiscounted = false;

                // Carries the closed flag, the drive-hour flag and the manual extra-hours flag and
                // value over from the kept row. The drive-hour flag later adds one hour in
                // CalculateWorkHours. The manual extra-hours flag and value are passed unchanged
                // to every SaveWorkResume call.
                if (dsDaySchedule.Length > 0) {
                    var row = dsDaySchedule[0];
                    idWorkResume = row["idWorkResume"].ToString();
                    script = "RECALCULATED ||";
                    closed = SharedUtils.GetBoolFromString(row["closed"].ToString(), false);

                    driveHour = SharedUtils.GetBoolFromString(row["driveHour"].ToString(), false);
                    extraHoursManual = SharedUtils.GetBoolFromString(row["extraHoursManual"].ToString(), false);
                    extraHoursManualValue = SharedUtils.GetDateTimeFromString(row["extraHoursManualValue"].ToString(), false);
                }

                // A closed day is never recalculated. IgnoredRecalc is set and success is reported
                // without touching the stored summary.
                if (closed) {
                    IgnoredRecalc = true;
                    return true;
                }

                Shared.Log.Info((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") +
                    string.Format("CALCULATE WORK HOURS - employee ({0}, {1}, {2}) on date {3}", employeesWorkResumeInformation.Employee.IdEmployees, employeesWorkResumeInformation.Employee.Number, employeesWorkResumeInformation.Employee.Name, Utils.DateTimeToStringOnlyDate(date)));

                //##################################################
                // GET CORRECT SCHEDULE

                Schedules schedule = null;

                // get correct schedule from datetable
                if (employeesWorkResumeInformation != null)
                    schedule = employeesWorkResumeInformation.ListSchedules.Where(x => x.SchedulesDto.Date == date).FirstOrDefault();

                // The lookup above compares the full DateTime, so a schedule whose Date carries a
                // different time part is not found. In that case a new Schedules object is built
                // for the employee and date.
                if (schedule == null)
                    schedule = new Schedules(_logic, employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, true, true, false, false);

                // remove old absences that is system fault
                RemoveFaultToAbsences(employeesWorkResumeInformation, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, date, schedule.SchedulesDto.Isento);

                //##################################################
                // CONFIGURE CALCULUS OF ABSENCES, VACATIONS

                TimeSpan expectedWorkHours = schedule.SchedulesDto.TsExpectedWorkHours;
                // Besides the expected break time, the out parameter returns the total length of
                // all breaks. That total is what gets discounted later when the clocked break is
                // shorter than scheduled.
                TimeSpan expectedBreakTime = GetExpectedBreakTimeFromSchedule(schedule, out TimeSpan allBreaksTime);

                bool fault = false;
                bool existAbsences = false;
                bool existVacations = false;
                bool lateEntry = false;

                TimeSpan lateTime = TimeSpan.Zero;

                // Default classification code, sent unchanged when no branch below assigns another
                // one, for example on a schedule day without movements. Each outcome below
                // overwrites it.
                string classificationCode = "787b6557-0ebc-4309-9545-93c15d26323a";

                TimeSpan extraHours = TimeSpan.Zero;
                TimeSpan fullEffectiveWorkHours = TimeSpan.Zero;

                TimeSpan breakHours = TimeSpan.Zero;

                TimeSpan justifiedAbsences = TimeSpan.Zero;

                // Both lunch flags come from the same employee setting, RemoveLunchHour == 1, so
                // they are always equal.
                bool ignoreLunchHour = employeesWorkResumeInformation.Employee.RemoveLunchHour == 1;
                bool removeLunchHourIfWork = employeesWorkResumeInformation.Employee.RemoveLunchHour == 1;


                //##################################################
                // NEW VARIABLES FOR PROCESSING RULE 
                TimeSpan workedHours = TimeSpan.Zero;
                // Filled through the out parameter of GetAbsencesTotalTimeForDay in the
                // worked-versus-expected comparison. It stays zero on every other path.
                TimeSpan discountFromCompensatoryBreakTime = TimeSpan.Zero;
                // Collects the start and stop of each absence found for the day. It is passed by
                // ref to ProccessTimeAndMovsFromBreaks and then to SaveWorkResume.
                DataTable prev = new DataTable();

                prev.Columns.Add("start", typeof(DateTime));
                prev.Columns.Add("stop", typeof(DateTime));

                // Set when the day holds an absence whose reason SharedUtils.IsSystemFault
                // recognises. Such absences neither reduce the expected hours nor count as
                // justified.
                bool hasPreviewAbsencesForDay = false;
                //##################################################

                // get current day mov
                var selectedDayMov = Utils.FilterTable(employeesWorkResumeInformation.DtMovements, "date >= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss") +
                    "' AND date <= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss") + "' AND " +
                    "(workcode = '0' OR workcode = '1' OR workcode = '2' OR workcode = '3' OR workcode = '4' OR workcode = '5' OR " +
                    "workcode = '6' OR workcode = '7' OR workcode = '8' OR workcode = '9' OR workcode = '10' OR " +
                    "idTaskManagement = '00000000-0000-0000-0000-000000000000') ");

                // A day counts as worked when the filter above keeps any movement. The filter
                // keeps movements inside the schedule's StartOfDay to EndOfDay window that have
                // workcode 0 to 10 or the listed task id.
                bool workResumeHasMov = selectedDayMov.Rows.Count > 0;

                // verify diferents day formats
                // verify delays
                // verify late entry
                bool earlyExit = CheckExceptions(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, selectedDayMov);

                //##########################################
                // End TIME SPAN DECLARATIONS
                //##########################################

                // check if day is holidady

                (bool isHoliday, bool isHolidayHalfDay) = VerifyHolidaysWithHalfDay(date, employeesWorkResumeInformation.Employee.IdEmployees.ToString());

                // Writes onto the shared EmployeeParameters object, so the value stays there for
                // later users of the same instance. It is true when the day key from
                // SharedUtils.GetDayOfWeek, which also takes the holiday flag, appears in
                // HourPackageDayToUse.
                employeesWorkResumeInformation.EmployeeParameters.PackageHourDay = employeesWorkResumeInformation.EmployeeParameters.HourPackageDayToUse.Contains(SharedUtils.GetDayOfWeek(isHoliday, date));

                // get absences from day
                var absences = employeesWorkResumeInformation.DtAbsences.Select("startDate >= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss") +
                    "' AND startDate <= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss") + "' AND endDate >= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss") +
                    "' AND endDate <= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss") + "'");

                // Only absences that both start and end inside the schedule window are selected.
                // An absence that runs past EndOfDay is not counted here.
                existAbsences = absences.Length > 0;

                // variable used for check mesa refeição
                TimeSpan allAbsencesOnDay = TimeSpan.Zero;

                // check if employee have some absences for the seleceted day
                if (existAbsences) {
                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " is on absences on date:" + Utils.DateTimeToString(date));

                    // Each absence row is recorded in prev before its reason is checked, so prev
                    // also lists system-fault absences.
                    foreach (DataRow dr in absences) {
                        // add day absence to preview table
                        prev.Rows.Add(new object[] { Convert.ToDateTime(dr["startDate"]), Convert.ToDateTime(dr["endDate"]) });

                        var reasonId = dr["idReason"].ToString();
                        // The hours and minutes columns make up the absence length. The TimeSpan
                        // constructor normalises overflowing minutes, so 2 hours and 90 minutes
                        // become 3:30.
                        var hours = Convert.ToInt32(dr["hours"]);
                        var minutes = Convert.ToInt32(dr["minutes"]);

                        TimeSpan tsAbsenceHoursMinutes = new TimeSpan(hours, minutes, 0);

                        // check if is to discount in expected hours, if is not todiscounnt absence, is vacation
                        if (!SharedUtils.IsSystemFault(reasonId, true)) {
                            if (SharedUtils.GetBool(dr["discountFromExpectedHours"], true)) {
                                expectedWorkHours = expectedWorkHours.Subtract(tsAbsenceHoursMinutes);
                            }

                            justifiedAbsences = justifiedAbsences.Add(tsAbsenceHoursMinutes);
                        } else {
                            hasPreviewAbsencesForDay = true;
                        }
                    }

                    // Clamps the expected hours at zero. For example, two 5h absences on an 8h day
                    // would otherwise leave -2h.
                    if (expectedWorkHours.TotalMinutes < 0) {
                        expectedWorkHours = TimeSpan.Zero;
                    }
                } else
                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " isnt on absences on date:" + Utils.DateTimeToString(date));


                // get vacations absences
                DataRow[] vacations = employeesWorkResumeInformation.DtVacations.Select("startDate >= '" + SharedUtils.DateTimeToString(date, "yyyy-MM-dd HH:mm:ss") + "' AND startDate <= '" +
                    SharedUtils.DateTimeToString(SharedUtils.GetEndDay(date.Date), "yyyy-MM-dd HH:mm:ss") + "'");

                // Vacations are matched by a start date inside the calendar day of the given date,
                // not by the schedule window used for absences.
                existVacations = vacations.Length > 0;

                // DiscountVacationsDayIfWork receives existVacations by ref together with the
                // movement flag. Whatever it leaves in existVacations decides whether the
                // normal-day branch below runs.
                if (existVacations) {
                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " is on vacations on date:" + Utils.DateTimeToString(date));
                    // descountar vacations day if work
                    DiscountVacationsDayIfWork(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), ref existVacations, workResumeHasMov, date, vacations);
                } else
                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " isnt on vacations on date:" + Utils.DateTimeToString(date));




                // if day isnt a holiday 
                // or
                // if day is a holiday and parameter cnig
                //HolidayAsNormalDayIfEmployeeHasSchedule is true and schedule setting holiday as normal day is true
                if (!(isHoliday && (!_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule || !schedule.SchedulesDto.EmployeeHasSchedule))) {
                    // if vacations dont contains all day continue checking others rules
                    // if is not vacations all day
                    // verify if have schedule
                    if (!existVacations) {
                        // if employee not have schedule for selected day use hours and time of mov
                        if (schedule.SchedulesDto.EmployeeHasSchedule) {
                            // ProccessTimeAndMovsFromBreaks takes the movements, the absence total
                            // and prev by ref. From here on selectedDayMov, allAbsencesOnDay and
                            // prev are the values it leaves behind.
                            if (!missingExitOnPreviuosDay)
                                ProccessTimeAndMovsFromBreaks(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), schedule, ref selectedDayMov, ref allAbsencesOnDay, ref prev);

                            // Counts the movements whose ignoreToBreakTime is 'False'. A count of
                            // exactly 2 means one entry and one exit, which is the case the
                            // lunch-discount conditions below look for.
                            int counterMovsReal = (selectedDayMov != null ? selectedDayMov.Select("ignoreToBreakTime = 'False'").Length : 0);

                            Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " success selecting schedule details from scheduleID:" + schedule.SchedulesDto.IdSchedules);
                            // verify if this day have moves
                            if (workResumeHasMov) {
                                // calculate
                                // workHours = hours work - break time;

                                if (employeesWorkResumeInformation.EmployeeParameters.OneMoveADay) {
                                    // OneMoveADay credits exactly the expected hours, already
                                    // reduced by absences, whatever the punch times are. Later
                                    // checks also skip the break calculation, the lunch discount,
                                    // the fault check and the late check for it.
                                    workedHours = fullEffectiveWorkHours = expectedWorkHours;
                                } else {
                                    // Worked time is summed from entry-exit pairs by
                                    // CalculateWorkHours, including the drive-hour bonus and
                                    // rounding.
                                    workedHours = fullEffectiveWorkHours = CalculateWorkHours(selectedDayMov, schedule, driveHour);
                                }

                                // calcular horas de pausa
                                if (schedule.SchedulesDto.IgnoreBreakHours || employeesWorkResumeInformation.EmployeeParameters.OneMoveADay) {
                                    breakHours = TimeSpan.Zero;
                                } else {
                                    // Break time clocked between movements, computed by
                                    // CalculateBreakHours for this date up to the schedule's
                                    // EndOfDay.
                                    breakHours = CalculateBreakHours(selectedDayMov, date, schedule.SchedulesDto.EndOfDay);
                                }

                                // verify if exists moves outside breaks
                                bool outExit = false;
                                bool outEntry = false;

                                // The first and last movements are taken by row position. They are
                                // the earliest and latest punches only if the rows are in time
                                // order.
                                DateTime startDay = Convert.ToDateTime(selectedDayMov.Rows[0]["date"]);
                                DateTime stopDay = Convert.ToDateTime(selectedDayMov.Rows[selectedDayMov.Rows.Count - 1]["date"]);

                                // outEntry is set when the first punch comes before any break's
                                // EntryHour, and outExit when the last punch comes after any
                                // break's ExitHour. When both are set, the punches span a break.
                                // Exempt schedules and schedules without breaks leave both flags
                                // false.
                                if (!schedule.SchedulesDto.Isento && schedule.SchedulesDto.BreaksList.Count > 0) {
                                    foreach (BreakDto item in schedule.SchedulesDto.BreaksList) {
                                        if (startDay < item.EntryHour)
                                            outEntry = true;

                                        if (stopDay > item.ExitHour)
                                            outExit = true;
                                    }
                                }

                                // DISCOUNT BREAK TIME IF REAL < BREAK TIME
                                if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay) {
                                    // Because && binds tighter than ||, removeLunchHourIfWork
                                    // alone opens this block. The other conditions apply only
                                    // through ignoreLunchHour: no clocked break, exactly two real
                                    // punches, and either an exempt schedule or punches that span
                                    // a break.
                                    if (removeLunchHourIfWork || ignoreLunchHour && breakHours.TotalMinutes == 0 && counterMovsReal == 2 && (schedule.SchedulesDto.Isento || (outExit && outEntry))) {
                                        bool discountBreak = true;

                                        // Short two-punch days keep their break. For example, with
                                        // a threshold of 360 minutes and 300 minutes worked, no
                                        // break is discounted.
                                        if (schedule.SchedulesDto.NotDiscountBreakIfWorkLessThanMinutes > 0 && counterMovsReal == 2 && workedHours.TotalMinutes < schedule.SchedulesDto.NotDiscountBreakIfWorkLessThanMinutes)
                                            discountBreak = false;


                                        // On a non-exempt schedule with one break, a shift that
                                        // ends before the break window opens (StartEntryHour) or
                                        // starts after it closes (StopExitHour) never touched the
                                        // lunch, so nothing is discounted.
                                        if (!schedule.SchedulesDto.Isento && discountBreak && removeLunchHourIfWork && schedule.SchedulesDto.BreaksList.Count == 1) {
                                            BreakDto firstBreak = schedule.SchedulesDto.BreaksList[0];
                                            if (stopDay < firstBreak.StartEntryHour) {
                                                discountBreak = false;
                                            }
                                            if (startDay > firstBreak.StopExitHour) {
                                                discountBreak = false;
                                            }
                                        }
                                        // Only the part of the scheduled break that was not
                                        // clocked is removed, and the result never goes below
                                        // zero. For example, with 1h of breaks and 20 minutes
                                        // clocked, 40 minutes are taken off, so 8:40 worked
                                        // becomes 8:00.
                                        if (discountBreak && breakHours < allBreaksTime) {
                                            breakTimeDiscounted = true;
                                            if (workedHours - (allBreaksTime - breakHours) <= TimeSpan.Zero)
                                                workedHours = TimeSpan.Zero;
                                            else
                                                workedHours -= (allBreaksTime - breakHours);
                                        }
                                    }
                                }

                                // Worked time after the break discount but before it is split into
                                // expected and extra hours below.
                                fullEffectiveWorkHours = workedHours;

                                if (schedule.SchedulesDto.TsExpectedWorkHours == TimeSpan.Zero) {
                                    // day its not in schedule calendar
                                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " doesnt have min work hours from schedule(" + schedule.SchedulesDto.IdSchedules + ") on date:" + Utils.DateTimeToString(date) + "!");

                                    // Schedules with zero expected hours only get this trace text
                                    // and a classification. No extra hours are split off here.
                                    script += " || doesnt have min work hours";

                                    classificationCode = "01f7bd9e-0211-4f53-bfb3-66cd91691d40"; // Trabalho em Dias Sem Calendário
                                } else {
                                    Shared.Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + employeesWorkResumeInformation.Employee.IdEmployees + " have min work hours (" + schedule.SchedulesDto.TsExpectedWorkHours + ") from schedule(" + schedule.SchedulesDto.IdSchedules + ") on date:" + Utils.DateTimeToString(date) + "!");

                                    // Starting classification for this branch, kept only when
                                    // worked time equals the expected hours.
                                    classificationCode = "01f7bd9e-0211-4f53-bfb3-66cd91691d40"; // Trabalho em Dias Sem Calendário

                                    // Absences from GetAbsencesTotalTimeForDay can make up a short
                                    // day. The target is the expected hours plus the
                                    // administration hours from the out parameter. For example,
                                    // with 8h expected, 6h worked and 3h of absences, the total of
                                    // 9h reaches the 8h target, so 1h becomes extra and worked
                                    // drops to 5h.
                                    if (workedHours < expectedWorkHours) {
                                        TimeSpan tsAbsences = GetAbsencesTotalTimeForDay(absences, date, out TimeSpan aditionalHoursFromAdmin, out discountFromCompensatoryBreakTime);

                                        TimeSpan hoursMinOfDayAbsences = expectedWorkHours;

                                        hoursMinOfDayAbsences = hoursMinOfDayAbsences.Add(aditionalHoursFromAdmin);


                                        // Absences can never count for more than the target. For
                                        // example, 10h of absences against an 8h target count as
                                        // 8h.
                                        if (tsAbsences > hoursMinOfDayAbsences) {
                                            tsAbsences = hoursMinOfDayAbsences;
                                        }

                                        TimeSpan sTemp = workedHours.Add(tsAbsences);

                                        if (sTemp >= hoursMinOfDayAbsences) {
                                            // Trabalho em Excesso
                                            extraHours = sTemp.Subtract(hoursMinOfDayAbsences);

                                            // Extra time is taken out of worked time only when
                                            // worked time is larger, so workedHours never turns
                                            // negative.
                                            if (workedHours > extraHours)
                                                workedHours = workedHours - extraHours;

                                            script += "|| Work Extra Hours";

                                            classificationCode = "54a695ab-7a75-4aa3-864d-2058e8ac9d67"; // Trabalho em Excesso
                                        } else {
                                            // Worked time plus absences still falls short of the
                                            // target, so no extra hours are set.
                                            script += "|| not Work Expected Hours";

                                            classificationCode = "cf4d81d2-7c9f-46bb-86ac-6b89ff6b267a"; // Trabalho Inferior ao Calend
                                        }
                                    } else if (workedHours > expectedWorkHours) {
                                        // When worked time exceeds the expected hours, the
                                        // remaining absence minutes from the out parameter raise
                                        // the target. If there are absences and worked time plus
                                        // absences reaches the target, the overshoot becomes extra
                                        // time.
                                        TimeSpan tsAbsences = GetAbsencesTotalTimeForDay(absences, date, out TimeSpan minsAbsence, out discountFromCompensatoryBreakTime);

                                        TimeSpan hoursMinOfDayAbsences = expectedWorkHours;

                                        // adicionar minutos restantes de falats justificadas
                                        hoursMinOfDayAbsences = hoursMinOfDayAbsences.Add(minsAbsence);

                                        // FALTA JUSTIFICADA
                                        if (tsAbsences.TotalMinutes > 0 && workedHours.Add(tsAbsences) >= hoursMinOfDayAbsences) {
                                            extraHours = workedHours.Add(tsAbsences).Subtract(hoursMinOfDayAbsences);

                                            if (workedHours > extraHours)
                                                workedHours = workedHours - extraHours;

                                            script += "|| Work Extra Hours";

                                            classificationCode = "54a695ab-7a75-4aa3-864d-2058e8ac9d67"; // Trabalho em Excesso
                                        } else {// TRABALHO EM EXCESSO
                                            script += "|| Work Extra Hours";

                                            // Without absences, everything above the expected
                                            // hours is extra. For example, 9:30 worked on an 8h
                                            // day gives 1:30 extra, and worked is trimmed to 8:00.
                                            extraHours = workedHours - expectedWorkHours;

                                            workedHours -= extraHours;

                                            classificationCode = "54a695ab-7a75-4aa3-864d-2058e8ac9d67"; // Trabalho em Excesso
                                        }
                                    } else {
                                        // TRAB EM CALENDARIO PREENCHIDO
                                        classificationCode = "01f7bd9e-0211-4f53-bfb3-66cd91691d40"; // Trabalho em Dias Sem Calendário
                                    }
                                }

                                // verification outside day
                                // realExit > expectedExit + faultTolerance
                                fault = !employeesWorkResumeInformation.EmployeeParameters.OneMoveADay && VerifyFault(schedule, selectedDayMov);
                                // A non-zero late time from VerifyLate marks the day as a late
                                // entry.
                                lateTime = employeesWorkResumeInformation.EmployeeParameters.OneMoveADay ? TimeSpan.Zero : VerifyLate(selectedDayMov, schedule);

                                if (TimeSpan.Zero != lateTime)
                                    lateEntry = true;
                            } else if (!schedule.SchedulesDto.WeekSchedule && !schedule.SchedulesDto.MonthIsento && justifiedAbsences.TotalMinutes == 0) // Missed for days or week schedule
                            {
                                // A schedule day without movements is a fault only when the
                                // schedule is neither weekly nor month-exempt and no justified
                                // absence minutes exist.
                                fault = true;
                            }

                            // SaveWorkResume persists every value computed above, and its result
                            // is returned as this method's result.
                            return SaveWorkResume(employeesWorkResumeInformation, idWorkResume, dsDaySchedule, date, existAbsences, existVacations, expectedWorkHours, workedHours, expectedBreakTime, breakHours, extraHours, script, classificationCode, lateEntry, fault, lateTime, earlyExit, selectedDayMov, breakTimeDiscounted, fullEffectiveWorkHours, discountFromCompensatoryBreakTime, extraHoursManual, extraHoursManualValue, isHoliday, isHolidayHalfDay, schedule, allAbsencesOnDay, prev, absences, hasPreviewAbsencesForDay);
                        } else {
                            // Employee dont have any schedule selected
                            Shared.Log.Info((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - Employee dont have any schedule selected");

                            // Without a schedule, all worked time is extra and workedHours stays
                            // zero.
                            if (workResumeHasMov) {
                                // calculate
                                // workHours = hours work
                                fullEffectiveWorkHours = extraHours = CalculateWorkHours(selectedDayMov, schedule, driveHour);
                                // calcular horas de pausa
                                if (schedule.SchedulesDto.IgnoreBreakHours)
                                    breakHours = TimeSpan.Zero;
                                else
                                    breakHours = CalculateBreakHours(selectedDayMov, date, schedule.SchedulesDto.EndOfDay);

                                // The excess classification is applied only when some worked time
                                // exists.
                                if (fullEffectiveWorkHours.TotalMinutes > 0) {
                                    classificationCode = "54a695ab-7a75-4aa3-864d-2058e8ac9d67"; // Trabalho em Excesso
                                }

                                script += "|| employee work and dont have expected schedule";

                                // Deducts a fixed number of minutes when worked time strictly
                                // exceeds the minimum setting. For example, with 30 minutes to
                                // remove above 360 minutes, 7:00 becomes 6:30. Exactly 6:00 is not
                                // reduced.
                                if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0) {
                                    if (fullEffectiveWorkHours.TotalMinutes > _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime) {
                                        fullEffectiveWorkHours = fullEffectiveWorkHours.Add(-TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule));

                                        extraHours = fullEffectiveWorkHours;
                                    }
                                }

                                return SaveWorkResume(employeesWorkResumeInformation, idWorkResume, dsDaySchedule, date, existAbsences, existVacations, expectedWorkHours, workedHours, expectedBreakTime, breakHours, extraHours, script, classificationCode, lateEntry, fault, lateTime, earlyExit, selectedDayMov, false, fullEffectiveWorkHours, discountFromCompensatoryBreakTime, extraHoursManual, extraHoursManualValue, isHoliday, isHolidayHalfDay, schedule, allAbsencesOnDay, prev, absences, hasPreviewAbsencesForDay);
                            }
                            // A day with no schedule and no movements is saved with its defaults.
                            return SaveWorkResume(employeesWorkResumeInformation, idWorkResume, dsDaySchedule, date, existAbsences, existVacations, expectedWorkHours, workedHours, expectedBreakTime, breakHours, extraHours, script, classificationCode, lateEntry, fault, lateTime, earlyExit, selectedDayMov, false, fullEffectiveWorkHours, discountFromCompensatoryBreakTime, extraHoursManual, extraHoursManualValue, isHoliday, isHolidayHalfDay, schedule, allAbsencesOnDay, prev, absences, hasPreviewAbsencesForDay);
                        }
                    }

                }
                // Reached for holidays that are not treated as normal days and for vacation days.
                // Expected hours are reduced for partial vacations and holidays before any
                // movements are credited.
                bool hasAbsencesHalfDay = false;
                if (vacations != null && vacations.Length > 0) {
                    // A numberDays value below 1 is a partial vacation, and its duration is
                    // subtracted from the expected hours. For example, a 09:00 to 13:00 vacation
                    // on an 8h day leaves 4h, unless the schedule has several breaks.
                    if (Convert.ToInt32(vacations[0]["numberDays"]) < 1) {
                        hasAbsencesHalfDay = true;
                        DateTime startDate = Convert.ToDateTime(vacations[0]["startDate"]);
                        DateTime endDate = Convert.ToDateTime(vacations[0]["endDate"]);
                        TimeSpan timeVacations = endDate - startDate;
                        // A zero-length span, or one whose Hours part is 23 (for example 00:00 to
                        // 23:59), counts as half the expected hours. With 8h expected, that half
                        // is 4h.
                        if (timeVacations.TotalMinutes == 0 || timeVacations.Hours == 23) {
                            timeVacations = new TimeSpan(expectedWorkHours.Ticks / 2);
                        } else if (schedule.SchedulesDto.BreaksList.Count > 1) {
                            foreach (BreakDto brk in schedule.SchedulesDto.BreaksList) {
                                if (brk.ExitHour < endDate) {
                                    timeVacations -= (brk.ExitHour - brk.EntryHour);
                                }
                            }
                        }
                        expectedWorkHours = expectedWorkHours.Add(-timeVacations);
                        if (expectedWorkHours < TimeSpan.Zero) {
                            expectedWorkHours = TimeSpan.Zero;
                        }
                    } else {
                        // A vacation of one or more days removes all expected hours.
                        expectedWorkHours = TimeSpan.Zero;
                    }
                }
                // This runs after the vacation reduction, so both can combine. For example, 8h
                // halved for a vacation is 4h, and halved again for a half-day holiday is 2h. A
                // full holiday zeroes the expected hours.
                if (isHoliday) {
                    if (isHolidayHalfDay) {
                        expectedWorkHours = new TimeSpan(expectedWorkHours.Ticks / 2);
                    } else {
                        expectedWorkHours = TimeSpan.Zero;
                    }
                }

                if (workResumeHasMov) {
                    fullEffectiveWorkHours = CalculateWorkHours(selectedDayMov, schedule, driveHour);

                    // On partial days, worked time is credited up to the expected hours and the
                    // rest becomes extra. For example, 6h worked against 4h expected gives 4h
                    // worked and 2h extra. The non-short-circuit | gives the same result as || for
                    // these bools.
                    if ((hasAbsencesHalfDay | isHolidayHalfDay)) {
                        workedHours = fullEffectiveWorkHours;
                        if (workedHours > expectedWorkHours) {
                            extraHours = workedHours - expectedWorkHours;
                            workedHours -= extraHours;
                        }
                    } else {
                        // Otherwise all worked time, after the optional fixed deduction, is extra,
                        // and workedHours stays zero.
                        if (_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule > 0) {
                            if (fullEffectiveWorkHours.TotalMinutes > _logic.Parameters.ParametersDto.MinWorkTimeOnDayWithoutScheduleToRemoveTime) {
                                fullEffectiveWorkHours = fullEffectiveWorkHours.Add(-TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.TimeToRemoveOnDayWithoutSchedule));
                            }
                        }

                        extraHours = fullEffectiveWorkHours;
                    }

                    if (schedule.SchedulesDto.IgnoreBreakHours)
                        breakHours = TimeSpan.Zero;
                    else
                        breakHours = CalculateBreakHours(selectedDayMov, date, schedule.SchedulesDto.EndOfDay);


                    // Only the hours, minutes and seconds parts are compared, so the days part is
                    // dropped. Exactly 24h of extra time therefore counts as zero here.
                    if (new TimeSpan(extraHours.Hours, extraHours.Minutes, extraHours.Seconds) > TimeSpan.Zero) {
                        classificationCode = "54a695ab-7a75-4aa3-864d-2058e8ac9d67"; // Trabalho em Excesso
                    }
                    script += "|| employee work and is on vacations or in absences";
                    return SaveWorkResume(employeesWorkResumeInformation, idWorkResume, dsDaySchedule, date, existAbsences, existVacations, expectedWorkHours, workedHours, expectedBreakTime, breakHours, extraHours, script, classificationCode, lateEntry, fault, lateTime, earlyExit, selectedDayMov, false, fullEffectiveWorkHours, discountFromCompensatoryBreakTime, extraHoursManual, extraHoursManualValue, isHoliday, isHolidayHalfDay, schedule, allAbsencesOnDay, prev, absences, hasPreviewAbsencesForDay);
                }


                // With no movements, the summary is saved with the reduced expected hours and zero
                // worked time.
                return SaveWorkResume(employeesWorkResumeInformation, idWorkResume, dsDaySchedule, date, existAbsences, existVacations, expectedWorkHours, workedHours, expectedBreakTime, breakHours, extraHours, script, classificationCode, lateEntry, fault, lateTime, earlyExit, selectedDayMov, false, fullEffectiveWorkHours, discountFromCompensatoryBreakTime, extraHoursManual, extraHoursManualValue, isHoliday, isHolidayHalfDay, schedule, allAbsencesOnDay, prev, absences, hasPreviewAbsencesForDay);
            } catch (Exception ex) {
                Shared.Log.Error((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "Error getting resumeWorkHours from employee with ID: " + employeesWorkResumeInformation.Employee.IdEmployees + "  message error: " + ex.Message, ex);
            }
            // Only reached after a caught exception.
            return false;
        }

        /// <summary>
        /// verify if employee is on absences
        /// discount expected time
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <param name="employeeAbsences"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <param name="isento"></param>
        /// <returns></returns>
        public bool IsEmployeeOnAbsenceForDate(string idEmployee, DateTime date, out DataTable employeeAbsences, DateTime start, DateTime stop, bool isento) {
            // Loads the employee's absences in the start-to-stop window from the database. The out
            // table holds every returned row, including system-fault ones.
            employeeAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, start, stop, date, isento, false, true);
            // Returns true at the first absence whose reason is not a system fault. It returns
            // false when the table is null, empty, or contains only system faults.
            if (employeeAbsences != null && employeeAbsences.Rows.Count > 0) {
                for (int i = 0; i < employeeAbsences.Rows.Count; i++) {
                    // dont get by id msut use the boolean in database
                    if (!SharedUtils.IsSystemFault(employeeAbsences.Rows[i]["idReason"].ToString(), true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// see if the employee have vacations
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsEmployeeOnVacations(string idEmployee, DateTime date, out int numberOfDays) {
            // numberOfDays stays 0 unless a vacation row is found.
            numberOfDays = 0;
            DataTable employeeVacation = _logic.DbMethods.GetEmployeeVacationFromDate(idEmployee, date);
            // The null-conditional makes a null table compare as false. Only the first row's
            // numberDays is reported.
            if (employeeVacation?.Rows.Count > 0) {
                numberOfDays = Convert.ToInt32(employeeVacation.Rows[0]["numberDays"]);
                return true;
            }
            return false;
        }
        /// <summary>
        /// obtem schedules anteriores para verificacoes
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="selectedDate"></param>
        /// <param name="dayBeforeSchedulePassToThisDay"></param>
        /// <param name="startExitHourBeforeSchedule"></param>
        public void VerifyDayBeforeSchedule(string idEmployee, DateTime selectedDate, out bool dayBeforeSchedulePassToThisDay, out DateTime startExitHourBeforeSchedule) {
            // Defaults returned when the previous day has no schedule.
            dayBeforeSchedulePassToThisDay = false;
            startExitHourBeforeSchedule = new DateTime();

            // The previous day's hourToChangeDay is moved onto the selected date. The flag is set
            // when its hour is above 0 and that schedule does not start on the day before it. For
            // example, 06:00 gives true, while 00:45 gives false because only the Hour part is
            // checked.
            if (HasEmployeeSchedule(idEmployee, selectedDate.AddDays(-1), out DataTable scheduleData, out _, out _)) {
                // get day before change day hour
                startExitHourBeforeSchedule = Convert.ToDateTime(scheduleData.Rows[0]["hourToChangeDay"]);
                bool startPreviousDay = false;
                // An empty startPreviousDay is treated as false instead of being passed to
                // Convert.ToBoolean, which throws a FormatException on an empty string.
                if (scheduleData.Rows[0]["startPreviousDay"].ToString() != "") {
                    startPreviousDay = Convert.ToBoolean(scheduleData.Rows[0]["startPreviousDay"]);
                }
                // convert to selected day time
                startExitHourBeforeSchedule = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, startExitHourBeforeSchedule.Hour, startExitHourBeforeSchedule.Minute, startExitHourBeforeSchedule.Second);
                // if day before hour is before to hour 0

                if (startExitHourBeforeSchedule.Hour > 0 && !startPreviousDay) {
                    dayBeforeSchedulePassToThisDay = true;
                }
            }
        }
        /// <summary>
        /// obtem schedules anteriores para verificacoes
        /// </summary>
        /// <param name="idEmployee"></param>
        /// <param name="selectedDate"></param>
        /// <param name="dayAfterSchedulePassToThisDay"></param>
        /// <param name="startEntryHour"></param>
        public void VerifyDayAfterSchedule(string idEmployee, DateTime selectedDate, out bool dayAfterSchedulePassToThisDay, out DateTime startEntryHour) {
            // Mirrors VerifyDayBeforeSchedule for the next day. Here the flag needs an hour above
            // 0 and startPreviousDay set to true.
            dayAfterSchedulePassToThisDay = false;
            startEntryHour = new DateTime();
            // Defaults stay in place when the next day has no schedule.
            if (HasEmployeeSchedule(idEmployee, selectedDate.AddDays(1), out DataTable scheduleData, out _, out _)) {
                // get day before change day hour
                startEntryHour = Convert.ToDateTime(scheduleData.Rows[0]["hourToChangeDay"]);
                bool startPreviousDay = false;
                if (scheduleData.Rows[0]["startPreviousDay"].ToString() != "") {
                    startPreviousDay = Convert.ToBoolean(scheduleData.Rows[0]["startPreviousDay"]);
                }
                // convert to selected day time
                startEntryHour = new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, startEntryHour.Hour, startEntryHour.Minute, startEntryHour.Second);

                // if day before hour is before to hour 0
                if (startEntryHour.Hour > 0 & startPreviousDay) {
                    dayAfterSchedulePassToThisDay = true;
                }
            }
        }
        /// <summary>
        /// calculate work hours
        /// </summary>
        /// <param name="moviments"></param>
        /// <returns></returns>
        public TimeSpan CalculateWorkHours(DataTable moviments, Schedules schedule, bool driveHour) {
            // Each entry is paired with the next exit. For example, 08:00 in, 12:00 out, 13:00 in
            // and 17:00 out give 8h. When two entries come in a row, the later one wins. An exit
            // without an open entry is ignored, and an entry still open at the end adds nothing.
            TimeSpan workHours = TimeSpan.Zero;
            DateTime lastEntryMovimentHour = default(DateTime);
            bool setEntryHour = true;

            foreach (System.Data.DataRow row in moviments.Rows) {
                // Rows flagged ignoreMove are skipped only when that column exists. A missing or
                // empty flag counts as false.
                if (!moviments.Columns.Contains("ignoreMove") || !SharedUtils.GetBool(row["ignoreMove"], false)) {
                    string movimentType = row["movimentType"].ToString();
                    // string date truncated in seconds

                    // check all movements to respect schedules parameters
                    DateTime date = CheckMovementParameters(SharedUtils.GetDateTime(row["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);

                    // select only entries and exit moves and not breaks movs
                    if (SharedUtils.IsEntryMovement(movimentType, false)) {
                        // save entry date to the next mov check
                        setEntryHour = false;
                        lastEntryMovimentHour = date;

                    } else if (SharedUtils.IsExitMovement(movimentType, false)) {
                        // is a exit hour
                        if (!setEntryHour) {
                            setEntryHour = true;
                            // add time on the last exit with entry hour
                            workHours += date - lastEntryMovimentHour;
                        }
                    }
                }
            }

            // The second pass adds back break overruns that fall within the tolerance. It reads
            // raw row dates in row order, and does not consult ignoreMove or
            // CheckMovementParameters.
            if (schedule != null && _logic.Parameters.ParametersDto.MovementsInBreakToleranceCountToWork && moviments.Rows.Count > 2) {
                // Row pairs (i, i+1) run from the second row to the last, so the first row is
                // never tested as a break exit.
                for (int i = 1; i < moviments.Rows.Count - 1; i++) {
                    string movimentType = moviments.Rows[i]["movimentType"].ToString();
                    string nextMovimentType = moviments.Rows[i + 1]["movimentType"].ToString();

                    if (SharedUtils.IsExitMovement(movimentType, false) && SharedUtils.IsEntryMovement(nextMovimentType, false)) {
                        DateTime actualMovDate = SharedUtils.GetDateTime(moviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                        DateTime nextMovDate = SharedUtils.GetDateTime(moviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                        // Gaps that GetCorrectBreak cannot match to a break are left uncounted.
                        BreakDto correctBreak = GetCorrectBreak(schedule, actualMovDate);
                        if (correctBreak != null) {
                            TimeSpan breakDifTime = nextMovDate - actualMovDate;
                            // An overrun is credited as work only when it is shorter than the
                            // break's tolerance window, measured from StartEntryHour to EntryHour.
                            // For example, with a 60-minute break clocked at 70 minutes, the
                            // 10-minute overrun is added if the window is 15 minutes, but not if
                            // it is 10 minutes.
                            if (breakDifTime > correctBreak.TsDuration) {
                                TimeSpan differentTime = breakDifTime - correctBreak.TsDuration;
                                if (differentTime.TotalMinutes < (correctBreak.EntryHour - correctBreak.StartEntryHour).TotalMinutes) {
                                    workHours = workHours.Add(differentTime);
                                }
                            }
                        }
                    }
                }
            }

            // The drive-hour flag adds a flat hour before rounding.
            if (driveHour)
                workHours = workHours.Add(TimeSpan.FromHours(1));

            // The total is rounded by Utils.RoundEffectiveHours using the logic instance's
            // settings.
            return Utils.RoundEffectiveHours(_logic, workHours);
        }
    }
}
