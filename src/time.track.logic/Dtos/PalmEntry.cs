/*
 * Stores one palm template for an employee in the "Palm" table, keyed by its own Guid and set
 * apart by an Index.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("Palm")]
    public class PalmDto {
        [Key]
        public Guid     IdPalm       { get; set; } = Guid.NewGuid();
        public Guid     IdEmployees  { get; set; } = Guid.Empty;
        /// <summary>
        /// Index starts at 0, and no range is checked here.
        /// </summary>
        public int      Index        { get; set; }
        /// <summary>
        /// The template is kept as a string and starts empty.
        /// </summary>
        public string   Template     { get; set; } = "";
        public DateTime CreatedAt    { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt    { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt    { get; set; } = DateTime.MinValue;
    }
}
