/*
 * Checks how a Schedules object finds the schedule of an employee's day. It can come from the
 * MonthSchedules row, from a SchedulesChanges row that replaces it, or from school schedule
 * scales. When the month has no row it comes from a service scale, and for a time of day from the
 * schedule window that holds it. Each test writes its rows through TestDatabase, then builds
 * Schedules directly or through BuildEmployeesDataToWorkResume and reads SchedulesDto and
 * GetStartStopSchedule.
 */
using System;
using System.Linq;
using Xunit;

namespace time.track.logic.tests
{
    public class SchedulesTests
    {
        [Fact]
        public void ScheduleOfADayComesFromTheMonthScheduleWithItsBreaks()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployee();
            string schedule = TestDatabase.AddSchedule("09:00", "18:00", "08:00");
            TestDatabase.AddBreak(schedule, "13:00", "14:00", "01:00");
            TestDatabase.SetMonthSchedule(employee, 2026, 3, schedule);

            // The flags (true, true, false, false) go with whole dates here, (false, false, true,
            // true) with times of day in the other tests.
            var day = new Schedules(logic, employee, TestDatabase.Date("2026-03-02"), true, true, false, false);
            // 2026-03-07 is a Saturday, which SetMonthSchedule gives the empty schedule.
            var weekend = new Schedules(logic, employee, TestDatabase.Date("2026-03-07"), true, true, false, false);

            Assert.True(day.SchedulesDto.EmployeeHasSchedule);
            Assert.Equal(schedule, day.SchedulesDto.IdSchedules.ToString());
            Assert.Equal(TestDatabase.Date("2026-03-02 09:00"), day.SchedulesDto.EntryHourDate);
            // 18:00 plus the 15 minutes AddSchedule puts in stopExitHour.
            Assert.Equal(TestDatabase.Date("2026-03-02 18:15"), day.SchedulesDto.StopExitHourDate);
            Assert.Single(day.SchedulesDto.BreaksList);
            Assert.Equal(TestDatabase.Date("2026-03-02 13:00"), day.SchedulesDto.BreaksList[0].EntryHour);
            Assert.Equal(TimeSpan.FromHours(1), day.SchedulesDto.BreaksList[0].TsDuration);
            Assert.Equal("09:00 - 18:00", day.GetStartStopSchedule());
            Assert.False(weekend.SchedulesDto.EmployeeHasSchedule);
            // The text given for a day without a schedule.
            Assert.Equal("Sem horário", weekend.GetStartStopSchedule());
        }

        [Fact]
        public void ScheduleChangeAndSchoolScheduleTakeThePlaceOfTheMonthSchedule()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployee();
            string schedule = TestDatabase.AddSchedule("09:00", "18:00", "08:00");
            // Entry and exit of 00:00 with 07:30 of minimum work; GetStartStopSchedule shows this
            // schedule by its minimum hours instead of a span.
            string isento = TestDatabase.AddSchedule("00:00", "00:00", "07:30", "isento = true");
            TestDatabase.SetMonthSchedule(employee, 2026, 3, schedule);
            // Only 2026-03-03 is changed; the day, month and year columns repeat the date.
            TestDatabase.Execute("INSERT INTO SchedulesChanges (date, idEmployee, idScheduleAfter, day, month, year) VALUES ('2026-03-03', @e, @s, 3, 3, 2026)",
                DAL.DbMethods.P("e", Guid.Parse(employee)), DAL.DbMethods.P("s", Guid.Parse(isento)));
            string student = TestDatabase.AddEmployee();
            string morning = Guid.NewGuid().ToString(), afternoon = Guid.NewGuid().ToString();
            // The student has no month schedule; two periods are listed comma separated for
            // Monday, in a scale running from January through June.
            TestDatabase.Execute("INSERT INTO SchoolSchedules (idSchoolSchedules, name, startTime, endTime) VALUES (@m, 'M', '08:00', '10:00'), (@a, 'A', '11:00', '12:30'); " +
                                 "INSERT INTO SchoolSchedulesScales (idEmployees, name, startDate, endDate, mondaySchoolSchedules) VALUES (@e, 'School', '2026-01-01', '2026-06-30', @list)",
                DAL.DbMethods.P("m", Guid.Parse(morning)), DAL.DbMethods.P("a", Guid.Parse(afternoon)), DAL.DbMethods.P("e", Guid.Parse(student)),
                DAL.DbMethods.P("list", morning + "," + afternoon));

            // Same month schedule but no change row, the contrast in the
            // BuildEmployeesDataToWorkResume check.
            string other = TestDatabase.AddEmployee();
            TestDatabase.SetMonthSchedule(other, 2026, 3, schedule);

