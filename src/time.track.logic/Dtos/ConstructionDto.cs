/*
 * Describes a construction with a name, number and place, an active flag, begin and end dates, and
 * links to a cost center and a department.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("Constructions")]
    public class ConstructionDto {
        [Key]
        public Guid IdConstructions { get; set; } = Guid.NewGuid();

        public string Name { get; set; } = string.Empty;

        public int Number { get; set; }

        public string Place { get; set; } = string.Empty;

        public DateTime BeginDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Active and Number have no initializer, so they start as false and 0, while the dates
        /// start at DateTime.MinValue.
        /// </summary>
        public bool Active { get; set; }

        public DateTime EndDate { get; set; } = DateTime.MinValue;

        public Guid IdCostCenter { get; set; } = Guid.Empty;

        public Guid IdDepartment { get; set; } = Guid.Empty;
    }
}
