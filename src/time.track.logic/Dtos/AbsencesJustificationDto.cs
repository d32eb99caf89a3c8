/*
 * Stores an uploaded justification file for an absence: its name and raw bytes, linked to an
 * absence and an employee by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("AbsencesJustification")]
    public class AbsencesJustificationDto {

        [Key]
        public Guid IdAbsencesJustification { get; set; } = Guid.NewGuid();

        public Guid IdAbsences { get; set; } = Guid.Empty;

        public Guid IdEmployees { get; set; } = Guid.Empty;

        public string JustificationName { get; set; } = string.Empty;

        /// <summary>
        /// Starts as an empty array, not null, so reading Length works on a new instance.
        /// </summary>
        public byte[] JustificationBytes { get; set; } = new byte[0];
    }
}
