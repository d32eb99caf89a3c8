/*
 * Table-tagged records for warnings: the warning itself, its links to departments, its attached
 * documents, and a per-employee record of downloading and reading each document. The rows relate
 * only through matching Guid properties such as IdWarning, IdWarnings and IdWarningsDocuments; no
 * navigation properties exist. Keys default to new Guids. Link ids default to new Guids in
 * WarningDepartmentDto and WarningDto, and to Guid.Empty in the document classes.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "WarningsDepartments" ) ]
  public class WarningDepartmentDto
  {  
    [ Key ]
    public Guid   IdWarningDepartment { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Both link ids start as new random Guids, like the key, so they must be assigned to match
    /// real department and warning rows.
    /// </summary>
    public Guid   IdDepartment        { get; set; } = Guid.NewGuid();
    public Guid   IdWarning           { get; set; } = Guid.NewGuid();
  }

  [ TableName( "Warnings" ) ]
  public class WarningDto
  {     
    [ Key ]
    public Guid     IdWarning     { get; set; } = Guid.NewGuid();
    public string   Title         { get; set; } = string.Empty;
    public string   Description   { get; set; } = string.Empty;
    public DateTime PublishDate   { get; set; } = DateTime.MinValue;
    public DateTime EntryDate     { get; set; } = DateTime.MinValue;
    public Guid     IdEmployee    { get; set; } = Guid.NewGuid();
  }

  [ TableName( "WarningsDocuments" ) ]
  public class WarningDocumentDto
  {
    [ Key ]
    public Guid     IdWarningsDocuments   { get; set; } = Guid.NewGuid();
    public Guid     IdWarnings            { get; set; } = Guid.Empty;
    public string   DocumentName          { get; set; } = "";
    /// <summary>
    /// DocumentBytes starts as an empty array rather than null, so its Length is 0 for a document
    /// with no content.
    /// </summary>
    public byte[]   DocumentBytes         { get; set; } = new byte[] { };

    public DateTime CreatedAt             { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt             { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt             { get; set; } = DateTime.MinValue;
  }

  [ TableName( "WarningsDocumentsEmployees" ) ]
  public class WarningDocumentEmployeeDto
  {
    [ Key ]
    public Guid     Id                    { get; set; } = Guid.NewGuid();
    public Guid     IdWarningsDocuments   { get; set; } = Guid.Empty;
    public Guid     IdEmployees           { get; set; } = Guid.Empty;
    /// <summary>
    /// The download and read dates stay at DateTime.MinValue until set, and the Download and Readed
    /// flags are separate properties, so each date and its flag must be updated together by the
    /// caller.
    /// </summary>
    public DateTime DateDownload          { get; set; } = DateTime.MinValue;
    public DateTime DateReaded            { get; set; } = DateTime.MinValue;
    public bool     Download              { get; set; }
    public bool     Readed                { get; set; }

    public DateTime CreatedAt             { get; set; } = DateTime.MinValue;
    public DateTime UpdatedAt             { get; set; } = DateTime.MinValue;
    public DateTime DeletedAt             { get; set; } = DateTime.MinValue;
  }
}
