/*
 * Checks the stored work resume of a day after a recalculation, and its absence texts after an
 * absence changes. One test recalculates a late, worked day and the empty day after it, then
 * compares hours, flags, movements, colours and texts. The other adds a reason and an absence
 * straight to the tables, then has UpdateAbsencesInfo rewrite the day's absence texts and colours
 * from them.
 */
using System;
using System.Data;
using time.track.logic.DAL;
using Xunit;

namespace time.track.logic.tests
{
    /// <summary>The day's work resume as the program computes and stores it, and its absence texts rewritten after an absence changes</summary>
    public class WorkResumeTests
    {
        /// <summary>
        /// Keeps only the time of day, so stored hour values compare as HH:mm whatever their date
        /// part.
        /// </summary>
        private static string Hours(object value)
        {
            return Convert.ToDateTime(value).ToString("HH:mm");
        }

        [Fact]
        public void DaysWorkResumeStoresItsHoursLateFaultColoursAndTexts()
        {
            // With up to three lates allowed in the month, the one late entry stays late and is
            // not a fault.
            var logic = TestDatabase.NewLogic("maxLateMonth = 3");
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 4, ("2026-04-06", "09:20 13:00 14:00 18:40"));

            TestDatabase.Recalculate(logic, employee, "2026-04-06", "2026-04-08");

            DataRow worked = TestDatabase.WorkResume(logic, employee, "2026-04-06");
            // Worked 09:20-13:00 plus 14:00-18:40 is 8:20, so 08:00 is effective and 00:20 extra;
            // lateness counts from the 09:15 end of the tolerance, giving 5 minutes.
            Assert.Equal("08:00 08:00 00:20 01:00 00:05", $"{Hours(worked["minWorkHours"])} {Hours(worked["efectiveWorkHours"])} {Hours(worked["extraHours"])} {Hours(worked["breakHours"])} {Hours(worked["lateTime"])}");
            Assert.Equal((true, false), (Convert.ToBoolean(worked["late"]), Convert.ToBoolean(worked["fault"])));
            // Only four movements exist, so the fifth slot reads 00:00.
            Assert.Equal("09:20 13:00 14:00 18:40 00:00", $"{Hours(worked["m1"])} {Hours(worked["m2"])} {Hours(worked["m3"])} {Hours(worked["m4"])} {Hours(worked["m5"])}");
            Assert.Equal(("00:20", "White", "Black", ""), (worked["extraHoursToDisplay"], worked["backColor"], worked["textColor"], worked["absenceDescription"]));

            // The recalculated range covers 04-07, a scheduled day without movements, which
            // becomes a full-day fault absence.
            DataRow absent = TestDatabase.WorkResume(logic, employee, "2026-04-07");
            // Compares minWorkHours only when nothing was worked; otherwise the text "worked"
            // makes the assertion fail.
            Assert.Equal(("08:00", true, true), (Hours(absent["efectiveWorkHours"]) == "00:00" ? Hours(absent["minWorkHours"]) : "worked", Convert.ToBoolean(absent["fault"]), Convert.ToBoolean(absent["isOnAbsences"])));
            Assert.Equal(("LightPink", "Falta 08:00", "F", "Falta"), (absent["backColor"], absent["absenceDescription"], absent["absenceDescriptionCode"], absent["absenceDescriptionOnlyName"]));
        }

        [Fact]
        public void AbsenceInfoIsRewrittenAfterAnAbsenceChanges()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 4, ("2026-04-08", "09:00 13:00 14:00 18:00"));
            TestDatabase.Recalculate(logic, employee, "2026-04-08", "2026-04-09");
            string reason = Guid.NewGuid().ToString();
            // Written directly to the tables, so the resume keeps its old texts until
            // UpdateAbsencesInfo runs.
            TestDatabase.Execute("INSERT INTO Reasons (idReasons, name, abbreviation, backColor, textColor) VALUES (@r, 'Médico', 'MED', 'LightBlue', 'Navy'); " +
                                 "INSERT INTO Absences (idEmployees, startDate, endDate, hours, reason) VALUES (@e, '2026-04-08 16:00', '2026-04-08 18:00', 2, @r)",
                DbMethods.P("r", Guid.Parse(reason)), DbMethods.P("e", Guid.Parse(employee)));

            logic.Core.UpdateAbsencesInfo(employee, TestDatabase.Date("2026-04-08"));

            DataRow resume = TestDatabase.WorkResume(logic, employee, "2026-04-08");
            // The description shows the absence's 2 hours, the details its start and end times.
            Assert.Equal(("Médico 02:00", "Médico 16:00-18:00", "MED", "Médico"),
                (resume["absenceDescription"], resume["absenceDescriptionDetails"], resume["absenceDescriptionCode"], resume["absenceDescriptionOnlyName"]));
            // The colours come from the new reason row.
            Assert.Equal(("LightBlue", "Navy"), (resume["backColor"], resume["textColor"]));
        }
    }
}
