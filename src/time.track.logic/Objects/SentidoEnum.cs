namespace time.track.logic
{
    /// <summary>
    /// Enumerator para o sentido dos campos no "sortkey"
    /// </summary>
    internal enum Sentido
    {
        /// <summary>
        /// Explicit values keep each member's number fixed if the members are reordered.
        /// </summary>
        OriginalFinal = 0,
        FinalOriginal = 1
    }
}
