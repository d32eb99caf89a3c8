/*
 * General calculation settings from the Parameters table, grouped into movements, effective hours,
 * holidays, absences and lateness, extra hours and calendar colours. Parameters maps the first
 * returned row onto this class, or uses a fresh instance with these defaults when no row comes
 * back. Columns that are DBNull keep the initializer values because MapDataRowToObject skips them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Parameters")]
    public class ParametersDto
    {
        [Key]
        public Guid IdParameters { get; set; } = Guid.NewGuid();

        // movimentos
        public bool IgnoreSecondsOfMovements { get; set; } = true;
        public bool WorkHoursOnlyInScheduleTime { get; set; }
        public bool MovementsInToleranceCountToWork { get; set; }
        public bool MovementsInBreakToleranceCountToWork { get; set; }
        public bool UseScheduleTimeIfMovementsInTolerancePeriod { get; set; }
        public bool AutomaticOutOnDayEnd { get; set; }
        public bool AutomaticCloseTask { get; set; }

        // horas efetivas
        public bool FullEffectiveHours { get; set; }
        public bool ToleranceTimeDoesNotCountToEffectiveHours { get; set; }
        public int TimeToRemoveOnDayWithoutSchedule { get; set; }
        public int MinWorkTimeOnDayWithoutScheduleToRemoveTime { get; set; }

        // feriados
        public bool IgnoreHolidays { get; set; }
        public bool HolidayAsNormalDayIfEmployeeHasSchedule { get; set; }

        // faltas e atrasos
        public bool AbsenceInNotApprove { get; set; }
        /// <summary>
        /// Defaults to true, like AutomaticApproveSystemFaults and IgnoreSecondsOfMovements; every
        /// other flag here starts false and every integer limit starts at 0.
        /// </summary>
        public bool AbsenceInNotFullWork { get; set; } = true;
        public int MaxAbsencesWorkDays { get; set; }
        public bool AutomaticApproveSystemFaults { get; set; } = true;
        public bool AlwaysDiscountLateTime { get; set; }
        public bool BreakCountToLateTime { get; set; }
        /// <summary>Atrasos tolerados por mês; os seguintes passam a falta (0: nenhum é tolerado)</summary>
        public int MaxLateMonth { get; set; }
        public bool ToleranceCountToLateEntry { get; set; }
        public bool ToleranceCountToEarlyExit { get; set; }
        public bool FaultInCaseOfMissingFixedSchedule { get; set; }
        public bool AddAbsenceIfNoBreakMovements { get; set; }
        public bool AddAbsenceIfBreakLongerThanDuration { get; set; }
        public bool AddAbsencesAndExtraHoursInExemptSchedules { get; set; }

        // horas extraordinárias
        public bool ApprovalExtraHoursRequired { get; set; }
        public bool HiddeExtraHoursOnDayWithSchedule { get; set; }
        public bool AllWorkingTimeOutsideTheSchedulePeriodIsConsideredExtraHours { get; set; }
        public bool DiscountOneHourDinnerAfter20h { get; set; }
        /// <summary>O tempo ganho dentro das tolerâncias de entrada e saída do horário não conta como hora extra</summary>
        public bool ExtraHoursDiscountTolerancePeriod { get; set; }
        public int MinExtraHoursWorkDays { get; set; }
        public int ValueToDiscountFromExtraHours { get; set; }
        public int MaxExtraHoursWorkDays { get; set; }
        public int MaxExtraHoursNotWorkDays { get; set; }
        public int MaxExtraHoursWeek { get; set; }
        public int MaxExtraHoursMonth { get; set; }
        public int MaxExtraHoursYear { get; set; }

        // cores e códigos do calendário
        public string VacationsCode { get; set; } = "FER";
        public string VacationsTextColor { get; set; } = "Black";
        public string VacationsBackColor { get; set; } = "LightGreen";
        public string HolidaysTextColor { get; set; } = "Black";
        public string HolidaysBackColor { get; set; } = "LightCoral";
        public string WeekendsTextColor { get; set; } = "Black";
        /// <summary>
        /// Defaults to the same LightGray the calendar test expects for a weekend day without a
        /// schedule.
        /// </summary>
        public string WeekendsBackColor { get; set; } = "LightGray";
        /// <summary>
        /// Exceptions and approvals keep only a text colour; there is no back colour property for
        /// them.
        /// </summary>
        public string ExceptionsTextColor { get; set; } = "Red";
        public string ApprovalsTextColor { get; set; } = "DarkOrange";
    }
}
