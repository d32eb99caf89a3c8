/*
 * A single table-tagged record naming a kind of work information, keyed by a Guid that each new
 * instance generates.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "WorkInformation" ) ]
  public class WorkInformationDto
  {
    [ Key ]
    public Guid   IdWorkInformation { get; set; } = Guid.NewGuid();
    public string Name              { get; set; } = string.Empty;
    public string Description       { get; set; } = string.Empty;
  }
}
