/*
 * A single named fingerprint type, tagged for the FingerPrintType table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("FingerPrintType")]
  public class FingerPrintTypeDto {
    [Key]
    public Guid IdFingerPrintType { get; set; } = Guid.NewGuid();
    public string FingerTypeName { get; set; } = string.Empty;
  }
}
