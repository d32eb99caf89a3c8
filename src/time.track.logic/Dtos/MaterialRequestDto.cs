/*
 * One material request by an employee, with a description, a chosen option, Size and Quantity
 * texts and an integer Status, tagged for the MaterialRequest table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("MaterialRequest")]
  public class MaterialRequestDto {
    [Key]
    public Guid IdMaterialRequest { get; set; } = Guid.NewGuid();
    public Guid IdEmployees { get; set; } = Guid.Empty;
    public string Description { get; set; } = "";
    public Guid IdMaterialRequestOptions { get; set; } = Guid.Empty;
    public string Size { get; set; } = "";
    /// <summary>
    /// Size and Quantity are both free text, not numbers, and start empty.
    /// </summary>
    public string Quantity { get; set; } = "";
    /// <summary>
    /// An int, 0 by default.
    /// </summary>
    public int Status { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
