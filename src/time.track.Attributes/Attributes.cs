/*
 * Attribute that tags a class with a table name string; subclasses do not inherit it.
 */
using System;

namespace time.track.Attributes
{
  [ AttributeUsage( AttributeTargets.Class, Inherited = false ) ]
  public class TableNameAttribute: Attribute
  {
    public string Name { get; }
    
    public TableNameAttribute( string name )
    {
      Name = name;
    }
  }
}
