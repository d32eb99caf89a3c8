/*
 * Describes a cost center by name, code and description, with an IdParent Guid that starts as
 * Guid.Empty until it is set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("CostCenter")]
    public class CostCenterDto {
        [Key]
        public Guid IdCostCenter { get; set; } = Guid.NewGuid();

        public string Description { get; set; } = string.Empty;

        public Guid IdParent { get; set; } = Guid.Empty;

        public string Name { get; set; } = string.Empty;

        public string Code { get; set; } = string.Empty;
    }
}
