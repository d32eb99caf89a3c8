/*
 * Stores one image for an employee as a file name plus raw bytes, tagged for the EmployeesPicture
 * table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

#pragma warning disable CS8618 // Non-nullable field is uninitialized. Consider declaring as nullable.

namespace time.track.logic.Dtos {
  [TableName("EmployeesPicture")]
  public class EmployeePictureDto {
    [Key]
    public Guid IdEmployeePicture { get; set; } = Guid.NewGuid();
    public Guid IdEmployee { get; set; } = Guid.Empty;
    public string ImageName { get; set; } = "";
    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public byte[] ImageBytes { get; set; } = new byte[0] ;
  }
}
