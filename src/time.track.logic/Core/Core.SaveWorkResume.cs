/*
 * Builds the daily work resume for one employee and provides the helpers that feed it.
 * CheckMovementParameters moves a movement time onto schedule bounds, the two absence methods
 * total absence rows in different ways, AutomaticCloseDays inserts an exit when the day still ends
 * on an entry, CalculateBreakHours measures the gaps between exit and entry pairs, and
 * GetCorrectBreak picks the schedule break for a moment. SaveWorkResume runs the rules in a fixed
 * order: extra-hour adjustments, absence-producing handlers, the fault decision, derived times,
 * and then an insert, update or delete of the resume row. After that it runs the week, month and
 * package follow-ups. All methods share _logic for parameters, database access and the current
 * user.
 */
namespace time.track.logic
{
    using time.track.utils;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using time.track.logic.Dtos;
    using time.track.utils.Shared;

    #region CoreLogic

    public partial class Core
    {
        /// <summary>
        /// Runs up to three passes, each gated by a parameter, and each pass sees the value left by
        /// the one before. For example, with entry 09:00, StopEntryHourDate 09:15 and
        /// MovementsInToleranceCountToWork on, a movement at 09:10 becomes 09:00. With
        /// WorkHoursOnlyInScheduleTime on, a movement before StartEntryHourDate is first clamped to
        /// that edge, and the third pass can then snap it to EntryHourDate.
        /// </summary>
        private DateTime CheckMovementParameters(DateTime movDate, Schedules schedule)
        {
            // Without a schedule there is nothing to compare against, so the movement is returned
            // unchanged.
            if (schedule == null)
                return movDate;

            // Only employees who have a schedule and are not flagged Isento get adjusted; everyone
            // else keeps the raw movement time.
            if (schedule.SchedulesDto.EmployeeHasSchedule && !schedule.SchedulesDto.Isento)
            {
                // Clamps the movement into the outer window from StartEntryHourDate to
                // StopExitHourDate, so work outside it is not counted.
                if (_logic.Parameters.ParametersDto.WorkHoursOnlyInScheduleTime)
                {
                    if (movDate < schedule.SchedulesDto.StartEntryHourDate)
                        movDate = schedule.SchedulesDto.StartEntryHourDate;

                    if (movDate > schedule.SchedulesDto.StopExitHourDate)
                        movDate = schedule.SchedulesDto.StopExitHourDate;
                }

                // Covers only the late-entry side (EntryHourDate to StopEntryHourDate) and the
                // early-exit side (StartExitHourDate to ExitHourDate). Times in those ranges are
                // moved to the nominal hour, so the tolerance period counts as worked.
                if (_logic.Parameters.ParametersDto.MovementsInToleranceCountToWork)
                {
                    if (movDate >= schedule.SchedulesDto.EntryHourDate && movDate <= schedule.SchedulesDto.StopEntryHourDate)
                        movDate = schedule.SchedulesDto.EntryHourDate;

                    if (movDate <= schedule.SchedulesDto.ExitHourDate && movDate >= schedule.SchedulesDto.StartExitHourDate)
                        movDate = schedule.SchedulesDto.ExitHourDate;
                }

                // Uses the full tolerance windows on both sides of each nominal hour: anything
                // from StartEntryHourDate to StopEntryHourDate becomes EntryHourDate, and anything
                // from StartExitHourDate to StopExitHourDate becomes ExitHourDate.
                if (_logic.Parameters.ParametersDto.UseScheduleTimeIfMovementsInTolerancePeriod)
                {
                    if (movDate >= schedule.SchedulesDto.StartEntryHourDate && movDate <= schedule.SchedulesDto.StopEntryHourDate)
                        movDate = schedule.SchedulesDto.EntryHourDate;

                    if (movDate <= schedule.SchedulesDto.StopExitHourDate && movDate >= schedule.SchedulesDto.StartExitHourDate)
                        movDate = schedule.SchedulesDto.ExitHourDate;
                }
            }

            return movDate;
        }

        /// <summary>Obtem total de horas de ausência</summary>
        /// <param name="date">Data</param>
        /// <param name="discountHours">Horas que devem ser descontadas</param>
        public TimeSpan GetAbsencesTotalTimeForDay(DataRow[] drAbsences, DateTime date, out TimeSpan discountHours, out TimeSpan discountFromCompensatoryBreak)
        {
            // The out totals are zeroed before the empty-input return, so callers always receive
            // zero discounts when there are no rows.
            discountHours = TimeSpan.Zero;
            discountFromCompensatoryBreak = TimeSpan.Zero;

            // Collects only the absences that count toward effective hours; this is the returned
            // value, separate from the two out totals.
            TimeSpan tsExpectedHours = TimeSpan.Zero;

            // Null or empty input gives zero for the result and both out values.
            if (drAbsences == null || drAbsences.Length == 0)
                return TimeSpan.Zero;

            foreach (DataRow dr in drAbsences)
            {
                string absenceReason = dr["idReason"].ToString();
                // All three flags are read with true as the fallback, so a row without a readable
                // value feeds every total.
                bool countToEffectiveHours = SharedUtils.GetBool(dr["countToEffectiveHours"], true);
                bool discountFromExpectedHours = SharedUtils.GetBool(dr["discountFromExpectedHours"], true);
                bool discountFromCompensatoryBreak_ = SharedUtils.GetBool(dr["discountFromCompensatoryBreak"], true);
                // Built from the hours and minutes columns, each falling back to 0; for example,
                // hours 2 and minutes 30 give 02:30.
                TimeSpan tsAbsence = new TimeSpan(SharedUtils.GetInt(dr["hours"], 0), SharedUtils.GetInt(dr["minutes"], 0), 0);

                // Rows with this one reason id never add to the returned total, even when
                // countToEffectiveHours is set.
                if (absenceReason != "ecc9338f-64ed-4ce0-84df-4be195cd4757" && countToEffectiveHours)
                {
                    tsExpectedHours = tsExpectedHours.Add(tsAbsence);
                }

                // The three flags are independent, so a single absence can be added to the
                // returned value, discountHours and discountFromCompensatoryBreak all at once.
                if (discountFromExpectedHours)
                {
                    discountHours = discountHours.Add(tsAbsence);
                }

                if (discountFromCompensatoryBreak_)
                {
                    discountFromCompensatoryBreak = discountFromCompensatoryBreak.Add(tsAbsence);
                }
            }

            // Only the effective-hours sum is returned; the discount sums reach the caller through
            // the out parameters.
            return tsExpectedHours;
        }

