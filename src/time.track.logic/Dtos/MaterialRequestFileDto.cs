/*
 * One file attached to a material request, kept as a name plus bytes, tagged for the
 * MaterialRequestFiles table, with creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("MaterialRequestFiles")]
  public class MaterialRequestFileDto {
    [Key]
    public Guid IdMaterialRequestFiles { get; set; } = Guid.NewGuid();
    public Guid IdMaterialRequest { get; set; } = Guid.Empty;
    public string FileName { get; set; } = "";
    /// <summary>
    /// An empty array rather than null until content is set.
    /// </summary>
    public byte[] FileBytes { get; set; } = new byte[0];
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
