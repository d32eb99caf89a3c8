/*
 * Table-tagged records for zones: a zone with an active time window, a radius and coordinates; its
 * geofence shapes; and links between zones and task management entries. Radius and Coordinates are
 * kept as strings, so turning them into numbers is left to callers.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "Zones" ) ]
  public class ZoneDto
  {
    [ Key ]
    public Guid     IdZones       { get;  set; } = Guid.NewGuid();
    public Guid     IdEmployees   { get; set; } = Guid.Empty;
    public string   Name          { get; set; } = "";
    /// <summary>
    /// Parsing a time with no date gives that time on the current day, so a zone created on a given
    /// day spans that day's midnight through 23:59:59 by default.
    /// </summary>
    public DateTime StartHour     { get; set; } = DateTime.Parse( "00:00:00" );
    public DateTime EndHour       { get; set; } = DateTime.Parse( "23:59:59" );
    public string   Radius        { get; set; } = "";
    public string   Coordinates   { get; set; } = "";
    public bool     Active        { get; set; } = true;

    public DateTime CreatedAt     { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt     { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt     { get; set; } = DateTime.MinValue;
  }

  [ TableName( "ZonesGeofences" ) ]
  public class ZoneGeofenceDto
  {
    [ Key ]
    public Guid     Id            { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Id and IdPolygons both start as fresh Guids, while IdZones starts as Guid.Empty until set.
    /// </summary>
    public Guid     IdPolygons    { get; set; } = Guid.NewGuid();
    public Guid     IdZones       { get; set; } = Guid.Empty;
    public string   Type          { get; set; } = "";
    public string   Radius        { get; set; } = "";
    public string   Coordinates   { get; set; } = "";

    public DateTime CreatedAt     { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt     { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt     { get; set; } = DateTime.MinValue;
  }

  [ TableName( "ZonesTaskManagement" ) ]
  public class ZoneTaskManagementDto
  {
    [ Key ]
    public Guid     IdZonesTaskManagement   { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Zone and task ids start as Guid.Empty, so a new link points nowhere until both are assigned.
    /// </summary>
    public Guid     IdZones                 { get; set; } = Guid.Empty;
    public Guid     IdTaskManagement        { get; set; } = Guid.Empty;

    public DateTime CreatedAt               { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt               { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt               { get; set; } = DateTime.MinValue;
  }
}
