using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using time.track.logic.Dtos;
using time.track.utils;
using time.track.utils.Shared;

namespace time.track.logic
{
    public partial class Core
    {
        private const string ExitMovementType = "0570cc01-35b1-4060-a64b-dc047fcb5276";
        private static readonly string[] AttendanceWorkCodes = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };

        /// <summary>
        /// Horário isento mensal: a verificação do mês como a da semana (CheckAbsencesAndExtraHoursOnWeekSchedule).
        /// Acabado o mês, se o tempo trabalhado fica abaixo das horas mínimas do mês (fora da tolerância), junta faltas no fim dos últimos dias com horário
        /// </summary>
        public void AddMonthAbsence(string idEmployee, DateTime date)
        {
            if (!_logic.Parameters.ParametersDto.AddAbsencesAndExtraHoursInExemptSchedules)
                return;

            Schedules schedule = new Schedules(_logic, idEmployee, date, false, false, true, false);
            if (!schedule.SchedulesDto.MonthIsento)
                return;

            DateTime startMonth = new DateTime(date.Year, date.Month, 1, 0, 0, 0);
            // endMonth is the last second of the month, so the period covers every day in full.
            DateTime endMonth = startMonth.AddMonths(1).AddSeconds(-1);

            // sem tabela de ausências em memória: as faltas do sistema do mês são lidas e apagadas na base de dados
            List<DateTime> faultDays = GetSystemFaultDays(idEmployee, startMonth, endMonth);
            RemoveFaultToAbsences(new EmployeesWorkResumeInformation { Employee = new EmployeeDto { IdEmployees = Guid.Parse(idEmployee) } },
                startMonth, endMonth, startMonth, false);

            // Faults are added only once the month is over; before that the system faults are just
            // cleared.
            if (endMonth <= DateTime.Now)
                AddMonthFaults(idEmployee, schedule, startMonth, endMonth);

            UpdateAbsencesInfoOfFaultDays(idEmployee, startMonth, endMonth, faultDays);
        }

