using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("ConstructionCostCenter")]
    public class ConstructionCostCenterDto {

        /// <summary>
        /// Link row between one construction and one cost center. Each link has its own random key.
        /// </summary>
        [Key]
        public Guid IdConstructionCostCenter { get; set; } = Guid.NewGuid();
        public Guid IdConstruction { get; set; } = Guid.Empty;
        public Guid IdCostCenter { get; set; } = Guid.Empty;
    }
}
