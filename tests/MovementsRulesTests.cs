using System;
using System.Data;
using System.Linq;
using time.track.logic.DAL;
using Xunit;

namespace time.track.logic.tests
{
    /// <summary>
    /// Rules of the steps before the day is saved (exempt week and month checks, automatic exit, vacations, breaks, exceptions,
    /// movements recalculated), through the recalculation of the days. Movements are times of day that alternate entry and exit.
    /// </summary>
    public class MovementsRulesTests
    {
        /// <summary>
        /// Type id of task entries. Movements shows only its first eight characters.
        /// </summary>
        private const string TaskEntry = "9143b070-d77b-4109-9998-0f3fa0d3e3f6";

        /// <summary>
        /// A past week of a week-exempt schedule (weekHours: 40 or 37.5 hours): short of its hours gets the faults, over them the extra hours on its last day;
        /// the days whose faults the check rewrote show them
        /// </summary>
        [Theory]
        [InlineData("16:00", 6, 600, 0, "; ; ; Falta 02:00; Falta 08:00")]
        [InlineData("13:30", 6, 450, 0, "; ; ; ; Falta 07:30")]  // up to 7.5 hours a day
        [InlineData("16:00", 8, 0, 0, "; ; ; ; ")]
        [InlineData("16:00", 9, 0, 5, "; ; ; ; ")]
        public void WeekExemptScheduleShortGetsFaultsAndOverGetsExtraHours(string weekHours, int hoursADay, int faultMinutes, int extraHours, string texts)
        {
            var logic = TestDatabase.NewLogic("addAbsencesAndExtraHoursInExemptSchedules = true");
            // Each day runs from 09:00 to 9 + hoursADay. With 6, the week has 30 hours: 600
            // minutes short of 40, or 450 short of 37.5. With 9, it has 45 hours, 5 over.
            string employee = TestDatabase.AddEmployeeWithMovements($"isento = true, weekSchedule = true, minWeekWorkHours = '2001-01-02 {weekHours}'", null, 2026, 3,
                Days("2026-03-02", 5, "09:00 " + (9 + hoursADay) + ":00"));

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-09");

            // Faults fill back from Friday, at most a day's hours each, so 600 is Friday 08:00
            // plus Thursday 02:00.
            Assert.Equal(faultMinutes, FaultMinutes(employee));
            // Extra hours go on Friday 6 March, and the next line checks that no other day has
            // any.
            Assert.Equal(extraHours, Number($"SELECT COALESCE(SUM(quantity), 0) FROM ExtraHours WHERE idEmployee = '{employee}' AND date = '2026-03-06'"));
            Assert.Equal(extraHours, Number($"SELECT COALESCE(SUM(quantity), 0) FROM ExtraHours WHERE idEmployee = '{employee}'"));
            Assert.Equal(texts, AbsenceTexts(logic, employee, "2026-03-02", 5)); // after the first calculation, as Absences holds them
        }

        /// <summary>
        /// A past month of a month-exempt schedule (40 hours, worked only its last week) short of its hours gets the faults, unless within the tolerance;
        /// the days whose faults the check rewrote show them
        /// </summary>
        [Theory]
        [InlineData(8, "00:00", 0, "; ; ; ; ")]
        [InlineData(7, "00:00", 300, "; ; Falta 01:00; Falta 02:00; Falta 02:00")]
        [InlineData(7, "06:00", 0, "; ; ; ; ")]
        public void MonthExemptScheduleShortOfItsHoursGetsFaults(int hoursADay, string tolerance, int faultMinutes, string texts)
        {
            var logic = TestDatabase.NewLogic("addAbsencesAndExtraHoursInExemptSchedules = true");
            // Forty hours in the month, but only the last week of February is worked. At 7 hours a
            // day that gives 35, 300 minutes short, spread as 01:00, 02:00 and 02:00. A 6-hour
            // tolerance covers it.
            string employee = TestDatabase.AddEmployeeWithMovements($"isento = true, monthIsento = true, minMonthWorkHours = '2001-01-02 16:00', toleranceMonthIsento = '2001-01-01 {tolerance}'", null,
                2026, 2, Days("2026-02-23", 5, "09:00 " + (9 + hoursADay) + ":00"));

            TestDatabase.Recalculate(logic, employee, "2026-02-23", "2026-03-01");

            Assert.Equal(faultMinutes, FaultMinutes(employee));
            Assert.Equal(texts, AbsenceTexts(logic, employee, "2026-02-23", 5));
        }

        /// <summary>An open day gets the schedule's automatic exit once; an open task is closed a second before it</summary>
        [Fact]
        public void OpenDayGetsItsAutomaticExitOnceAndAnOpenTaskItsClose()
        {
            var logic = TestDatabase.NewLogic("automaticOutOnDayEnd = true, automaticCloseTask = true");
            string day = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3, ("2026-03-02", "09:00"));
            string task = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3);
            TestDatabase.AddMovement(task, "2026-03-02 09:00", TaskEntry, "100");

