/*
 * Links one extra-hour type to one country, tagged with the table name "TypeExtraHoursByCountry",
 * with its own code, description, hour count, factor and timestamps. Both links start at
 * Guid.Empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TypeExtraHoursByCountry")]
    public class TypeExtraHourByCountryDto
    {
        [Key]
        public Guid IdTypeExtraHoursByCountry { get; set; } = Guid.NewGuid();
        public Guid IdTypeExtraHours { get; set; } = Guid.Empty;
        public Guid IdCountry { get; set; } = Guid.Empty;
        public string Code { get; set; } = "";
        public string Description { get; set; } = "";
        public int NumberHours { get; set; }
        /// <summary>
        /// 0.0M keeps one decimal place of scale, so ToString gives "0.0"; the same field on
        /// TypeExtraHourDto starts at 0.00000M and gives "0.00000", though both equal zero.
        /// </summary>
        public decimal Factor { get; set; } = 0.0M;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
