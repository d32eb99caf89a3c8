/*
 * Defines one audit event type for the "SystemAuditType" table, with a token, a description,
 * resources, a display order and who created, updated or deleted it and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;


namespace time.track.logic.Dtos {
    [TableName("SystemAuditType")]
    public class SystemAuditTypeDto {
        [Key]
        public Guid     IdSystemAuditType   { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Token, Description and Resources start as empty strings.
        /// </summary>
        public string   Token               { get; set; } = string.Empty;
        public string   Description         { get; set; } = string.Empty;
        public string   Resources           { get; set; } = string.Empty;
        /// <summary>
        /// DisplayOrder starts at 0, so types left unset all share the same value.
        /// </summary>
        public int      DisplayOrder        { get; set; }
        public DateTime CreatedAt           { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The CreatedBy, UpdatedBy and DeletedBy references start as Guid.Empty.
        /// </summary>
        public Guid     CreatedBy           { get; set; } = Guid.Empty;
        public DateTime UpdatedAt           { get; set; } = DateTime.MinValue;
        public Guid     UpdatedBy           { get; set; } = Guid.Empty;
        public DateTime DeletedAt           { get; set; } = DateTime.MinValue;
        public Guid     DeletedBy           { get; set; } = Guid.Empty;
    }
}
