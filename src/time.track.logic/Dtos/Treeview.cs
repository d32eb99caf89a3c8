/*
 * Plain tree node record: an id, an optional parent id, a number, a name and a TreeChildType kind.
 */
using System;

using time.track.utils.Enums;

namespace time.track.logic.Dtos
{
  public class TreeDto
  {
    public Guid Id { get; set; }

    public Guid? FatherId { get; set; }

    public string Number { get; set; }

    public string Name { get; set; }

    public TreeChildType Type { get; set; }
  }
}
