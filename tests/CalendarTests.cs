/*
 * Checks the calendar days built for two employees from 3 to 9 March 2025 against a city holiday,
 * a vacation day, an absence, a weekend and schedule colours set up in the test database.
 */
using System;
using System.Linq;
using time.track.logic.Objects;
using Xunit;

namespace time.track.logic.tests
{
    public class CalendarTests
    {
        [Fact]
        public void CalendarGivesEachDaysScheduleColoursHolidayVacationsAndAbsences()
        {
            string city = Guid.NewGuid().ToString();
            // The holiday on 4 March is tied to the new city only, so it should affect just the
            // employee whose work city is that city.
            TestDatabase.Execute("INSERT INTO Holidays (name, day, month, year, holidayCity) VALUES ('Regional', 4, 3, 2025, @c)", DAL.DbMethods.P("c", Guid.Parse(city)));
            string employee = TestDatabase.AddEmployee($"workCity = '{city}'");
            string schedule = TestDatabase.AddSchedule("09:00", "18:00", "08:00", "color = 'Yellow', textColor = 'Navy'");
            TestDatabase.SetMonthSchedule(employee, 2025, 3, schedule);
            TestDatabase.Execute("INSERT INTO Vacations (idEmployees, startDate, endDate) VALUES (@e, '2025-03-05', '2025-03-05 23:59:59'); " +
                                 "INSERT INTO Absences (idEmployees, startDate, endDate, hours, reason) VALUES (@e, '2025-03-06 09:00', '2025-03-06 11:00', 2, @r)",
                DAL.DbMethods.P("e", Guid.Parse(employee)), DAL.DbMethods.P("r", Guid.Parse(TestDatabase.Fault)));
            string other = TestDatabase.AddEmployee();
            var logic = TestDatabase.NewLogic();

            // Employee ids are passed as one comma-separated string.
            var all = new EmployeesCalendar(logic).GetListEmployeesCalendar(employee + "," + other, TestDatabase.Date("2025-03-03"), TestDatabase.Date("2025-03-09"));

            Assert.Equal(12, all.Count);
            var days = all.Where(d => d.IdEmployees == employee).ToList();
            // The second employee is not given that work city, so 4 March is not a holiday for
            // them.
            Assert.False(all.Single(d => d.IdEmployees == other && d.Date == TestDatabase.Date("2025-03-04")).IsHoliday);
            // Days are indexed from Monday 3 March: [1] is the holiday, [2] the vacation, [3] the
            // absence and [5] Saturday 8 March.
            var normal = days[0];
            Assert.Equal(("09:00 - 18:00", "Yellow", "Navy", false), (normal.ScheduleInfo, normal.BackColor, normal.TextColor, normal.IsHoliday));
            Assert.True(days[1].IsHoliday);
            Assert.Equal(logic.Parameters.ParametersDto.HolidaysBackColor, days[1].BackColor);
            Assert.True(days[2].OnVacations);
            Assert.Equal(logic.Parameters.ParametersDto.VacationsBackColor, days[2].BackColor);
            Assert.True(days[3].OnAbsences);
            Assert.Equal(("Falta", "LightPink"), (days[3].ListAbsences.Single().ReasonName, days[3].BackColor));
            Assert.True(days[5].IsWeekend);
            // The Saturday shows the Resx.WithoutSchedule text and the same value as the default
            // WeekendsBackColor.
            Assert.Equal(("Sem horário", "LightGray"), (days[5].ScheduleInfo, days[5].BackColor));
        }
    }
}
