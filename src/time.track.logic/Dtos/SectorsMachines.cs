/*
 * Links a machine to a sector as one row of the "SectorsMachines" table, with its own key and
 * timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;


namespace time.track.logic.Dtos {
    [TableName("SectorsMachines")]
    public class SectorMachineDto {
        [Key]
        public Guid     IdSectorsMachines {get; set;} = Guid.NewGuid();
        /// <summary>
        /// Both references start as Guid.Empty until they are set.
        /// </summary>
        public Guid     IdSectors         { get; set; } = Guid.Empty;
        public Guid     IdMachines        { get; set; } = Guid.Empty;
        public DateTime CreatedAt         { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt         { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt         { get; set; } = DateTime.MinValue;
    }
}
