/*
 * Fingerprint template record for the FingerPrint table, with its finger type, an Active flag, an
 * integer Password and an Index.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("FingerPrint")]
  public class FingerPrintDto {
    [Key]
    public Guid IdFingerPrint { get; set; } = Guid.NewGuid();
    public string Template { get; set; } = string.Empty;
    public Guid IdFingerPrintType { get; set; } = Guid.NewGuid();
    public bool Active { get; set; }
    public int Password { get; set; }
    public int Index { get; set; }
    /// <summary>
    /// Typed as object and starting as the boxed int 0, so a reader must check its runtime type
    /// before treating it as bytes.
    /// </summary>
    public object TemplateBytes { get; set; } = 0;
  }
}
