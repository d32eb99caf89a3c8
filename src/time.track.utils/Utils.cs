using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using time.track.logic;

namespace time.track.utils
{
    /// <summary>
    /// Funções de apoio: formatação de datas, filtros de tabelas e textos das ausências
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Invariant culture keeps the dashes and colons whatever the thread culture is, e.g.
        /// 2025-03-04 09:05:07.
        /// </summary>
        public static string DateTimeToString(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string DateTimeToStringOnlyDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string DateTimeToStringOnlyHourAbbreviated(DateTime date)
        {
            return date.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>Nova tabela com as mesmas colunas e as linhas que o filtro seleciona</summary>
        public static DataTable FilterTable(DataTable dt, string filter)
        {
            // No table gives an empty table with no columns, not null.
            if (dt == null)
                return new DataTable();

            // Clone copies only the columns, and ImportRow adds each selected row with its values.
            // The source table is not changed.
            DataTable result = dt.Clone();
            foreach (DataRow dr in dt.Select(filter))
                result.ImportRow(dr);

            return result;
        }

        /// <summary>
        /// Texto das ausências de um dia, nas quatro formas guardadas no resumo diário:
        /// motivo e duração (por omissão), motivo com início e fim (details), abreviaturas (code) ou só os nomes (onlyName)
        /// </summary>
        public static string BuildAbsenceInfo(DataTable dtAbsences, bool details = false, bool code = false, bool onlyName = false, string idReason = null)
        {
            if (dtAbsences == null || dtAbsences.Rows.Count == 0)
                return string.Empty;

            List<string> parts = new List<string>();
            foreach (DataRow dr in dtAbsences.Rows)
            {
                // Rows of other reasons are skipped only when idReason is given, and it is
                // compared with the column's text.
                if (idReason != null && dr["idReason"].ToString() != idReason)
                    continue;

                string name = dr["reasonName"].ToString();
                string part;
                // Only the first true flag counts, in the order details, then code, then onlyName.
                if (details)
                    part = name + " " + DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(dr["startDate"])) + "-" +
                           DateTimeToStringOnlyHourAbbreviated(Convert.ToDateTime(dr["endDate"]));
                else if (code)
                    part = dr["abbreviation"].ToString();
                else if (onlyName)
                    part = name;
                else
                    part = name + " " + Convert.ToInt32(dr["hours"]).ToString("00") + ":" + Convert.ToInt32(dr["minutes"]).ToString("00");

                // Equal texts appear once, in first-seen order: two faults of 2 hours and 0
                // minutes give a single "Falta 02:00".
                if (!parts.Contains(part))
                    parts.Add(part);
            }

            return string.Join("; ", parts);
        }

        /// <summary>Número de dias úteis (segunda a sexta) entre as duas datas, inclusive</summary>
        public static int BusinessDaysUntil(DateTime startDate, DateTime endDate)
        {
            int days = 0;
            // Both ends count, and times of day are ignored. An end before the start gives 0,
            // Friday to Monday gives 2, and holidays are not excluded.
            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                    days++;
            }

            return days;
        }

        /// <summary>Horas efetivas em minutos inteiros quando os segundos dos movimentos são ignorados</summary>
        public static TimeSpan RoundEffectiveHours(Logic logic, TimeSpan workHours)
        {
            if (!logic.Parameters.ParametersDto.IgnoreSecondsOfMovements)
                return workHours;

            // Truncates to whole minutes: 07:59:59 becomes 07:59, and -00:00:30 becomes -00:01.
            return TimeSpan.FromMinutes(Math.Floor(workHours.TotalMinutes));
        }
    }
}
