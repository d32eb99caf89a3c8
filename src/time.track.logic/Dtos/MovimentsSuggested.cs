/*
 * Holds a suggested movement for an employee on a given day, stored in the "MovimentSuggested"
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("MovimentSuggested")]
    public class MovimentSuggestedDto {
        [Key]
        public Guid     IdMovimentSuggested { get; set; } = Guid.NewGuid();
        public Guid     IdEmployee          { get; set; } = Guid.NewGuid();
        public int      Day                 { get; set; }
        public int      Month               { get; set; }
        public int      Year                { get; set; }
        public DateTime Date                { get; set; } = DateTime.MinValue;
        /// <summary>
        /// MovimentType is a Guid reference rather than an enum or code.
        /// </summary>
        public Guid     MovimentType        { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Like IdEmployee and MovimentType, this defaults to a new random Guid rather than
        /// Guid.Empty.
        /// </summary>
        public Guid     IdException         { get; set; } = Guid.NewGuid();
    }
}
