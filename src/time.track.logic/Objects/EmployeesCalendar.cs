/*
 * Produces one calendar entry per employee per day over a date range, with the colours to show for
 * that day. The employee list comes from a cached table or the caller's ids, and
 * `_logic.Core.BuildEmployeesDataToWorkResume` returns each employee's schedules, vacations and
 * absences. For each day, the method finds the schedule, matching vacation and absence rows and
 * the holiday flag. It then picks text and back colours by a fixed priority and adds a new
 * `EmployeesCalendar` to the result. A day that throws is logged and skipped, so the result can
 * have gaps, but the loop still moves on.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace time.track.logic.Objects
{
    /// <summary>
    /// Classe para processar planeamento anual dos empregados
    /// </summary>
    public class EmployeesCalendar
    {
        /// <summary>
        /// Variável para LOG
        /// </summary>
        protected static readonly ILog _logger = LogManager.GetLogger(typeof(EmployeesCalendar));

        /// <summary>
        /// Shared context for parameters, cached tables, database calls and core computations;
        /// every entry built by `GetListEmployeesCalendar` gets this same reference.
        /// </summary>
        private readonly Logic _logic;
        /// <summary>
        /// Each instance describes a single employee on this single day.
        /// </summary>
        public DateTime Date { get; set; }
        public string IdEmployees { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public string IdSchedules { get; set; }
        public string ScheduleName { get; set; }
        public string ScheduleAbbreviation { get; set; }
        public string ScheduleInfo { get; set; }
        /// <summary>
        /// Set whenever a vacation row matches the day, even when colours come from elsewhere;
        /// vacation colours do win whenever this is true.
        /// </summary>
        public bool OnVacations { get; set; }
        public string VacationsCode { get; set; }
        public bool OnAbsences { get; set; }
        /// <summary>
        /// Empty list, not null, when the day has no absences.
        /// </summary>
        public List<Absences> ListAbsences { get; set; }
        public bool IsHoliday { get; set; }
        public string TextColor { get; set; }
        public string BackColor { get; set; }
        public bool IsWeekend { get; set; }

        public EmployeesCalendar(Logic logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Obter listagem do planeamento dos empregados
        /// </summary>
        public List<EmployeesCalendar> GetListEmployeesCalendar(string idEmployees, DateTime startDate, DateTime endDate)
        {
            _logger.Debug($"{nameof(GetListEmployeesCalendar)}");
            var lReturn = new List<EmployeesCalendar>();

            //validar se os DataTable auxiliares estão preenchidos
            if (_logic.Parameters.AllAuxTab.Employees == null)
            {
                // The table is loaded only while the cached value is null and is stored on the
                // shared parameters, so later calls reuse it.
                _logic.Parameters.AllAuxTab.Employees = _logic.DbMethods.getAllEmployeesDetails("4a4ba34f-3395-4544-843c-db227dd9c1fb", false, false);
            }


            string _idEmployees;
            // A null or empty `idEmployees` means every employee in the cached table, joined from
            // its `idEmployees` column.
            if (string.IsNullOrEmpty(idEmployees))
            {
                _idEmployees = SharedUtils.ConvertDataTableToListString(_logic.Parameters.AllAuxTab.Employees, "idEmployees");
            }
            else
            {
                // Caller-supplied ids go through `CheckGuidStartAndEndChars` before being passed
                // on.
                _idEmployees = SharedUtils.CheckGuidStartAndEndChars(idEmployees);
            }
            _logger.Debug($"idEmployees: {_idEmployees}");

            var lResultCoreBuildEmployeesDataToWorkResume = _logic.Core.BuildEmployeesDataToWorkResume(_idEmployees, startDate, endDate, false);

            // The range start is kept so each employee's day loop can restart from it.
            var firstDate = startDate;

            //colaborador
            foreach (var reg in lResultCoreBuildEmployeesDataToWorkResume)
            {
                // Without this reset, only the first employee would get days, because `startDate`
                // would already have reached `endDate`.
                startDate = firstDate;

                //definir cada do calendário
                while (startDate < endDate)
                {
                    try
                    {
                        Schedules schedule = null;

                        if (reg != null)
                        {
                            // Exact `DateTime` equality, so a stored schedule is found only when
                            // its date has the same time part as `startDate`.
                            schedule = reg.ListSchedules.Where(x => x.SchedulesDto.Date == startDate).FirstOrDefault();
                        }

                        if (schedule == null)
                        {
                            // With no stored schedule for the day, a `Schedules` built from the
                            // employee id and date supplies the schedule fields used below.
                            schedule = new Schedules(_logic, reg.Employee.IdEmployees.ToString(), startDate);
                        }

                        var textColor = "Black";
                        var backColor = "White";

                        // The `DataTable.Select` filter matches vacation rows whose `startDate`
                        // falls between the day's start and `GetEndDay` of it, compared as
                        // `yyyy-MM-dd HH:mm:ss` strings.
                        var dVacations = reg.DtVacations.Select($"startDate >= '{SharedUtils.DateTimeToString(startDate, "yyyy-MM-dd HH:mm:ss")}' AND startDate <= '{SharedUtils.DateTimeToString(SharedUtils.GetEndDay(startDate), "yyyy-MM-dd HH:mm:ss")}'");

                        // An absence counts only when both its start and its end lie inside the
                        // schedule's `StartOfDay` to `EndOfDay` window.
                        var dAbsences = reg.DtAbsences.Select($"startDate >= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss")}' AND startDate <= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss")}' AND endDate >= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.StartOfDay, "yyyy-MM-dd HH:mm:ss")}' AND endDate <= '{SharedUtils.DateTimeToString(schedule.SchedulesDto.EndOfDay, "yyyy-MM-dd HH:mm:ss")}'");

                        var existsAbsences = dAbsences.Length != 0;
                        var listAbsences = new List<Absences>();
                        if (existsAbsences)
                        {
                            foreach (var abs in dAbsences)
                            {
                                listAbsences.Add(new Absences(_logic,
                                    abs["idAbsences"].ToString(),
                                    SharedUtils.GetDateTime(abs["startDate"]),
                                    SharedUtils.GetDateTime(abs["endDate"]),
                                    abs["idReason"].ToString(),
                                    SharedUtils.GetInt(abs["numberDays"]),
                                    SharedUtils.GetInt(abs["hours"]),
                                    SharedUtils.GetInt(abs["minutes"]),
                                    SharedUtils.GetBool(abs["discountFromExpectedHours"]),
                                    SharedUtils.GetBool(abs["countToEffectiveHours"]),
                                    SharedUtils.GetBool(abs["discountFromCompensatoryBreak"]),
                                    abs["textColor"].ToString(),
                                    abs["backColor"].ToString(),
                                    abs["reasonName"].ToString(),
                                    abs["abbreviation"].ToString(),
                                    SharedUtils.GetBool(abs["countAsDayOff"]))
                                );
                            }
                        }

                        var isHoliday = _logic.Core.VerifyHolidays(startDate, reg.Employee.IdEmployees.ToString());

                        //verifica o dia que dura a férias
                        if (dVacations.Length != 0)
                        {
                            textColor = _logic.Parameters.ParametersDto.VacationsTextColor;
                            backColor = _logic.Parameters.ParametersDto.VacationsBackColor;
                        }
                        //verificar a que dia de ausência pertence
                        else if (existsAbsences)
                        {
                            // With several absences, the first matched row sets the colours.
                            textColor = listAbsences[0].TextColor;
                            backColor = listAbsences[0].BackColor;
                        }

                        //verificar se é feriado
                        else if (isHoliday)
                        {
                            textColor = _logic.Parameters.ParametersDto.HolidaysTextColor;
                            backColor = _logic.Parameters.ParametersDto.HolidaysBackColor;
                        }

                        //verificar se é descanso/folga (domingo e sábado)
                        else if (startDate.DayOfWeek == DayOfWeek.Sunday || startDate.DayOfWeek == DayOfWeek.Saturday)
                        {
                            textColor = _logic.Parameters.ParametersDto.WeekendsTextColor;
                            backColor = _logic.Parameters.ParametersDto.WeekendsBackColor;
                        }

                        //verificar se existe algum horário
                        else if (schedule.SchedulesDto.EmployeeHasSchedule)
                        {
                            textColor = schedule.SchedulesDto.TextColor;
                            backColor = schedule.SchedulesDto.Color;
                        }


                        var item = new EmployeesCalendar(_logic)
                        {
                            Date = startDate,
                            IdEmployees = reg.Employee.IdEmployees.ToString(),
                            Name = reg.Employee.Name,
                            Number = reg.Employee.Number,
                            IdSchedules = schedule.SchedulesDto.IdSchedules.ToString(),
                            ScheduleName = schedule.SchedulesDto.Name,
                            ScheduleAbbreviation = schedule.SchedulesDto.Abbreviation,
                            ScheduleInfo = schedule.GetStartStopSchedule(),
                            OnVacations = dVacations.Length != 0,
                            VacationsCode = _logic.Parameters.ParametersDto.VacationsCode,
                            OnAbsences = existsAbsences,
                            ListAbsences = listAbsences,
                            BackColor = backColor,
                            TextColor = textColor,
                            IsHoliday = isHoliday,
                            IsWeekend = startDate.DayOfWeek == DayOfWeek.Sunday || startDate.DayOfWeek == DayOfWeek.Saturday
                        };

                        // The date advances before `Add`, and the catch block advances it too, so
                        // a failing day cannot repeat forever.
                        startDate = startDate.AddDays(1);

                        lReturn.Add(item);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"Error on {nameof(GetListEmployeesCalendar)}", ex);
                        // A day whose processing throws adds no entry, and the loop goes on with
                        // the next day.
                        startDate = startDate.AddDays(1);
                    }
                }
            }

            // Entries are grouped by employee, in the order returned by the core call, and within
            // each employee by date.
            return lReturn;
        }
    }
}
