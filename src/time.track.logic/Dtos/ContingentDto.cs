/*
 * Empty data class with no members, so it carries no values.
 */
namespace time.track.logic.Dtos
{
    public class ContingentDto
    {
    }
}
