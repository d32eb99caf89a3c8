using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        private const string ReasonFault = "64696ecc-4ffd-4e76-b646-67b947444cbb";
        private const string WorkInformationExcessWork = "54a695ab-7a75-4aa3-864d-2058e8ac9d67";     // Trabalho em Excesso
        private const string WorkInformationCalendarWork = "01f7bd9e-0211-4f53-bfb3-66cd91691d40";   // Trabalho em calendário preenchido
        private const string TypeHourPackageBalance = "28e78659-e182-484f-9a16-3db0aaffd012";
        /// <summary>
        /// Minimum rest, in minutes, between the exit of one day and the first movement of the
        /// next. Example: 11 * 60 = 660.
        /// </summary>
        private const int DailyRestMinutes = 11 * 60;  // descanso diário mínimo entre dois dias de trabalho

        #region Tolerâncias, atrasos e saídas antecipadas

        /// <summary>Entradas e saídas dentro da tolerância do horário: o tempo até à hora do horário não é hora extra</summary>
        public TimeSpan ApplyExtraHoursDiscountTolerance(TimeSpan tsExtraHours, bool isHoliday, bool halfHoliday, Schedules schedule, DataTable todayMoviments)
        {
            if (!_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod || tsExtraHours <= TimeSpan.Zero || !IsScheduledWorkingDay(isHoliday, halfHoliday, schedule))
                return tsExtraHours;

            foreach (DataRow row in todayMoviments.Rows)
            {
                string movimentType = row["movimentType"].ToString();
                DateTime dateMov = CheckMovementParameters(SharedUtils.GetDateTime(row["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);

                // Only entries inside [StartEntryHourDate, EntryHourDate) and exits inside
                // (ExitHourDate, StopExitHourDate] count here. Movements outside the window are
                // handled by RemoveToleranceTimeFromExtraHours. Example: entry hour 09:00, window
                // from 08:45, entry 08:50 removes 10 minutes.
                if (SharedUtils.IsEntryMovement(movimentType, false) && dateMov >= schedule.SchedulesDto.StartEntryHourDate && dateMov < schedule.SchedulesDto.EntryHourDate)
                    tsExtraHours -= schedule.SchedulesDto.EntryHourDate - dateMov;
                else if (SharedUtils.IsExitMovement(movimentType, false) && dateMov > schedule.SchedulesDto.ExitHourDate && dateMov <= schedule.SchedulesDto.StopExitHourDate)
                    tsExtraHours -= dateMov - schedule.SchedulesDto.ExitHourDate;
            }

            // Several subtractions can exceed the input, so the result is clamped at zero.
            return tsExtraHours < TimeSpan.Zero ? TimeSpan.Zero : tsExtraHours;
        }

        /// <summary>Entradas antes e saídas depois da tolerância do horário: o período de tolerância não é hora extra</summary>
        public TimeSpan RemoveToleranceTimeFromExtraHours(TimeSpan tsExtraHours, bool isHoliday, bool halfHoliday, Schedules schedule, DataTable todayMoviments)
        {
            if (!_logic.Parameters.ParametersDto.ExtraHoursDiscountTolerancePeriod || tsExtraHours <= TimeSpan.Zero || !IsScheduledWorkingDay(isHoliday, halfHoliday, schedule))
                return tsExtraHours;

            foreach (DataRow row in todayMoviments.Rows)
            {
                string movimentType = row["movimentType"].ToString();
                DateTime dateMov = CheckMovementParameters(SharedUtils.GetDateTime(row["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements), schedule);

                // An entry before the window removes the whole window width, not the time to the
                // entry. Example: window 08:45–09:00, entry 08:00 removes 15 minutes, and 45 stay
                // extra. Each such movement subtracts again.
                if (SharedUtils.IsEntryMovement(movimentType, false) && dateMov < schedule.SchedulesDto.StartEntryHourDate)
                    tsExtraHours -= schedule.SchedulesDto.EntryHourDate - schedule.SchedulesDto.StartEntryHourDate;
                else if (SharedUtils.IsExitMovement(movimentType, false) && dateMov > schedule.SchedulesDto.StopExitHourDate)
                    tsExtraHours -= schedule.SchedulesDto.StopExitHourDate - schedule.SchedulesDto.ExitHourDate;
            }

            // The result is clamped at zero for the same reason as in
            // ApplyExtraHoursDiscountTolerance.
            return tsExtraHours < TimeSpan.Zero ? TimeSpan.Zero : tsExtraHours;
        }

        /// <summary>Passado o número de atrasos tolerados no mês, o atraso do dia passa a falta</summary>
        public void HandleMaxLateMonth(string idEmployee, DateTime date, bool late, TimeSpan lateTime, Schedules schedule, DataTable todayMoviments,
            ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            int maxLateMonth = _logic.Parameters.ParametersDto.MaxLateMonth;
            // Zero or less disables this path. Zero leaves the conversion to
            // HandleLateEntryOrEarlyExit.
            if (!late || lateTime <= TimeSpan.Zero || maxLateMonth <= 0)
                return;

            // The range ends one second before today's midnight, so only earlier days of the month
            // are counted, never today's row.
            DataTable dtMonth = _logic.DbMethods.GetWorkResume(new DateTime(date.Year, date.Month, 1), date.Date.AddSeconds(-1), idEmployee);
            // Example: with MaxLateMonth 3 and three earlier late days, the fourth late day's
            // lateness becomes an absence.
            if (dtMonth.Select("late = true").Length >= maxLateMonth)
                AddLateEntryAbsence(idEmployee, date, schedule, todayMoviments, ref dtAbsencessAdded, ref tsTotalAbsences);
        }

        /// <summary>A entrada atrasada e a saída antecipada do horário passam a falta; as saídas para a pausa seguem a regra da pausa</summary>
        public void HandleLateEntryOrEarlyExit(string idEmployee, DateTime date, bool isHoliday, bool halfHoliday, bool onVacancies, ref bool late, ref TimeSpan lateTime,
            Schedules schedule, DataTable todayMoviments, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            if (onVacancies || !IsScheduledWorkingDay(isHoliday, halfHoliday, schedule))
                return;

            // com atrasos tolerados no mês, é HandleMaxLateMonth que decide quando o atraso passa a falta
            if (late && _logic.Parameters.ParametersDto.MaxLateMonth == 0)
            {
                // Example: lateTime 20 min with 15 min turned into absence leaves 5 min, and late
                // stays true.
                TimeSpan tsAdded = AddLateEntryAbsence(idEmployee, date, schedule, todayMoviments, ref dtAbsencessAdded, ref tsTotalAbsences);
                // o atraso que passou a falta deixa de contar como atraso
                lateTime = lateTime > tsAdded ? lateTime - tsAdded : TimeSpan.Zero;
                late = lateTime > TimeSpan.Zero;
            }

            int count = todayMoviments.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                if (!SharedUtils.IsExitMovement(todayMoviments.Rows[i]["movimentType"].ToString(), false))
                    continue;

                DateTime dateMoviment = SharedUtils.GetDateTime(todayMoviments.Rows[i]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                if (i < count - 1)
                {
                    // saída para a pausa: a interrupção cobre parte de uma pausa do horário
                    DateTime nextMoviment = SharedUtils.GetDateTime(todayMoviments.Rows[i + 1]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                    // An exit counts as an exit to a break when the gap up to the next movement
                    // overlaps a schedule break: exit before the break's ExitHour and next
                    // movement after its EntryHour. An intermediate exit that overlaps no break is
                    // not handled here.
                    if (schedule.SchedulesDto.BreaksList.Any(brk => dateMoviment < brk.ExitHour && nextMoviment > brk.EntryHour))
                        HandleBreakExit(idEmployee, date, schedule, dateMoviment, ref dtAbsencessAdded, ref tsTotalAbsences);
                }
                else if (dateMoviment < schedule.SchedulesDto.StartExitHourDate)
                {
                    AdjustForFixedSchedule(schedule, date, ref dateMoviment, false);
                    // With ToleranceCountToEarlyExit the absence runs to ExitHourDate, otherwise
                    // to StartExitHourDate. Example: exit hour 18:00, tolerance from 17:45, exit
                    // 17:30 gives 30 min or 15 min.
                    CheckIfCanAddAbsence(idEmployee, dateMoviment, _logic.Parameters.ParametersDto.ToleranceCountToEarlyExit ? schedule.SchedulesDto.ExitHourDate : schedule.SchedulesDto.StartExitHourDate,
                        ReasonFault, false, true, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
                }
            }
        }

        /// <summary>Falta da entrada atrasada: da hora de entrada (ou do fim da tolerância) até à primeira entrada do dia</summary>
        private TimeSpan AddLateEntryAbsence(string idEmployee, DateTime date, Schedules schedule, DataTable todayMoviments, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            // This is the first entry-type row, not the first row. With no entry there is no
            // absence.
            DataRow firstEntry = todayMoviments.Rows.Cast<DataRow>().FirstOrDefault(row => SharedUtils.IsEntryMovement(row["movimentType"].ToString(), false));
            if (firstEntry == null)
                return TimeSpan.Zero;

            DateTime dateMoviment = SharedUtils.GetDateTime(firstEntry["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
            // An entry at or before the end of the tolerance is never turned into an absence.
            if (dateMoviment <= schedule.SchedulesDto.StopEntryHourDate)
                return TimeSpan.Zero;

            AdjustForFixedSchedule(schedule, date, ref dateMoviment, true);
            // Example: entry hour 09:00, tolerance until 09:10, entry 09:25 gives 25 min when the
            // tolerance counts, otherwise 15 min.
            return CheckIfCanAddAbsence(idEmployee, _logic.Parameters.ParametersDto.ToleranceCountToLateEntry ? schedule.SchedulesDto.EntryHourDate : schedule.SchedulesDto.StopEntryHourDate,
                dateMoviment, ReasonFault, true, false, schedule, ref dtAbsencessAdded, ref tsTotalAbsences);
        }

        /// <summary>
        /// Movimento dentro de um período fixo: a falta de presença nesse período é a do período fixo (HandleFixedSchedules),
        /// por isso a entrada passa para o início do período e a saída para o fim
        /// </summary>
        private void AdjustForFixedSchedule(Schedules schedule, DateTime date, ref DateTime dateMoviment, bool isEntry)
        {
            if (!_logic.Parameters.ParametersDto.FaultInCaseOfMissingFixedSchedule)
                return;

            // The comparisons are strict, so a movement exactly on a period boundary is not moved.
            // The second check sees the value the first may have changed.
            if (schedule.SchedulesDto.Fixed1 && dateMoviment > schedule.SchedulesDto.FixedStart1Date && dateMoviment < schedule.SchedulesDto.FixedStop1Date)
                dateMoviment = isEntry ? schedule.SchedulesDto.FixedStart1Date : schedule.SchedulesDto.FixedStop1Date;

            if (schedule.SchedulesDto.Fixed2 && dateMoviment > schedule.SchedulesDto.FixedStart2Date && dateMoviment < schedule.SchedulesDto.FixedStop2Date)
                dateMoviment = isEntry ? schedule.SchedulesDto.FixedStart2Date : schedule.SchedulesDto.FixedStop2Date;
        }

        /// <summary>Tempo de falta entre as duas horas, sem as pausas do horário e no máximo as horas do dia (isento: as horas do dia)</summary>
        public TimeSpan CalculateAbsenceTime(Schedules schedule, DateTime date, DateTime startAbsenceDate, DateTime endAbsenceDate, TimeSpan tsToAdd)
        {
            // For isento the interval is ignored and the absence is the day's expected hours.
            TimeSpan absenceTime = schedule.SchedulesDto.Isento ? schedule.SchedulesDto.TsExpectedWorkHours : endAbsenceDate - startAbsenceDate;

            if (!schedule.SchedulesDto.Isento)
            {
                foreach (BreakDto brk in schedule.SchedulesDto.BreaksList)
                {
                    // Overlap of the absence with the break, capped at the break duration.
                    // Example: absence 12:00–15:00, break 13:00–14:00 of 1h gives 2h.
                    TimeSpan inBreak = (endAbsenceDate < brk.ExitHour ? endAbsenceDate : brk.ExitHour) - (startAbsenceDate > brk.EntryHour ? startAbsenceDate : brk.EntryHour);
                    if (inBreak > TimeSpan.Zero)
                        absenceTime -= inBreak > brk.TsDuration ? brk.TsDuration : inBreak;
                }
            }

            // The cap applies only when expected hours are positive. tsToAdd is added after the
            // cap, so the result can exceed them.
            if (schedule.SchedulesDto.TsExpectedWorkHours > TimeSpan.Zero && absenceTime > schedule.SchedulesDto.TsExpectedWorkHours)
                absenceTime = schedule.SchedulesDto.TsExpectedWorkHours;

            return absenceTime.Add(tsToAdd);
        }

        /// <summary>Dia de trabalho com horário fixo: com horário, não isento e não feriado (a não ser meio feriado ou feriado como dia normal)</summary>
        private bool IsScheduledWorkingDay(bool isHoliday, bool halfHoliday, Schedules schedule)
        {
            return schedule.SchedulesDto.EmployeeHasSchedule && !schedule.SchedulesDto.Isento &&
                   (!isHoliday || halfHoliday || _logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule);
        }

        #endregion

        #region Horas extra e trabalho noturno

        /// <summary>Tipos de horas extra do colaborador; sem eles, os do seu país; sem eles, os gerais. Devolve também se há tipos de fim de semana</summary>
        public (bool, DataTable) GetExtraHoursType(string idEmployee, EmployeeParametersDto employeeParameters, string idCountry)
        {
            DataTable dtTypes = _logic.DbMethods.GetEmployeesTypeExtraHours(idEmployee);
            if (dtTypes.Rows.Count == 0)
                dtTypes = _logic.DbMethods.GetTypeExtraHoursByCountry(idCountry);
            if (dtTypes.Rows.Count == 0)
                dtTypes = _logic.DbMethods.GetTypeExtraHours();

            return (dtTypes.Select("weekend = true").Length > 0, dtTypes);
        }

        /// <summary>
        /// Horas extra do dia por tipo: cada tipo leva até ao seu número de horas (0: o resto), pela ordem dos tipos;
        /// havendo tipos de fim de semana, são esses que contam ao sábado, ao domingo e nos feriados. O que nenhum tipo leva fica sem tipo
        /// </summary>
        public void AddExtraHours(string idEmployee, DateTime date, TimeSpan tsExtraHours, DataTable todayMoviments, EmployeeParametersDto employeeParameters, Schedules schedule,
            bool removeBreakHour, bool weekend, DataTable dtParametersExtraHours, bool isHoliday)
        {
            // Deleting the day first keeps a recalculation from doubling the rows.
            _logic.DbMethods.DeleteExtraHoursFromEmployeeOnPeriod("'" + idEmployee + "'", date.Date, SharedUtils.GetEndDay(date));

            // Weekend types are used only when some exist. Otherwise weekends and holidays use the
            // normal types.
            bool weekendDay = weekend && (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || isHoliday);
            TimeSpan remaining = tsExtraHours;
            foreach (DataRow type in dtParametersExtraHours.Select("weekend = " + weekendDay))
            {
                if (remaining <= TimeSpan.Zero)
                    break;

                TimeSpan typeLimit = TimeSpan.FromHours(SharedUtils.GetInt(type["numberHours"]));
                // A limit of 0 takes all that remains. Example: 3h extra with types of 2h then 0
                // gives 2h and 1h.
                TimeSpan tsType = typeLimit > TimeSpan.Zero && remaining > typeLimit ? typeLimit : remaining;
                // Stored as decimal hours rounded to two places. Example: 1h20 becomes 1.33.
                _logic.DbMethods.AddExtraHours(idEmployee, date.Date, Math.Round((decimal)tsType.TotalHours, 2), type["idTypeExtraHours"].ToString(), type["idTypeExtraHoursByCountry"].ToString());
                remaining -= tsType;
            }

            // What no type took is stored with empty type ids.
            if (remaining > TimeSpan.Zero)
                _logic.DbMethods.AddExtraHours(idEmployee, date.Date, Math.Round((decimal)remaining.TotalHours, 2), "", "");
        }

        /// <summary>Horário que conta como horas noturnas: todo o trabalho do dia é trabalho noturno</summary>
        public DateTime HandleNightWork(DateTime date, EmployeeParametersDto employeeParameters, Schedules schedule, string idEmployee, bool weekend,
            DataTable dtParametersExtraHours, DataTable todayMoviments, TimeSpan tsFullEffectiveWorkHours, bool isHoliday)
        {
            // Durations here are carried as the minimum date plus a TimeSpan. Example: 7h30 of
            // work gives the minimum date at 07:30.
            return schedule.SchedulesDto.CountAsNightHours ? SharedUtils.GetMinimunDate().Add(tsFullEffectiveWorkHours) : SharedUtils.GetMinimunDate();
        }

        #endregion

        #region Horas do dia

        /// <summary>Os movimentos marcados do dia (sem os da pausa juntados pelo cálculo): os dez primeiros para M1..M10 (vazios na data mínima) e todos</summary>
        public (DateTime[], List<DateTime>) GetListMovements(DataTable todayMoviments)
        {
            DateTime[] moviments = Enumerable.Repeat(SharedUtils.GetMinimunDate(), 10).ToArray();
            List<DateTime> movementDates = new List<DateTime>();
            foreach (DataRow row in todayMoviments.Rows)
            {
                // The column may be missing. Flagged rows are skipped, both in the slots and in
                // the list.
                if (todayMoviments.Columns.Contains("ignoreToBreakTime") && SharedUtils.GetBool(row["ignoreToBreakTime"], false))
                    continue;

                DateTime dateMov = SharedUtils.GetDateTime(row["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                // Movements beyond the tenth go only into the list.
                if (movementDates.Count < moviments.Length)
                    moviments[movementDates.Count] = dateMov;
                movementDates.Add(dateMov);
            }

            return (moviments, movementDates);
        }

        /// <summary>
        /// Início e fim do trabalho, a pausa (a primeira saída e a entrada seguinte), as horas do primeiro período e dos seguintes,
        /// a saída de onde conta o descanso até ao dia seguinte e o primeiro movimento do dia seguinte. Os movimentos alternam entrada e saída
        /// </summary>
        public (DateTime, DateTime, TimeSpan, DateTime, DateTime, TimeSpan, DateTime, DateTime, TimeSpan, TimeSpan, TimeSpan, TimeSpan) CalculateDateTimes(
            TimeSpan tsFullEffectiveWorkHours, TimeSpan tsExpectedWorkHours, bool isHoliday, Schedules schedule, DateTime date,
            EmployeeParametersDto employeeParameters, List<DateTime> movementDates)
        {
            DateTime none = SharedUtils.GetMinimunDate();
            DateTime startOfWorkDate = none, endOfWorkDate = none, breakStartDate = none, breakStopDate = none, exitOfNextDayDate = none, dateNextDayMoviment = none;
            TimeSpan tsHoursWorkedPeriodBeforeBreak = TimeSpan.Zero, tsHoursWorkedPeriodAfterBreak = TimeSpan.Zero;

            if (movementDates.Count > 0)
            {
                startOfWorkDate = movementDates[0];
                endOfWorkDate = movementDates[movementDates.Count - 1];

                if (employeeParameters.OneMoveADay)
                {
                    // um movimento por dia: a saída é a entrada mais as horas do dia e as pausas do horário
                    endOfWorkDate = startOfWorkDate.Add(tsFullEffectiveWorkHours).Add(GetExpectedBreakTimeFromSchedule(schedule, out _));
                    exitOfNextDayDate = endOfWorkDate;
                    tsHoursWorkedPeriodBeforeBreak = tsFullEffectiveWorkHours;
                }
                else
                {
                    // Only an even count ends with an exit, and only then does the rest to the
                    // next day count from it.
                    if (movementDates.Count % 2 == 0)
                        exitOfNextDayDate = endOfWorkDate;

                    if (movementDates.Count > 2)
                    {
                        // The break is only known with a third movement: the second movement
                        // starts it and the third ends it.
                        breakStartDate = movementDates[1];
                        breakStopDate = movementDates[2];
                    }

                    // Movements are paired entry/exit, and a trailing unpaired entry is ignored.
                    // Example: 08:00, 12:00, 13:00, 17:30 gives 4h before the break and 4h30
                    // after.
                    for (int i = 0; i + 1 < movementDates.Count; i += 2)
                    {
                        if (i == 0)
                            tsHoursWorkedPeriodBeforeBreak = movementDates[1] - movementDates[0];
                        else
                            tsHoursWorkedPeriodAfterBreak += movementDates[i + 1] - movementDates[i];
                    }
                }
            }

            // The next movement is looked up from the schedule's EndOfDay, not from the last
            // movement.
            DataTable dtNext = _logic.DbMethods.GetNextMovimentFromDateTime(schedule.SchedulesDto.IdEmployees.ToString(), schedule.SchedulesDto.EndOfDay);
            if (dtNext.Rows.Count > 0)
                dateNextDayMoviment = SharedUtils.GetDateTime(dtNext.Rows[0]["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);

            // Missing dates give a zero time of day instead of the minimum date's time.
            return (startOfWorkDate, endOfWorkDate, startOfWorkDate == none ? TimeSpan.Zero : startOfWorkDate.TimeOfDay,
                    breakStartDate, breakStopDate, endOfWorkDate == none ? TimeSpan.Zero : endOfWorkDate.TimeOfDay,
                    exitOfNextDayDate, dateNextDayMoviment,
                    breakStartDate == none ? TimeSpan.Zero : breakStartDate.TimeOfDay, breakStopDate == none ? TimeSpan.Zero : breakStopDate.TimeOfDay,
                    tsHoursWorkedPeriodBeforeBreak, tsHoursWorkedPeriodAfterBreak);
        }

        /// <summary>Descanso compensatório: os minutos que faltam ao descanso diário entre a saída do dia e o primeiro movimento do dia seguinte</summary>
        public double CalculateCompensatoryBreakMinutes(DateTime startOfWorkDate, DateTime breakStartDate, DateTime exitOfNextDayDate, DateTime dateNextDayMoviment,
            TimeSpan tsBreakStart, TimeSpan tsBreakStop, Schedules schedule, DateTime date, string idEmployee)
        {
            DateTime none = SharedUtils.GetMinimunDate();
            // exitOfNextDayDate is left at the minimum date when the day has an odd number of
            // movements, so such a day never gets compensatory minutes.
            if (startOfWorkDate == none || exitOfNextDayDate == none || dateNextDayMoviment == none)
                return 0;

            // Example: exit at 22:00, next movement at 07:00 gives 540 minutes of rest, so 660 -
            // 540 = 120 compensatory minutes. A rest of 660 minutes or more gives 0.
            double restMinutes = (dateNextDayMoviment - exitOfNextDayDate).TotalMinutes;
            return restMinutes < DailyRestMinutes ? DailyRestMinutes - restMinutes : 0;
        }

        /// <summary>O descanso compensatório menos as ausências que o descontam; fica marcado na pausa do dia</summary>
        public (TimeSpan, DateTime) CalculateCompensatoryBreak(EmployeeParametersDto employeeParameters, Schedules schedule, double minutes, DateTime breakStartDate,
            TimeSpan discountFromCompensatoryBreakTime)
        {
            TimeSpan tsCompensatoryBreak = TimeSpan.FromMinutes(minutes) - discountFromCompensatoryBreakTime;
            // A discount equal to or larger than the break cancels it, and the marker goes back to
            // the minimum date.
            if (tsCompensatoryBreak <= TimeSpan.Zero)
                return (TimeSpan.Zero, SharedUtils.GetMinimunDate());

            return (tsCompensatoryBreak, breakStartDate);
        }

        /// <summary>Refeição: a hora de almoço do horário, quando o colaborador trabalhou pelo menos metade das horas do dia</summary>
        public TimeSpan CalculateMeal(TimeSpan tsFullEffectiveWorkHours, TimeSpan tsExpectedWorkHours, Schedules schedule)
        {
            // Comparing ticks times two avoids halving. Example: with 8h expected, 3h59 gives no
            // meal and 4h gives the lunch time.
            if (!schedule.SchedulesDto.EmployeeHasSchedule || tsFullEffectiveWorkHours <= TimeSpan.Zero || tsFullEffectiveWorkHours.Ticks * 2 < tsExpectedWorkHours.Ticks)
                return TimeSpan.Zero;

            GetExpectedBreakTimeFromSchedule(schedule, out TimeSpan lunchTime);
            return lunchTime;
        }

        #endregion

        #region Aprovações, cores e textos

        /// <summary>O que espera aprovação no dia: horas extra (quando precisam de aprovação), ausências, férias, faltas do sistema</summary>
        public (bool, bool, bool, bool) GetApprovalStatus(string idEmployee, DateTime startOfDay, DateTime endOfDay, DateTime date)
        {
            // The query must return at least one row. Rows[0] throws on an empty table.
            DataRow row = _logic.DbMethods.GetApprovalsFromDay(idEmployee, startOfDay, endOfDay, date).Rows[0];
            return (_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired && SharedUtils.GetBool(row["extraHours"]), SharedUtils.GetBool(row["absences"]),
                    SharedUtils.GetBool(row["vacations"]), SharedUtils.GetBool(row["lateAndFault"]));
        }

        /// <summary>
        /// Cor de fundo e do texto do dia: férias, ausência (cores do motivo), feriado, fim de semana (cores dos parâmetros);
        /// exceções por tratar e aprovações pendentes mudam a cor do texto. Em férias, o texto das ausências começa pelo código das férias
        /// </summary>
        public (string, string) DetermineColors(DataTable dtAbsences, bool onVacancies, bool existExceptions, bool approvalExtraHours, bool approvalAbsences,
            bool approvalOnVacancies, bool approvalLateAndFaultLatitudeMinutes, bool isHoliday, DateTime date, DataTable todayMoviments, ref string stringAbsences)
        {
            ParametersDto parameters = _logic.Parameters.ParametersDto;
            string backColor = "White";
            string textColor = "Black";

            // Precedence: vacations, then the first absence's reason colors, then holiday, then
            // weekend.
            if (onVacancies)
            {
                backColor = parameters.VacationsBackColor;
                textColor = parameters.VacationsTextColor;
                stringAbsences = string.IsNullOrEmpty(stringAbsences) ? parameters.VacationsCode : parameters.VacationsCode + "; " + stringAbsences;
            }
            else if (dtAbsences != null && dtAbsences.Rows.Count > 0)
            {
                backColor = dtAbsences.Rows[0]["backColor"].ToString();
                textColor = dtAbsences.Rows[0]["textColor"].ToString();
            }
            else if (isHoliday)
            {
                backColor = parameters.HolidaysBackColor;
                textColor = parameters.HolidaysTextColor;
            }
            else if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
            {
                backColor = parameters.WeekendsBackColor;
                textColor = parameters.WeekendsTextColor;
            }

            // Unhandled exceptions take priority over pending approvals for the text color.
            if (existExceptions)
                textColor = parameters.ExceptionsTextColor;
            else if (approvalExtraHours || approvalAbsences || approvalOnVacancies || approvalLateAndFaultLatitudeMinutes)
                textColor = parameters.ApprovalsTextColor;

            return (backColor, textColor);
        }

        /// <summary>Texto das horas extra (HH:mm; as manuais quando as há; nenhum quando são ignoradas); a classificação do dia segue-o</summary>
        public string DetermineExtraHoursToDisplay(bool extraHoursManual, DateTime extraHoursManualValue, bool ignoreExtraHours, EmployeeParametersDto employeeParameters,
            TimeSpan tsExtraHours, ref string resumeInfo)
        {
            // Ignore wins over the manual value, which wins over the calculated one. The manual
            // value is a time of day, so it stays under 24h.
            TimeSpan tsDisplay = ignoreExtraHours ? TimeSpan.Zero : extraHoursManual ? extraHoursManualValue.TimeOfDay : tsExtraHours;

            // Only an excess-work classification is reverted. Any other value is left as it was.
            if (tsDisplay > TimeSpan.Zero)
                resumeInfo = WorkInformationExcessWork;
            else if (resumeInfo == WorkInformationExcessWork)
                resumeInfo = WorkInformationCalendarWork;

            // TotalHours keeps days inside the hours. Example: 7h05 gives "07:05" and 25h30 gives
            // "25:30".
            return tsDisplay > TimeSpan.Zero ? $"{(int)tsDisplay.TotalHours:00}:{tsDisplay.Minutes:00}" : string.Empty;
        }

        #endregion

        #region Centros de custo, períodos extra, pacote de horas

        /// <summary>
        /// Repartição do tempo do dia (da primeira entrada à última saída) pelos centros de custo do colaborador, em partes iguais;
        /// um dia com a repartição alterada à mão fica como está
        /// </summary>
        public void HandleEmployeesCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, DataTable todayMoviments,
            Schedules schedule, string idEmployee)
        {
            DataTable dtAllocations = _logic.DbMethods.GetEmployeeCostCenterAllocations(idEmployee, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay);
            // One manually changed allocation keeps the whole day untouched.
            if (dtAllocations.Select("manualChange = true").Length > 0)
                return;

            // Deleting comes before the checks below, so a day without periods or cost centers
            // ends with no allocation.
            _logic.DbMethods.DeleteEmployeeCostCenterAllocations(idEmployee, schedule.SchedulesDto.StartOfDay, schedule.SchedulesDto.EndOfDay);

            List<(DateTime, DateTime)> periods = GetWorkedPeriods(todayMoviments);
            DataTable dtCostCenters = _logic.DbMethods.GetEmployeeCostCenters(idEmployee);
            if (periods.Count == 0 || dtCostCenters.Rows.Count == 0)
                return;

            // Integer split with the remainder going to the first center. Example: 3 centers give
            // 34, 33, 33.
            int percentage = 100 / dtCostCenters.Rows.Count;
            for (int i = 0; i < dtCostCenters.Rows.Count; i++)
            {
                _logic.DbMethods.AddEmployeeCostCenterAllocation(idEmployee, dtCostCenters.Rows[i]["idCostCenter"].ToString(),
                    percentage + (i == 0 ? 100 % dtCostCenters.Rows.Count : 0), periods[0].Item1, periods[periods.Count - 1].Item2);
            }
        }

        /// <summary>
        /// Períodos das horas extra do dia: o trabalho fora das horas do horário (todo, sem horário ou num feriado que não conta como dia normal),
        /// dos mais tardios para trás até às horas extra do dia
        /// </summary>
        public void SaveWorkResumeExtraHoursDetails(bool addToEffectiveDayData, string idWorkResume, TimeSpan tsExtraHours, DataRow[] drWorkResumes, Schedules schedule,
            bool isHoliday, DataTable todayMoviments, bool removeBreakHour)
        {
            // Resumes with these ids are skipped, and nothing is deleted for them.
            if (idWorkResume == "0" || idWorkResume == "-1")
                return;

            // The old periods are deleted before the early returns, so a day without extra hours
            // ends with none saved.
            _logic.DbMethods.DeleteWorkResumeExtraHours(idWorkResume);
            if (!addToEffectiveDayData || tsExtraHours <= TimeSpan.Zero)
                return;

            // um dia já aprovado mantém os períodos aprovados
            bool approved = !_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired ||
                            (drWorkResumes != null && drWorkResumes.Length > 0 && SharedUtils.GetBool(drWorkResumes[0]["extraHoursAproved"]));
            bool allWork = !schedule.SchedulesDto.EmployeeHasSchedule ||
                           (isHoliday && !_logic.Parameters.ParametersDto.HolidayAsNormalDayIfEmployeeHasSchedule);

            List<(DateTime, DateTime)> extraPeriods = new List<(DateTime, DateTime)>();
            foreach (var (start, end) in GetWorkedPeriods(todayMoviments))
            {
                if (allWork)
                {
                    extraPeriods.Add((start, end));
                    continue;
                }

                // A worked period that spans both EntryHourDate and ExitHourDate gives two pieces:
                // the part before entry and the part after exit.
                if (start < schedule.SchedulesDto.EntryHourDate)
                    extraPeriods.Add((start, end < schedule.SchedulesDto.EntryHourDate ? end : schedule.SchedulesDto.EntryHourDate));
                if (end > schedule.SchedulesDto.ExitHourDate)
                    extraPeriods.Add((start > schedule.SchedulesDto.ExitHourDate ? start : schedule.SchedulesDto.ExitHourDate, end));
            }

            TimeSpan remaining = tsExtraHours;
            // Walks from the latest period backwards and trims the earliest one it takes. Example:
            // 45 extra minutes with periods 07:30–08:00 and 18:00–19:00 saves only 18:15–19:00.
            for (int i = extraPeriods.Count - 1; i >= 0 && remaining > TimeSpan.Zero; i--)
            {
                var (start, end) = extraPeriods[i];
                if (end - start > remaining)
                    start = end - remaining;

                _logic.DbMethods.AddWorkResumeExtraHours(idWorkResume, start, end, SharedUtils.GetMinimunDate().Add(end - start), approved);
                remaining -= end - start;
            }
        }

        /// <summary>Os períodos trabalhados do dia: cada entrada com a saída seguinte</summary>
        private List<(DateTime, DateTime)> GetWorkedPeriods(DataTable todayMoviments)
        {
            List<(DateTime, DateTime)> periods = new List<(DateTime, DateTime)>();
            DateTime? entry = null;
            foreach (DataRow row in todayMoviments.Rows)
            {
                if (todayMoviments.Columns.Contains("ignoreMove") && SharedUtils.GetBool(row["ignoreMove"], false))
                    continue;

                string movimentType = row["movimentType"].ToString();
                DateTime dateMov = SharedUtils.GetDateTime(row["date"], _logic.Parameters.ParametersDto.IgnoreSecondsOfMovements);
                // A second entry before an exit replaces the first, and an exit with no open entry
                // is dropped.
                if (SharedUtils.IsEntryMovement(movimentType, false))
                {
                    entry = dateMov;
                }
                else if (SharedUtils.IsExitMovement(movimentType, false) && entry.HasValue)
                {
                    periods.Add((entry.Value, dateMov));
                    entry = null;
                }
            }

            return periods;
        }

        /// <summary>
        /// Pacote de horas do dia: horário semanal pela semana, isento mensal pelo mês; nos outros, o saldo do dia
        /// (as horas extra, ou as horas em falta) nos dias do pacote de horas do colaborador
        /// </summary>
        public bool ResumePackageHours(string idEmployee, DateTime date, DataTable dtEmployee, Schedules schedule, bool isHoliday, string idWorkResume, DateTime extraHours,
            DateTime breakStartDate, DateTime expectedWorkHours, DateTime fullEffectiveWorkHours, EmployeeParametersDto employeeParameters)
        {
            // Weekly and monthly schedules return the result of their own calculation. Only the
            // daily balance below reaches the update at the end.
            if (schedule.SchedulesDto.WeekSchedule)
                return ResumePackageHoursWeek(idEmployee, date, schedule, employeeParameters.HoursPackageAutomaticallyApproved, employeeParameters.HourPackageNeedEmployeeJustification,
                    employeeParameters.HourPackageDayToUse, employeeParameters, dtEmployee);

            if (schedule.SchedulesDto.MonthIsento)
                return ResumePackageHoursMonth(idEmployee, date, schedule, employeeParameters.HoursPackageAutomaticallyApproved, employeeParameters.HourPackageNeedEmployeeJustification,
                    employeeParameters, dtEmployee);

            int balanceMinutes = 0;
            if (employeeParameters.PackageHourDay)
            {
                // Example: 8h expected and 7h30 worked gives -30. Working at least the expected
                // hours takes the extra hours, as minutes past the minimum date. Without
                // PackageHourDay the balance stays 0.
                balanceMinutes = fullEffectiveWorkHours >= expectedWorkHours
                    ? (int)(extraHours - SharedUtils.GetMinimunDate()).TotalMinutes
                    : -(int)(expectedWorkHours - fullEffectiveWorkHours).TotalMinutes;
            }

            // o saldo do dia não tem tipo: a linha do tipo 28e78659 é o saldo da semana ou do mês que acaba neste dia
            DataRow[] drPackageHours = _logic.DbMethods.GetHoursPackageResumeDay(idEmployee, date)
                .Select($"idTypeHourPackageReal IS NULL OR idTypeHourPackageReal <> '{TypeHourPackageBalance}'");
            if (drPackageHours.Length == 0)
            {
                // A zero balance inserts nothing. An existing row is still updated to zero, so a
                // day that evens out is cleared.
                if (balanceMinutes != 0)
                    _logic.DbMethods.InsertHoursPackageResume(idEmployee, balanceMinutes, date.Date, employeeParameters.HoursPackageAutomaticallyApproved,
                        "", !employeeParameters.HourPackageNeedEmployeeJustification);
            }
            else
            {
                _logic.DbMethods.UpdateHoursPackageResume(drPackageHours[0]["idHoursPackageResume"].ToString(), balanceMinutes);
            }

            updateHoursPackageTable(idEmployee, date, employeeParameters, dtEmployee);
            return true;
        }

        #endregion
    }
}
