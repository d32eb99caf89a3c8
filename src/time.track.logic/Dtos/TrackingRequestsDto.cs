/*
 * Holds one request record tagged with the table name "TrackingRequests"; the class is named
 * TrackingRequestDto though its file name ends in Requests. It keeps who was asked and who asked
 * as Guids, the request date, the approve or reject outcome, the delete outcome and timestamps,
 * with every date starting at DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TrackingRequests")]
    public class TrackingRequestDto
    {
        [Key]
        public Guid IdTrackingRequest { get; set; } = Guid.NewGuid();
        public string TypeOfTracking { get; set; } = "";
        public Guid IdGeneral { get; set; } = Guid.Empty;
        public Guid IdEmployeeRequest { get; set; } = Guid.Empty;
        public Guid IdEmployeeWhoMadeTheRequest { get; set; } = Guid.Empty;
        public DateTime DateRequest { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The outcome and the employee who gave it are strings starting empty, unlike the Guid ids
        /// above; the delete fields below follow the same string pattern.
        /// </summary>
        public string ApprovedRejected { get; set; } = "";
        public string IdEmployeeApprovedRejected { get; set; } = "";
        public DateTime DateApprovedRejected { get; set; } = DateTime.MinValue;
        public string Deleted { get; set; } = "";
        public string IdEmployeeDeleted { get; set; } = "";
        public DateTime DateDeleted { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
