/*
 * Records a manual change to an employee's compensatory break balance on a given Date as an
 * integer Balance, with audit timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("CompensatoryBreakManualAdjustments")]
    public class CompensatoryBreakManualAdjustmentDto {

        [Key]
        public Guid IdCompensatoryBreakManualAdjustments { get; set; } = Guid.NewGuid();

        public Guid IdEmployees { get; set; } = Guid.Empty;

        public DateTime Date { get; set; } = DateTime.MinValue;

        /// <summary>
        /// It is a whole int that starts at 0, and this class does not fix the unit of the value.
        /// </summary>
        public int Balance { get; set; } = 0;

        public DateTime CreatedAt { get; set; } = DateTime.MinValue;

        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;

        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
