/*
 * Holds one absence for an employee: a date range, its length in days, hours and minutes, a
 * reason, comments, a justification text and approval flags. The key, employee, reason and dates
 * are prefilled, so a new instance already carries values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("Absences")]
    public class AbsenceDto {

        /// <summary>
        /// Guid.NewGuid() gives each new instance its own key.
        /// </summary>
        [Key]
        public Guid IdAbsences { get; set; } = Guid.NewGuid();
        /// <summary>
        /// These defaults come from Oids and SharedUtils rather than Guid.Empty or
        /// DateTime.MinValue.
        /// </summary>
        public Guid IdEmployees { get; set; } = Oids.idEmployee;
        public DateTime StartDate { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime EndDate { get; set; } = SharedUtils.GetMinimunDate();

        public int NumberDays { get; set; }

        public int Hours { get; set; }

        public int Minutes { get; set; }

        public Guid Reason { get; set; } = Oids.idReasonsFaultJustify;
        public string Comments { get; set; } = string.Empty;

        /// <summary>
        /// Approved, SetBySoftware and ApprovedBySuperior all start true on a new instance.
        /// </summary>
        public bool Approved { get; set; } = true;

        public bool SetBySoftware { get; set; } = true;

        public string Justify { get; set; } = string.Empty;

        public Guid IdAbsencesImport { get; set; } = Guid.Empty;

        public bool ApprovedBySuperior { get; set; } = true;

    }
}
