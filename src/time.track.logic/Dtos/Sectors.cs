/*
 * Describes one sector for the "Sectors" table, with a name, number, an external code, active and
 * last-sector flags, and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("Sectors")]
    public class SectorDto {
        [Key]
        public Guid     IdSectors    { get; set; } = Guid.NewGuid();
        public string   Name         { get; set; } = "";
        /// <summary>
        /// Number starts at 0.
        /// </summary>
        public int      Number       { get; set; }
        /// <summary>
        /// CodeEticadata is a string that starts empty.
        /// </summary>
        public string   CodeEticadata{ get; set; } = "";
        /// <summary>
        /// Active and LastSector both start false.
        /// </summary>
        public bool     Active       { get; set; }
        public bool     LastSector   { get; set; }
        public DateTime CreatedAt    { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt    { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt    { get; set; } = DateTime.MinValue;
    }
}
