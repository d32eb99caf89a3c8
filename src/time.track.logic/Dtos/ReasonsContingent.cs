/*
 * Links a reason to a contingent as one row of the "ReasonsContingent" table, with its own key and
 * created, updated and deleted timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ReasonsContingent")]
    public class ReasonContingentDto {
        [Key]
        public Guid     IdReasonsContingent { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both sides of the link start as Guid.Empty until they are set.
        /// </summary>
        public Guid     IdReasons           { get; set; } = Guid.Empty;
        public Guid     IdContingent        { get; set; } = Guid.Empty;
        public DateTime CreatedAt           { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt           { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt           { get; set; } = DateTime.MinValue;
    }
}
