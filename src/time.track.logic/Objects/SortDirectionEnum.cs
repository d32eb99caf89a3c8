namespace time.track
{
    /// <summary>
    /// Ordenação do sort
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// Asc is 0, so an unassigned SortDirection field equals Asc.
        /// </summary>
        Asc = 0,
        Desc = 1
    }
}
