/*
 * Face template record for the Face table, holding the template as text and as bytes, image data,
 * and several integer settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("Face")]
  public class FaceDto {
    [Key]
    public Guid IdFace { get; set; } = Guid.NewGuid();
    public string Template { get; set; } = string.Empty;
    public bool Active { get; set; }
    public int Index { get; set; }
    /// <summary>
    /// Neither byte array has an initializer, so both stay null until assigned.
    /// </summary>
    public byte[] TemplateBytes { get; set; }
    public int NumOfTemplate { get; set; }
    public int Flag { get; set; }
    /// <summary>
    /// Set separately from ImageData; nothing here keeps it equal to that array's length.
    /// </summary>
    public int ImageLen { get; set; }
    public byte[] ImageData { get; set; }
  }
}
