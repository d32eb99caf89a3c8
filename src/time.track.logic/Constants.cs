/*
 * Named integer constants for date and time arithmetic. Const values are compiled into every
 * caller, so changing one means rebuilding the assemblies that use it.
 */
namespace time.track.logic
{
    /// <summary>
    /// Constantes usadas nos cálculos
    /// </summary>
    public static class Constants
    {
        public const int ZeroMinutes = 0;
        public const int OneSecond = 1;
        public const int OneHourToDiscount = 1;
        public const int OneMonth = 1;
        public const int OneYear = 1;
        public const int Two = 2;
        public const int SevenDaysOfWeek = 7;
        public const int SixtyMinutes = 60;
        public const int FirstDayOfMonth = 1;
        public const int FirstMonthOfYear = 1;
    }
}