        /// <summary>Obtém total de horas de ausência</summary>
        public TimeSpan GetTotalAbsencesForDay(DataRow[] drAbsences)
        {
            // Sums the absences that are not marked discountFromExpectedHours, which is the
            // opposite selection from discountHours above. SaveWorkResume subtracts this sum from
            // the missing time before deciding on a fault absence.
            TimeSpan tsExpectedHoursStart = TimeSpan.Zero;

            // Null or empty input yields zero.
            if (drAbsences == null || drAbsences.Length == 0) return TimeSpan.Zero;

            foreach (DataRow dr in drAbsences)
            {
                // Missing hours or minutes values count as 0; for example, one row of 1h with the
                // flag false gives 01:00.
                if (!SharedUtils.GetBool(dr["discountFromExpectedHours"], true))
                    tsExpectedHoursStart = tsExpectedHoursStart.Add(new TimeSpan(SharedUtils.GetInt(dr["hours"], 0), SharedUtils.GetInt(dr["minutes"], 0), 0));
            }

            return tsExpectedHoursStart;
        }

        /// <summary>Adiciona um movimento para o dia atual com a hora de saída do horário caso exista um movimento de entrada ativo. </summary>           
        public bool AutomaticCloseDays(string idEmployee, DataTable dtMoviments, Schedules schedule, bool driveHour = false)
        {
            // Acts only when there is at least one movement, the last row is an entry, and the
            // employee has a schedule. The last row is treated as the most recent movement, so the
            // table must be in date order.
            if (dtMoviments.Rows.Count > 0 && SharedUtils.IsEntryMovement(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["movimentType"].ToString()) && schedule.SchedulesDto.EmployeeHasSchedule)
            {
                // For the Isento case the exit time comes from the hours still owed, not from the
                // schedule exit.
                if (schedule.SchedulesDto.Isento) // Isento de Horário tem que verificar não pela saída do horário mas sim se já cumpriu as horas normais
                {
                    // Worked time so far; nothing is added when it already reaches the expected
                    // hours.
                    var tsWorkHours = CalculateWorkHours(dtMoviments, schedule, driveHour);

                    if (schedule.SchedulesDto.TsExpectedWorkHours > tsWorkHours)
                    {
                        //já trabalhou? faltam quantas horas?
                        var pendingTs = schedule.SchedulesDto.TsExpectedWorkHours - tsWorkHours;

                        //a hora da saída será o último movimento de entrada + horas que faltam
                        var entryDateTime = Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]);
                        // Pending time is added component by component to the last entry; for
                        // example, expected 8h, worked 6h30 and last entry 14:00 give an exit at
                        // 15:30.
                        var exitHourDateTime = entryDateTime.AddHours(pendingTs.Hours);
                        exitHourDateTime = exitHourDateTime.AddMinutes(pendingTs.Minutes);
                        var wholeVirtualEntryHour = exitHourDateTime.AddSeconds(pendingTs.Seconds);

                        // Checks for a movement at that exact time first, so repeated runs do not
                        // stack identical automatic exits.
                        if (!IsDuplicatedMoviment(wholeVirtualEntryHour, idEmployee))
                        {
                            // The literal ids are the movement type and reason labelled by the
                            // inline comments, recorded under the current user with device "0".
                            _logic.DbMethods.addMoviment(
                                wholeVirtualEntryHour,              // data.        
                                idEmployee,                         // colaborador
                                "15fdeb65-f005-4af2-bce3-b65007b2044a",  // pessoal
                                "1b427d1e-48e0-43b4-b960-30020af78eaa",  // atrasos automáticos
                                string.Empty,                       // offline                               
                                _logic.EmployeeDetails.User.IdUsers.ToString(),
                                "Saída automática de horário",      // observações                            
                                "0");  // Device id

                            // In cloud mode the client id is prefixed so log lines from different
                            // clients can be told apart.
                            Log.Debug((_logic.DbMethods.UseCloud ? (_logic.DbMethods.ClientId + " ") : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployee + ")!");
                        }
                    }
                }
                else
                {
                    //se ultimo movimento de entrada menor que hora de inicio de saida
                    if (Convert.ToDateTime(dtMoviments.Rows[dtMoviments.Rows.Count - 1]["date"]) < schedule.SchedulesDto.StartExitHourDate)
                    {
                        //se não exisitr já um movimento com a hora de fim de jornada para evitar duplicados
                        if (!IsDuplicatedMoviment(schedule.SchedulesDto.ExitHourDate, idEmployee))
                        {
                            // Before the attendance exit is written, an employee still inside a
                            // task gets a task exit, so the task does not stay open past the day.
                            if (_logic.Parameters.ParametersDto.AutomaticCloseTask)
                            {
                                //get last employee moviment
                                var dt = _logic.DbMethods.GetLastMovimentFromDateTime(1, idEmployee, schedule.SchedulesDto.ExitHourDate.AddSeconds(-1));

                                // Looks at the single latest movement strictly before the schedule
                                // exit; with no row there is no task to close.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var lastMovimentType = dt.Rows[0]["movimentType"].ToString();
                                    // These two movement type ids are the ones treated as an open
                                    // task entry.
                                    if (lastMovimentType == "9143b070-d77b-4109-9998-0f3fa0d3e3f6" || lastMovimentType == "84d060d0-e5a8-45f9-b867-5f3553d9418c")
                                    {
                                        //employee is on task, forgot to close?
                                        Log.Debug((_logic.DbMethods.UseCloud ? (_logic.DbMethods.ClientId + " ") : "") + "Last employee moviment is entry task, forgot to close task. Automatic close");

                                        // The work code is copied from the latest exterior-work
                                        // movement up to the exit hour, so the closing movement
                                        // belongs to the same task.
                                        var dt1 = _logic.DbMethods.GetLastMovimentFromDateTimeExteriorWork(1, idEmployee, schedule.SchedulesDto.ExitHourDate);

                                        if (dt1 != null && dt1.Rows.Count > 0)
                                        {
                                            //get last workcode
                                            var workCode = dt1.Rows[0]["workCode"].ToString();

                                            // Placed one second before ExitHourDate so the task
                                            // exit sorts ahead of the attendance exit inserted at
                                            // ExitHourDate.
                                            var lastMovimentDate = schedule.SchedulesDto.ExitHourDate.AddSeconds(-1);
                                            if (!IsDuplicatedMoviment(lastMovimentDate, idEmployee))
                                            {
                                                //automatic close employee task
                                                _logic.DbMethods.addMoviment(
                                                    lastMovimentDate,                   // data
                                                    idEmployee,                         // colaborador
                                                    "414bd01e-d4f4-4873-a2f2-30b748b36440",  // saida posto
                                                    "1b427d1e-48e0-43b4-b960-30020af78eaa",  // atrasos automáticos                            
                                                    "",                                 // offline
                                                    "4a4ba34f-3395-4544-843c-db227dd9c1fb",  // via de acesso forçado a online pelo backoffice
                                                    "Fecho de tarefa automático com movimento de assiduidade",           // observações
                                                    workCode);
                                            }
                                        }
                                    }
                                }
                            }

                            // This attendance exit is written whether or not the task-closing step
                            // ran, as long as no movement already sits at ExitHourDate.
                            _logic.DbMethods.addMoviment(
                                schedule.SchedulesDto.ExitHourDate,         // data.
                                idEmployee,                                 // colaborador
                                "15fdeb65-f005-4af2-bce3-b65007b2044a",         // pessoal
                                "1b427d1e-48e0-43b4-b960-30020af78eaa",      // atrasos automáticos
                                string.Empty,                               // offline
                                _logic.EmployeeDetails.User.IdUsers.ToString(),
                                "Saída automática de horário",              // observações
                                "0");  // Device id

                            Log.Debug((_logic.DbMethods.UseCloud ? (_logic.DbMethods.ClientId + " ") : "") + "ApplicationCore (automaticOutEmployee) - automatic schedule out moviment added for employee (" + idEmployee + ")!");
                        }
                    }
                }
            }

