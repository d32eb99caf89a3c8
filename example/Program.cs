/*
 * Parses a day range and optional employee ids from the command line, computes each employee's
 * work resume day by day, then reads the stored resumes and the calendar back for printing. Main
 * validates every input before opening the database and returns 1 through Fail on the first
 * problem, 0 after printing. The computation loop must run before GetWorkResume, because the
 * printed table is what ResumeWorkHours has stored.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using time.track.logic;
using time.track.logic.Objects;

namespace time.track.logic.example
{
    /// <summary>
    /// Computes the work resume of employees over a range of days against the database, then prints
    /// each day's stored resume and the employees' calendar of the same range.
    /// Usage: time.track.logic.example.exe START END [EMPLOYEE_ID ...]   (dates yyyy-MM-dd, END included; no id: all employees)
    /// The connection string is the setting TIMETRACK_CONNECTION (default: the database on 127.0.0.1).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Passed both as the user when constructing Logic and to getAllEmployeesDetails when no
        /// ids are given.
        /// </summary>
        private const string BackOfficeUser = "4a4ba34f-3395-4544-843c-db227dd9c1fb";

        public static int Main(string[] args)
        {
            if (args.Length < 2)
                return Fail("usage: time.track.logic.example.exe START END [EMPLOYEE_ID ...] (dates yyyy-MM-dd)");

            // If the first date fails, the second is never parsed, thanks to short-circuit
            // evaluation.
            if (!TryDate(args[0], out DateTime start) || !TryDate(args[1], out DateTime end))
                return Fail("malformed date: dates are yyyy-MM-dd");

            if (end < start)
                return Fail("the end date is before the start date");

            // When the variable is unset, the local default string is used.
            string connection = Environment.GetEnvironmentVariable("TIMETRACK_CONNECTION") ??
                                "Host=127.0.0.1;Port=5432;Database=timetrack;Username=timetrack;Password=timetrack";
            Logic logic;
            // A failing constructor is reported as exit code 1 rather than an unhandled exception.
            try
            {
                logic = new Logic(connection, BackOfficeUser);
            }
            catch (Exception ex)
            {
                return Fail("cannot open the database: " + ex.Message);
            }

            string[] ids = args.Skip(2).ToArray();
            foreach (string id in ids)
            {
                // Guid.TryParse runs first, so a malformed id is rejected without a database
                // query. An id that returns no rows is treated as unknown.
                if (!Guid.TryParse(id, out _) || logic.DbMethods.getEmployee(id).Rows.Count == 0)
                    return Fail("no such employee: " + id);
            }

            // With no ids, the list comes from the idEmployees column of every employee's details.
            // Otherwise the given ids are joined with commas and passed through
            // CheckGuidStartAndEndChars.
            string listIdEmployees = ids.Length == 0
                ? SharedUtils.ConvertDataTableToListString(logic.DbMethods.getAllEmployeesDetails(BackOfficeUser), "idEmployees")
                : SharedUtils.CheckGuidStartAndEndChars(string.Join(",", ids));
            // The day after END turns the inclusive range into a half-open one, so END itself is
            // computed and printed.
            DateTime endExclusive = end.AddDays(1);

            // Each employee's info is computed once for the whole range and then resumed for each
            // day in turn.
            foreach (EmployeesWorkResumeInformation info in logic.Core.BuildEmployeesDataToWorkResume(listIdEmployees, start, endExclusive, false))
            {
                for (DateTime day = start; day < endExclusive; day = day.AddDays(1))
                    logic.Core.ResumeWorkHours(info, day, false, false);
            }

            Console.WriteLine("Work resume");
            Console.WriteLine("employee                             date       expected effective extra break late  fault colours            absences");
            // The end bound is one second before the exclusive end, which is the last second of
            // the END day.
            DataTable resumes = logic.DbMethods.GetWorkResume(start, endExclusive.AddSeconds(-1), "", listIdEmployees);
            foreach (DataRow row in resumes.Rows)
            {
                Console.WriteLine($"{row["idEmployee"]} {Convert.ToDateTime(row["date"]):yyyy-MM-dd} {Hours(row["minWorkHours"]),-8} " +
                                  $"{Hours(row["efectiveWorkHours"]),-9} {Hours(row["extraHours"]),-5} {Hours(row["breakHours"]),-5} " +
                                  $"{Hours(row["lateTime"]),-5} {(Convert.ToBoolean(row["fault"]) ? "yes" : "no"),-5} " +
                                  $"{row["backColor"] + "/" + row["textColor"],-18} {row["absenceDescription"]}");
            }

            Console.WriteLine();
            Console.WriteLine("Calendar");
            Console.WriteLine("number name                 date       schedule        colours            holiday vacations absences");
            // This call takes the raw joined ids rather than listIdEmployees, so it receives an
            // empty string when no ids were given.
            foreach (EmployeesCalendar day in new EmployeesCalendar(logic).GetListEmployeesCalendar(string.Join(",", ids), start, endExclusive))
            {
                Console.WriteLine($"{day.Number,6} {day.Name,-20} {day.Date:yyyy-MM-dd} {day.ScheduleInfo,-15} {day.BackColor + "/" + day.TextColor,-18} " +
                                  $"{(day.IsHoliday ? "yes" : "no"),-7} {(day.OnVacations ? day.VacationsCode : "no"),-9} " +
                                  string.Join(", ", day.ListAbsences.Select(a => a.ReasonName)));
            }

            return 0;
        }

        private static bool TryDate(string value, out DateTime date)
        {
            // Only the exact yyyy-MM-dd form is accepted, and the invariant culture keeps parsing
            // the same on every machine.
            return DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        private static string Hours(object value)
        {
            // Stored durations are read as DateTime values, and only their hour and minute are
            // shown.
            return Convert.ToDateTime(value).ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The message goes to standard error, and the returned 1 becomes Main's exit code.
        /// </summary>
        private static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            return 1;
        }
    }
}
