namespace time.track.logic.Dtos
{
    /// <summary>
    /// Declares no members, so instances carry no data.
    /// </summary>
    public class ProfileDto
    {
    }
}