            // Returns true on every path, including when nothing was inserted.
            return true;
        }

        /// <summary>
        /// Adds up each gap from an exit to the following entry. Leading exits before the first
        /// entry are skipped. For example, entry 09:00, exit 13:00, entry 14:00 and exit 18:00 give
        /// 01:00.
        /// </summary>
        public TimeSpan CalculateBreakHours(DataTable moviments, DateTime date, DateTime exitHourScheduleNextDay)
        {
            // The last second of the day; together with exitHourScheduleNextDay it bounds how far
            // past midnight movements are still read.
            var endOfDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
            var tsBreakHoursTotal = TimeSpan.Zero;

            // The default DateTime means "no exit seen yet", so an entry before any exit adds no
            // break.
            DateTime tempDateExitTime = new DateTime();
            bool firstTimeEntry = true;
            bool isEntry = true;
            for (var i = 0; i < moviments.Rows.Count; i++)
            {
                // Rows flagged ignoreToBreakTime are skipped, but only when the column exists and
                // holds a non-empty value.
                if (moviments.Columns.Contains("ignoreToBreakTime") && moviments.Rows[i]["ignoreToBreakTime"].ToString() != "" && Convert.ToBoolean(moviments.Rows[i]["ignoreToBreakTime"]))
                    continue;

                var mType = moviments.Rows[i]["movimentType"].ToString();
                // Seconds may be dropped according to IgnoreSecondsOfMovements, so break totals
                // follow the same rounding as other calculations.
                var moveDate = SharedUtils.GetDateTime(moviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);

                // Until the first entry is found, every non-entry row is skipped, so an exit
                // carried over from the previous day cannot open a break.
                if (firstTimeEntry)
                {
                    if (!SharedUtils.IsEntryMovement(mType))
                        continue;

                    firstTimeEntry = false;
                }

                // When the next expected movement is an entry, any movement after both the day end
                // and the next day's schedule exit ends the scan.
                if(isEntry)
                {
                    // Both limits must be passed, so movements shortly after midnight that are
                    // still before the next day's exit hour are still counted.
                    if (endOfDate < moveDate && exitHourScheduleNextDay < moveDate) 
                        break;
                }
                else
                {
                    //se tiver 1º movimento de entrada apos o dia e tambem posterior a saida do horario do proximo dia, sai do loop
                    if (endOfDate < moveDate && SharedUtils.IsEntryMovement(mType) && exitHourScheduleNextDay < moveDate)
                        break;
                }

                if (SharedUtils.IsEntryMovement(mType))
                {
                    isEntry = false;
                    // The gap is measured from the most recent exit; the stored exit is not reset
                    // here.
                    if (tempDateExitTime != new DateTime())
                    {
                        //soma time diference between last exit moviment and entry moviment as breakHours
                        tsBreakHoursTotal += (moveDate - tempDateExitTime);
                    }
                }
                else if (SharedUtils.IsExitMovement(mType))
                {
                    isEntry = true;
                    // A later exit overwrites the earlier one, so after consecutive exits the
                    // break starts at the last of them.
                    tempDateExitTime = moveDate;
                }
            }
            return tsBreakHoursTotal;
        }
        /// <summary>
        /// With exactly one break it is returned without any range check. Otherwise the first break
        /// whose StartEntryHour to StopExitHour window contains the moment wins. If none does, the
        /// break with an entry or exit hour nearest the moment is chosen, with ties going to the
        /// nearer exit. An empty list gives null.
        /// </summary>
        public BreakDto GetCorrectBreak(Schedules schedule, DateTime dateMoviment)
        {
            if (schedule.SchedulesDto.BreaksList.Count == 1)
                return schedule.SchedulesDto.BreaksList[0];

            var breaks = (from w in schedule.SchedulesDto.BreaksList
                          where dateMoviment >= w.StartEntryHour && dateMoviment <= w.StopExitHour
                          select w).ToList();

            if (breaks.Any())
            {
                return breaks.First();
            }
            else
            {
                //return the closest break
                return schedule.SchedulesDto.BreaksList
                    .Select(br => new
                    {
                        Break = br,
                        EntryDifference = Math.Abs((br.EntryHour - dateMoviment).TotalMinutes),
                        ExitDifference = Math.Abs((br.ExitHour - dateMoviment).TotalMinutes)
                    })
                    .OrderBy(x => Math.Min(x.EntryDifference, x.ExitDifference))
                    .ThenBy(x => x.ExitDifference)
                    .Select(x => x.Break)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Save day work resume
        /// </summary>
        /// <param name="todayMoviments">Movimentos do dia atual</param>
        public bool SaveWorkResume(EmployeesWorkResumeInformation employeesWorkResumeInformation,
                                   string idWorkResume,
                                   DataRow[] drWorkResumes,
                                   DateTime date,
                                   bool onAbsences,
                                   bool onVacancies,
                                   TimeSpan tsExpectedWorkHours,
                                   TimeSpan tsEffectiveWorkHours,
                                   TimeSpan tsExpectedBreakHours,
                                   TimeSpan tsBreakHours,
                                   TimeSpan tsExtraHours,
                                   string comments,
                                   string resumeInfo,
                                   bool late,
                                   bool fault,
                                   TimeSpan lateTime,
                                   bool existExceptions,
                                   DataTable todayMoviments,
                                   bool removeBreakHour,
                                   TimeSpan tsFullEffectiveWorkHours,
                                   TimeSpan discountFromCompensatoryBreakTime,
                                   bool extraHoursManual,
                                   DateTime extraHoursManualValue,
                                   bool isHoliday,
                                   bool halfHoliday,
                                   Schedules schedule,
                                   TimeSpan tsTotalAbsences,
                                   DataTable dtAbsencessAdded,
                                   DataRow[] drAbsences,
                                   bool hasSystemFault)
        {
            // Days in the future are never summarised; the method returns false without touching
            // stored data.
            if (date > DateTime.Now)
            {
                Log.Info((_logic.DbMethods.UseCloud ? (_logic.DbMethods.ClientId + " ") : "") + "Save work resume skiped because date (" + date.ToString() + ") > DateTime.Now (" + DateTime.Now.ToString() + ")");
                return false;
            }

            //se utiliza desconto imediato do tempo atraso, apesar do tempo expectavel e efetivo serem iguais, sempre vai resumir o dia
            if (_logic.Parameters.ParametersDto.AlwaysDiscountLateTime && tsExpectedWorkHours == tsEffectiveWorkHours)
            {
                // With AlwaysDiscountLateTime on and effective equal to expected, late time is
                // taken off effective, never going below zero; for example, 8h effective with 15
                // minutes late becomes 7h45.
                if (lateTime < tsEffectiveWorkHours)
                    tsEffectiveWorkHours -= lateTime;
                else //caso o tempo atrasado seja superior ao efetivo, efetivo fica a 0
                    tsEffectiveWorkHours = TimeSpan.Zero;
            }

            // Decides whether the day has anything worth storing: any hours, absence, vacation,
            // Isento, late or fault flag, or a movement within the schedule day bounds. When
            // false, no new row is created and an existing row is deleted further down.
            bool addToEffectiveDayData = tsExpectedWorkHours.TotalMinutes != 0 || tsEffectiveWorkHours.TotalMinutes != 0 || tsExtraHours.TotalMinutes != 0 || onAbsences || onVacancies || schedule.SchedulesDto.Isento || late || fault || employeesWorkResumeInformation.DtMovements.Select("date >= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss") + "' AND date <= '" + SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss") + "'").Length > 0;

            bool ignoreExtraHours = employeesWorkResumeInformation.Employee.IgnoreExtraHours;
            //se não tiver de ignorar horas extraordinárias, mas existir um parâmetro de configuração para esconder horas extraordinárias no dia e esse particular dia for de escala, então as horas extraordinárias deste dia serão escondidas.
            //a flag de ignorar horas extraordinárias não será ativada caso a definição de escondê-las esteja configurada.
            if (ignoreExtraHours)
            {
                // The employee's IgnoreExtraHours flag wins over every other rule, and the flag is
                // also passed on to the extra-hours display text.
                tsExtraHours = TimeSpan.Zero;
            }
            else if (_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule && schedule.SchedulesDto.EmployeeHasSchedule)
            {
                // When HiddeExtraHoursOnDayWithSchedule is set, extra hours are zeroed on any day
                // where the employee has a schedule.
                tsExtraHours = TimeSpan.Zero;
            }
            else if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
            {
                // Employees with OneMoveADay keep their computed extra hours untouched; for
                // others, the two tolerance reductions run in this order before the minimum and
                // discount rules.
                tsExtraHours = ApplyExtraHoursDiscountTolerance(tsExtraHours, isHoliday, halfHoliday, schedule, todayMoviments);
                tsExtraHours = RemoveToleranceTimeFromExtraHours(tsExtraHours, isHoliday, halfHoliday, schedule, todayMoviments);

                //Extra Hours Min
                if (_logic.Parameters.ParametersDto.MinExtraHoursWorkDays > 0)
                {
                    // Below the minimum, extra hours are dropped entirely; for example, a minimum
                    // of 30 with 20 extra minutes gives 0.
                    if (tsExtraHours.TotalMinutes < _logic.Parameters.ParametersDto.MinExtraHoursWorkDays)
                        tsExtraHours = TimeSpan.Zero;
                }

                //Extra Hours Discount
                if (_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours > 0)
                {
                    // A fixed number of minutes is subtracted; for example, a discount of 15 turns
                    // 50 extra minutes into 35, and 10 extra minutes into 0.
                    if (tsExtraHours.TotalMinutes < _logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours)
                        tsExtraHours = TimeSpan.Zero;
                    else
                        tsExtraHours = tsExtraHours.Subtract(TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.ValueToDiscountFromExtraHours));
                }
            }

            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
            {
                // Each handler receives dtAbsencessAdded and tsTotalAbsences by ref, so absences
                // added here build up and reduce the missing time computed later. Because of this,
                // these handlers must run before the fault step.
                HandleMandatoryMovements(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), employeesWorkResumeInformation.EmployeeParameters, todayMoviments, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);

                HandleMaxLateMonth(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, late, lateTime, schedule, todayMoviments, ref dtAbsencessAdded, ref tsTotalAbsences);

                // This handler may also rewrite late and lateTime, and those rewritten values are
                // the ones stored in the resume.
                HandleLateEntryOrEarlyExit(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, isHoliday, halfHoliday, onVacancies, ref late, ref lateTime, schedule, todayMoviments, ref dtAbsencessAdded, ref tsTotalAbsences);

                HandleFixedSchedules(todayMoviments, date, isHoliday, onVacancies, schedule, employeesWorkResumeInformation.Employee.IdEmployees.ToString(), ref dtAbsencessAdded, ref tsTotalAbsences);

                HandleAddAbsenceIfNoBreakMovements(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), todayMoviments, isHoliday, onVacancies, schedule, date, ref dtAbsencessAdded, ref tsTotalAbsences);

                // This handler can also change extra, effective and full effective hours, and the
                // later steps use the changed values.
                HandleAddAbsenceIfBreakLongerThanDuration(todayMoviments, isHoliday, onVacancies, schedule, ref tsExtraHours, ref tsFullEffectiveWorkHours, ref tsEffectiveWorkHours, tsExpectedWorkHours, ref dtAbsencessAdded, ref tsTotalAbsences);
            }

            if (fault)
            {
                // Se for dia de meio feriado, atribui como falta apenas as horas de manhã, caso contrário, todo o dia.
                addFaultToAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, !halfHoliday, halfHoliday ? tsExpectedWorkHours : TimeSpan.Zero, todayMoviments, schedule, ref dtAbsencessAdded, ref tsTotalAbsences, drAbsences);
            }
            else
            {
                // Without an existing fault, missing hours become an absence only when
                // AbsenceInNotFullWork is set.
                if (tsEffectiveWorkHours < tsExpectedWorkHours && _logic.Parameters.ParametersDto.AbsenceInNotFullWork) //has missing hours?
                {
                    // Holidays are skipped unless they are half holidays, or unless
                    // HolidayAsNormalDayIfEmployeeHasSchedule is set and the employee has a
                    // schedule.
                    if (!isHoliday || (isHoliday && _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule && schedule.SchedulesDto.EmployeeHasSchedule) || (isHoliday && halfHoliday))
                    {
                        bool addAbsence = true;
                        // Missing time is expected minus effective minus the non-discounting
                        // absences minus absences added above; for example, 8h − 6h − 1h − 0 = 1h.
                        TimeSpan tsDiffExpectedEffectiveAndAbsence = tsExpectedWorkHours - tsEffectiveWorkHours - GetTotalAbsencesForDay(drAbsences) - tsTotalAbsences;
                        if (tsDiffExpectedEffectiveAndAbsence.TotalMinutes > 0)
                        {
                            if (_logic.Parameters.ParametersDto.MaxAbsencesWorkDays > 0)
                            {
                                // A gap smaller than MaxAbsencesWorkDays minutes is tolerated and
                                // produces no absence.
                                TimeSpan tsMaxAbsencesWorkDays = TimeSpan.FromMinutes(_logic.Parameters.ParametersDto.MaxAbsencesWorkDays);
                                if (tsDiffExpectedEffectiveAndAbsence < tsMaxAbsencesWorkDays)
                                {
                                    addAbsence = false;
                                }
                            }

                            if (addAbsence)
                            {
                                // Setting fault here makes onAbsences true further down, and the
                                // stored row then shows the fault.
                                fault = true;
                                addFaultToAbsences(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, false, tsDiffExpectedEffectiveAndAbsence, todayMoviments, schedule, ref dtAbsencessAdded, ref tsTotalAbsences, drAbsences);
                            }
                        }
                    }
                }
            }

            if (!employeesWorkResumeInformation.EmployeeParameters.OneMoveADay)
            {
                // These extra-hour rules run only after absences and fault are settled, and before
                // the value is stored by AddExtraHours.
                HandleAllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours(todayMoviments, isHoliday, schedule, ref tsExtraHours);

                HandleDiscountOneHourDinnerAfter20h(todayMoviments, ref tsExtraHours);

                HandleExtraHoursLimits(date, ref tsExtraHours, isHoliday, schedule, employeesWorkResumeInformation.Employee.IdEmployees.ToString());
            }

            // The weekend flag and extra-hours parameter table are shared by AddExtraHours and
            // HandleNightWork.
            var (weekend, dtParameters_ExtraHours) = GetExtraHoursType(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), employeesWorkResumeInformation.EmployeeParameters, employeesWorkResumeInformation.Employee.Country.ToString());

            //Add extra hours se não tiver schedule OU se não tiver que ignorar horas extras quando tem schedule ativo
            if (!_logic.Parameters.ParametersDto.HiddeExtraHoursOnDayWithSchedule || !schedule.SchedulesDto.EmployeeHasSchedule || onAbsences || onVacancies || (isHoliday && (!_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule || !schedule.SchedulesDto.EmployeeHasSchedule) && !halfHoliday))
            {
                // A manual value replaces the computed one, and only its time of day is used.
                TimeSpan tsExtraHours_Add = tsExtraHours;
                if (extraHoursManual)
                {
                    tsExtraHours_Add = extraHoursManualValue.TimeOfDay;
                }

                if (tsExtraHours_Add >= TimeSpan.Zero) // com zero, AddExtraHours limpa as horas extra do dia de um cálculo anterior
                {
                    // Runs only under the condition above; the computed tsExtraHours is still the
                    // value written to the resume row.
                    AddExtraHours(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, tsExtraHours_Add, todayMoviments, employeesWorkResumeInformation.EmployeeParameters, schedule, removeBreakHour, weekend, dtParameters_ExtraHours, isHoliday);
                }
            }

            var isNightWork = HandleNightWork(date, employeesWorkResumeInformation.EmployeeParameters, schedule, employeesWorkResumeInformation.Employee.IdEmployees.ToString(), weekend, dtParameters_ExtraHours, todayMoviments, tsFullEffectiveWorkHours, isHoliday);

            // The ten entries of moviments are passed to the insert and update calls by position,
            // zero through nine.
            var (moviments, tempDateTime) = GetListMovements(todayMoviments);

            //calculate date and times
            var (startOfWorkDate, endOfWorkDate, tsStartOfWork, breakStartDate, breakStopDate, tsEndOfWork, exitOfNextDayDate, //datetimes
                 dateNextDayMoviment,
                 tsBreakStart,
                 tsBreakStop,
                 tsHoursWorkedPeriodBeforeBreak,
                 tsHoursWorkedPeriodAfterBreak) = CalculateDateTimes(tsFullEffectiveWorkHours, tsExpectedWorkHours, isHoliday, schedule, date, employeesWorkResumeInformation.EmployeeParameters, tempDateTime);

            // The compensatory break minutes come from the dates calculated just above, then
            // become a duration and a date, reduced by discountFromCompensatoryBreakTime.
            double minutes = CalculateCompensatoryBreakMinutes(startOfWorkDate, breakStartDate, exitOfNextDayDate, dateNextDayMoviment, tsBreakStart, tsBreakStop, schedule, date, employeesWorkResumeInformation.Employee.IdEmployees.ToString());
            var (tsCompensatoryBreak, compensatoryBreakDate) = CalculateCompensatoryBreak(employeesWorkResumeInformation.EmployeeParameters, schedule, minutes, breakStartDate, discountFromCompensatoryBreakTime);

            var tsMealTime = CalculateMeal(tsFullEffectiveWorkHours, tsExpectedWorkHours, schedule);

            //try to caluclate the time effective work time again ("addToEffectiveWorkHours")
            if (drAbsences != null && drAbsences.Length != 0)
            {
                // These absences are added to effective hours only after the missing-hours check,
                // so they do not reduce the absence computed above. They still affect the stored
                // effective hours and the later handlers.
                foreach (DataRow dr in drAbsences)
                {
                    if (SharedUtils.GetBool(dr["absenceTimeIsAddedToTheEffectiveHoursColumn"], false))
                    {
                        // For example, hours 1 and minutes 30 give 90 minutes, added to both
                        // effective totals.
                        TimeSpan tsAbsence = TimeSpan.FromMinutes(Convert.ToInt32(dr["hours"]) * 60 + Convert.ToInt32(dr["minutes"]));
                        tsEffectiveWorkHours = tsEffectiveWorkHours.Add(tsAbsence);
                        tsFullEffectiveWorkHours = tsFullEffectiveWorkHours.Add(tsAbsence);
                    }
                }
            }

            if (!fault)
            {
                // A system fault or any absence added during this run marks the day as a fault.
                if (hasSystemFault || tsTotalAbsences.TotalMinutes > 0)
                {
                    fault = true;
                }
            }

            // A fault always implies the day is stored as an absence day.
            if (!onAbsences && fault)
                onAbsences = true;

            // Approval statuses are looked up over the schedule's day bounds and feed both the
            // colors and the stored row.
            var (approvalExtraHours, approvalAbsences, approvalOnVacancies, approvalLateAndFaultLatitudeMinutes) = GetApprovalStatus(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, date);

            //Dados sobre as ausências/ferias/licenças para gravar qdo faz o resumo de tempo
            DataTable dt = _logic.DbMethods.GetEmployeeAbsencesFromDate(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, date, schedule.SchedulesDto.Isento, false, true);
            // All four strings come from the same absence table and differ only in which filter
            // flag is set.
            string stringAbsences = Utils.BuildAbsenceInfo(dt, false, false, false, null); //Todas as ausências
            string stringFeriasOnly = Utils.BuildAbsenceInfo(dt, true, false, false, null); // Ausências que são do tipo de ausência por férias
            string stringLicencaOnly = Utils.BuildAbsenceInfo(dt, false, true, false, null); // Ausências que são do tipo de ausência por licença e não são por maternidade/paternidade
            string stringLicencaMaternidadeOnly = Utils.BuildAbsenceInfo(dt, false, false, true, null); // Ausências que são do tipo de ausência por licença por maternidade/paternidade

            // Colors are chosen here; stringAbsences is passed by ref and may be rewritten before
            // it is stored.
            var (dayColor, dayTextColor) = DetermineColors(dt, onVacancies, existExceptions, approvalExtraHours, approvalAbsences, approvalOnVacancies, approvalLateAndFaultLatitudeMinutes, isHoliday, date, todayMoviments, ref stringAbsences);

            // Produces the extra-hours text and may append to resumeInfo, which is stored with the
            // row.
            string sExtraHours = DetermineExtraHoursToDisplay(extraHoursManual, extraHoursManualValue, ignoreExtraHours, employeesWorkResumeInformation.EmployeeParameters, tsExtraHours, ref resumeInfo);

            // Effective hours are adjusted after the display values are built but before saving,
            // so only the stored effective value sees this change.
            HandleToleranceTimeDoesNotCountToEffectiveHours(ref tsEffectiveWorkHours, schedule, isHoliday, halfHoliday, tsFullEffectiveWorkHours, todayMoviments, tsExpectedWorkHours);

            HandleEmployeesCostCenterAllocation(employeesWorkResumeInformation, date, todayMoviments, schedule, employeesWorkResumeInformation.Employee.IdEmployees.ToString());

            // Stays at int.MinValue when nothing is written, so the method returns false in that
            // case.
            int nToCheck = int.MinValue;
            // "0" means the day has no stored resume yet, so an insert is needed instead of an
            // update.
            if (idWorkResume == "0")
            {
                if (addToEffectiveDayData)
                {
                    // Durations are stored as the minimum date plus the span. The effective column
                    // holds full or normal effective hours depending on FullEffectiveHours, and
                    // extra hours start approved when approval is not required.
                    idWorkResume = _logic.DbMethods.addWorkResume(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, schedule.SchedulesDto.IdSchedules.ToString(),
                                                                    onAbsences, onVacancies, schedule.SchedulesDto.ChangedSchedule, schedule.SchedulesDto.Isento,
                                                                    SharedUtils.GetMinimunDate().Add(tsExpectedWorkHours),
                                                                    (_logic.Parameters.ParametersDto.FullEffectiveHours ? SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours) : SharedUtils.GetMinimunDate().Add(tsEffectiveWorkHours)),
                                                                    SharedUtils.GetMinimunDate().Add(tsExtraHours),
                                                                    comments, resumeInfo, late, fault, SharedUtils.GetMinimunDate().Add(lateTime), existExceptions,
                                                                    SharedUtils.GetMinimunDate().Add(tsExpectedBreakHours), SharedUtils.GetMinimunDate().Add(tsBreakHours), 0, 0, removeBreakHour,
                                                                    !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired, "", "", SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours), SharedUtils.GetMinimunDate(),
                                                                    moviments[0], moviments[1], moviments[2], moviments[3], moviments[4], moviments[5], moviments[6], moviments[7], moviments[8], moviments[9],
                                                                    startOfWorkDate, endOfWorkDate, tsStartOfWork, breakStartDate, breakStopDate, tsEndOfWork, exitOfNextDayDate, dateNextDayMoviment,
                                                                    tsBreakStart, tsBreakStop, compensatoryBreakDate, tsHoursWorkedPeriodBeforeBreak, tsHoursWorkedPeriodAfterBreak, tsMealTime, tsCompensatoryBreak,
                                                                    employeesWorkResumeInformation.EmployeeParameters.PackageHourDay, existExceptions, sExtraHours, dayColor, dayTextColor,
                                                                    stringAbsences, stringFeriasOnly, stringLicencaOnly, stringLicencaMaternidadeOnly, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, isNightWork,
                                                                    extraHoursManual, extraHoursManualValue, approvalExtraHours, approvalAbsences, approvalOnVacancies, approvalLateAndFaultLatitudeMinutes, isHoliday);

                    // "-1" marks a failed insert; any other id counts as success.
                    if (idWorkResume != "-1")
                    {
                        nToCheck = 0;
                    }
                }
            }
            else
            {
                if (addToEffectiveDayData)
                {
                    // The update reuses the same values as the insert, except the approval and two
                    // empty text arguments.
                    nToCheck = _logic.DbMethods.changeWorkResume(idWorkResume, employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, schedule.SchedulesDto.IdSchedules.ToString(),
                                                                    onAbsences, onVacancies, schedule.SchedulesDto.ChangedSchedule, schedule.SchedulesDto.Isento,
                                                                    SharedUtils.GetMinimunDate().Add(tsExpectedWorkHours),
                                                                    _logic.Parameters.ParametersDto.FullEffectiveHours ? SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours) : SharedUtils.GetMinimunDate().Add(tsEffectiveWorkHours),
                                                                    SharedUtils.GetMinimunDate().Add(tsExtraHours),
                                                                    comments, resumeInfo, late, fault, SharedUtils.GetMinimunDate().Add(lateTime), existExceptions,
                                                                    SharedUtils.GetMinimunDate().Add(tsExpectedBreakHours), SharedUtils.GetMinimunDate().Add(tsBreakHours), 0, 0, removeBreakHour,
                                                                    SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours), SharedUtils.GetMinimunDate(),
                                                                    moviments[0], moviments[1], moviments[2], moviments[3], moviments[4], moviments[5], moviments[6], moviments[7], moviments[8], moviments[9],
                                                                    startOfWorkDate, endOfWorkDate, tsStartOfWork, breakStartDate, breakStopDate, tsEndOfWork, exitOfNextDayDate, dateNextDayMoviment,
                                                                    tsBreakStart, tsBreakStop, compensatoryBreakDate, tsHoursWorkedPeriodBeforeBreak, tsHoursWorkedPeriodAfterBreak, tsMealTime, tsCompensatoryBreak,
                                                                    employeesWorkResumeInformation.EmployeeParameters.PackageHourDay, existExceptions, sExtraHours, dayColor, dayTextColor,
                                                                    stringAbsences, stringFeriasOnly, stringLicencaOnly, stringLicencaMaternidadeOnly, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay, isNightWork,
                                                                    extraHoursManual, extraHoursManualValue, approvalExtraHours, approvalAbsences, approvalOnVacancies, approvalLateAndFaultLatitudeMinutes, isHoliday);
                }
                else
                {
                    // A stored day with nothing left to record is deleted rather than kept with
                    // zeros.
                    nToCheck = _logic.DbMethods.delWorkResume(idWorkResume);
                }
            }

            CheckAbsencesAndExtraHoursOnWeekSchedule(employeesWorkResumeInformation, date, schedule); // depois de gravar o dia: a semana conta com ele

            // ADD MONTH ABSENCES IF NEED (também depois de gravar o dia)
            AddMonthAbsence(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date);

            //SAVE extra hours scheduled
            SaveWorkResumeExtraHoursDetails(addToEffectiveDayData, idWorkResume, tsExtraHours, drWorkResumes, schedule, isHoliday, todayMoviments, removeBreakHour);

            //handle package hours
            ResumePackageHours(employeesWorkResumeInformation.Employee.IdEmployees.ToString(), date, null, schedule, isHoliday, idWorkResume, SharedUtils.GetMinimunDate().Add(tsExtraHours), breakStartDate, SharedUtils.GetMinimunDate().Add(tsExpectedWorkHours), SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours), employeesWorkResumeInformation.EmployeeParameters);

            // Returns true only for a successful insert, or when the update or delete returned 0;
            // a new day with nothing to store also returns false.
            if (nToCheck == 0)
                return true;
            else
                return false;
        }
    }
    #endregion //CoreLogic
}
