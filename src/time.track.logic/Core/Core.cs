/*
 * Computes and stores per-employee time-tracking summaries from database tables: the absence text
 * and colours on a work-resume row, weekly or monthly hour-package balances, holiday checks, and
 * the chain of daily schedules used to build work resumes. Every database call goes through
 * _logic.DbMethods, and cached lookup tables live on the shared _logic.Parameters.AllAuxTab, which
 * VerifyHolidaysWithHalfDay fills lazily and BuildEmployeesDataToWorkResume refreshes.
 * ResumePackageHoursWeek and ResumePackageHoursMonth each compute a period balance, store it on
 * the period's last day and then call updateHoursPackageTable. That method rolls the daily figures
 * and the capped previous balance into the month's hours-package row. Holiday status from
 * VerifyHolidaysWithHalfDay feeds GetDayOfWeek, GetHolidayFromWorkResume and both package
 * calculations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;

namespace time.track.logic
{
    public partial class Core
    {
        /// <summary>
        /// Gives every method here its database access (DbMethods) and settings (Parameters); it is
        /// set once by the constructor and never replaced.
        /// </summary>
        private readonly Logic _logic;

        /// <summary>
        /// Rebuilds the absence text and colours of the employee's work-resume row for one day. The
        /// lookup window runs from date.Date to 23:59:59 of that day, so the time part of date is
        /// ignored, and only the first returned resume row is used. Nothing is written when no row
        /// exists, and any exception is logged rather than thrown.
        /// </summary>
        public void UpdateAbsencesInfo(string idEmployee, DateTime date)
        {
            try
            {
                var dtWorkResume =
                    _logic.DbMethods.GetWorkResume(date.Date, date.Date.AddDays(1).AddSeconds(-1), idEmployee, "", false, false, false, false, false, false);
                if (dtWorkResume != null && dtWorkResume.Rows.Count > 0)
                {
                    // Absences are searched within the startOfDay and endOfDay stored on the
                    // resume row rather than the calendar day used above, and the row's isento
                    // flag is passed through unchanged.
                    DataTable infoNoAbsence = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, Convert.ToDateTime(dtWorkResume.Rows[0]["startOfDay"]),
                                                                Convert.ToDateTime(dtWorkResume.Rows[0]["endOfDay"]), date,
                                                                Convert.ToBoolean(dtWorkResume.Rows[0]["isento"]));
                    // The same absence table is summarised four times, with the positional flags
                    // choosing which summary BuildAbsenceInfo returns. The four results keep this
                    // order when they are passed to changeWorkResumeAbsenceInfo.
                    var noAbsInfo = Utils.BuildAbsenceInfo(infoNoAbsence);
                    var absInfo = Utils.BuildAbsenceInfo(infoNoAbsence, true);
                    var ferInfo = Utils.BuildAbsenceInfo(infoNoAbsence, false, true);
                    var holInfo = Utils.BuildAbsenceInfo(infoNoAbsence, false, false, true);
                    // Colours default to the resume row and are replaced by the first absence row
                    // whenever an absence exists, so with several absences only the first one's
                    // colours are stored.
                    var backColor = dtWorkResume.Rows[0]["backColor"].ToString();
                    var textColor = dtWorkResume.Rows[0]["textColor"].ToString();
                    if (infoNoAbsence != null && infoNoAbsence.Rows.Count > 0)
                    {
                        backColor = infoNoAbsence.Rows[0]["backColor"].ToString();
                        textColor = infoNoAbsence.Rows[0]["textColor"].ToString();
                    }
                    _logic.DbMethods.changeWorkResumeAbsenceInfo(dtWorkResume.Rows[0]["idWorkResume"].ToString(), noAbsInfo, absInfo, ferInfo, holInfo, textColor, backColor);

                }


            }
            catch (Exception ex)
            {
                // The log prefix is the client id plus a space only in cloud mode; otherwise it is
                // empty.
                utils.Shared.Log.Error(this._logic.DbMethods.UseCloud ? this._logic.DbMethods.ClientId + " " : "", ex);
            }
        }
        /// <summary>
        /// Returns the day-of-week text from SharedUtils, passing a holiday flag that is true only
        /// when the date is a holiday for this employee and HolidayAsNormalDayIfEmployeeHasSchedule
        /// is off. With that parameter on, holidays are never flagged here. The package
        /// calculations compare this text against HourPackageDayToUse.
        /// </summary>
        public string GetDayOfWeek(string idEmployees, DateTime date)
        {
            return SharedUtils.GetDayOfWeek(!_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && VerifyHolidays(date, idEmployees), date);
        }

        /// <summary>
        /// Determinar punturações no dia de acordo com os parâmetros do colaborador e horário
        /// </summary>
        /// <param name="date">Dia em que será calculado as punturações</param>
        public bool ResumePackageHoursWeek(string idEmployee, DateTime date, Schedules schedule, bool HoursPackageAutomaticallyApproved, bool HourPackageNeedEmployeeJustification,
                                            string HourPackageDayToUse, EmployeeParametersDto employeeParameters,
                                            DataTable dtEmployee)
        {

            // Both bounds start on the given day, and the switch below shifts them so the window
            // covers Monday 00:00:00 to Sunday 23:59:59 of the week that contains date.
            DateTime startOfWeek = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);

            DateTime endWeek = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

            // Example: for a Wednesday, the start moves back 2 days to Monday and the end moves
            // forward 4 days to Sunday. For a Sunday, the start moves back 6 days and the end
            // stays where it is.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    startOfWeek = startOfWeek.AddDays(0);
                    endWeek = endWeek.AddDays(6);
                    break;
                case DayOfWeek.Tuesday:
                    startOfWeek = startOfWeek.AddDays(-1);
                    endWeek = endWeek.AddDays(5);
                    break;
                case DayOfWeek.Wednesday:
                    startOfWeek = startOfWeek.AddDays(-2);
                    endWeek = endWeek.AddDays(4);
                    break;
                case DayOfWeek.Thursday:
                    startOfWeek = startOfWeek.AddDays(-3);
                    endWeek = endWeek.AddDays(3);
                    break;
                case DayOfWeek.Friday:
                    startOfWeek = startOfWeek.AddDays(-4);
                    endWeek = endWeek.AddDays(2);
                    break;
                case DayOfWeek.Saturday:
                    startOfWeek = startOfWeek.AddDays(-5);
                    endWeek = endWeek.AddDays(1);
                    break;
                case DayOfWeek.Sunday:
                    startOfWeek = startOfWeek.AddDays(-6);
                    endWeek = endWeek.AddDays(0);
                    break;
            }

            // MinWeekWorkHours is held as a DateTime offset from a fixed base, so subtracting that
            // base gives the required weekly duration. A value one day and 16 hours past the base
            // gives 40 hours, which makes the daily share 40 / 5 = 8 hours.
            var totalTime = schedule.SchedulesDto.MinWeekWorkHours - new DateTime(2001, 01, 01);
            // Only the time-of-day part of the tolerance is used, so it can never exceed 23:59:59.
            var toleranceTime = schedule.SchedulesDto.ToleranceWeekIsento.TimeOfDay;

            //calcular o número de horas/dia através da carga horária da semana
            var hoursPerDayWeekly = totalTime.TotalHours / 5;

            //Se é início de mês e entrar na semana anterior, calcular a folga/férias/faltas. ex: 1 de agosto que vêm da semana do mes de julho.
            if (startOfWeek < new DateTime(date.Year, date.Month, 1))
            {
                // Runs only when the week began in the previous month. Walking forward from
                // Monday, each day without a schedule counts as lost time: a weekday subtracts one
                // daily share and a weekend day subtracts nothing. The loop stops at the first
                // scheduled day or on reaching date, and it moves startOfWeek forward, which also
                // narrows the day loop and the work-resume query below. Example: if the first
                // scheduled day is Wednesday, two shares are lost and 40 hours drop to 24.
                while (!HasEmployeeSchedule(idEmployee, startOfWeek, out DataTable dt, out bool hasSchedule, out bool teoricalHoliday) && startOfWeek < date)
                {
                    //calcular quanto tempo perde pela falta de horário naquele dia
                    if (startOfWeek.DayOfWeek == DayOfWeek.Monday || startOfWeek.DayOfWeek == DayOfWeek.Tuesday ||
                        startOfWeek.DayOfWeek == DayOfWeek.Wednesday || startOfWeek.DayOfWeek == DayOfWeek.Thursday ||
                        startOfWeek.DayOfWeek == DayOfWeek.Friday)
                        totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayWeekly));

                    startOfWeek = startOfWeek.AddDays(1);
                }
            }

            //inicio da semana que passa para o mês actual
            DateTime weekBeforMonth = startOfWeek;
            // Walks each day from the adjusted start through Sunday. Because endWeek is 23:59:59,
            // Sunday 00:00 still enters the loop. Each step can lower totalTime, the target the
            // employee must reach this week.
            while (weekBeforMonth < endWeek)
            {
                // This is the schedule in force on this single day, built with the same flags as
                // in the monthly loop.
                var sch = new Schedules(_logic, idEmployee, weekBeforMonth, false, false, true, false);

                //verificar se existe horario no dia com um colaborador diferente, se existir subtrair as 7h do total
                if (sch.SchedulesDto.EmployeeHasSchedule && sch.SchedulesDto.IdSchedules != schedule.SchedulesDto.IdSchedules)
                {
                    // A day under a different schedule removes one daily share and skips every
                    // remaining check for that day, including the zeroing and the absence
                    // deductions.
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayWeekly));
                    weekBeforMonth = weekBeforMonth.AddDays(1);
                    continue;
                }

                //Se não tiver horário fica a zero para nao anular os outros horarios
                var dt = _logic.DbMethods.GetHoursPackageResumeDay(idEmployee, weekBeforMonth);
                // Any package record already stored for this day is reset to 0, so the week's
                // figure ends up only on the row for endWeek's date. The Sunday row is zeroed here
                // too and then overwritten below.
                if (dt != null && dt.Rows.Count != 0)
                {
                    _logic.DbMethods.UpdateHoursPackageResume(dt.Rows[0]["idHoursPackageResume"].ToString(), 0);
                }

                //Verificar o tempo que ganhar
                var dtAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, weekBeforMonth, weekBeforMonth.AddDays(1).AddSeconds(-1),
                    weekBeforMonth, true);
                // Absences lower the target by their exact hours and minutes, but only when
                // IsSystemFault is false for the reason and the absence's day-of-week text is
                // listed in HourPackageDayToUse. Example: an absence of 2 hours and 30 minutes on
                // a counted day lowers totalTime by 150 minutes.
                for (int i = 0; i < dtAbsences.Rows.Count; i++)
                {
                    if (!SharedUtils.IsSystemFault(dtAbsences.Rows[i]["idReason"].ToString(), true) &&
                        employeeParameters.HourPackageDayToUse.Contains(GetDayOfWeek(idEmployee, Convert.ToDateTime(dtAbsences.Rows[i]["startDate"]))))
                    {
                        totalTime = totalTime.Subtract(TimeSpan.FromHours(Convert.ToInt32(dtAbsences.Rows[i]["hours"])));
                        totalTime = totalTime.Subtract(TimeSpan.FromMinutes(Convert.ToInt32(dtAbsences.Rows[i]["minutes"])));
                    }
                }

                var dayOfWeek = GetDayOfWeek(idEmployee, weekBeforMonth);
                // A vacation on a counted day subtracts one full daily share, whatever its length.
                if (IsEmployeeOnVacations(idEmployee, weekBeforMonth, out _) && employeeParameters.HourPackageDayToUse.Contains(dayOfWeek))
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayWeekly));

                // A holiday subtracts a daily share only from Monday to Friday, so a weekend
                // holiday changes nothing. Unlike absences and vacations, this check does not
                // consult HourPackageDayToUse.
                if (weekBeforMonth.DayOfWeek != DayOfWeek.Sunday && weekBeforMonth.DayOfWeek != DayOfWeek.Saturday && VerifyHolidays(weekBeforMonth, idEmployee))
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayWeekly));

                weekBeforMonth = weekBeforMonth.AddDays(1);
            }


            // Worked minutes come from the stored work resumes of the same window, counting only
            // days listed in HourPackageDayToUse.
            var totalMinutes = 0;
            var WorkResumeDrs = _logic.DbMethods.GetWorkResume(startOfWeek, endWeek, idEmployee);
            for (var index = 0; index < WorkResumeDrs.Rows.Count; index++)
            {
                if (employeeParameters.HourPackageDayToUse.Contains(GetDayOfWeek(idEmployee, Convert.ToDateTime(WorkResumeDrs.Rows[index]["date"]))))
                {
                    // efectiveWorkHours and extraHours are read as DateTimes whose hour and minute
                    // hold durations, so seconds are dropped. With FullEffectiveHours on,
                    // extraHours becomes today's midnight, whose hour and minute are 0, and only
                    // effective hours count. Example: 07:45 effective plus 01:10 extra gives 465 +
                    // 70 = 535 minutes.
                    var time = Convert.ToDateTime(WorkResumeDrs.Rows[index]["efectiveWorkHours"]);
                    var extraHours = Convert.ToDateTime(WorkResumeDrs.Rows[index]["extraHours"]);
                    if (_logic.Parameters.ParametersDto.FullEffectiveHours)
                        extraHours = DateTime.Now.Date;
                    var timeDay = time.Hour * 60 + time.Minute + (extraHours.Hour * 60 + extraHours.Minute);
                    totalMinutes += timeDay;
                }
            }

            // A positive balance means more was worked than required. Example: 2500 worked minutes
            // against a 2400-minute target give 100.
            int balanceMinutes = (int)(totalMinutes - totalTime.TotalMinutes);

            // Tolerance only trims positive balances and never makes them negative. A balance of
            // 100 with 30 minutes of tolerance becomes 70, while 120 minutes of tolerance would
            // give -20, which is clamped to 0. Negative balances pass through untouched.
            if (balanceMinutes > 0 && toleranceTime.TotalMinutes > 0)
            {
                balanceMinutes = (int)(balanceMinutes - toleranceTime.TotalMinutes);
                if (balanceMinutes < 0)
                    balanceMinutes = 0;
            }

            // The weekly balance is stored against endWeek's date. A new row is inserted only for
            // a nonzero balance, but an existing row is always updated, even to 0, so a week that
            // returns to balance 0 clears its earlier figure. The approval and justification flags
            // come from employeeParameters.
            DataTable dtPackageHours = _logic.DbMethods.GetHoursPackageResumeDay(idEmployee, endWeek);
            if (dtPackageHours == null || dtPackageHours.Rows.Count == 0)
            {
                if (balanceMinutes != 0)
                    _logic.DbMethods.InsertHoursPackageResume(idEmployee, balanceMinutes, endWeek,
                        employeeParameters.HoursPackageAutomaticallyApproved, "28e78659-e182-484f-9a16-3db0aaffd012", !employeeParameters.HourPackageNeedEmployeeJustification);
            }
            else
            {
                _logic.DbMethods.UpdateHoursPackageResume(dtPackageHours.Rows[0]["idHoursPackageResume"].ToString(), balanceMinutes);
            }

            // Refreshes the month's aggregate so that it includes the new weekly row. The method
            // returns true whenever it finishes without throwing.
            updateHoursPackageTable(idEmployee, date, employeeParameters, dtEmployee);
            return true;
        }

        /// <summary>
        /// Monthly counterpart of ResumePackageHoursWeek. The window is the whole calendar month of
        /// date, and the daily share is the monthly target divided by Utils.BusinessDaysUntil for
        /// that month. Absences and vacations are deducted on every day without the
        /// HourPackageDayToUse filter. Example: 160 required hours over 20 business days give 8
        /// hours per day.
        /// </summary>
        public bool ResumePackageHoursMonth(string idEmployee, DateTime date, Schedules schedule, bool HoursPackageAutomaticallyApproved, bool HourPackageNeedEmployeeJustification,
                        EmployeeParametersDto employeeParameters,
                        DataTable dtEmployee)
        {

            DateTime startMonth = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
            // AddMonths(1) followed by minus one second lands on 23:59:59 of the month's last day.
            DateTime endMonth = startMonth.AddMonths(1).AddSeconds(-1);

            // The target uses the same base-offset encoding as the weekly target.
            var totalTime = schedule.SchedulesDto.MinMonthWorkHours - new DateTime(2001, 01, 01);

            // As in the weekly version, only the time-of-day part of the tolerance is used.
            var toleranceTime = schedule.SchedulesDto.ToleranceMonthIsento.TimeOfDay;

            var businessDaysUntil = Utils.BusinessDaysUntil(startMonth, endMonth);
            var hoursPerDayTotal = totalTime.TotalHours / businessDaysUntil;

            DateTime dayOfMonth = startMonth;
            // Every day from the 1st to the last day of the month enters the loop, since endMonth
            // is 23:59:59, and the deductions mirror the weekly loop.
            while (dayOfMonth < endMonth)
            {
                var sch = new Schedules(_logic, idEmployee, dayOfMonth, false, false, true, false);

                //verificar se existe horario no dia com um colaborador diferente, se existir subtrair as 7h do total
                if (sch.SchedulesDto.EmployeeHasSchedule && sch.SchedulesDto.IdSchedules != schedule.SchedulesDto.IdSchedules)
                {
                    // A day under a different schedule removes one monthly daily share and skips
                    // the remaining checks for that day.
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayTotal));
                    dayOfMonth = dayOfMonth.AddDays(1);
                    continue;
                }

                //Se não tiver horário fica a zero para nao anular os outros horarios
                var dt = _logic.DbMethods.GetHoursPackageResumeDay(idEmployee, dayOfMonth);
                // Package rows for each day of the month are reset to 0, including the row on
                // endMonth's date, which is rewritten below.
                if (dt != null && dt.Rows.Count > 0)
                {
                    _logic.DbMethods.UpdateHoursPackageResume(dt.Rows[0]["idHoursPackageResume"].ToString(), 0);
                }

                //Verificar o tempo que ganha
                var dtAbsences = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, dayOfMonth,
                                    dayOfMonth.AddDays(1).AddSeconds(-1), dayOfMonth.Date, true);
                for (int i = 0; i < dtAbsences.Rows.Count; i++)
                {
                    // Every absence that IsSystemFault does not flag reduces the target by its
                    // hours and minutes, on any day of the week.
                    if (!SharedUtils.IsSystemFault(dtAbsences.Rows[i]["idReason"].ToString(), true))
                    {
                        totalTime = totalTime.Subtract(TimeSpan.FromHours(Convert.ToInt32(dtAbsences.Rows[i]["hours"])));
                        totalTime = totalTime.Subtract(TimeSpan.FromMinutes(Convert.ToInt32(dtAbsences.Rows[i]["minutes"])));
                    }
                }

                // A vacation day subtracts a whole daily share, whether or not it is a weekday.
                if (IsEmployeeOnVacations(idEmployee, dayOfMonth, out _))
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayTotal));

                // A holiday counts only from Monday to Friday, exactly as in the weekly loop.
                if (dayOfMonth.DayOfWeek != DayOfWeek.Sunday && dayOfMonth.DayOfWeek != DayOfWeek.Saturday && VerifyHolidays(dayOfMonth, idEmployee))
                    totalTime = totalTime.Subtract(TimeSpan.FromHours(hoursPerDayTotal));

                dayOfMonth = dayOfMonth.AddDays(1);
            }


            var totalMinutes = 0;
            // Every work-resume row of the month counts. Minutes are summed as in the weekly
            // version, with extra hours zeroed when FullEffectiveHours is set.
            var dtWorkResume = _logic.DbMethods.GetWorkResume(startMonth, endMonth, idEmployee);
            for (var index = 0; index < dtWorkResume.Rows.Count; index++)
            {
                var time = Convert.ToDateTime(dtWorkResume.Rows[index]["efectiveWorkHours"]);
                var extraHours = Convert.ToDateTime(dtWorkResume.Rows[index]["extraHours"]);
                if (_logic.Parameters.ParametersDto.FullEffectiveHours)
                    extraHours = DateTime.Now.Date;
                var timeDay = time.Hour * 60 + time.Minute + (extraHours.Hour * 60 + extraHours.Minute);
                totalMinutes += timeDay;
            }

            // The balance and tolerance handling repeat the weekly rules: tolerance only trims
            // positive balances, and the result is clamped at 0.
            int balanceMinutes = (int)(totalMinutes - totalTime.TotalMinutes);

            if (balanceMinutes > 0 && toleranceTime.TotalMinutes > 0)
            {
                balanceMinutes = (int)(balanceMinutes - toleranceTime.TotalMinutes);
                if (balanceMinutes < 0)
                    balanceMinutes = 0;
            }

            // The balance is stored on endMonth's date: a new row is inserted only when the
            // balance is nonzero, and an existing row is always updated.
            DataTable dtPackageHours = _logic.DbMethods.GetHoursPackageResumeDay(idEmployee, endMonth);
            if (dtPackageHours == null || dtPackageHours.Rows.Count == 0)
            {
                if (balanceMinutes != 0)
                    _logic.DbMethods.InsertHoursPackageResume(idEmployee, balanceMinutes, endMonth,
                        employeeParameters.HoursPackageAutomaticallyApproved, "28e78659-e182-484f-9a16-3db0aaffd012", !employeeParameters.HourPackageNeedEmployeeJustification);
            }
            else
            {
                _logic.DbMethods.UpdateHoursPackageResume(dtPackageHours.Rows[0]["idHoursPackageResume"].ToString(), balanceMinutes);
            }

            // Recomputes the month aggregate, then returns true on normal completion.
            updateHoursPackageTable(idEmployee, date, employeeParameters, dtEmployee);
            return true;
        }
        /// <summary>
        /// Recalculates and stores the hours-package balance for the month and year of date. The
        /// balance is the month's daily total corrected by manual justifications, plus the
        /// carried-over previous balance, capped at HourPackageMaxMonthMinutes, and finally plus
        /// manual adjustments. A null dtEmployee or employeeParameters is loaded from the database,
        /// with the parameters derived from the employee table.
        /// </summary>
        public void updateHoursPackageTable(string idEmployee, DateTime date, EmployeeParametersDto employeeParameters, DataTable dtEmployee)
        {
            //calcular pacote de horas
            int packageHours = 0;
            // Whether a row exists here decides between insert and update at the end.
            DataTable dtHoursPackage = _logic.DbMethods.GetAllHoursPackageFiltrerByIdEmployeeAndDate(idEmployee, date.Month, date.Year);
            // Only the balance in the first row of this earlier-balance query is carried over.
            DataTable dtPrevMonth = _logic.DbMethods.GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(idEmployee, (date));

            if (dtEmployee == null)
                dtEmployee = _logic.DbMethods.getEmployee(idEmployee);
            if (employeeParameters == null)
            {
                EmployeeParameters ep = new EmployeeParameters(_logic);
                ep.GetEmployeeParameters(dtEmployee, idEmployee);
                employeeParameters = ep.EmployeeParametersDto;
            }

            // A positive carry-over can be capped twice: in months 1, 5 and 9 by
            // HourPackageMaxQuarterPass, and in every month by HourPackageMaxMonthPass, where a
            // cap of 0 or less disables it. Example: in May, a carry-over of 900 with a quarter
            // cap of 600 and a month cap of 480 becomes 600 and then 480. Negative carry-overs are
            // never raised.
            int prevTotal = 0;
            if (dtPrevMonth != null && dtPrevMonth.Rows.Count != 0)
            {
                prevTotal = Convert.ToInt32(dtPrevMonth.Rows[0]["balance"]);
                if (employeeParameters.HourPackageMaxQuarterPass > 0)
                {
                    if (date.Month == 1 || date.Month == 5 || date.Month == 9)
                    {
                        if ((prevTotal > employeeParameters.HourPackageMaxQuarterPass && employeeParameters.HourPackageMaxQuarterPass > 0))
                        {
                            prevTotal = employeeParameters.HourPackageMaxQuarterPass;
                        }
                    }
                }

                if (prevTotal > employeeParameters.HourPackageMaxMonthPass && employeeParameters.HourPackageMaxMonthPass > 0)
                {
                    prevTotal = employeeParameters.HourPackageMaxMonthPass;
                }
            }

            //get total day punctuation
            DataTable dt = _logic.DbMethods.GetTotalHoursPackageFromMonthOfEmployee(idEmployee, date.Month, date.Year);
            // The month's total is the first column of the first row. A value that cannot be
            // converted, such as DBNull, leaves packageHours at 0.
            if (dt != null && dt.Rows.Count > 0)
            {
                try
                {
                    packageHours = Convert.ToInt32(dt.Rows[0][0]);
                }
                catch
                {
                    packageHours = 0;
                }
            }

            //get manual resume
            DataTable manualJustification = _logic.DbMethods.GetHoursPackageManualFromMonthOfEmployee(idEmployee, date.Month, date.Year);
            // For each manual justification row, the amount already in the total is taken out and
            // totalManual is put in its place, so each row's net effect is totalManual minus
            // total. Example: total 60 and totalManual 45 lower packageHours by 15.
            if (manualJustification != null && manualJustification.Rows.Count > 0)
            {
                foreach (DataRow dr in manualJustification.Rows)
                {
                    //subtract manual total
                    packageHours -= Convert.ToInt32(dr["total"]);

                    //add total not discounted
                    packageHours += Convert.ToInt32(dr["totalManual"]);
                }
            }

            //usar o saldo de pacote de horas anterior
            packageHours += prevTotal;

            // The monthly cap applies after the carry-over is added but before manual adjustments,
            // so adjustments can push the final balance above the cap. No lower limit is applied
            // here.
            if (packageHours > employeeParameters.HourPackageMaxMonthMinutes && employeeParameters.HourPackageMaxMonthMinutes > 0)
            {
                packageHours = employeeParameters.HourPackageMaxMonthMinutes;
            }

            DataTable dtManual = _logic.DbMethods.GetHoursPackageManualAdjustmentsByDate(idEmployee, date.Month, date.Year);
            if (dtManual != null && dtManual.Rows.Count > 0)
            {
                foreach (DataRow dr in dtManual.Rows)
                {
                    packageHours += Convert.ToInt32(dr["balance"]);
                }
            }

            // The month's row is inserted when none exists yet; otherwise it is overwritten with
            // the new figure.
            if (dtHoursPackage == null || dtHoursPackage.Rows.Count == 0)
            {
                _logic.DbMethods.InsertHoursPackage(idEmployee, date, packageHours);
            }
            else
            {
                _logic.DbMethods.UpdateHoursPackage(idEmployee, date, packageHours);
            }
        }

        /// <summary>
        /// Returns the current month's package balance, creating the row when it is missing. If a
        /// row for the present month and year exists, its balance is returned unchanged. Otherwise
        /// the figure is built like updateHoursPackageTable, without manual justifications or
        /// adjustments, but also clamped below by hourPackageMaxMonthMinutesNegative when that is
        /// negative, and then inserted. The month always comes from DateTime.Now, and errors are
        /// logged while the value computed so far is returned.
        /// </summary>
        private int getTotalHourPackage(string idEmployee, int hourPackageMaxMonthMinutes, int hourPackageMaxMonthPass, int hourPackageMaxQuarterPass, int hourPackageMaxMonthMinutesNegative)
        {
            int total = 0;
            try
            {
                DataTable dt = _logic.DbMethods.GetAllHoursPackageFiltrerByIdEmployeeAndDate(idEmployee, DateTime.Now.Month, DateTime.Now.Year);

                if (dt == null || dt.Rows.Count == 0)
                {
                    DataTable dtPrevMonth = _logic.DbMethods.GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(idEmployee, DateTime.Now);
                    int prevTotal = 0;
                    if (dtPrevMonth != null && dtPrevMonth.Rows.Count != 0)
                    {

                        prevTotal = Convert.ToInt32(dtPrevMonth.Rows[0]["balance"]);
                        // The carry-over caps match updateHoursPackageTable: the quarter cap
                        // applies in months 1, 5 and 9, the month cap applies always, and each
                        // only when it is positive.
                        if (hourPackageMaxQuarterPass > 0)
                        {
                            if (DateTime.Now.Month == 1 || DateTime.Now.Month == 5 || DateTime.Now.Month == 9)
                            {
                                if ((prevTotal > hourPackageMaxQuarterPass && hourPackageMaxQuarterPass > 0))
                                {
                                    prevTotal = hourPackageMaxQuarterPass;
                                }
                            }
                        }

                        if (prevTotal > hourPackageMaxMonthPass && hourPackageMaxMonthPass > 0)
                        {
                            prevTotal = hourPackageMaxMonthPass;
                        }
                    }

                    //get total day punctuation
                    DataTable dtHoursPackage = _logic.DbMethods.GetTotalHoursPackageFromMonthOfEmployee(idEmployee, DateTime.Now.Month, DateTime.Now.Year, -1);
                    // A first cell that cannot be converted leaves the month's total at 0.
                    if (dtHoursPackage != null && dtHoursPackage.Rows.Count > 0)
                    {
                        try
                        {
                            total = Convert.ToInt32(dtHoursPackage.Rows[0][0]);
                        }
                        catch
                        {
                            total = 0;
                        }
                    }

                    total += prevTotal;
                    // The total is clamped into the range from the negative floor to the positive
                    // cap, each bound only when it is set. Example: with a cap of 600 and a floor
                    // of -300, a total of 750 becomes 600 and -420 becomes -300.
                    if (total > hourPackageMaxMonthMinutes && hourPackageMaxMonthMinutes > 0)
                    {
                        total = hourPackageMaxMonthMinutes;
                    }
                    if (total < hourPackageMaxMonthMinutesNegative && hourPackageMaxMonthMinutesNegative < 0)
                    {
                        total = hourPackageMaxMonthMinutesNegative;
                    }

                    // The insert happens only on this path, so later calls in the same month
                    // return the stored balance without recomputing it.
                    _logic.DbMethods.InsertHoursPackage(idEmployee, DateTime.Now, total);
                }
                else
                {
                    // The balance already stored for the month is returned as is, without caps or
                    // recomputation.
                    total = Convert.ToInt32(dt.Rows[0]["balance"]);
                }
            }
            catch (Exception ex)
            {
                // Because of this catch, a failed query returns whatever total held at the time, 0
                // if nothing was computed yet.
                utils.Shared.Log.Error(this._logic.DbMethods.UseCloud ? this._logic.DbMethods.ClientId + " " : "", ex);
            }
            return total;
        }


        //----------------------------------------------Verificar Se É Feriado
        /// <summary>
        /// Verificar se tem resumo diario de feriado
        /// </summary>
        /// <param name="drWorkResume">linha do resumo diario</param>
        /// <param name="date">data</param>
        /// <param name="idEmployee">id colaborador</param>
        /// <returns>true se tem feriado, false se não tem</returns>
        public bool GetHolidayFromWorkResume(DataRow drWorkResume, DateTime date, string idEmployee)
        {
            // The isHoliday value cached on the resume row wins whenever it parses as a boolean.
            // Only a null row or an unparsable value, such as the empty text of a DBNull, falls
            // back to VerifyHolidays.
            if (drWorkResume != null)
            {
                bool isHoliday;
                if (Boolean.TryParse(drWorkResume["isHoliday"].ToString(), out isHoliday))
                {
                    return isHoliday;
                }
            }
            // The computed answer is written back to the row so later calls take the cached path;
            // with no row, nothing is stored.
            var isHoliday2 = VerifyHolidays(date, idEmployee);
            //fix database
            if (drWorkResume != null)
                _logic.DbMethods.UpdateWorkResumeIsHoliday(drWorkResume["idWorkResume"].ToString(), isHoliday2);

            return isHoliday2;
        }

        /// <summary>
        /// Verifica se determinada data é um feriado
        /// </summary>
        /// <param name="date">Data para verificar se é ou não feriado</param>
        /// <param name="idEmployee">Id para verificação se o funcionario não tem feriados nacionais ignorados</param>
        /// <returns>True caso seja feriado e false caso não seja</returns>
        public bool VerifyHolidays(DateTime date, string idEmployee)
        {
            // Drops the half-day flag and keeps only whether the date is a holiday.
            return VerifyHolidaysWithHalfDay(date, idEmployee).Item1;
        }

        /// <summary>
        /// Returns (isHoliday, isHalfDay) for the employee on date. The global IgnoreHolidays
        /// parameter is the default, but a matching employee row overrides it with its own
        /// ignoreHolidays value. That row also supplies the workCity compared against each
        /// holiday's holidayCity. Any exception is logged and reported as (false, false).
        /// </summary>
        public (bool, bool) VerifyHolidaysWithHalfDay(DateTime date, string idEmployee)
        {
            try
            {
                bool ignoreNationalHolidays = _logic.Parameters.ParametersDto.IgnoreHolidays;
                string workCity = "34e64f4f-07a3-4723-a660-27a1eef32f0d";

                //verificar o parametro do colaborador
                if (_logic.Parameters.AllAuxTab.Employees == null)
                {
                    // The employee table is cached on the shared AllAuxTab and loaded only while
                    // it is null, so later calls reuse the same copy.
                    _logic.Parameters.AllAuxTab.Employees =
                        _logic.DbMethods.getAllEmployeesDetails(_logic.EmployeeDetails.User.IdUsers.ToString());
                }

                DataRow[] drEmployee = _logic.Parameters.AllAuxTab.Employees.Select($"idEmployees = '{idEmployee}'");

                // With no matching employee, the global parameter and the preset workCity literal
                // stay in effect.
                if (drEmployee.Length > 0)
                {
                    ignoreNationalHolidays = SharedUtils.GetBool(drEmployee[0]["ignoreHolidays"], false);
                    workCity = drEmployee[0]["workCity"].ToString();
                }

                // se não ignorar feriados nacionais ou dia diferente de feriados nacionais verificar se é feriado regional do colaborador
                if (!ignoreNationalHolidays)
                {
                    // Matches holidays on this day and month that either belong to this year or
                    // are flagged fixed, so fixed holidays apply in every year.
                    string selectFilter = $"day = '{date.Day}' AND month = '{date.Month}' AND (year = '{date.Year}' OR fixed = 1)";
                    DataRow[] drsHolidays = _logic.Parameters.AllAuxTab.Holidays.Select(selectFilter);
                    if (drsHolidays.Length > 0)
                    {
                        // The first holiday whose city equals the same literal used as the
                        // workCity default, or the employee's own work city, decides the result,
                        // and its halfDay column gives the second value.
                        foreach (DataRow drHoliday in drsHolidays)
                        {
                            var cidade = drHoliday["holidayCity"].ToString();
                            //se o funcionario pertence aquela regional
                            if (cidade == "34e64f4f-07a3-4723-a660-27a1eef32f0d" || cidade == workCity)
                            {
                                return (true, SharedUtils.GetBool(drHoliday["halfDay"]));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                utils.Shared.Log.Error(this._logic.DbMethods.UseCloud ? this._logic.DbMethods.ClientId + " " : "", ex);
            }

            return (false, false);
        }

        public bool IgnoredRecalc { get; set; }

        #region WorkResume
        /// <summary>
        /// Constructor of class
        /// </summary>
        /// <param name="logic">Logic component</param>
        public Core(Logic logic)
        {
            // Stores the shared Logic; the other members dereference it directly, so it must not
            // be null.
            _logic = logic;
        }

        /// <summary>
        /// Construir resumos de trabalho
        /// </summary>
        /// <param name="listIdEmployees">Lista dos colaboradores em formato ( 1, 2, 3)</param>
        /// <param name="startDate">Data de Inicio</param>
        /// <param name="endDate">Data de Fim</param>
        /// <param name="recalcMovements">Recalcular os movimentos</param>
        public List<EmployeesWorkResumeInformation> BuildEmployeesDataToWorkResume(string listIdEmployees, DateTime startDate,
                                                                                   DateTime endDate, bool recalcMovements)
        {
            // Collects one EmployeesWorkResumeInformation per employee. Each entry holds a chained
            // list of daily Schedules from startDate up to but excluding endDate, plus that
            // employee's slices of work resumes, absences, vacations and movements. Data is loaded
            // in bulk once and filtered per employee in memory. On any exception the error is
            // logged and the list built so far is returned.
            var listEmpWorkResumeInfo = new List<EmployeesWorkResumeInformation>();
            try
            {
                #region DADOS EXTRA

                // The loads are widened by one day on each side, so the day before startDate and
                // endDate itself, used as neighbours of the first and last days, are covered.
                // endDateTime is the end of the day after endDate as given by
                // SharedUtils.GetEndDay.
                var startDateTime = startDate.Date.AddDays(-1);
                var endDateTime = SharedUtils.GetEndDay(endDate.AddDays(1));

                // get the schedules in range
                DataTable dtEmployeeScheduleTemp = _logic.DbMethods
                    .GetEmployeeScheduleFromInterval(listIdEmployees, startDateTime, endDateTime);

                // These are the per-day schedule swaps, each carrying year, month, day and
                // idScheduleAfter; they override the base schedule grid below.
                DataTable dtChangesScheduleDays =
                    _logic.DbMethods.GetSchedulesChanges(listIdEmployees, startDateTime, endDateTime,
                        2);

                DataTable dtEmployeeNewService =
                    _logic.DbMethods.GetEmployeesServiceScale(listIdEmployees, startDateTime, endDateTime);

                var employees = _logic.DbMethods.GetEmployees(listIdEmployees);

                DataTable dtAbsences = _logic.DbMethods
                    .GetAllEmployeesAbsences(listIdEmployees, startDateTime, endDateTime,
                        _logic.Parameters.ParametersDto.AbsenceInNotApprove);

                DataTable dtVacations = _logic.DbMethods
                    .GetAllEmployeesVacations(listIdEmployees, startDateTime, endDateTime);

                DataTable dtMovements = _logic.DbMethods
                    .GetAllEmployeesMovements(listIdEmployees, startDateTime, endDateTime);

                DataTable dtWorkResumes = _logic.DbMethods
                    .GetWorkResume(startDateTime, endDateTime,
                    "", listIdEmployees);

                //get schedules and breaks
                _logic.Parameters.AllAuxTab.Schedules = _logic.DbMethods.getAllSchedules("");
                // Schedules and breaks are refreshed on the shared AllAuxTab, replacing earlier
                // cached copies, before the per-employee loop builds any Schedules objects.
                _logic.Parameters.AllAuxTab.Breaks = _logic.DbMethods.getAllSchedulesBreaks();
                #endregion DADOS EXTRA


                // Only the first matching schedule-grid row of each employee is used. Its columns
                // are named by date in yyyy-MM-dd form and hold schedule ids.
                foreach (var employee in employees)
                {
                    //filtrar pelo funcionario na lista de resumo diario e lista de todas as alterações 
                    var empWorkResume = dtEmployeeScheduleTemp
                        ?.Select($"idEmployees = '{employee.IdEmployees}'");
                    var empChanges = dtChangesScheduleDays
                        ?.Select($"idEmployee = '{employee.IdEmployees}'");
                    var empNewService = dtEmployeeNewService
                        ?.Select($"idEmployees = '{employee.IdEmployees}'");

                    var empParamenters = GetEmployeeParametersDto(employee);
                    // Changes are written into that grid row so that later per-day lookups read
                    // the replacement, with month and day padded to two digits to match the column
                    // names. When several changes hit one day, the last one written stays.
                    if (empWorkResume != null && empChanges != null && empChanges.Length != 0)
                    {
                        foreach (var item in empChanges)
                        {
                            //verificar se é para alterar aquele dia da lista
                            empWorkResume[0][
                                    $"{item["year"]}-{item["month"]:D2}-{item["day"]:D2}"] =
                                Guid.Parse(item["idScheduleAfter"].ToString());
                        }
                    }

                    //verificar se existe alteração de horários devido a novo ajuste da escala
                    if (empNewService != null && empWorkResume != null && empWorkResume.Length != 0 && empNewService.Length != 0)
                    {
                        //precorrer a nova escala
                        foreach (var service in empNewService)
                        {
                            // A service-scale entry fills a day only when its cell holds exactly
                            // the all-zero Guid text. Cells holding any other id, including ids
                            // set by the changes above, are left as they are.
                            string time = Convert.ToDateTime(service["date"]).ToString("yyyy-MM-dd");
                            //verificar se é para alterar aquele dia da lista
                            if (empWorkResume[0][time].ToString() == "00000000-0000-0000-0000-000000000000")
                                empWorkResume[0][time] = Guid.Parse(service["idSchedules"].ToString());
                        }
                    }

                    var lstSchedules = new List<Schedules>();

                    // This is the schedule of the day before startDate, used as the dayBefore of
                    // the first day. Its changes flag is true when a schedule change exists for
                    // that date.
                    var previousSchedules = new Schedules(_logic, employee.IdEmployees.ToString(),
                        empWorkResume[0][$"{startDateTime:yyyy-MM-dd}"].ToString(), startDateTime,
                        dayBefore: null,
                        changes: dtChangesScheduleDays.Select($"idEmployee = '{employee.IdEmployees}' AND day = '{startDateTime.Day}' AND month = '{startDateTime.Month}' AND year = '{startDateTime.Year}'").Length != 0); //horário do dia antes do primeiro dia da lista

                    // endDate itself is excluded, and its schedule is built afterwards only as the
                    // next-day neighbour of the last day. Example: a start on the 1st and an end
                    // on the 8th yield seven schedules.
                    for (var day = startDate; day < endDate; day = day.AddDays(1))
                    {
                        //se não tiver horário então esta de folga ou é um feriado
                        var schedule = new Schedules(_logic, employee.IdEmployees.ToString(),
                            empWorkResume[0][$"{day:yyyy-MM-dd}"].ToString(), day,
                            dayBefore: previousSchedules,
                            changes: dtChangesScheduleDays.Select($"idEmployee = '{employee.IdEmployees}' AND day = '{day.Day}' AND month = '{day.Month}' AND year = '{day.Year}'").Length !=0)
                        {
                            SchedulesDayBefore = previousSchedules.SchedulesDto
                        };

                        //verificar se existe um dia seguido ao atual
                        if (lstSchedules.Count > 0)
                            lstSchedules[lstSchedules.Count - 1].SchedulesDayAfter = schedule.SchedulesDto;

                        // Each new day becomes the SchedulesDayAfter of the previous one and
                        // receives it as SchedulesDayBefore, forming a chain of neighbours.
                        lstSchedules.Add(schedule);
                        previousSchedules = schedule;

                        // Movements are matched on the schedule's StartOfDay to EndOfDay window
                        // rather than the calendar day, using timestamps formatted by SharedUtils.
                        if (recalcMovements)
                        {
                            //calcular os movimentos do dia caso esteja ligado a opção
                            var movs = dtMovements
                            .Select($"idEmployee = '{employee.IdEmployees}' AND " +
                                    $"date >= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss")}' " +
                                    $"AND date <= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss")}' ");

                            if (recalcMovements && movs.Length != 0)
                            {
                                RecalcMovements(movs, schedule, day, empParamenters);
                            }

                            //fechar os dias
                            if (_logic.Parameters.ParametersDto.AutomaticOutOnDayEnd && movs.Length % 2 != 0)
                            {
                                // Runs when AutomaticOutOnDayEnd is on and the day's window holds
                                // an odd number of movements. The movements passed in are filtered
                                // again from the same in-memory table and limited to workcode 0 to
                                // 10, or to an idTaskManagement equal to the all-zero Guid
                                // literal. The odd-count check above uses all movements.
                                AutomaticCloseDays(employee.IdEmployees.ToString(),
                                    //ir buscar da tabela de dtMovements, para não ir a base de dados 
                                    Utils.FilterTable(dtMovements, $"idEmployee = '{employee.IdEmployees}' AND " +
                                         $"date >= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss")}' " +
                                         $"AND date <= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss")}' " +
                                         $"AND (workcode = '0' OR workcode = '1' OR workcode = '2' OR workcode = '3' OR workcode = '4' OR workcode = '5' OR workcode = '6' OR workcode = '7' OR workcode = '8' OR workcode = '9' OR workcode = '10' OR idTaskManagement = '00000000-0000-0000-0000-000000000000') "), schedule);
                            }
                        }
                    }

                    if (lstSchedules.Count > 0)
                    {
                        // Builds the endDate schedule only to set the last day's
                        // SchedulesDayAfter, taking the last listed schedule as its day before; it
                        // is not added to the list.
                        var end = new Schedules(_logic, employee.IdEmployees.ToString(),
                            empWorkResume[0][$"{endDate:yyyy-MM-dd}"].ToString(), endDate,
                            dayBefore: lstSchedules[lstSchedules.Count-1], 
                            changes: dtChangesScheduleDays.Select($"idEmployee = '{employee.IdEmployees}' AND day = '{endDate.Day}' AND month = '{endDate.Month}' AND year = '{endDate.Year}'").Length != 0);
                        lstSchedules[lstSchedules.Count - 1].SchedulesDayAfter = end.SchedulesDto;
                    }

                    // If the same employee id appears twice, the existing entry only has its
                    // schedule list replaced, while the parameters and tables from the first pass
                    // stay.
                    var foundEmpWorkResume = listEmpWorkResumeInfo.FirstOrDefault(x => x.Employee.IdEmployees == employee.IdEmployees);
                    if (foundEmpWorkResume != null)
                    {
                        foundEmpWorkResume.ListSchedules = lstSchedules;
                    }
                    else
                    {
                        // With recalcMovements on, DtMovements starts as an empty table and is
                        // filled after the loop. The movement and vacation filters use the
                        // idEmployees column, while work resumes and absences use idEmployee.
                        listEmpWorkResumeInfo.Add(new EmployeesWorkResumeInformation()
                        {
                            Employee = employee,
                            ListSchedules = lstSchedules,
                            EmployeeParameters = empParamenters,
                            DtWorkResumes = Utils.FilterTable(dtWorkResumes,
                                    $"idEmployee = '{employee.IdEmployees}'"),
                            DtAbsences = Utils.FilterTable(dtAbsences,
                                    $"idEmployee = '{employee.IdEmployees}'"),
                            DtMovements = recalcMovements ? new DataTable() : Utils.FilterTable(dtMovements,
                                    $"idEmployees = '{employee.IdEmployees}'"),
                            DtVacations = Utils.FilterTable(dtVacations,
                                    $"idEmployees = '{employee.IdEmployees}'")
                        });
                    }
                }


                if (recalcMovements)
                {
                    // Movements are read again from the database once every employee has been
                    // processed, instead of reusing the table loaded at the start. Each entry then
                    // gets its own slice of that fresh table.
                    dtMovements = _logic.DbMethods.GetAllEmployeesMovements(listIdEmployees, startDateTime, endDateTime);
                    //filtrar os movimentos para cada colaborador
                    foreach (var empData in listEmpWorkResumeInfo)
                    {
                        empData.DtMovements = Utils.FilterTable(dtMovements,
                                    $"idEmployees = '{empData.Employee.IdEmployees}'");
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers in this class, this log text also carries ex.Message.
                utils.Shared.Log.Error((this._logic.DbMethods.UseCloud ? this._logic.DbMethods.ClientId + " " : "") + " Error " + ex.Message, ex);
            }

            return listEmpWorkResumeInfo;
        }

        public EmployeeParametersDto GetEmployeeParametersDto(EmployeeDto employee)
        {
            // Builds a fresh EmployeeParameters helper on each call and returns only its DTO.
            EmployeeParameters employeeParams = new EmployeeParameters(_logic);
            employeeParams.GetEmployeeParameters(employee);
            return employeeParams.EmployeeParametersDto;
        }

        #endregion WorkResume
    }
}
