/*
 * Holds one raw movement record as read from a device, shaped as a row of the
 * "MovimentsFromDevice" table named by the TableName attribute. Every string starts as an empty
 * string and every date as DateTime.MinValue, so a freshly built instance has no null members.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("MovimentsFromDevice")]
    public class MovimentFromDeviceDto {
        [Key]
        public Guid     IdMovimentsFromDevice { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty marks a record not yet tied to a device.
        /// </summary>
        public Guid     IdDevices             { get; set; } = Guid.Empty;
        public string   DwEnrollNumber        { get; set; } = "";
        public string   DwVerifyMode          { get; set; } = "";
        public string   DwInOUTMode           { get; set; } = "";
        public string   DwWorkCode            { get; set; } = "";
        /// <summary>
        /// DateTime.MinValue stands for "no date read"; test against it, since the property is not
        /// nullable.
        /// </summary>
        public DateTime DwDate                { get; set; } = DateTime.MinValue;
        public string   DoorID                { get; set; } = "";
        public string   TnaEvent              { get; set; } = "";
        public string   EventType             { get; set; } = "";
        public string   Description           { get; set; } = "";
        /// <summary>
        /// Imported is a plain int and starts at 0.
        /// </summary>
        public int      Imported              { get; set; }
        public DateTime CreatedAt             { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt             { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt             { get; set; } = DateTime.MinValue;

    }
}
