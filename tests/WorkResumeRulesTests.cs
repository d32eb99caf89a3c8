using System;
using System.Data;
using System.Linq;
using time.track.logic.DAL;
using Xunit;

namespace time.track.logic.tests
{
    /// <summary>
    /// Rules the day's work resume rests on, through a recalculation of the day. The schedule is 09:00-18:00 (8 hours, 15 minutes
    /// of tolerance each side) with a break 13:00-14:00; movements are times of day that alternate entry and exit.
    /// </summary>
    public class WorkResumeRulesTests
    {
        /// <summary>Each fault of the day becomes its system-fault absence once, also when the day is recalculated (absences: end of the reason id, minutes)</summary>
        [Theory]
        [InlineData(null, null, "", "cbb 480")]                                     // scheduled day without movements
        [InlineData(null, null, "09:40 13:00 14:00 18:00", "cbb 25")]               // late entry, from the end of the tolerance
        [InlineData(null, null, "09:00 13:00 14:00 17:00", "cbb 45")]               // early exit, to the start of the tolerance
        [InlineData(null, null, "09:00 12:30 13:30 18:00", "cbe 15")]               // early exit to the break
        [InlineData(null, null, "09:00 13:30", "cbb 225")]                          // early exit during the break: the rest of the break is not a fault
        [InlineData("faultInCaseOfMissingFixedSchedule = true", "14:30", "09:00 13:00 15:30 18:00", "cbc 30")]  // out during the fixed period
        [InlineData("faultInCaseOfMissingFixedSchedule = true", "10:00", "10:20 13:00 14:00 18:00", "cbb 45; cbc 20")] // late into the fixed period
        [InlineData("addAbsenceIfNoBreakMovements = true", null, "09:00 18:00", "cbb 60")] // no break movements
        public void FaultsAndLateBecomeSystemFaultAbsencesOnce(string parameters, string fixedStart, string movements, string absences)
        {
            // absenceInNotFullWork is off for every row; a row's parameters are appended after a
            // comma.
            var logic = TestDatabase.NewLogic("absenceInNotFullWork = false" + (parameters == null ? "" : ", " + parameters));
            // The fixed period lasts 30 minutes from fixedStart on the schema's 2001-01-01.
            // "14:30" gives 14:30-15:00, missed entirely by the 15:30 return.
            string employee = TestDatabase.AddEmployeeWithMovements(fixedStart == null ? null :
                $"fixed1 = true, fixedStart1 = '2001-01-01 {fixedStart}', fixedStop1 = '2001-01-01 {fixedStart}'::timestamp + interval '30 minutes'",
                "13:00", 2026, 3, ("2026-03-02", movements));

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-03");
            // A second recalculation of the same day would show a duplicate absence as a second
            // entry in the joined text.
            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-03");

            Assert.Equal(absences, Absences(employee));
            Assert.True(Convert.ToBoolean(TestDatabase.WorkResume(logic, employee, "2026-03-02")["fault"]));
        }

        [Fact]
        public void LatesBeyondTheMonthsMaximumBecomeFaults()
        {
            var logic = TestDatabase.NewLogic("absenceInNotFullWork = false, maxLateMonth = 1");
            // 2026-03-02 and 03 are Monday and Tuesday, both with the same late 09:40 entry.
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", "09:40 13:00 14:00 18:00"), ("2026-03-03", "09:40 13:00 14:00 18:00"));

            // Both days are computed in one run, in order, so the late counted on the 2nd is seen
            // on the 3rd.
            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-04");

            Assert.True(Convert.ToBoolean(TestDatabase.WorkResume(logic, employee, "2026-03-02")["late"]));
            Assert.False(Convert.ToBoolean(TestDatabase.WorkResume(logic, employee, "2026-03-02")["fault"]));
            Assert.Equal("cbb 25", Absences(employee));
            Assert.True(Convert.ToBoolean(TestDatabase.WorkResume(logic, employee, "2026-03-03")["fault"]));
        }

