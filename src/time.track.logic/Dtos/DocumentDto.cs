/*
 * Holds one employee document in the table Documents, with its path, its raw bytes, an expiration
 * date and a document type, but no audit timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("Documents")]
    public class DocumentDto
    {
        [Key]
        public Guid IdDocuments { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Path { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
        /// <summary>
        /// The collection expression gives each new instance an empty array, so DocumentBytes is
        /// not null unless a caller sets it to null.
        /// </summary>
        public byte[] DocumentBytes { get; set; } = [];
        public DateTime ExpirationDate { get; set; } = DateTime.MinValue;
        public Guid IdDocumentsType { get; set; } = Guid.Empty;
    }
}
