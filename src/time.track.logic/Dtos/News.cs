/*
 * Describes one news item for the "News" table, with a type reference, a Start–Stop window and
 * created, updated and deleted timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;


namespace time.track.logic.Dtos {
    [TableName("News")]
    public class NewDto {
        [Key]
        public Guid     IdNews      { get; set; } = Guid.NewGuid();
        /// <summary>
        /// Guid.Empty until a news type is assigned.
        /// </summary>
        public Guid     IdNewsType  { get; set; } = Guid.Empty;
        public string   Name        { get; set; } = "";
        public string   Description { get; set; } = "";
        /// <summary>
        /// Start and Stop both begin at DateTime.MinValue, and nothing here enforces that Start
        /// comes before Stop.
        /// </summary>
        public DateTime Start       { get; set; } = DateTime.MinValue;
        public DateTime Stop        { get; set; } = DateTime.MinValue;
        public DateTime CreatedAt   { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt   { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt   { get; set; } = DateTime.MinValue;
    }
}
