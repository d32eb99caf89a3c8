/*
 * Describes one RFID card for the "RfidCards" table: its number in several forms, its device type,
 * a balance and whether it is active.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("RfidCards")]
    public class RfidCardDto {
        [Key]
        public Guid   IdRfidCards       { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Number and OriginalNumber are separate strings, and nothing here derives one from the
        /// other.
        /// </summary>
        public string Number            { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to a random new Guid, not Guid.Empty.
        /// </summary>
        public Guid   IdDevicesType     { get; set; } = Guid.NewGuid();
        public string OriginalNumber    { get; set; } = string.Empty;
        public string Balance           { get; set; } = string.Empty;
        public string NumberIntegration { get; set; } = string.Empty;
        /// <summary>
        /// A new card starts inactive, since bool defaults to false.
        /// </summary>
        public bool   Active            { get; set; }
        public int    CustomID          { get; set; }
    }
}
