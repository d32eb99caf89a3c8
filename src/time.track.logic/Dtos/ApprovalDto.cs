/*
 * Records the approval state of an item in the table Approvals: how many approvals it has, its
 * level, and whether it is approved.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Approvals")]
    public class ApprovalDto
    {
        [Key]
        public Guid IdApprovals { get; set; } = Guid.NewGuid();
        /// <summary>
        /// TypeOfApproval is free text, and IdGeneral is a GUID tied to no particular table here,
        /// so the pair only means something to callers that agree on the type strings.
        /// </summary>
        public string TypeOfApproval { get; set; } = string.Empty;
        public Guid IdGeneral { get; set; } = Guid.Empty;
        /// <summary>
        /// A string, not a Guid, so any list of approver ids is stored as text whose format is not
        /// fixed here.
        /// </summary>
        public string IdEmployeesWhoApproved { get; set; } = string.Empty;
        public int NumberOfApprovals { get; set; } = 0;
        public int LevelOfApproval { get; set; } = 0;
        public bool Approved { get; set; } = false;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
