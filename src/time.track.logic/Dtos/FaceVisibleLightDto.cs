/*
 * Face template record for the FaceVisibleLight table, holding the template as text and as bytes
 * with Index, Active, MajorVer and MinorVer, plus creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("FaceVisibleLight")]
  public class FaceVisibleLightDto {
    [Key]
    public Guid IdFaceVisibleLight { get; set; } = Guid.NewGuid();
    public string Template { get; set; } = "";
    /// <summary>
    /// An empty array rather than null until template bytes are set.
    /// </summary>
    public byte[] TemplateBytes { get; set; } = new byte[0];
    public int Index { get; set; }
    public bool Active { get; set; }
    /// <summary>
    /// MajorVer and MinorVer are separate integers, both 0 by default.
    /// </summary>
    public int MajorVer { get; set; }
    public int MinorVer { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
