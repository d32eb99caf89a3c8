/*
 * Holds one stored photo in the table BioPhoto, as a file name, content kept as a string, and
 * integer type and size.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("BioPhoto")]
    public class BioPhotoDto
    {
        [Key]
        public Guid IdBioPhoto { get; set; } = Guid.NewGuid();
        public string Filename { get; set; } = string.Empty;
        public string Content { get; set; } = string.Empty;
        /// <summary>
        /// Type and Size have no initializer, so they start at 0, and no units or codes are defined
        /// here.
        /// </summary>
        public int Type { get; set; }
        public int Size { get; set; }
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
