using System;
using System.Data;
using System.Globalization;
using Npgsql;
using time.track.logic.DAL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace time.track.logic.tests
{
    /// <summary>
    /// Each test's own rows in the test database (the README's setup), and the Logic the program creates over them.
    /// Every test makes new employees and schedules; the one Parameters row is reset by NewLogic.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// Ids the tests expect to exist in the test database. The Absences helper tells the three
        /// fault reasons apart by their last three characters ("cbb", "cbc", "cbe"), so those
        /// endings must stay distinct.
        /// </summary>
        public const string BackOfficeUser = "4a4ba34f-3395-4544-843c-db227dd9c1fb";
        public const string EmptySchedule = "0c4ee874-5dfc-4f9d-8b8f-be71e65fb8af";
        public const string Exit = "0570cc01-35b1-4060-a64b-dc047fcb5276";
        /// <summary>
        /// Taken from Oids so that movements are stored with the same entry type the program
        /// compares against.
        /// </summary>
        public static readonly string Entry = Oids.idMovimentTypeEntry.ToString();
        public const string Fault = "64696ecc-4ffd-4e76-b646-67b947444cbb";
        public const string FixedPeriodFault = "64696ecc-4ffd-4e76-b646-67b947444cbc";
        public const string EarlyBreakExitFault = "64696ecc-4ffd-4e76-b646-67b947444cbe";

        /// <summary>
        /// The environment variable, when set, replaces the local default entirely.
        /// </summary>
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("TIMETRACK_CONNECTION") ?? "Host=127.0.0.1;Port=5432;Database=timetrack;Username=timetrack;Password=timetrack";

        /// <summary>
        /// A new DbMethods on every access, so no connection state is shared between calls.
        /// </summary>
        public static DbMethods Db => new DbMethods(ConnectionString);

        /// <summary>The program's Logic after the Parameters row is set back to its defaults and then to "set" (e.g. "automaticOutOnDayEnd = true")</summary>
        public static Logic NewLogic(string set = null)
        {
            // The DELETE and INSERT leave exactly one Parameters row holding the column defaults,
            // so no setting carries over from an earlier test. "set" is spliced in as raw SQL and
            // must be a valid SET list.
            Execute("DELETE FROM Parameters; INSERT INTO Parameters (idParameters) VALUES ('00000000-0000-0000-0000-000000000001');" +
                    (set == null ? "" : "UPDATE Parameters SET " + set + ";"));
            // The Logic is built only after the row has been written.
            return new Logic(ConnectionString, BackOfficeUser);
        }

        public static void Execute(string sql, params NpgsqlParameter[] parameters)
        {
            Db.ExecuteNonQuery(sql, parameters);
        }

        public static DataTable Query(string sql, params NpgsqlParameter[] parameters)
        {
            return Db.ExecuteDataTable(sql, parameters);
        }

        /// <summary>A new employee; "set" gives other columns (e.g. "oneMoveADay = true")</summary>
        public static string AddEmployee(string set = null)
        {
            string id = Guid.NewGuid().ToString();
            // MAX(number) + 1 keeps numbers unique without a sequence. This relies on tests
            // running one at a time, as the assembly attribute makes them; concurrent inserts
            // could read the same MAX.
            Execute("INSERT INTO Employees (idEmployees, number, name) VALUES (@id, (SELECT COALESCE(MAX(number), 0) + 1 FROM Employees), 'Test ' || @id)",
                DbMethods.P("id", Guid.Parse(id)));
            if (set != null)
                Execute("UPDATE Employees SET " + set + " WHERE idEmployees = @id", DbMethods.P("id", Guid.Parse(id)));
            return id;
        }

        /// <summary>A new schedule from entry to exit ("09:00", "18:00") of minWork hours, with 15 minutes of tolerance each side; "set" gives other columns</summary>
        public static string AddSchedule(string entry, string exit, string minWork, string set = null)
        {
            string id = Guid.NewGuid().ToString();
            // All four tolerance columns take the same 15 minutes.
            Execute("INSERT INTO Schedules (idSchedules, name, abbreviation, entryHour, exitHour, minWorkHours, startEntryHour, stopEntryHour, startExitHour, stopExitHour) " +
                    "VALUES (@id, 'Schedule ' || @entry || '-' || @exit, 'S', @e, @x, @m, @t, @t, @t, @t)",
                DbMethods.P("id", Guid.Parse(id)), DbMethods.P("entry", entry), DbMethods.P("exit", exit),
                DbMethods.P("e", Time(entry)), DbMethods.P("x", Time(exit)), DbMethods.P("m", Time(minWork)), DbMethods.P("t", Time("00:15")));
            if (set != null)
                Execute("UPDATE Schedules SET " + set + " WHERE idSchedules = @id", DbMethods.P("id", Guid.Parse(id)));
            return id;
        }

        /// <summary>A break of the schedule: the employee leaves at exit ("13:00") and comes back at entry ("14:00")</summary>
        public static string AddBreak(string idSchedule, string exit, string entry, string duration, string set = null)
        {
            string id = Guid.NewGuid().ToString();
            // The break only belongs to the schedule through the SchedulesBreaks row, so both
            // inserts run in one command.
            Execute("INSERT INTO Breaks (idBreaks, duration, exitHour, entryHour, startEntryHour, stopEntryHour, startExitHour, stopExitHour) " +
                    "VALUES (@id, @d, @x, @e, @t, @t, @t, @t); INSERT INTO SchedulesBreaks (idSchedule, idBreak) VALUES (@s, @id)",
                DbMethods.P("id", Guid.Parse(id)), DbMethods.P("d", Time(duration)), DbMethods.P("x", Time(exit)), DbMethods.P("e", Time(entry)),
                DbMethods.P("t", Time("00:15")), DbMethods.P("s", Guid.Parse(idSchedule)));
            if (set != null)
                Execute("UPDATE Breaks SET " + set + " WHERE idBreaks = @id", DbMethods.P("id", Guid.Parse(id)));
            return id;
        }

        /// <summary>The month's schedule of the employee: idSchedule on Monday to Friday, the empty schedule on weekends</summary>
        public static void SetMonthSchedule(string idEmployee, int year, int month, string idSchedule)
        {
            string columns = "", values = "";
            // Only the month's own days get a column: day1 to day28 up to day31.
            for (int day = 1; day <= DateTime.DaysInMonth(year, month); day++)
            {
                DayOfWeek dayOfWeek = new DateTime(year, month, day).DayOfWeek;
                columns += ", day" + day;
                // Schedule ids are written into the SQL as quoted literals.
                values += ", '" + (dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday ? EmptySchedule : idSchedule) + "'";
            }
            Execute("INSERT INTO MonthSchedules (idEmployee, year, month" + columns + ") VALUES (@id, @y, @m" + values + ")",
                DbMethods.P("id", Guid.Parse(idEmployee)), DbMethods.P("y", year), DbMethods.P("m", month));
        }

        /// <summary>
        /// A new employee with a new 09:00-18:00 schedule of 8 hours ("set" changes it; breakAt adds its break of one hour) on the month's weekdays,
        /// and each day's movements: times that alternate entry and exit
        /// </summary>
        public static string AddEmployeeWithMovements(string set, string breakAt, int year, int month, params (string day, string movements)[] days)
        {
            string employee = AddEmployee();
            string schedule = AddSchedule("09:00", "18:00", "08:00", set);
            if (breakAt != null)
                AddBreak(schedule, breakAt, TimeSpan.Parse(breakAt).Add(TimeSpan.FromHours(1)).ToString(@"hh\:mm"), "01:00");
            SetMonthSchedule(employee, year, month, schedule);
            foreach (var (day, movements) in days)
            {
                // RemoveEmptyEntries makes "" a day without movements. An odd count ends on an
                // entry and leaves the day open, for example "09:00 13:00 14:00".
                string[] times = movements.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < times.Length; i++)
                    AddMovement(employee, day + " " + times[i], i % 2 == 0 ? Entry : Exit);
            }
            return employee;
        }

        public static void AddMovement(string idEmployee, string date, string type, string workCode = "0")
        {
            Execute("INSERT INTO Moviments (idEmployee, date, movimentType, workCode) VALUES (@id, @date, @type, @workCode)",
                DbMethods.P("id", Guid.Parse(idEmployee)), DbMethods.P("date", Date(date)), DbMethods.P("type", Guid.Parse(type)),
                DbMethods.P("workCode", workCode));
        }

        /// <summary>Computes the days [start, end[ of the employee as the program does: BuildEmployeesDataToWorkResume, then ResumeWorkHours for each day</summary>
        public static void Recalculate(Logic logic, string idEmployee, string start, string end, bool recalcMovements = false)
        {
            DateTime startDate = Date(start), endDate = Date(end);
            // The employee id is passed as a quoted SQL list item. The end is exclusive:
            // "2026-03-02" to "2026-03-03" computes March 2 only.
            foreach (EmployeesWorkResumeInformation info in logic.Core.BuildEmployeesDataToWorkResume("'" + idEmployee + "'", startDate, endDate, recalcMovements))
            {
                for (DateTime day = startDate; day < endDate; day = day.AddDays(1))
                    logic.Core.ResumeWorkHours(info, day, false, recalcMovements);
            }
        }

        /// <summary>The stored work resume of the employee on the day</summary>
        public static DataRow WorkResume(Logic logic, string idEmployee, string day)
        {
            // The day runs from midnight to 23:59:59. Only the first row is used, and null means
            // nothing is stored.
            DataTable dt = logic.DbMethods.GetWorkResume(Date(day), Date(day).AddDays(1).AddSeconds(-1), idEmployee);
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        public static DateTime Date(string value)
        {
            // Exact formats only; a bare date parses to midnight.
            return DateTime.ParseExact(value, new[] { "yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>A time of day or a duration ("08:30") as the schema stores it, on 2001-01-01</summary>
        public static DateTime Time(string value)
        {
            // "08:30" gives 2001-01-01 08:30.
            return new DateTime(2001, 1, 1).Add(TimeSpan.Parse(value, CultureInfo.InvariantCulture));
        }
    }
}
