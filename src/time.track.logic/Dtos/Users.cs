/*
 * Holds one user row, tagged for table "Users", with login data, approval settings and visibility
 * flags. The NotMapped properties (timestamps, tokens, expiry and client) are excluded from
 * database column mapping, so they exist only on the in-memory object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using time.track.Attributes;

namespace time.track.logic.Dtos
{
  [ TableName( "Users" ) ]
  public class UserDto
  {
    /// <summary>
    /// Key marks IdUsers as the primary key; unlike the keys of the other DTOs here, it has no
    /// initializer, so a new instance starts with Guid.Empty.
    /// </summary>
    [ Key ]
    public Guid IdUsers { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }

    public string Username { get; set; }

    public string UsernameAD { get; set; }

    public string Password { get; set; }

    public bool Active { get; set; }

    [ NotMapped ]
    public DateTime? CreatedAt { get; set; }

    [ NotMapped ]
    public DateTime? UpdatedAt { get; set; }

    [ NotMapped ]
    public DateTime? DeletedAt { get; set; }

    public string Phone { get; set; }

    public Guid IdEmployees { get; set; }

    public bool AutomaticApproval { get; set; }
    public bool ChangePasswordNextLogin { get; set; }

    /// <summary>
    /// AdminApproval is stored as an int, while AdminApprovalBool beside it is a non-mapped bool;
    /// nothing in this class keeps the two in step.
    /// </summary>
    public int AdminApproval { get; set; }

    [ NotMapped ]
    public bool AdminApprovalBool { get; set; }

    public bool Need2FA { get; set; }

    public bool AllReasonsAvailable { get; set; }
    public bool AllScalesAvailable { get; set; }
    public bool AllSectorsAvailable { get; set; }
    public bool AllowCloseTasks { get; set; }
    public bool ShowAllTasks { get; set; }
    public bool ShowAllSectorOnSectorsAddMovements { get; set; }
    public bool NotAppearOnSectorsAddMovements { get; set; }

    [ NotMapped ]
    public string RefreshToken { get; set; }

    [ NotMapped ]
    public string AccessToken { get; set; }

    /// <summary>
    /// ExpireInSeconds is a plain count of seconds, so 3600 means one hour.
    /// </summary>
    [ NotMapped ]
    public int ExpireInSeconds { get; set; }

    [ NotMapped ]
    public string Client { get; set; }
  }
}
