/*
 * Links a main sector to a secondary sector as one row of the "SectorsDependent" table.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SectorsDependent")]
    public class SectorDependentDto {
        [Key]
        public Guid     IdSectorsDependent  { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Both sector references start as Guid.Empty, and nothing here stops the main and
        /// secondary references from being the same.
        /// </summary>
        public Guid     IdSectorsMain       { get; set; } = Guid.Empty;
        public Guid     IdSectorsSecondary  { get; set; } = Guid.Empty;
        public DateTime CreatedAt           { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt           { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt           { get; set; } = DateTime.MinValue;
    }
}
