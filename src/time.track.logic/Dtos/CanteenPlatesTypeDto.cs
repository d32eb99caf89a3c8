/*
 * Names one canteen plate type and carries an IdFather Guid, with the same audit timestamps as the
 * other canteen tables.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("CanteenPlatesType")]
    public class CanteenPlateTypeDto {

        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty by default, so a new type links to no other row.
        /// </summary>
        public Guid IdFather { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
