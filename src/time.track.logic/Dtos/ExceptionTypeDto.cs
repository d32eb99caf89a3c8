/*
 * A named category of exception with a description, tagged for the ExceptionType table; both texts
 * start empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("ExceptionType")]
  public class ExceptionTypeDto {
    [Key]
    public Guid IdExceptionType { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
  }
}
