/*
 * Static helpers for the time calculation: a fixed base date for times of day, tolerant conversion
 * of database values to bool, int and DateTime, placing a time inside a day window, classing
 * movements and faults by fixed type ids, mapping DataRows onto DTOs by reflection, and building
 * quoted id lists. MapDataRowToObject relies on ConvertValue, which uses GetBool and GetDateTime,
 * so their null and DBNull rules decide what DTO properties end up holding.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace time.track.logic
{
    /// <summary>
    /// Funções de apoio partilhadas pelo cálculo (datas, conversões e tipos de movimento)
    /// </summary>
    public static class SharedUtils
    {
        private const string ExitMovement = "0570cc01-35b1-4060-a64b-dc047fcb5276";
        private const string PersonalExitMovement = "15fdeb65-f005-4af2-bce3-b65007b2044a";
        private const string TaskExitMovement = "414bd01e-d4f4-4873-a2f2-30b748b36440";
        private static readonly string[] TaskEntryMovements = { "9143b070-d77b-4109-9998-0f3fa0d3e3f6", "84d060d0-e5a8-45f9-b867-5f3553d9418c" };
        private static readonly string[] SystemFaultReasons = { "64696ecc-4ffd-4e76-b646-67b947444cbb", "64696ecc-4ffd-4e76-b646-67b947444cbc", "64696ecc-4ffd-4e76-b646-67b947444cbe" };
        /// <summary>
        /// Indexed by the DayOfWeek enum value, where Sunday is 0, so the order starts at Dom.
        /// </summary>
        private static readonly string[] DaysOfWeek = { "Dom", "Seg", "Ter", "Qua", "Qui", "Sex", "Sab" };

        /// <summary>Data base onde se guardam as horas de um dia (hora 0)</summary>
        public static DateTime GetMinimunDate()
        {
            // Every time-of-day field uses this date, so 09:30 is kept as 2000-01-01 09:30.
            return new DateTime(2000, 1, 1, 0, 0, 0);
        }

        /// <summary>Último segundo do dia</summary>
        public static DateTime GetEndDay(DateTime date)
        {
            // Example: 2025-03-05 14:30 gives 2025-03-05 23:59:59.
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        public static string DateTimeToString(DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }

        public static bool GetBool(object value, bool defaultValue = false)
        {
            if (value == null || value == DBNull.Value)
                return defaultValue;

            if (value is bool b)
                return b;

            // Other types go through their text, so "True", "1" and "0" convert, while anything
            // unparsable falls back to defaultValue.
            return GetBoolFromString(value.ToString(), defaultValue);
        }

        public static bool GetBoolFromString(string value, bool defaultValue)
        {
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;

            if (bool.TryParse(value, out bool result))
                return result;

            // Any non-zero integer text counts as true, so both "2" and "-1" give true.
            if (int.TryParse(value, out int number))
                return number != 0;

            return defaultValue;
        }

        public static int GetInt(object value, int defaultValue = 0)
        {
            if (value == null || value == DBNull.Value)
                return defaultValue;

            try
            {
                // Fractional values round to the nearest even integer, so 2.5 gives 2; failed or
                // overflowing conversions return defaultValue.
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static DateTime GetDateTime(object value, bool ignoreSeconds = false)
        {
            if (value == null || value == DBNull.Value)
                return GetMinimunDate();

            // Unlike GetInt, this does not catch errors, so an unparsable value throws
            // FormatException.
            DateTime date = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            return ignoreSeconds ? IgnoreSeconds(date) : date;
        }

        public static DateTime GetDateTimeFromString(string value, bool ignoreSeconds)
        {
            if (string.IsNullOrWhiteSpace(value))
                return GetMinimunDate();

            return GetDateTime(value, ignoreSeconds);
        }

        public static DateTime IgnoreSeconds(DateTime date)
        {
            // Drops seconds and milliseconds; the result's Kind is Unspecified.
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
        }

        /// <summary>Coloca a hora de "time" dentro da janela do dia [startOfDay, endOfDay]</summary>
        public static DateTime CorrectDate(DateTime time, DateTime startOfDay, DateTime endOfDay)
        {
            // Puts the time of day on the window's first date, then shifts it a day forward or
            // back to land inside. Example: 02:00 with a window from 2025-03-03 06:00 to
            // 2025-03-04 05:59:59 gives 2025-03-03 02:00, which is before the start, so the result
            // is 2025-03-04 02:00.
            DateTime date = startOfDay.Date.Add(time.TimeOfDay);
            if (date < startOfDay)
                date = date.AddDays(1);

            if (date > endOfDay)
                date = date.AddDays(-1);

            return date;
        }

        /// <summary>Dia da semana como nos dias do pacote de horas: Seg, Ter, ..., Dom, ou Fer em feriado</summary>
        public static string GetDayOfWeek(bool isHoliday, DateTime date)
        {
            // A holiday returns Fer whatever the weekday, matching the last token of
            // HourPackageDayToUse.
            return isHoliday ? "Fer" : DaysOfWeek[(int)date.DayOfWeek];
        }

        /// <summary>Movimento de entrada; includeTasks conta também as entradas em tarefa</summary>
        public static bool IsEntryMovement(string idMovimentType, bool includeTasks = true)
        {
            // Anything that is not an exit counts as an entry, including unknown or empty ids.
            if (IsExitMovement(idMovimentType, true))
                return false;

            // With includeTasks false, only the two task entry ids are excluded.
            return includeTasks || !TaskEntryMovements.Contains(idMovimentType);
        }

        /// <summary>Movimento de saída; includeTasks conta também a saída de tarefa</summary>
        public static bool IsExitMovement(string idMovimentType, bool includeTasks = true)
        {
            return idMovimentType == ExitMovement || idMovimentType == PersonalExitMovement || (includeTasks && idMovimentType == TaskExitMovement);
        }

        /// <summary>Falta criada pelo sistema; anyFaultReason inclui presença fixa e saída antecipada de pausa</summary>
        public static bool IsSystemFault(string idReason, bool anyFaultReason)
        {
            // With anyFaultReason false only the first id matches, and it equals
            // Oids.idReasonsFaultJustify.
            return anyFaultReason ? SystemFaultReasons.Contains(idReason) : idReason == SystemFaultReasons[0];
        }

        /// <summary>Copia as colunas da linha para as propriedades com o mesmo nome, convertendo os tipos</summary>
        public static T MapDataRowToObject<T>(DataRow dr, bool throwOnError) where T : new()
        {
            T obj = new T();
            foreach (DataColumn column in dr.Table.Columns)
            {
                // Column names match properties case-insensitively, so column idEmployees fills
                // IdEmployees.
                PropertyInfo property = typeof(T).GetProperty(column.ColumnName,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                // DBNull columns and unknown or read-only properties are skipped, so the property
                // keeps its initializer value.
                if (property == null || !property.CanWrite || dr[column] == DBNull.Value)
                    continue;

                try
                {
                    property.SetValue(obj, ConvertValue(dr[column], property.PropertyType));
                }
                catch (Exception)
                {
                    // With throwOnError false, a bad value is skipped and the rest of the row
                    // still maps.
                    if (throwOnError)
                        throw;
                }
            }

            return obj;
        }

        private static object ConvertValue(object value, Type type)
        {
            // An exact type match returns first, so only mismatched values reach the parsers
            // below.
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(Guid))
                return Guid.Parse(value.ToString());
            if (type == typeof(bool))
                return GetBool(value);
            if (type == typeof(DateTime))
                return GetDateTime(value);
            // A DateTime source keeps only its time of day, so 2000-01-01 08:30 becomes 08:30:00.
            if (type == typeof(TimeSpan))
                return value is DateTime date ? date.TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            if (type == typeof(string))
                return value.ToString();

            // Remaining types, such as int, use Convert.ChangeType; a failure throws and
            // MapDataRowToObject handles it.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Lista de ids entre plicas separados por vírgula ('id1','id2') a partir de uma coluna</summary>
        public static string ConvertDataTableToListString(DataTable dt, string columnName)
        {
            if (dt == null)
                return string.Empty;

            // Example: rows a and b give 'a','b'; an empty table gives an empty string.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(dr => "'" + dr[columnName] + "'"));
        }

        /// <summary>Garante que cada id da lista está entre plicas ('id1','id2')</summary>
        public static string CheckGuidStartAndEndChars(string ids)
        {
            // Example: " 'a', b ," gives 'a','b'; blank entries are dropped and existing quotes
            // are not doubled.
            return string.Join(",", ids.Split(',')
                .Select(id => id.Trim().Trim('\''))
                .Where(id => id.Length > 0)
                .Select(id => "'" + id + "'"));
        }
    }
}
