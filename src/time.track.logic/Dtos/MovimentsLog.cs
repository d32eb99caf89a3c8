/*
 * Records one employee movement for the "MovimentsLogs" table: who moved, when, through which
 * device and door, in which direction and by which access method.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("MovimentsLogs")]
    public class MovimentsLogDto {
        
        [Key]
        public Guid       IdMovimentsLogs     { get; set; } = Guid.NewGuid();
        /// <summary>
        /// IdEmployee, IdDevice, IdDoor and IdMovimentsDirection each default to a fresh random
        /// Guid, not Guid.Empty, so an unset reference cannot be spotted by comparing with
        /// Guid.Empty.
        /// </summary>
        public Guid       IdEmployee          { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Day, Month and Year are kept apart from Date, and nothing here keeps them in step with
        /// it.
        /// </summary>
        public int        Day                 { get; set; }
        public int        Month               { get; set; }
        public int        Year                { get; set; }
        public DateTime   Date                { get; set; } = DateTime.MinValue; 
        public Guid       IdDevice            { get; set; } = Guid.NewGuid();
        public Guid       IdDoor              { get; set; } = Guid.NewGuid();
        public Guid       IdMovimentsDirection { get; set; } = Guid.NewGuid();
        public int        AccessMethod        { get; set; }
    }
}