        /// <summary>O mês acabado abaixo das horas mínimas (fora da tolerância): faltas no fim dos últimos dias com horário</summary>
        private void AddMonthFaults(string idEmployee, Schedules schedule, DateTime startMonth, DateTime endMonth)
        {
            // MinMonthWorkHours holds a duration as an offset from 2001-01-01, e.g. 2001-01-07
            // 16:00 gives 160 hours.
            TimeSpan expectedMinWorkTime = schedule.SchedulesDto.MinMonthWorkHours - new DateTime(2001, 01, 01);
            TimeSpan expectedToleranceMonthIsento = schedule.SchedulesDto.ToleranceMonthIsento.TimeOfDay;
            // The monthly minimum is spread over business days, e.g. 160 h over 20 business days
            // gives 8 h per day; each excluded day below removes one such share.
            double hoursPerDay = expectedMinWorkTime.TotalHours / Utils.BusinessDaysUntil(startMonth, endMonth);

            for (DateTime dt = startMonth; dt < endMonth; dt = dt.AddDays(1))
            {
                // A day on a different schedule does not belong to this exempt month, so its share
                // comes off the expected time.
                if (HasEmployeeSchedule(idEmployee, dt, out DataTable schedulesData, out _, out _) &&
                    schedulesData.Rows[0]["idSchedules"].ToString() != schedule.SchedulesDto.IdSchedules.ToString())
                {
                    expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
                    continue;
                }

                foreach (DataRow absence in _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, dt, dt.AddDays(1).AddSeconds(-1), dt, true, false, true).Rows)
                {
                    // System faults are left out because they were just removed and are rebuilt
                    // from this result; only other absences lower the expected time.
                    if (!SharedUtils.IsSystemFault(absence["idReason"].ToString(), true))
                        expectedMinWorkTime = expectedMinWorkTime.Subtract(new TimeSpan(Convert.ToInt32(absence["hours"]), Convert.ToInt32(absence["minutes"]), 0));
                }

                if (IsEmployeeOnVacations(idEmployee, dt, out _))
                    expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));

                // Only weekday holidays count, since the daily share was computed over business
                // days.
                if (dt.DayOfWeek != DayOfWeek.Sunday && dt.DayOfWeek != DayOfWeek.Saturday && VerifyHolidays(dt, idEmployee))
                    expectedMinWorkTime = expectedMinWorkTime.Subtract(TimeSpan.FromHours(hoursPerDay));
            }

            int totalMinutesTimeWorked = 0;
            foreach (DataRow dr in _logic.DbMethods.GetWorkResume(startMonth, endMonth, idEmployee).Rows)
            {
                DateTime timeWorked = Convert.ToDateTime(dr["efectiveWorkHours"]);
                // With FullEffectiveHours, extra hours count as zero, because midnight has hour
                // and minute zero.
                DateTime extraHours = _logic.Parameters.ParametersDto.FullEffectiveHours ? DateTime.Now.Date : Convert.ToDateTime(dr["extraHours"]);
                // Only the hour and minute of each value are added, so each day's value must be
                // under 24 hours.
                totalMinutesTimeWorked += (timeWorked.Hour * 60) + timeWorked.Minute + (extraHours.Hour * 60) + extraHours.Minute;
            }

            int timeWorkedDifference = (int)(totalMinutesTimeWorked - expectedMinWorkTime.TotalMinutes);
            // A difference inside the tolerance either way counts as none, e.g. tolerance 00:30
            // and 20 minutes short adds no faults.
            if (Math.Abs(timeWorkedDifference) < expectedToleranceMonthIsento.TotalMinutes)
                timeWorkedDifference = 0;

            // Zero or positive means the minimum was met: only a shortfall adds faults.
            if (timeWorkedDifference >= 0)
                return;

            timeWorkedDifference *= -1;
            // One day takes at most its daily share, e.g. 8 h per day caps at 480 minutes, so 600
            // minutes short gives 480 on the last scheduled day and 120 on the one before.
            int maxMinsToRemove = (int)(hoursPerDay * 60);
            DataTable dtAbsencessAdded = new DataTable();
            dtAbsencessAdded.Columns.Add("start", typeof(DateTime));
            dtAbsencessAdded.Columns.Add("stop", typeof(DateTime));
            TimeSpan tsTotalAbsences = TimeSpan.Zero;

            // Walks back from the last day and stops once the shortfall is covered or the month
            // start is passed; days without a schedule take nothing.
            for (DateTime dt = endMonth.Date; dt >= startMonth && timeWorkedDifference > 0; dt = dt.AddDays(-1))
            {
                if (HasEmployeeSchedule(idEmployee, dt, out DataTable schedulesData, out _, out _))
                {
                    int minutesToRemove = Math.Min(timeWorkedDifference, maxMinsToRemove);
                    timeWorkedDifference -= minutesToRemove;

                    DateTime endOfDay = Convert.ToDateTime(schedulesData.Rows[0]["endOfDay"]);
                    // The fault ends at the scheduled end of day and starts minutesToRemove
                    // earlier.
                    CheckIfCanAddAbsence(idEmployee, endOfDay.AddMinutes(-minutesToRemove), endOfDay, "64696ecc-4ffd-4e76-b646-67b947444cbb", false, false, null,
                        ref dtAbsencessAdded, ref tsTotalAbsences);
                }
            }
        }

        /// <summary>Os dias com faltas do sistema no período (as que RemoveFaultToAbsences apaga da base de dados)</summary>
        private List<DateTime> GetSystemFaultDays(string idEmployee, DateTime startDate, DateTime endDate)
        {
            return _logic.DbMethods.GetEmployeeAbsencesToRemove(idEmployee, startDate, endDate, startDate, false).AsEnumerable()
                .Select(absence => Convert.ToDateTime(absence["startDate"]).Date).ToList();
        }

        /// <summary>
        /// Depois de a verificação da semana ou do mês reescrever as faltas do sistema do período: os dias que as tinham (faultDays) ou as têm agora
        /// ficam com os textos e cores do que Absences tem (os outros dias ficam como os gravou SaveWorkResume)
        /// </summary>
        private void UpdateAbsencesInfoOfFaultDays(string idEmployee, DateTime startDate, DateTime endDate, List<DateTime> faultDays)
        {
            // Union drops duplicate days, so each day is refreshed once.
            foreach (DateTime day in faultDays.Union(GetSystemFaultDays(idEmployee, startDate, endDate)))
                UpdateAbsencesInfo(idEmployee, day);
        }

        /// <summary>O dia tem exceções: movimentos que não formam pares entrada/saída, ou exceções do dia por tratar</summary>
        public bool CheckExceptions(string idEmployee, DateTime date, DataTable dayMovements)
        {
            int position = 0;
            foreach (DataRow movement in dayMovements.Rows)
            {
                string movimentType = movement["movimentType"].ToString();
                if (IsTaskMovement(movimentType))
                    continue;

                // Task movements are skipped without advancing position, so attendance movements
                // must run entry, exit, entry, and so on: even positions entries, odd positions
                // exits.
                if (SharedUtils.IsEntryMovement(movimentType, false) != (position++ % 2 == 0))
                    return true;
            }

            // An odd count means the last entry has no matching exit.
            if (position % 2 != 0)
                return true;

            return _logic.DbMethods.GetNotTratedExceptionsFromDay(idEmployee, date).Rows.Count > 0;
        }

        /// <summary>Um dia de férias em que o colaborador trabalhou não conta como férias</summary>
        public void DiscountVacationsDayIfWork(string idEmployee, ref bool existVacations, bool hasMovements, DateTime date, DataRow[] vacations)
        {
            // só férias de dia inteiro: meio dia de férias com movimentos é calculado como meio dia (ResumeWorkHours)
            if (hasMovements && Convert.ToInt32(vacations[0]["numberDays"]) >= 1)
            {
                existVacations = false;
                Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + idEmployee +
                          " worked on vacations day, vacations not counted on date:" + Utils.DateTimeToString(date));
            }
        }

        /// <summary>
        /// Pausas marcadas para processar tempo e movimentos: se o colaborador estava a trabalhar e não marcou a pausa,
        /// a saída e a entrada da pausa juntam-se aos movimentos do dia (ignoreToBreakTime: não contam como tempo de pausa)
        /// </summary>
        public void ProccessTimeAndMovsFromBreaks(string idEmployee, Schedules schedule, ref DataTable dayMovements, ref TimeSpan allAbsencesOnDay, ref DataTable previous)
        {
            // as ausências do dia (allAbsencesOnDay, previous) ficam como estão: a pausa não é falta
            bool added = false;
            foreach (BreakDto brk in schedule.SchedulesDto.BreaksList.Where(b => b.ProccessTimeAndMovs))
            {
                // Any movement inside the break window means the break was marked, so nothing is
                // added.
                if (dayMovements.Select("date >= '" + Utils.DateTimeToString(brk.StartEntryHour) + "' AND date <= '" + Utils.DateTimeToString(brk.StopExitHour) + "'").Length > 0)
                    continue;

                DataRow[] before = dayMovements.Select("date < '" + Utils.DateTimeToString(brk.StartEntryHour) + "'", "date DESC");
                // Movements are added only if the last movement before the break is an entry,
                // meaning the employee was working.
                if (before.Length == 0 || !SharedUtils.IsEntryMovement(before[0]["movimentType"].ToString(), false))
                    continue;

                // brk.EntryHour é o início da pausa (saída do colaborador) e brk.ExitHour o fim (regresso)
                AddBreakMovement(dayMovements, before[0], brk.EntryHour, ExitMovementType);
                AddBreakMovement(dayMovements, before[0], brk.ExitHour, Oids.idMovimentTypeEntry.ToString());
                added = true;

                Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "CALCULATE WORK HOURS - employee:" + idEmployee +
                          " break movements added from " + Utils.DateTimeToString(brk.EntryHour) + " to " + Utils.DateTimeToString(brk.ExitHour));
            }

            if (added)
            {
                // New rows go to the end of the table; re-sorting by date restores time order for
                // the callers of this table.
                dayMovements.DefaultView.Sort = "date ASC";
                dayMovements = dayMovements.DefaultView.ToTable();
            }
        }

        private static void AddBreakMovement(DataTable dayMovements, DataRow entry, DateTime date, string movimentType)
        {
            DataRow row = dayMovements.NewRow();
            // Copies the entry row so every other column matches the employee's own movement.
            row.ItemArray = entry.ItemArray;
            row["date"] = date;
            row["movimentType"] = Guid.Parse(movimentType);
            row["ignoreToBreakTime"] = true;
            dayMovements.Rows.Add(row);
        }

        /// <summary>Os movimentos de assiduidade do dia, por ordem de hora, alternam entrada e saída; grava os que mudam de tipo</summary>
        public void RecalcMovements(DataRow[] movements, Schedules schedule, DateTime day, EmployeeParametersDto employeeParameters)
        {
            bool entry = true;
            foreach (DataRow movement in movements.OrderBy(m => Convert.ToDateTime(m["date"])))
            {
                string movimentType = movement["movimentType"].ToString();
                if (IsTaskMovement(movimentType))
                {
                    // tarefa: não muda de tipo; a entrada na tarefa abre o dia (como lê AutomaticCloseDays), a saída da tarefa não o fecha
                    if (SharedUtils.IsEntryMovement(movimentType))
                        entry = false;
                    continue;
                }

                // Movements with a work code outside 0–10 that are linked to a task are left as
                // they are and do not flip the entry/exit order.
                if (!AttendanceWorkCodes.Contains(movement["workCode"].ToString()) && movement["idTaskManagement"].ToString() != Guid.Empty.ToString())
                    continue;

                // The expected type alternates, starting with an entry; a movement of the wrong
                // type is rewritten both in the database and in the row.
                if (SharedUtils.IsEntryMovement(movimentType, false) != entry)
                {
                    movimentType = entry ? Oids.idMovimentTypeEntry.ToString() : ExitMovementType;
                    _logic.DbMethods.ChangeMovimentType(movement["idMoviments"].ToString(), movimentType);
                    // também na tabela do dia (lida só de leitura), para o fecho automático que se segue
                    movement.Table.Columns["movimentType"].ReadOnly = false;
                    movement["movimentType"] = Guid.Parse(movimentType);

                    Log.Debug((_logic.DbMethods.UseCloud ? _logic.DbMethods.ClientId + " " : "") + "RECALC MOVEMENTS - movement " + movement["idMoviments"] +
                              " on day " + Utils.DateTimeToStringOnlyDate(day) + " changed to " + (entry ? "entry" : "exit"));
                }

                // Flips only for attendance movements; task movements have already continued
                // above.
                entry = !entry;
            }
        }

        /// <summary>Entrada ou saída de tarefa: como em CalculateWorkHours, não conta como entrada/saída de assiduidade</summary>
        private static bool IsTaskMovement(string movimentType)
        {
            return !SharedUtils.IsEntryMovement(movimentType, false) && !SharedUtils.IsExitMovement(movimentType, false);
        }

        /// <summary>O colaborador já tem um movimento a essa hora</summary>
        public bool IsDuplicatedMoviment(DateTime date, string idEmployee)
        {
            DataTable dt = _logic.DbMethods.GetLastMovimentFromDateTime(1, idEmployee, date);
            // It is a duplicate only when the returned movement's time equals date exactly.
            return dt.Rows.Count > 0 && Convert.ToDateTime(dt.Rows[0]["date"]) == date;
        }

        /// <summary>Horário semanal: o tempo a mais da semana fica como horas extraordinárias do dia (como as do dia, em AddExtraHours)</summary>
        public void AddExtraHoursWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, TimeSpan time)
        {
            string idEmployee = employeesWorkResumeInformation.Employee.IdEmployees.ToString();
            // Reuses the schedule already loaded for that date and loads it only when none is
            // found.
            Schedules schedule = employeesWorkResumeInformation.ListSchedules.FirstOrDefault(x => x.SchedulesDto.Date == date) ??
                                 new Schedules(_logic, idEmployee, date, true, true, false, false);
            DataTable dayMovements = Utils.FilterTable(employeesWorkResumeInformation.DtMovements,
                "date >= '" + Utils.DateTimeToString(schedule.SchedulesDto.StartOfDay) + "' AND date <= '" + Utils.DateTimeToString(schedule.SchedulesDto.EndOfDay) + "'");

            var (weekend, dtParametersExtraHours) = GetExtraHoursType(idEmployee, employeesWorkResumeInformation.EmployeeParameters, employeesWorkResumeInformation.Employee.Country.ToString());
            AddExtraHours(idEmployee, date, time, dayMovements, employeesWorkResumeInformation.EmployeeParameters, schedule, false, weekend, dtParametersExtraHours,
                VerifyHolidays(date, idEmployee));
        }
    }
}
