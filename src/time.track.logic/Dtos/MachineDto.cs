/*
 * Describes a machine with code, name, price, device, card, serial-number and icon data, an
 * integer Active and a CanWorkWithoutEmployee flag, tagged for the Machines table, plus creation,
 * update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("Machines")]
  public class MachineDto {
    [Key]
    public Guid IdMachine { get; set; } = Guid.NewGuid();
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    /// <summary>
    /// Held as text, not a number, and empty by default.
    /// </summary>
    public string Price { get; set; } = "";
    public string NameDevice { get; set; } = "";
    public string Card { get; set; } = "";
    public string SerialNumber { get; set; } = "";
    public string IconName { get; set; } = "";
    /// <summary>
    /// The icon bytes start as an empty array rather than null.
    /// </summary>
    public byte[] IconBytes { get; set; } = new byte[0];
    /// <summary>
    /// An int rather than a bool, 0 by default.
    /// </summary>
    public int Active { get; set; }
    /// <summary>
    /// Starts true.
    /// </summary>
    public bool CanWorkWithoutEmployee { get; set; } = true;
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
