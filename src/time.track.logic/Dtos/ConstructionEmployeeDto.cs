using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("ConstructionEmployees")]
    public class ConstructionEmployeeDto {

        [Key]
        public Guid IdConstructionEmployee { get; set; } = Guid.NewGuid();
        /// <summary>
        /// These column names are singular (IdConstruction, IdEmployee), unlike IdEmployees
        /// elsewhere. Keep them matching this table.
        /// </summary>
        public Guid IdConstruction { get; set; } = Guid.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
    }
}
