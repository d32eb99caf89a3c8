/*
 * Holds one picture tagged with the table name "TeleworkPictures", linked to an employee and a
 * movement, with a date, file name, image bytes, an int type and timestamps. Links start at
 * Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TeleworkPictures")]
    public class TeleworkPictureDto
    {
        [Key]
        public Guid IdTeleworkPictures { get; set; } = Guid.NewGuid();
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public Guid IdMoviments { get; set; } = Guid.Empty;
        public DateTime Date { get; set; } = DateTime.MinValue;
        public string ImageName { get; set; } = "";
        /// <summary>
        /// Starts as an empty array rather than null, so Length reads 0 on a new instance.
        /// </summary>
        public byte[] ImageBytes { get; set; } = new byte[] { };
        /// <summary>
        /// Type is a plain int starting at 0.
        /// </summary>
        public int Type { get; set; } = 0;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
