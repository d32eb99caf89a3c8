/*
 * Checks the hours package balances left after recalculating a week-scheduled and a
 * month-scheduled employee who both work over their minimum.
 */
using System;
using Xunit;

namespace time.track.logic.tests
{
    /// <summary>The hours package (bank of hours) of a week schedule and of a month-exempt schedule</summary>
    public class HoursPackageTests
    {
        private static string Balances(string employee)
        {
            // Lists the days of HoursPackageResume with a nonzero total, then the months of
            // HoursPackage, each as "number value" joined by "; ".
            var resume = TestDatabase.Query($"SELECT string_agg(day || ' ' || total, '; ' ORDER BY day) FROM HoursPackageResume WHERE idEmployee = '{employee}' AND total <> 0");
            var package = TestDatabase.Query($"SELECT string_agg(month || ' ' || balance, '; ' ORDER BY month) FROM HoursPackage WHERE idEmployee = '{employee}'");
            return resume.Rows[0][0] + " | " + package.Rows[0][0];
        }

        [Fact]
        public void WeekAndMonthSchedulesGiveTheirBalance()
        {
            var logic = TestDatabase.NewLogic();
            const string NineHours = "09:00 13:00 14:00 19:00";
            // 2001-01-02 16:00 is 40 hours past the 2001-01-01 base that Time uses; five days of
            // 09-13 and 14-19 make 45 hours.
            string week = TestDatabase.AddEmployeeWithMovements("weekSchedule = true, minWeekWorkHours = '2001-01-02 16:00'", "13:00", 2026, 4,
                ("2026-04-13", NineHours), ("2026-04-14", NineHours), ("2026-04-15", NineHours), ("2026-04-16", NineHours), ("2026-04-17", NineHours));
            string month = TestDatabase.AddEmployeeWithMovements("monthIsento = true, minMonthWorkHours = '2001-01-01 16:00'", "13:00", 2026, 2,
                ("2026-02-02", NineHours), ("2026-02-03", NineHours));

            TestDatabase.Recalculate(logic, week, "2026-04-13", "2026-04-20");
            TestDatabase.Recalculate(logic, month, "2026-02-02", "2026-02-04");

            // 45 - 40 = 5 hours, or 300, booked on day 19 (the Sunday closing the week) and in
            // month 4; the month case gives 18 - 16 = 2 hours, or 120, on February 28.
            Assert.Equal("19 300 | 4 300", Balances(week));
            Assert.Equal("28 120 | 2 120", Balances(month));
        }
    }
}
