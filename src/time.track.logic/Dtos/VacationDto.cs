/*
 * Holds one vacation entry tagged with the table name "Vacations": employee, date range, day
 * count, notes, type links and approval flags. Every approval flag starts true, so a new entry
 * counts as approved until one is cleared.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Vacations")]
    public class VacationDto
    {
        [Key]
        public Guid IdVacations { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both this and IdVacationsType take their defaults from Oids rather than Guid.Empty.
        /// </summary>
        public Guid IdEmployees { get; set; } = Oids.idEmployee;
        /// <summary>
        /// Start and end take their default from SharedUtils.GetMinimunDate at construction, not
        /// from a literal.
        /// </summary>
        public DateTime StartDate { get; set; } = SharedUtils.GetMinimunDate();
        public DateTime EndDate { get; set; } = SharedUtils.GetMinimunDate();
        /// <summary>
        /// A double, so the day count can hold a fraction such as 0.5.
        /// </summary>
        public double NumberDays { get; set; } = 0;
        public string Observations { get; set; } = string.Empty;
        public bool Approved { get; set; } = true;
        public bool Old { get; set; } = false;
        public Guid TypeVacation { get; set; } = Guid.Empty;
        public Guid IdVacationsImport { get; set; } = Guid.Empty;
        public Guid IdVacationsType { get; set; } = Oids.idVacationsDay;
        public bool ApprovedByAdmin { get; set; } = true;
        public bool ApprovedBySuperior { get; set; } = true;
    }
}
