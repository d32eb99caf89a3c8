/*
 * Checks the program's Core against holidays this test writes straight into the Holidays table. It
 * checks whether a date is a holiday for an employee and whether it is a half day, following the
 * employee's work city and ignoreHolidays. It also checks how GetDayOfWeek reports a holiday date.
 */
using System;
using Xunit;

namespace time.track.logic.tests
{
    public class HolidaysTests
    {
        private const string AllCities = "34e64f4f-07a3-4723-a660-27a1eef32f0d";

        private static void AddHoliday(string day, string city, bool halfDay = false)
        {
            // Stores the date split into day, month and year columns; city must parse as a Guid or
            // Guid.Parse throws.
            DateTime date = TestDatabase.Date(day);
            TestDatabase.Execute("INSERT INTO Holidays (name, day, month, year, holidayCity, halfDay) VALUES ('Test', @d, @m, @y, @c, @h)",
                DAL.DbMethods.P("d", date.Day), DAL.DbMethods.P("m", date.Month), DAL.DbMethods.P("y", date.Year),
                DAL.DbMethods.P("c", Guid.Parse(city)), DAL.DbMethods.P("h", halfDay));
        }

        [Fact]
        public void HolidaysAreNationalOrOfTheEmployeesWorkCityAndNotForWhoIgnoresThem()
        {
            // A fresh random city, so the holiday of 2025-10-07 can match only inCity.
            string city = Guid.NewGuid().ToString();
            AddHoliday("2025-10-06", AllCities);
            AddHoliday("2025-10-07", city);
            AddHoliday("2025-10-08", AllCities, halfDay: true);
            string inCity = TestDatabase.AddEmployee($"workCity = '{city}'");
            string elsewhere = TestDatabase.AddEmployee();
            string ignoring = TestDatabase.AddEmployee("ignoreHolidays = true");
            var core = TestDatabase.NewLogic().Core;

            // The AllCities holiday holds for an employee with no work city set; the tuple reads
            // (holiday, half day), as the halfDay row of 2025-10-08 shows below.
            Assert.Equal((true, false), core.VerifyHolidaysWithHalfDay(TestDatabase.Date("2025-10-06"), elsewhere));
            Assert.True(core.VerifyHolidays(TestDatabase.Date("2025-10-07"), inCity));
            Assert.False(core.VerifyHolidays(TestDatabase.Date("2025-10-07"), elsewhere));
            Assert.Equal((true, true), core.VerifyHolidaysWithHalfDay(TestDatabase.Date("2025-10-08"), inCity));
            // ignoreHolidays makes even the AllCities date a normal day.
            Assert.False(core.VerifyHolidays(TestDatabase.Date("2025-10-06"), ignoring));
            Assert.False(core.VerifyHolidays(TestDatabase.Date("2025-10-09"), elsewhere));
        }

        [Fact]
        public void DayOfWeekIsHolidayUnlessHolidaysAreNormalDays()
        {
            AddHoliday("2025-10-13", AllCities);
            string employee = TestDatabase.AddEmployee();

            Assert.Equal("Fer", TestDatabase.NewLogic().Core.GetDayOfWeek(employee, TestDatabase.Date("2025-10-13")));
            // Same employee and date; only the Parameters flag differs, and it changes the text
            // GetDayOfWeek returns.
            Assert.Equal("Seg", TestDatabase.NewLogic("holidayAsNormalDayIfEmployeeHasSchedule = true").Core.GetDayOfWeek(employee, TestDatabase.Date("2025-10-13")));
        }
    }
}
