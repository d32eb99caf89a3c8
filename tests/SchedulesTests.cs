using Xunit;

namespace time.track.logic.tests
{
    public class SchedulesTests
    {
        [Fact]
        public void ScheduleOfADayComesFromTheMonthSchedule()
        {
            var logic = TestDatabase.NewLogic();
            string employee = TestDatabase.AddEmployee();
            string schedule = TestDatabase.AddSchedule("09:00", "18:00", "08:00");
            TestDatabase.AddBreak(schedule, "13:00", "14:00", "01:00");
            TestDatabase.SetMonthSchedule(employee, 2026, 3, schedule);

            var day = new Schedules(logic, employee, TestDatabase.Date("2026-03-02"), true, true, false, false);

            Assert.True(day.SchedulesDto.EmployeeHasSchedule);
            Assert.Equal(schedule, day.SchedulesDto.IdSchedules.ToString());
            Assert.Equal(TestDatabase.Date("2026-03-02 09:00"), day.SchedulesDto.EntryHourDate);
            Assert.Single(day.SchedulesDto.BreaksList);
            Assert.Equal(TestDatabase.Date("2026-03-02 13:00"), day.SchedulesDto.BreaksList[0].EntryHour);
            Assert.Equal("09:00 - 18:00", day.GetStartStopSchedule());
        }
    }
}
