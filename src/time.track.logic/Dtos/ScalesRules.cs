/*
 * Names one scale rule in the "ScalesRules" table, the row that ScaleServiceRuleDto.IdScalesRules
 * points to.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ScalesRules")]
    public class ScaleRuleDto {
        [Key]
        public Guid     IdScalesRules { get; set; } = Guid.NewGuid();
        public string   Name          { get; set; } = "";
        public DateTime CreatedAt     { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt     { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt     { get; set; } = DateTime.MinValue;
    }
}
