/*
 * Describes one device model in the table DevicesTypeModel, under a brand, with a name, a
 * reference and an image index.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("DevicesTypeModel")]
    public class DeviceTypeModelDto
    {
        [Key]
        public Guid IdDevicesTypeModel { get; set; } = Guid.NewGuid();
        public Guid IdDevicesTypeBrand { get; set; } = Guid.Empty;
        /// <summary>
        /// A bool, so this field can tell apart only two kinds.
        /// </summary>
        public bool DeviceType { get; set; } = false;
        /// <summary>
        /// Starts at 0; which images the index selects is not defined here.
        /// </summary>
        public int ImageIndex { get; set; } = 0;
        public string Name { get; set; } = string.Empty;
        public string Reference { get; set; } = string.Empty;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
