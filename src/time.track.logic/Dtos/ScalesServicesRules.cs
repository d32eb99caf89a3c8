/*
 * Attaches a rule to a scale service for the "ScalesServicesRules" table, with restriction text
 * and display colours.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ScalesServicesRules")]
    public class ScaleServiceRuleDto {
        [Key]
        public Guid     IdScalesServicesRules { get; set; } = Guid.NewGuid();
        /// <summary>
        /// The rule and service references start as Guid.Empty.
        /// </summary>
        public Guid     IdScalesRules         { get; set; } = Guid.Empty;
        public Guid     IdScalesServices      { get; set; } = Guid.Empty;
        /// <summary>
        /// Restrictions is free text, and its format is not defined here.
        /// </summary>
        public string   Restrictions          { get; set; } = "";
        /// <summary>
        /// TextColor and BackColor are plain strings that start empty, and no colour format is
        /// checked here.
        /// </summary>
        public string   TextColor             { get; set; } = "";
        public string   BackColor             { get; set; } = "";
        public DateTime CreatedAt             { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt             { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt             { get; set; } = DateTime.MinValue;
    }
}
