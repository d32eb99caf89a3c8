/*
 * Assigns a device to a construction for the period from BeginDate to EndDate; both dates start at
 * DateTime.MinValue until they are set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("ConstructionDevices")]
    public class ConstructionDeviceDto {

        [Key]
        public Guid IdConstructionDevice { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Both links start as Guid.Empty, so a new row joins nothing until they are assigned.
        /// </summary>
        public Guid IdConstruction { get; set; } = Guid.Empty;

        public Guid IdDevice { get; set; } = Guid.Empty;

        public DateTime BeginDate { get; set; } = DateTime.MinValue;

        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }
}