        /// <summary>An open day's fault runs to the next day's first second and belongs to the open day: the next day's texts and colours don't show it</summary>
        [Fact]
        public void OpenDaysFaultIsNotShownOnTheNextDay()
        {
            var logic = TestDatabase.NewLogic();
            // March 9 ends on the 14:00 entry and stays open. Its fault is 14:00-18:00, which
            // gives "Falta 04:00".
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-09", "09:00 13:00 14:00"), ("2026-03-10", "09:00 13:00 14:00 18:00"));

            TestDatabase.Recalculate(logic, employee, "2026-03-09", "2026-03-11");

            Assert.Equal("Falta 04:00", TestDatabase.WorkResume(logic, employee, "2026-03-09")["absenceDescription"]);
            DataRow next = TestDatabase.WorkResume(logic, employee, "2026-03-10");
            Assert.Equal(("", "White", "Black"), (next["absenceDescription"], next["backColor"], next["textColor"]));
        }

        /// <summary>With extraHoursDiscountTolerancePeriod, time earned inside the entry and exit tolerances is not extra</summary>
        [Theory]
        [InlineData("08:50 13:00 14:00 18:10", "00:00")]   // inside the tolerances: discounted
        [InlineData("08:30 13:00 14:00 18:30", "00:30")]   // beyond them: the tolerance periods are removed
        public void ExtraHoursInsideTheTolerancesDoNotCount(string movements, string extraHours)
        {
            // Each check-in and check-out comes against a 15-minute tolerance. 08:50 and 18:10
            // earn 10 + 10 minutes, all discounted; 08:30 and 18:30 earn 30 + 30 minus 15 + 15,
            // giving 00:30.
            var logic = TestDatabase.NewLogic("extraHoursDiscountTolerancePeriod = true");
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", movements));

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-03");

            Assert.Equal(extraHours, Convert.ToDateTime(TestDatabase.WorkResume(logic, employee, "2026-03-02")["extraHours"]).ToString("HH:mm"));
        }

        /// <summary>With movementsInBreakToleranceCountToWork, only a break overrun within the break's tolerance counts as worked</summary>
        [Fact]
        public void BreakOverrunBeyondItsToleranceIsNotWorked()
        {
            var logic = TestDatabase.NewLogic("movementsInBreakToleranceCountToWork = true");
            // The 14:30 return is 30 minutes past the break and beyond its 15-minute tolerance.
            // Worked time is 09:00-13:00 plus 14:30-18:00, giving 07:30.
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", "09:00 13:00 14:30 18:00"));

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-03");

            Assert.Equal("07:30", Convert.ToDateTime(TestDatabase.WorkResume(logic, employee, "2026-03-02")["efectiveWorkHours"]).ToString("HH:mm"));
        }

        /// <summary>Once the week's extra hours reach maxExtraHoursWeek, a day's extra hours are none, not negative</summary>
        [Fact]
        public void ExtraHoursBeyondAnExceededWeekMaximumAreNone()
        {
            // Monday's 09:00-20:00 with the break is 10 hours, so 2 are extra. It is stored first
            // under the default parameters.
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", "09:00 13:00 14:00 20:00"), ("2026-03-03", "09:00 13:00 14:00 19:00"));
            TestDatabase.Recalculate(TestDatabase.NewLogic(), employee, "2026-03-02", "2026-03-03");
            // NewLogic replaces the Parameters row, so the weekly maximum only applies to the
            // Tuesday recalculation. Tuesday's 1 extra hour then exceeds a week that already holds
            // 2.
            var logic = TestDatabase.NewLogic("maxExtraHoursWeek = 1");

            TestDatabase.Recalculate(logic, employee, "2026-03-03", "2026-03-04");

            // The date is compared too, so a negative value cannot pass as an hour of an earlier
            // day.
            Assert.Equal("2000-01-01 00:00", Convert.ToDateTime(TestDatabase.WorkResume(logic, employee, "2026-03-03")["extraHours"]).ToString("yyyy-MM-dd HH:mm"));
        }

