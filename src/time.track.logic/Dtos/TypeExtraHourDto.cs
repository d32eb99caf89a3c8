/*
 * Holds one extra-hour type tagged with the table name "TypeExtraHours": a code, description, an
 * hour count starting at 0 and a decimal factor starting at zero with five places of scale.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TypeExtraHours")]
    public class TypeExtraHourDto
    {
        [Key]
        public Guid IdTypeExtraHours { get; set; } = Guid.NewGuid();
        public string Code { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int NumberHours { get; set; }
        public decimal Factor { get; set; } = 0.00000M;
    }
}
