/*
 * Places an employee on a scale service with a schedule for one Date, recorded by a user, in the
 * "Scale" table.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("Scale")]
    public class ScaleDto {
        [Key]
        public Guid     IdScale           { get; set; } = Guid.NewGuid();
        /// <summary>
        /// The employee, service, schedule and user references all start as Guid.Empty.
        /// </summary>
        public Guid     IdEmployee        { get; set; } = Guid.Empty;
        public Guid     IdScalesServices  { get; set; } = Guid.Empty;
        public Guid     IdSchedules       { get; set; } = Guid.Empty;
        public DateTime Date              { get; set; } = DateTime.MinValue;
        public Guid     IdUser            { get; set; } = Guid.Empty;
    }
}