            var changed = new Schedules(logic, employee, TestDatabase.Date("2026-03-03"), true, true, false, false);
            var school = new Schedules(logic, student, TestDatabase.Date("2026-03-02"), true, true, false, false);
            // 09:30 falls between the two school periods and still resolves to the school
            // schedule.
            var schoolMovement = new Schedules(logic, student, TestDatabase.Date("2026-03-02 09:30"), false, false, true, true);
            // Ids go as a quoted, comma separated list; ListSchedules[0] is 2026-03-03 for both
            // employees.
            var built = logic.Core.BuildEmployeesDataToWorkResume($"'{employee}','{other}'", TestDatabase.Date("2026-03-03"), TestDatabase.Date("2026-03-04"), false);

            Assert.Equal(isento, changed.SchedulesDto.IdSchedules.ToString());
            Assert.True(changed.SchedulesDto.ChangedSchedule);
            Assert.Equal("Isento 07:30", changed.GetStartStopSchedule());
            Assert.True(school.SchedulesDto.SchoolSchedule);
            // 2 hours of the first period plus 1.5 of the second; the span shown runs from the
            // first start to the last end.
            Assert.Equal(TimeSpan.FromHours(3.5), school.SchedulesDto.TsExpectedWorkHours);
            Assert.Equal("08:00 - 12:30", school.GetStartStopSchedule());
            Assert.True(schoolMovement.SchedulesDto.SchoolSchedule);
            // only the employee of the change has the day's schedule changed
            Assert.Equal(new[] { (employee, true), (other, false) }.OrderBy(x => x.Item1),
                built.Select(x => (x.Employee.IdEmployees.ToString(), x.ListSchedules[0].SchedulesDto.ChangedSchedule)).OrderBy(x => x.Item1));
        }

        /// <summary>A movement belongs to the day whose schedule window holds it: today's, or tomorrow's when its window starts the day before</summary>
        [Fact]
        public void MovementIsResolvedToTheScheduleWhoseWindowHoldsIt()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployee();
            // With startPreviousDay and hourToChangeDay 20:00, each day's window opens at 20:00
            // the day before.
            TestDatabase.SetMonthSchedule(employee, 2026, 3, TestDatabase.AddSchedule("09:00", "18:00", "08:00", "hourToChangeDay = '2001-01-01 20:00', startPreviousDay = true"));

            var today = new Schedules(logic, employee, TestDatabase.Date("2026-03-02 10:00"), false, false, true, true);
            var tomorrow = new Schedules(logic, employee, TestDatabase.Date("2026-03-02 21:00"), false, false, true, true);

            // 10:00 lies in the window opened at 2026-03-01 20:00, so the day stays 2026-03-02.
            Assert.Equal((TestDatabase.Date("2026-03-02"), TestDatabase.Date("2026-03-01 20:00"), TestDatabase.Date("2026-03-02 09:00")),
                (today.SchedulesDto.Date, today.SchedulesDto.StartOfDay, today.SchedulesDto.EntryHourDate));
            Assert.True(tomorrow.SchedulesDto.EmployeeHasSchedule);
            // 21:00 is past 20:00, so it falls in the window of 2026-03-03, a Tuesday with the
            // schedule.
            Assert.Equal((TestDatabase.Date("2026-03-03"), TestDatabase.Date("2026-03-03 09:00")), (tomorrow.SchedulesDto.Date, tomorrow.SchedulesDto.EntryHourDate));
        }

        [Fact]
        public void ServiceScaleGivesTheScheduleOfItsWeekdaysWhenTheMonthHasNone()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployee();
            string schedule = TestDatabase.AddSchedule("07:00", "15:00", "08:00");
            // seg is the only weekday flag set on the scale, and the employee has no
            // MonthSchedules row for May.
            TestDatabase.Execute("INSERT INTO ScalesServicesSchedules (idScaleService, idSchedule, seg) VALUES (@scale, @s, true); " +
                                 "INSERT INTO EmployeesScalesServices (idEmployee, idScaleService) VALUES (@e, @scale)",
                DAL.DbMethods.P("s", Guid.Parse(schedule)), DAL.DbMethods.P("e", Guid.Parse(employee)), DAL.DbMethods.P("scale", Guid.NewGuid()));

            var info = logic.Core.BuildEmployeesDataToWorkResume("'" + employee + "'", TestDatabase.Date("2026-05-04"), TestDatabase.Date("2026-05-06"), false);

            // 2026-05-04 is a Monday and gets the scale's schedule; 2026-05-05, a Tuesday, gets
            // none.
            Assert.Equal(schedule, info.Single().ListSchedules[0].SchedulesDto.IdSchedules.ToString());
            Assert.Equal("07:00 - 15:00", info.Single().ListSchedules[0].GetStartStopSchedule());
            Assert.False(info.Single().ListSchedules[1].SchedulesDto.EmployeeHasSchedule);
        }
    }
}
