/*
 * Describes one absence reason tagged with the table name "Reasons": its names and code, duration
 * limits, many switches for how it counts against hours, vacations, meal allowance, salary and
 * reports, its display colours and its approval settings. Switches come both as int and as bool,
 * so code that reads or sets one must use the type that property declares.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Reasons")]
    public class ReasonDto
    {
        [Key]
        public Guid IdReasons { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public string Abbreviation { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Both limits start at 0, and so does the separate Minutes pair further down.
        /// </summary>
        public int MinDuration { get; set; }
        public int MaxDuration { get; set; }
        public int CalendarDays { get; set; }
        /// <summary>
        /// These switches are ints rather than bools and all start at 0; the bool switches that
        /// follow have no initializer and start at false.
        /// </summary>
        public int NeedContingent { get; set; }
        public int CountAbsenteeism { get; set; }
        public int DiscountFromExpectedHours { get; set; }
        public int AdjustFixedPeriod { get; set; }
        public int SeparateFixedPeriod { get; set; }
        public int DiscountFromPackageHours { get; set; }
        public int DiscountFromVacations { get; set; }
        public int CountAsPresence { get; set; }
        public int CountToMealAllowance { get; set; }
        public bool DiscountFromSalary { get; set; }
        public bool JustifiedAbsences { get; set; }
        public bool DiscountMealAllowance { get; set; }
        public bool CountBalanceReport { get; set; }
        public bool DiscountBalanceReport { get; set; }
        public bool DiscountFromCompensatoryBreak { get; set; }
        public int DiscountFromVacationsNextYear { get; set; }
        public int ShowInVacations { get; set; }
        public int BackColorYellowExportGerhup { get; set; }
        public int DifferentColorsWhenMovements { get; set; }
        public int AlertsWhenMovements { get; set; }
        public bool AllowEditHours { get; set; }
        public bool StandardReason { get; set; }
        /// <summary>
        /// A fresh reason gets Code "1", so two new instances share the same code until one is
        /// changed.
        /// </summary>
        public string Code { get; set; } = "1";
        public int NumberOfApprovalsRequired { get; set; }
        /// <summary>
        /// Back colour starts as "White" and text colour as "Blue"; the pair used with movements
        /// further down has the same defaults.
        /// </summary>
        public string BackColor { get; set; } = "White";
        public string TextColor { get; set; } = "Blue";
        /// <summary>
        /// Unlike most switches, these four start on: WorkDays and AddToEffectiveHours at 1,
        /// CountToEffectiveHours and IsExported at true.
        /// </summary>
        public int WorkDays { get; set; } = 1;
        public int AddToEffectiveHours { get; set; } = 1;
        public bool CountToEffectiveHours { get; set; } = true;
        public bool IsExported { get; set; } = true;
        public int MinDurationMinutes { get; set; }
        public int MaxDurationMinutes { get; set; }
        public bool GroupOnExport { get; set; }
        public bool ExportedInDays { get; set; }
        public string BackColorWhenMovements { get; set; } = "White";
        public string TextColorWhenMovements { get; set; } = "Blue";
        public bool DeleteVacationDay { get; set; }
        public bool MandatoryAddJustificationDocument { get; set; }
        public bool AbsenceTimeIsAddedToTheEffectiveHoursColumn { get; set; }
        /// <summary>
        /// AllSuperiorLevels starts true while CustomApprovalLevels starts empty.
        /// </summary>
        public bool AllSuperiorLevels { get; set; } = true;
        public string CustomApprovalLevels { get; set; } = string.Empty;
        public bool AddAbsencesOnHolidaysIfHaveSchedule { get; set; }
        public bool CountAsDayOff { get; set; }
    }
}
