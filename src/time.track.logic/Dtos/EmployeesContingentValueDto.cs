/*
 * Holds the balance of an employee contingent for one period in the table
 * EmployeesContingentValues, with the days and hours available and used.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("EmployeesContingentValues")]
    public class EmployeeContingentValueDto
    {
        [Key]
        public Guid IdEmployeeContingentValues { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Refers to the EmployeeContingentDto key and also repeats IdEmployee and IdContingent, so
        /// the three can disagree if only some are set.
        /// </summary>
        public Guid IdEmployeeContingent { get; set; } = Guid.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
        public Guid IdContingent { get; set; } = Guid.Empty;
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The days and hours values are floats that start at 0, so half days such as 1.5 fit; no
        /// relation between balance and used values is enforced.
        /// </summary>
        public float BalanceDays { get; set; } = 0;
        public float BalanceHours { get; set; } = 0;
        public float UsedDays { get; set; } = 0;
        public float UsedHours { get; set; } = 0;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// An int with no initializer, so it starts at 0.
        /// </summary>
        public int Manual { get; set; }
    }
}