        /// <summary>Spreading the missing hours over the day's movements leaves the schedule's break as it is</summary>
        [Fact]
        public void MissingHoursLeaveTheScheduleBreakAsItIs()
        {
            var logic = TestDatabase.NewLogic();
            // 09:00-10:00, 12:00-13:00 and 14:00-18:00 make 6 hours, leaving 120 minutes missing.
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", "09:00 10:00 12:00 13:00 14:00 18:00"));
            // The day is computed directly so that info can be inspected after ResumeWorkHours.
            // Single expects exactly one entry for the one employee.
            var info = logic.Core.BuildEmployeesDataToWorkResume("'" + employee + "'", TestDatabase.Date("2026-03-02"), TestDatabase.Date("2026-03-03"), false).Single();

            logic.Core.ResumeWorkHours(info, TestDatabase.Date("2026-03-02"), false, false);

            Assert.Equal("cbb 120", Absences(employee));
            Assert.Equal(TestDatabase.Date("2026-03-02 13:00"), info.ListSchedules[0].SchedulesDto.BreaksList[0].EntryHour);
        }

        /// <summary>Each type takes up to its hours (0: the rest) in order; with weekend types, Saturdays use them; a recalculation replaces them</summary>
        [Fact]
        public void ExtraHoursOfTheDayAreStoredByType()
        {
            var logic = TestDatabase.NewLogic();
            // Monday is 5 + 5.5 = 10.5 hours, 2.5 of them extra: A takes 1, B the remaining 1.5.
            // Saturday, March 7, has 2 hours, all on the weekend type W.
            string employee = TestDatabase.AddEmployeeWithMovements(null, "13:00", 2026, 3, ("2026-03-02", "08:00 13:00 14:00 19:30"), ("2026-03-07", "09:00 11:00"));
            // the employee's own types (the general ones are removed at the end, as other employees would use them)
            TestDatabase.Execute("WITH t AS (INSERT INTO TypeExtraHours (code, numberHours, weekend) VALUES ('A', 1, false), ('B', 0, false), ('W', 0, true) " +
                                 "RETURNING idTypeExtraHours, code, numberHours) " +
                                 "INSERT INTO EmployeesTypeExtraHours (idTypeExtraHours, idEmployees, code, numberHours) SELECT idTypeExtraHours, @id, code, numberHours FROM t",
                DbMethods.P("id", Guid.Parse(employee)));
            // The finally runs even when an assertion fails.
            try
            {
                TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-08");

                Assert.Equal("02 A 1; 02 B 1.5; 07 W 2", ExtraHours(employee));

                // With the exit at 17:00, Monday has no extra hours. Recalculating only Monday
                // must remove its stored rows and keep Saturday's.
                TestDatabase.Execute("UPDATE Moviments SET date = '2026-03-02 17:00' WHERE idEmployee = @id AND date = '2026-03-02 19:30'", DbMethods.P("id", Guid.Parse(employee)));
                TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-03");
                Assert.Equal("07 W 2", ExtraHours(employee));
            }
            finally
            {
                TestDatabase.Execute("WITH e AS (DELETE FROM EmployeesTypeExtraHours WHERE idEmployees = @id RETURNING idTypeExtraHours) " +
                                     "DELETE FROM TypeExtraHours WHERE idTypeExtraHours IN (SELECT idTypeExtraHours FROM e)", DbMethods.P("id", Guid.Parse(employee)));
            }
        }

        private static string ExtraHours(string employee)
        {
            // string_agg gives NULL with no rows, which ToString turns into "".
            return TestDatabase.Query("SELECT string_agg(to_char(e.date, 'DD') || ' ' || t.code || ' ' || e.quantity, '; ' ORDER BY e.date, t.code) " +
                                      "FROM ExtraHours e JOIN TypeExtraHours t ON t.idTypeExtraHours = e.idTypeExtraHour WHERE e.idEmployee = @id",
                DbMethods.P("id", Guid.Parse(employee))).Rows[0][0].ToString();
        }

        private static string Absences(string employee)
        {
            // Reason is the last three characters of the reason id, followed by the absence in
            // minutes.
            return string.Join("; ", TestDatabase.Query("SELECT right(reason::text, 3) || ' ' || (hours * 60 + minutes) FROM Absences WHERE idEmployees = @id ORDER BY startDate",
                DbMethods.P("id", Guid.Parse(employee))).Rows.Cast<DataRow>().Select(row => row[0].ToString()));
        }
    }
}