            // Two runs over the same day must still leave a single automatic exit and a single
            // task close.
            for (int run = 0; run < 2; run++)
            {
                TestDatabase.Recalculate(logic, day, "2026-03-02", "2026-03-03", true);
                TestDatabase.Recalculate(logic, task, "2026-03-02", "2026-03-03", true);
            }

            // 18:00 is the automatic exit. The task closes at 17:59:59, a second earlier, with its
            // work code.
            Assert.Equal("09:00:00 3f9c4a52 0; 18:00:00 15fdeb65 0", Movements(day));
            Assert.Equal("09:00:00 9143b070 100; 17:59:59 414bd01e 100; 18:00:00 15fdeb65 0", Movements(task));
        }

        /// <summary>
        /// With recalcMovements the day's attendance movements alternate entry and exit (task movements keep theirs), and every employee comes back
        /// (also one whose open day has only task movements)
        /// </summary>
        [Fact]
        public void RecalcMovementsRetypesTheDayAndReturnsEveryEmployee()
        {
            var logic = TestDatabase.NewLogic("automaticOutOnDayEnd = true");
            string retyped = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3, ("2026-03-02", "09:00"), ("2026-03-03", "09:00"));
            string other = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3);
            TestDatabase.AddMovement(other, "2026-03-02 10:00", TaskEntry, "100");
            // A task management id on all of its movements leaves this employee with only task
            // movements, and it must still come back.
            TestDatabase.Execute($"UPDATE Moviments SET idTaskManagement = gen_random_uuid() WHERE idEmployee = '{other}'");
            foreach (string time in new[] { "13:00", "18:00" })
                TestDatabase.AddMovement(retyped, "2026-03-02 " + time, TestDatabase.Entry);
            TestDatabase.AddMovement(retyped, "2026-03-02 14:00", TestDatabase.Exit);
            TestDatabase.AddMovement(retyped, "2026-03-02 10:00", TaskEntry, "100");
            // The second day's 09:00 is stored as an exit, yet it is expected back with the same
            // type as the first day's opening 09:00.
            TestDatabase.Execute($"UPDATE Moviments SET movimentType = '{TestDatabase.Exit}' WHERE idEmployee = '{retyped}' AND date = '2026-03-03 09:00'");

            // The last argument asks for the retyping. Ids go quoted and comma-separated.
            var infos = logic.Core.BuildEmployeesDataToWorkResume($"'{retyped}','{other}'", TestDatabase.Date("2026-03-02"), TestDatabase.Date("2026-03-04"), true);

            // The return order is not fixed, so both sides are sorted.
            Assert.Equal(new[] { retyped, other }.OrderBy(x => x), infos.Select(x => x.Employee.IdEmployees.ToString()).OrderBy(x => x));
            // The 10:00 task movement keeps its type and code, while 09:00, 13:00, 14:00 and 18:00
            // alternate whatever types were stored.
            Assert.Equal("09:00:00 3f9c4a52 0; 10:00:00 9143b070 100; 13:00:00 0570cc01 0; 14:00:00 3f9c4a52 0; 18:00:00 0570cc01 0; " +
                         "09:00:00 3f9c4a52 0; 18:00:00 15fdeb65 0", Movements(retyped));
            // The range ends on 4 March, so the last schedule's day after is that date, with the
            // same schedule id.
            var lastDay = infos[0].ListSchedules.Last();
            Assert.Equal((TestDatabase.Date("2026-03-04"), lastDay.SchedulesDto.IdSchedules), (lastDay.SchedulesDayAfter.Date, lastDay.SchedulesDayAfter.IdSchedules));
        }

        /// <summary>A whole vacation day with movements is computed as worked; without movements, or a half vacation day, it stays vacations</summary>
        [Fact]
        public void VacationDayWithMovementsIsComputedAsWorked()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3, ("2026-03-03", "09:00 18:00"), ("2026-03-05", "14:00 18:00"));
            // Tuesday is a whole vacation day worked 09:00–18:00. Wednesday is a whole one without
            // movements, and Thursday is half a day with afternoon movements.
            TestDatabase.Execute("INSERT INTO Vacations (idEmployees, startDate, endDate, numberDays) VALUES (@e, '2026-03-03', '2026-03-03 23:59:59', 1), " +
                                 "(@e, '2026-03-04', '2026-03-04 23:59:59', 1), (@e, '2026-03-05 09:00', '2026-03-05 13:00', 0.5)", DbMethods.P("e", Guid.Parse(employee)));

            TestDatabase.Recalculate(logic, employee, "2026-03-03", "2026-03-06");

            // The worked vacation day counts 8 hours and stops being vacation.
            Assert.Equal((false, "08:00"), Resume(logic, employee, "2026-03-03", "isOnVacancies"));
            Assert.Equal((true, "00:00"), Resume(logic, employee, "2026-03-04", "isOnVacancies"));
            Assert.True(Resume(logic, employee, "2026-03-05", "isOnVacancies").Item1);
        }

        /// <summary>A break marked to process time and movements gets its exit and entry when the employee did not mark them (not counted as break time)</summary>
        [Fact]
        public void BreakMarkedToProcessGetsItsMovements()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3, ("2026-03-02", "09:00 18:00"), ("2026-03-03", "09:00 13:00 14:00 18:00"));
            string schedule = TestDatabase.Query($"SELECT day2 FROM MonthSchedules WHERE idEmployee = '{employee}'").Rows[0][0].ToString();
            // The break goes on the schedule read from day2.
            TestDatabase.AddBreak(schedule, "13:00", "14:00", "01:00", "proccessTimeAndMovs = true");

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-04");

            foreach (string day in new[] { "2026-03-02", "2026-03-03" })
            {
                DataRow resume = TestDatabase.WorkResume(logic, employee, day);
                // Both days count 8 hours with no extra hours, whether the 13:00–14:00 break was
                // marked or filled in.
                Assert.Equal(("08:00", "00:00"), (Hours(resume["efectiveWorkHours"]), Hours(resume["extraHours"])));
            }
            // Only the day with marked 13:00 and 14:00 movements shows break time. The filled-in
            // break is not counted as break.
            Assert.Equal(("00:00", "01:00"), (Hours(TestDatabase.WorkResume(logic, employee, "2026-03-02")["breakHours"]), Hours(TestDatabase.WorkResume(logic, employee, "2026-03-03")["breakHours"])));
        }

        /// <summary>The day has exceptions when its movements don't pair as entry and exit or it has untreated rows of Exceptions</summary>
        [Fact]
        public void DayExceptionsAreUnpairedMovementsOrUntreatedExceptions()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployeeWithMovements(null, null, 2026, 3, ("2026-03-02", "09:00 18:00"), ("2026-03-03", "09:00"), ("2026-03-04", "09:00 18:00"), ("2026-03-05", "09:00 18:00"));
            // The untreated row on the 4th marks that day, and the treated one on the 5th doesn't.
            TestDatabase.Execute("INSERT INTO Exceptions (date, idEmployee, day, month, year, trated) VALUES ('2026-03-04 09:00', @e, 4, 3, 2026, false), ('2026-03-05 09:00', @e, 5, 3, 2026, true)",
                DbMethods.P("e", Guid.Parse(employee)));

            TestDatabase.Recalculate(logic, employee, "2026-03-02", "2026-03-06");

            // The 2nd is paired, the 3rd has a lone movement, the 4th an untreated row and the 5th
            // only a treated one.
            Assert.Equal("0 1 1 0", string.Join(" ", new[] { "02", "03", "04", "05" }.Select(d => TestDatabase.WorkResume(logic, employee, "2026-03-" + d)["hasExceptions"])));
        }

        private static (string, string)[] Days(string first, int count, string movements)
        {
            // Consecutive calendar days, weekends included, so five from a Monday give Monday to
            // Friday.
            return Enumerable.Range(0, count).Select(i => (TestDatabase.Date(first).AddDays(i).ToString("yyyy-MM-dd"), movements)).ToArray();
        }

        /// <summary>The stored absence texts of count days from the first</summary>
        private static string AbsenceTexts(Logic logic, string employee, string first, int count)
        {
            // Days is used here only for its dates.
            return string.Join("; ", Days(first, count, null).Select(day => TestDatabase.WorkResume(logic, employee, day.Item1)["absenceDescription"]));
        }

        private static int FaultMinutes(string employee)
        {
            // COALESCE gives 0 instead of NULL when there are no faults, since Convert.ToDecimal
            // can't take DBNull.
            return (int)Number($"SELECT COALESCE(SUM(hours * 60 + minutes), 0) FROM Absences WHERE idEmployees = '{employee}' AND reason = '{TestDatabase.Fault}'");
        }

        private static decimal Number(string sql)
        {
            return Convert.ToDecimal(TestDatabase.Query(sql).Rows[0][0]);
        }

        /// <summary>The employee's movements: time, start of the type id, work code</summary>
        private static string Movements(string employee)
        {
            // The time drops the date, so days are told apart only by the date order. Type ids
            // must be at least eight characters long.
            return string.Join("; ", TestDatabase.Query($"SELECT date, movimentType, workCode FROM Moviments WHERE idEmployee = '{employee}' ORDER BY date").Rows
                .Cast<DataRow>().Select(r => $"{r[0]:HH:mm:ss} {r[1].ToString().Substring(0, 8)} {r[2]}"));
        }

        private static (bool, string) Resume(Logic logic, string employee, string day, string column)
        {
            DataRow resume = TestDatabase.WorkResume(logic, employee, day);
            return (Convert.ToBoolean(resume[column]), Hours(resume["efectiveWorkHours"]));
        }

        private static string Hours(object value)
        {
            return Convert.ToDateTime(value).ToString("HH:mm");
        }
    }
}
