/*
 * One message between an employee and a superior, with a TypeMailBox text, an OccurrenceDate and a
 * Readed value, tagged for the MailBox table, plus creation, update and deletion stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("MailBox")]
  public class MailBoxDto {
    [Key]
    public Guid IdMailBox { get; set; } = Guid.NewGuid();
    public Guid IdEmployees { get; set; } = Guid.Empty;
    public Guid IdEmployeesSuperior { get; set; } = Guid.Empty;
    public string TypeMailBox { get; set; } = "";
    public DateTime OccurrenceDate { get; set; } = DateTime.MinValue;
    public string Message { get; set; } = "";
    /// <summary>
    /// An int here, not a bool as in other records, and 0 by default.
    /// </summary>
    public int Readed { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt { get; set; } = DateTime.MinValue;
  }
}
