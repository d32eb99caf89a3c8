/*
 * Holds one absence of an employee together with the data of its reason: dates, duration, flags
 * for how it counts, display colors, name and abbreviation. An instance built with only a Logic
 * works as a loader. GetAbsencesArrayList queries the database through that Logic's DbMethods and
 * turns each row into a new Absences that carries the same Logic. The rows are sorted so the
 * newest start date comes first.
 */
using System;
using System.Collections;
using System.Data;

namespace time.track.logic
{
    /// <summary>
    /// Ausência de um colaborador com os dados do seu motivo
    /// </summary>
    public class Absences
    {
        /// <summary>
        /// Used only by GetAbsencesArrayList to reach the database, and handed on to every absence
        /// it creates.
        /// </summary>
        private readonly Logic _logic;

        public string IdAbsences { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string IdReason { get; set; }
        public int NumberDays { get; set; }
        public int Hours { get; set; }
        public int Minutes { get; set; }
        public bool DiscountFromExpectedHours { get; set; }
        public bool CountToEffectiveHours { get; set; }
        public bool DiscountFromCompensatoryBreak { get; set; }
        public string TextColor { get; set; }
        public string BackColor { get; set; }
        public string ReasonName { get; set; }
        public string Abbreviation { get; set; }
        public bool CountAsDayOff { get; set; }

        public Absences(Logic logic)
        {
            _logic = logic;
        }

        public Absences(Logic logic, string idAbsences, DateTime startDate, DateTime endDate, string idReason, int numberDays, int hours, int minutes,
                        bool discountFromExpectedHours, bool countToEffectiveHours, bool discountFromCompensatoryBreak, string textColor, string backColor,
                        string reasonName, string abbreviation, bool countAsDayOff) : this(logic)
        {
            IdAbsences = idAbsences;
            StartDate = startDate;
            EndDate = endDate;
            IdReason = idReason;
            NumberDays = numberDays;
            Hours = hours;
            Minutes = minutes;
            DiscountFromExpectedHours = discountFromExpectedHours;
            CountToEffectiveHours = countToEffectiveHours;
            DiscountFromCompensatoryBreak = discountFromCompensatoryBreak;
            TextColor = textColor;
            BackColor = backColor;
            ReasonName = reasonName;
            Abbreviation = abbreviation;
            CountAsDayOff = countAsDayOff;
        }

        /// <summary>Ausências do colaborador no intervalo, da mais recente para a mais antiga</summary>
        public ArrayList GetAbsencesArrayList(DateTime startDate, DateTime endDate, string idEmployee, bool isento)
        {
            ArrayList list = new ArrayList();
            // The start of the range is passed again, cut to midnight, as an extra argument;
            // isento is forwarded unchanged.
            DataTable dt = _logic.DbMethods.GetEmployeeAbsencesFromDate(idEmployee, startDate, endDate, startDate.Date, isento);
            // A null table yields an empty list, so callers never receive null.
            if (dt == null)
                return list;

            // The empty filter keeps every row, and sorting by startDate DESC puts the latest
            // absence at index 0.
            foreach (DataRow dr in dt.Select("", "startDate DESC"))
            {
                // Dates, numbers and flags go through the SharedUtils converters, while text
                // columns use ToString, so a DBNull text value becomes an empty string.
                list.Add(new Absences(_logic, dr["idAbsences"].ToString(), SharedUtils.GetDateTime(dr["startDate"]), SharedUtils.GetDateTime(dr["endDate"]),
                    dr["idReason"].ToString(), SharedUtils.GetInt(dr["numberDays"]), SharedUtils.GetInt(dr["hours"]), SharedUtils.GetInt(dr["minutes"]),
                    SharedUtils.GetBool(dr["discountFromExpectedHours"]), SharedUtils.GetBool(dr["countToEffectiveHours"]),
                    SharedUtils.GetBool(dr["discountFromCompensatoryBreak"]), dr["textColor"].ToString(), dr["backColor"].ToString(),
                    dr["reasonName"].ToString(), dr["abbreviation"].ToString(), SharedUtils.GetBool(dr["countAsDayOff"])));
            }

            return list;
        }
    }
}
