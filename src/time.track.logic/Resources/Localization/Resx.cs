namespace time.track.logic.Resources.Localization
{
    /// <summary>
    /// Textos mostrados ao utilizador
    /// </summary>
    public static class Resx
    {
        public static string Free => "Isento";

        /// <summary>
        /// Also used as the name of the empty schedule.
        /// </summary>
        public static string WithoutSchedule => "Sem horário";
    }
}
