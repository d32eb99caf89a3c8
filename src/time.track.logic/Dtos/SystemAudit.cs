/*
 * Records one audit event for the "SystemAudit" table: the user, the audit type, the app, the
 * date, a description in four languages, and who created, updated or deleted the entry and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("SystemAudit")]
    public class SystemAuditDto {
        [Key]
        public Guid     IdSystemAudit       { get; set; } = Guid.NewGuid();
        /// <summary>
        /// IdUsers and IdSystemAuditType start as Guid.Empty until they are set.
        /// </summary>
        public Guid     IdUsers             { get; set; } = Guid.Empty;       
        public Guid     IdSystemAuditType   { get; set; } = Guid.Empty;
        public string   App                 { get; set; } = "";
        public DateTime Date                { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The four descriptions are independent fields, and nothing here makes them match.
        /// </summary>
        public string   DescriptionPT       { get; set; } = "";
        public string   DescriptionEN       { get; set; } = "";
        public string   DescriptionFR       { get; set; } = "";
        public string   DescriptionES       { get; set; } = "";
        public DateTime CreatedAt           { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Each of the By fields starts as Guid.Empty and pairs by name with the timestamp above
        /// it.
        /// </summary>
        public Guid     CreatedBy           { get; set; } = Guid.Empty;
        public DateTime UpdatedAt           { get; set; } = DateTime.MinValue;
        public Guid     UpdatedBy           { get; set; } = Guid.Empty;
        public DateTime DeletedAt           { get; set; } = DateTime.MinValue;
        public Guid     DeletedBy           { get; set; } = Guid.Empty;
    }
}
