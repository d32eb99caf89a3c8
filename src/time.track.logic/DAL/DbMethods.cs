/*
 * Holds the PostgreSQL reads and writes of the time-tracking logic in one partial class. Each
 * method builds one SQL statement, binds values through P and Id, and runs it with
 * ExecuteDataTable, ExecuteNonQuery or ExecuteScalar. These open a new connection for each call
 * and dispose it before returning. Results come back as DataTables, affected-row counts or an
 * inserted id as text; GetEmployees and GetScheduleDto map rows to DTOs. The WorkResume insert and
 * update share one column dictionary built by WorkResumeValues. Besides the connection string, the
 * only instance state is UseCloud and ClientId, which here only prefix error log messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Npgsql;
using time.track.logic.Dtos;
using time.track.utils.Shared;

namespace time.track.logic.DAL
{
    /// <summary>
    /// Acesso à base de dados PostgreSQL (schema.sql ao lado). Os valores vão como parâmetros;
    /// só as listas de ids de colaboradores entre plicas ('id1','id2') que os chamadores constroem são inseridas no texto.
    /// </summary>
    public partial class DbMethods
    {
        /// <summary>
        /// Set once in the constructor; every helper opens its own connection from it, so no
        /// connection is held between calls.
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// When true, the WorkResume error logs are prefixed with ClientId.
        /// </summary>
        public bool UseCloud { get; set; }
        public string ClientId { get; set; } = string.Empty;

        /// <summary>
        /// The string is stored without being opened or checked, so a bad connection string only
        /// fails on the first query.
        /// </summary>
        public DbMethods(string connectionString)
        {
            _connectionString = connectionString;
        }

        #region Helpers

        /// <summary>
        /// The reader is fully loaded into the DataTable before the connection is disposed, so the
        /// returned table stays usable after this method returns.
        /// </summary>
        public DataTable ExecuteDataTable(string sql, params NpgsqlParameter[] parameters)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                // Parameters bind by name, so order in the array does not matter, but each @name
                // in the SQL needs a parameter with that name.
                command.Parameters.AddRange(parameters);
                connection.Open();
                var dt = new DataTable();
                using (var reader = command.ExecuteReader())
                {
                    dt.Load(reader);
                }
                return dt;
            }
        }

        public int ExecuteNonQuery(string sql, params NpgsqlParameter[] parameters)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                // Returns the affected-row count, which several callers compare to 1 to turn it
                // into 0 or -1.
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (var connection = new NpgsqlConnection(_connectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                // Returns the first column of the first row, here the value produced by an INSERT
                // ... RETURNING.
                return command.ExecuteScalar();
            }
        }

        public static NpgsqlParameter P(string name, object value)
        {
            // A C# null is sent as DBNull.Value, so a null argument is written as SQL NULL.
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>Id em texto para uuid (texto vazio é nulo)</summary>
        public static object Id(string id)
        {
            // Empty or whitespace text becomes SQL NULL; other text must parse as a Guid or
            // Guid.Parse throws FormatException, which callers without a try block let propagate.
            return string.IsNullOrWhiteSpace(id) ? (object)DBNull.Value : Guid.Parse(id);
        }

        /// <summary>Filtro "AND coluna IN ('id1','id2')"; uma lista vazia não filtra</summary>
        public static string InList(string column, string listIds)
        {
            // Example: InList("m.idEmployee", "'a','b'") gives " AND m.idEmployee IN ('a','b') ".
            // The text starts with AND, so the base query must already have a WHERE; an empty list
            // adds nothing and leaves the query unfiltered.
            return string.IsNullOrWhiteSpace(listIds) ? string.Empty : $" AND {column} IN ({listIds}) ";
        }

        #endregion Helpers

        #region Users, parameters, holidays

        public DataTable GetUser(string idUsers)
        {
            // Returns an empty table for an unknown id; an empty id matches nothing because it is
            // bound as NULL.
            return ExecuteDataTable("SELECT * FROM Users WHERE idUsers = @id", P("id", Id(idUsers)));
        }

        public DataTable GetParameters()
        {
            // LIMIT 1 without ORDER BY returns a single settings row.
            return ExecuteDataTable("SELECT * FROM Parameters LIMIT 1");
        }

        public DataTable getAllHolidays()
        {
            // Ordered by month then day, so holidays come back in calendar order.
            return ExecuteDataTable("SELECT * FROM Holidays ORDER BY month, day");
        }

        #endregion

        #region WorkResume

        /// <summary>Resumos diários do intervalo; idEmployeeUserLogged recebe a lista de colaboradores ('id1','id2') a que se limita</summary>
        public DataTable GetWorkResume(DateTime startDate, DateTime endDate, string idEmployee, string idEmployeeUserLogged = "", bool checkDateTimesOnOneLine = false,
                                       bool forCheckInOut = false, bool detailedList = false, bool sync = false, bool fromGoogleCalendar = false, bool fromOffice365Calendar = false)
        {
            // HoursExtra turns the extraHours timestamp, stored as an offset from 2000-01-01
            // 00:00, into whole minutes; 2000-01-01 01:30 gives 5400 seconds / 60 = 90. With an
            // empty idEmployee the employee clause is left out, and only the dates and the
            // idEmployeeUserLogged list filter the rows.
            return ExecuteDataTable(
                "SELECT w.*, w.idEmployee AS idEmployees, " +
                "(EXTRACT(EPOCH FROM (w.extraHours - TIMESTAMP '2000-01-01')) / 60)::int AS HoursExtra " +
                "FROM WorkResume w WHERE w.date >= @start AND w.date <= @end " +
                (string.IsNullOrWhiteSpace(idEmployee) ? "" : " AND w.idEmployee = @id ") +
                InList("w.idEmployee", idEmployeeUserLogged) +
                "ORDER BY w.idEmployee, w.date",
                P("start", startDate), P("end", endDate), P("id", Id(idEmployee)));
        }

        /// <summary>
        /// Returns the new idWorkResume as text, or "-1" after logging if anything throws. It
        /// writes extraHoursAproved, compensation and fundament, which the update does not set.
        /// </summary>
        public string addWorkResume(string idEmployee, DateTime date, string idSchedule, bool isOnAbsences, bool isOnVacancies, bool changedSchedule, bool isento,
            DateTime minWorkHours, DateTime efectiveWorkHours, DateTime extraHours, string comments, string idWorkInformation, bool late, bool fault, DateTime lateTime,
            bool notTratedExceptions, DateTime expectedBreakHours, DateTime breakHours, int absenceHours, int absenceMinutes, bool removeBreakHour,
            bool extraHoursAproved, string compensation, string fundament, DateTime fullEfectiveWorkHours, DateTime hoursPackage,
            DateTime m1, DateTime m2, DateTime m3, DateTime m4, DateTime m5, DateTime m6, DateTime m7, DateTime m8, DateTime m9, DateTime m10,
            DateTime startOfWorkDate, DateTime endOfWorkDate, TimeSpan startOfWork, DateTime breakStartDate, DateTime breakStopDate, TimeSpan endOfWork,
            DateTime exitOfNextDayDate, DateTime dateNextDayMoviment, TimeSpan breakStart, TimeSpan breakStop, DateTime compensatoryBreakDate,
            TimeSpan hoursWorkedPeriodBeforeBreak, TimeSpan hoursWorkedPeriodAfterBreak, TimeSpan meal, TimeSpan compensatoryBreak,
            bool isPackageHoursDay, bool hasExceptions, string extraHoursToDisplay, string backColor, string textColor,
            string absenceDescription, string absenceDescriptionDetails, string absenceDescriptionCode, string absenceDescriptionOnlyName,
            DateTime startOfDay, DateTime endOfDay, DateTime nightWork, bool extraHoursManual, DateTime extraHoursManualValue,
            bool hasExtraHoursToApprove, bool hasAbsencesToApprove, bool hasVacationsToApprove, bool hasLateAndFaultToApprove, bool isHoliday)
        {
            try
            {
                // The ten movement times m1 to m10 are passed as an array, and WorkResumeValues
                // turns each position into its own column key.
                var values = WorkResumeValues(idEmployee, date, idSchedule, isOnAbsences, isOnVacancies, changedSchedule, isento, minWorkHours, efectiveWorkHours, extraHours,
                    comments, idWorkInformation, late, fault, lateTime, notTratedExceptions, expectedBreakHours, breakHours, absenceHours, absenceMinutes, removeBreakHour,
                    fullEfectiveWorkHours, hoursPackage, new[] { m1, m2, m3, m4, m5, m6, m7, m8, m9, m10 },
                    startOfWorkDate, endOfWorkDate, startOfWork, breakStartDate, breakStopDate, endOfWork, exitOfNextDayDate, dateNextDayMoviment, breakStart, breakStop,
                    compensatoryBreakDate, hoursWorkedPeriodBeforeBreak, hoursWorkedPeriodAfterBreak, meal, compensatoryBreak, isPackageHoursDay, hasExceptions,
                    extraHoursToDisplay, backColor, textColor, absenceDescription, absenceDescriptionDetails, absenceDescriptionCode, absenceDescriptionOnlyName,
                    startOfDay, endOfDay, nightWork, extraHoursManual, extraHoursManualValue, hasExtraHoursToApprove, hasAbsencesToApprove, hasVacationsToApprove,
                    hasLateAndFaultToApprove, isHoliday);
                // Added after the shared dictionary is built, so these three columns are written
                // only on insert; changeWorkResume leaves whatever values they already hold.
                values["extraHoursAproved"] = extraHoursAproved;
                values["compensation"] = compensation;
                values["fundament"] = fundament;

                // The column list and the placeholder list both come from the same dictionary, so
                // the nth column is paired with @ plus the nth key.
                string sql = "INSERT INTO WorkResume (" + string.Join(", ", values.Keys) + ") VALUES (" +
                             string.Join(", ", values.Keys.Select(k => "@" + k)) + ") RETURNING idWorkResume";
                // Each key is also the parameter name, which ties every value to its @key
                // placeholder.
                return ExecuteScalar(sql, values.Select(v => P(v.Key, v.Value)).ToArray()).ToString();
            }
            catch (Exception ex)
            {
                Log.Error((UseCloud ? ClientId + " " : "") + "Error on addWorkResume for employee " + idEmployee, ex);
                // The error is logged, not thrown, so callers must check for "-1" instead of
                // catching.
                return "-1";
            }
        }

        public int changeWorkResume(string idWorkResume, string idEmployee, DateTime date, string idSchedule, bool isOnAbsences, bool isOnVacancies, bool changedSchedule,
            bool isento, DateTime minWorkHours, DateTime efectiveWorkHours, DateTime extraHours, string comments, string idWorkInformation, bool late, bool fault,
            DateTime lateTime, bool notTratedExceptions, DateTime expectedBreakHours, DateTime breakHours, int absenceHours, int absenceMinutes, bool removeBreakHour,
            DateTime fullEfectiveWorkHours, DateTime hoursPackage,
            DateTime m1, DateTime m2, DateTime m3, DateTime m4, DateTime m5, DateTime m6, DateTime m7, DateTime m8, DateTime m9, DateTime m10,
            DateTime startOfWorkDate, DateTime endOfWorkDate, TimeSpan startOfWork, DateTime breakStartDate, DateTime breakStopDate, TimeSpan endOfWork,
            DateTime exitOfNextDayDate, DateTime dateNextDayMoviment, TimeSpan breakStart, TimeSpan breakStop, DateTime compensatoryBreakDate,
            TimeSpan hoursWorkedPeriodBeforeBreak, TimeSpan hoursWorkedPeriodAfterBreak, TimeSpan meal, TimeSpan compensatoryBreak,
            bool isPackageHoursDay, bool hasExceptions, string extraHoursToDisplay, string backColor, string textColor,
            string absenceDescription, string absenceDescriptionDetails, string absenceDescriptionCode, string absenceDescriptionOnlyName,
            DateTime startOfDay, DateTime endOfDay, DateTime nightWork, bool extraHoursManual, DateTime extraHoursManualValue,
            bool hasExtraHoursToApprove, bool hasAbsencesToApprove, bool hasVacationsToApprove, bool hasLateAndFaultToApprove, bool isHoliday)
        {
            try
            {
                var values = WorkResumeValues(idEmployee, date, idSchedule, isOnAbsences, isOnVacancies, changedSchedule, isento, minWorkHours, efectiveWorkHours, extraHours,
                    comments, idWorkInformation, late, fault, lateTime, notTratedExceptions, expectedBreakHours, breakHours, absenceHours, absenceMinutes, removeBreakHour,
                    fullEfectiveWorkHours, hoursPackage, new[] { m1, m2, m3, m4, m5, m6, m7, m8, m9, m10 },
                    startOfWorkDate, endOfWorkDate, startOfWork, breakStartDate, breakStopDate, endOfWork, exitOfNextDayDate, dateNextDayMoviment, breakStart, breakStop,
                    compensatoryBreakDate, hoursWorkedPeriodBeforeBreak, hoursWorkedPeriodAfterBreak, meal, compensatoryBreak, isPackageHoursDay, hasExceptions,
                    extraHoursToDisplay, backColor, textColor, absenceDescription, absenceDescriptionDetails, absenceDescriptionCode, absenceDescriptionOnlyName,
                    startOfDay, endOfDay, nightWork, extraHoursManual, extraHoursManualValue, hasExtraHoursToApprove, hasAbsencesToApprove, hasVacationsToApprove,
                    hasLateAndFaultToApprove, isHoliday);

                // Sets every column from WorkResumeValues; the id gets its own parameter name so
                // it cannot collide with a column key.
                string sql = "UPDATE WorkResume SET " + string.Join(", ", values.Keys.Select(k => k + " = @" + k)) + " WHERE idWorkResume = @idWorkResume";
                var parameters = values.Select(v => P(v.Key, v.Value)).ToList();
                parameters.Add(P("idWorkResume", Id(idWorkResume)));
                // Returns 0 only when exactly one row changed; an unknown id updates zero rows and
                // returns -1, the same value returned on an exception.
                return ExecuteNonQuery(sql, parameters.ToArray()) == 1 ? 0 : -1;
            }
            catch (Exception ex)
            {
                Log.Error((UseCloud ? ClientId + " " : "") + "Error on changeWorkResume " + idWorkResume, ex);
                return -1;
            }
        }

        /// <summary>
        /// Shared by insert and update so that both write the same columns with the same
        /// conversions.
        /// </summary>
        private static Dictionary<string, object> WorkResumeValues(string idEmployee, DateTime date, string idSchedule, bool isOnAbsences, bool isOnVacancies,
            bool changedSchedule, bool isento, DateTime minWorkHours, DateTime efectiveWorkHours, DateTime extraHours, string comments, string idWorkInformation,
            bool late, bool fault, DateTime lateTime, bool notTratedExceptions, DateTime expectedBreakHours, DateTime breakHours, int absenceHours, int absenceMinutes,
            bool removeBreakHour, DateTime fullEfectiveWorkHours, DateTime hoursPackage, DateTime[] movements,
            DateTime startOfWorkDate, DateTime endOfWorkDate, TimeSpan startOfWork, DateTime breakStartDate, DateTime breakStopDate, TimeSpan endOfWork,
            DateTime exitOfNextDayDate, DateTime dateNextDayMoviment, TimeSpan breakStart, TimeSpan breakStop, DateTime compensatoryBreakDate,
            TimeSpan hoursWorkedPeriodBeforeBreak, TimeSpan hoursWorkedPeriodAfterBreak, TimeSpan meal, TimeSpan compensatoryBreak,
            bool isPackageHoursDay, bool hasExceptions, string extraHoursToDisplay, string backColor, string textColor,
            string absenceDescription, string absenceDescriptionDetails, string absenceDescriptionCode, string absenceDescriptionOnlyName,
            DateTime startOfDay, DateTime endOfDay, DateTime nightWork, bool extraHoursManual, DateTime extraHoursManualValue,
            bool hasExtraHoursToApprove, bool hasAbsencesToApprove, bool hasVacationsToApprove, bool hasLateAndFaultToApprove, bool isHoliday)
        {
            // Null strings become empty strings. Day, month and year are split from date. meal is
            // stored as whole minutes, with fractions dropped, so 45.9 minutes gives 45.
            // compensatoryBreak is stored twice, as the minimum date plus the span and as whole
            // seconds; 1 h 30 min gives 5400. isPackageHoursDay and hasExceptions are stored as 1
            // or 0.
            var values = new Dictionary<string, object>
            {
                ["idEmployee"] = Id(idEmployee),
                ["date"] = date,
                ["day"] = date.Day,
                ["month"] = date.Month,
                ["year"] = date.Year,
                ["idSchedule"] = Id(idSchedule),
                ["isOnAbsences"] = isOnAbsences,
                ["isOnVacancies"] = isOnVacancies,
                ["changedSchedule"] = changedSchedule,
                ["isento"] = isento,
                ["minWorkHours"] = minWorkHours,
                ["efectiveWorkHours"] = efectiveWorkHours,
                ["extraHours"] = extraHours,
                ["comments"] = comments ?? string.Empty,
                ["idWorkInformation"] = idWorkInformation ?? string.Empty,
                ["late"] = late,
                ["fault"] = fault,
                ["lateTime"] = lateTime,
                ["notTratedExceptions"] = notTratedExceptions,
                ["expectedBreakHours"] = expectedBreakHours,
                ["breakHours"] = breakHours,
                ["absenceHours"] = absenceHours,
                ["absenceMinutes"] = absenceMinutes,
                ["removeBreakHour"] = removeBreakHour,
                ["fullEfectiveWorkHours"] = fullEfectiveWorkHours,
                ["hoursPackage"] = hoursPackage,
                ["startOfWorkDate"] = startOfWorkDate,
                ["endOfWorkDate"] = endOfWorkDate,
                ["startOfWork"] = startOfWork,
                ["breakStartDate"] = breakStartDate,
                ["breakStopDate"] = breakStopDate,
                ["endOfWork"] = endOfWork,
                ["exitOfNextDayDate"] = exitOfNextDayDate,
                ["dateNextDayMoviment"] = dateNextDayMoviment,
                ["breakStart"] = breakStart,
                ["breakStop"] = breakStop,
                ["compensatoryBreakDate"] = compensatoryBreakDate,
                ["hoursWorkedPeriodBeforeBreak"] = hoursWorkedPeriodBeforeBreak,
                ["hoursWorkedPeriodAfterBreak"] = hoursWorkedPeriodAfterBreak,
                ["meal"] = (int)meal.TotalMinutes,
                ["compensatoryBreak"] = SharedUtils.GetMinimunDate().Add(compensatoryBreak),
                ["compensatoryBreakSeconds"] = (int)compensatoryBreak.TotalSeconds,
                ["isPackageHoursDay"] = isPackageHoursDay ? 1 : 0,
                ["hasExceptions"] = hasExceptions ? 1 : 0,
                ["extraHoursToDisplay"] = extraHoursToDisplay ?? string.Empty,
                ["backColor"] = backColor ?? string.Empty,
                ["textColor"] = textColor ?? string.Empty,
                ["absenceDescription"] = absenceDescription ?? string.Empty,
                ["absenceDescriptionDetails"] = absenceDescriptionDetails ?? string.Empty,
                ["absenceDescriptionCode"] = absenceDescriptionCode ?? string.Empty,
                ["absenceDescriptionOnlyName"] = absenceDescriptionOnlyName ?? string.Empty,
                ["startOfDay"] = startOfDay,
                ["endOfDay"] = endOfDay,
                ["nightWork"] = nightWork,
                ["extraHoursManual"] = extraHoursManual,
                ["extraHoursManualValue"] = extraHoursManualValue,
                ["hasExtraHoursToApprove"] = hasExtraHoursToApprove,
                ["hasAbsencesToApprove"] = hasAbsencesToApprove,
                ["hasVacationsToApprove"] = hasVacationsToApprove,
                ["hasLateAndFaultToApprove"] = hasLateAndFaultToApprove,
                ["isHoliday"] = isHoliday
            };
            // Keys follow array positions, so the first element becomes m1; the callers pass ten
            // values, giving m1 to m10.
            for (int i = 0; i < movements.Length; i++)
                values["m" + (i + 1)] = movements[i];

            return values;
        }

        public int delWorkResume(string idWorkResume)
        {
            // The row count is discarded, and 0 is returned whether or not a row matched.
            ExecuteNonQuery("DELETE FROM WorkResume WHERE idWorkResume = @id", P("id", Id(idWorkResume)));
            return 0;
        }

        public int changeWorkResumeAbsenceInfo(string idWorkResume, string absenceDescription, string absenceDescriptionDetails, string absenceDescriptionCode,
                                               string absenceDescriptionOnlyName, string textColor, string backColor)
        {
            // Unlike WorkResumeValues, null strings are not replaced here, so they are written as
            // SQL NULL. Returns 0 when exactly one row changed and -1 otherwise.
            return ExecuteNonQuery("UPDATE WorkResume SET absenceDescription = @a, absenceDescriptionDetails = @b, absenceDescriptionCode = @c, " +
                                   "absenceDescriptionOnlyName = @d, textColor = @text, backColor = @back WHERE idWorkResume = @id",
                P("a", absenceDescription), P("b", absenceDescriptionDetails), P("c", absenceDescriptionCode), P("d", absenceDescriptionOnlyName),
                P("text", textColor), P("back", backColor), P("id", Id(idWorkResume))) == 1 ? 0 : -1;
        }

        public int UpdateWorkResumeIsHoliday(string idWorkResume, bool isHoliday)
        {
            // Returns the raw affected-row count, not 0 or -1.
            return ExecuteNonQuery("UPDATE WorkResume SET isHoliday = @h WHERE idWorkResume = @id", P("h", isHoliday), P("id", Id(idWorkResume)));
        }

        #endregion WorkResume

        #region Employees

        public List<EmployeeDto> GetEmployees(string listIdEmployees)
        {
            // "WHERE true" gives InList a WHERE to attach its AND to; an empty list returns every
            // employee ordered by number.
            DataTable dt = ExecuteDataTable("SELECT * FROM Employees WHERE true " + InList("idEmployees", listIdEmployees) + " ORDER BY number");
            // Each row becomes an EmployeeDto; the result order is the SQL order by number.
            return dt.Rows.Cast<DataRow>().Select(dr => SharedUtils.MapDataRowToObject<EmployeeDto>(dr, false)).ToList();
        }

        public DataTable getEmployee(string idEmployee)
        {
            // Returns all Employees columns for one id, or an empty table.
            return ExecuteDataTable("SELECT * FROM Employees WHERE idEmployees = @id", P("id", Id(idEmployee)));
        }

        /// <summary>Colaboradores que o utilizador vê (todos: não há restrição por utilizador no schema), só ativos ou só inativos</summary>
        public DataTable getAllEmployeesDetails(string idUsers, bool onlyActive = false, bool onlyInactive = false)
        {
            // The two flags add independent clauses; with both set, active AND NOT active returns
            // no rows, and with neither set both active and inactive employees are returned.
            return ExecuteDataTable("SELECT * FROM Employees WHERE true " + (onlyActive ? " AND active " : "") + (onlyInactive ? " AND NOT active " : "") +
                                    " ORDER BY number");
        }

        #endregion Employees

        #region Schedules

        /// <summary>Horário do dia no mapa mensal do colaborador</summary>
        public DataTable GetEmployeeScheduleFromDate(string idEmployee, DateTime date)
        {
            // The schedule column is picked by the day of the month, so day 15 reads ms.day15. The
            // inner join returns no row when the month map is missing or that day's column is
            // NULL.
            return ExecuteDataTable($"SELECT s.* FROM MonthSchedules ms JOIN Schedules s ON s.idSchedules = ms.day{date.Day} " +
                                    "WHERE ms.idEmployee = @id AND ms.year = @year AND ms.month = @month",
                P("id", Id(idEmployee)), P("year", date.Year), P("month", date.Month));
        }

        /// <summary>Uma linha por colaborador: idEmployees e uma coluna yyyy-MM-dd por dia com o id do horário (Guid.Empty sem mapa)</summary>
        public DataTable GetEmployeeScheduleFromInterval(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // year * 12 + month gives one increasing month index, so a range crossing a year
            // works: November of year Y to February of Y+1 becomes 12Y+11 to 12Y+14.
            DataTable dtMonths = ExecuteDataTable("SELECT * FROM MonthSchedules WHERE year * 12 + month BETWEEN @first AND @last " +
                                                  InList("idEmployee", listIdEmployees),
                P("first", startDate.Year * 12 + startDate.Month), P("last", endDate.Year * 12 + endDate.Month));

            // The result has one Guid column per calendar day, named yyyy-MM-dd, after
            // idEmployees.
            var result = new DataTable();
            result.Columns.Add("idEmployees", typeof(Guid));
            // day starts at midnight and is compared with endDate as given, so when endDate has a
            // time part its own day is still included.
            for (DateTime day = startDate.Date; day <= endDate; day = day.AddDays(1))
                result.Columns.Add(day.ToString("yyyy-MM-dd"), typeof(Guid));

            // The rows come from GetEmployees, so every listed employee gets a row in number
            // order, even one with no month map.
            foreach (EmployeeDto employee in GetEmployees(listIdEmployees))
            {
                DataRow row = result.NewRow();
                row["idEmployees"] = employee.IdEmployees;
                for (DateTime day = startDate.Date; day <= endDate; day = day.AddDays(1))
                {
                    // Filters the already loaded month maps in memory instead of querying once per
                    // day; the first match is used.
                    DataRow[] month = dtMonths.Select($"idEmployee = '{employee.IdEmployees}' AND year = {day.Year} AND month = {day.Month}");
                    object idSchedule = month.Length > 0 ? month[0]["day" + day.Day] : DBNull.Value;
                    // A missing month map and a NULL day column both end up as Guid.Empty, so
                    // callers never see DBNull in a day column.
                    row[day.ToString("yyyy-MM-dd")] = idSchedule == DBNull.Value ? Guid.Empty : idSchedule;
                }
                result.Rows.Add(row);
            }

            return result;
        }

        public DataTable GetEmployeeScheduleChangeFromDate(string idEmployee, DateTime date)
        {
            // Newest change first, so the first row is the latest change recorded for that day.
            return ExecuteDataTable("SELECT * FROM SchedulesChanges WHERE idEmployee = @id AND year = @year AND month = @month AND day = @day ORDER BY date DESC",
                P("id", Id(idEmployee)), P("year", date.Year), P("month", date.Month), P("day", date.Day));
        }

        /// <summary>Alterações de horário no intervalo com o estado pedido</summary>
        public DataTable GetSchedulesChanges(string listIdEmployees, DateTime startDate, DateTime endDate, int status)
        {
            // make_date rebuilds the date from the split year, month and day columns, and both
            // bounds are cast to date, so any time part in startDate or endDate is ignored.
            return ExecuteDataTable("SELECT sc.*, sc.idEmployee AS idEmployees FROM SchedulesChanges sc " +
                                    "WHERE make_date(sc.year, sc.month, sc.day) BETWEEN @start::date AND @end::date AND sc.status = @status " +
                                    InList("sc.idEmployee", listIdEmployees) + " ORDER BY sc.date",
                P("start", startDate), P("end", endDate), P("status", status));
        }

        /// <summary>Horário de cada dia do intervalo dado pela escala de serviço do colaborador</summary>
        public DataTable GetEmployeesServiceScale(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // generate_series makes one row per day, and the CASE picks the weekday flag column of
            // the scale schedule, using PostgreSQL DOW where 0 is Sunday and 6 is Saturday. A day
            // is kept when that flag is true and the day falls inside the employee's scale period;
            // several matching schedules give several rows for the same day.
            return ExecuteDataTable(
                "SELECT ess.idEmployee AS idEmployees, ess.idEmployee, d::timestamp AS date, sss.idSchedule AS idSchedules " +
                "FROM EmployeesScalesServices ess " +
                "JOIN ScalesServicesSchedules sss ON sss.idScaleService = ess.idScaleService " +
                "CROSS JOIN generate_series(@start::date, @end::date, interval '1 day') d " +
                "WHERE d >= ess.startDate::date AND d <= ess.endDate " +
                "AND CASE EXTRACT(DOW FROM d) WHEN 0 THEN sss.dom WHEN 1 THEN sss.seg WHEN 2 THEN sss.ter WHEN 3 THEN sss.qua " +
                "WHEN 4 THEN sss.qui WHEN 5 THEN sss.sex ELSE sss.sab END " +
                InList("ess.idEmployee", listIdEmployees) + " ORDER BY ess.idEmployee, d",
                P("start", startDate), P("end", endDate));
        }

        public DataTable GetSchedule(string idSchedules)
        {
            DataTable dt = ExecuteDataTable("SELECT * FROM Schedules WHERE idSchedules = @id", P("id", Id(idSchedules)));
            // Returns null instead of an empty table when the id is unknown or empty.
            return dt.Rows.Count == 0 ? null : dt;
        }

        public ScheduleDto GetScheduleDto(Guid idSchedules)
        {
            DataTable dt = GetSchedule(idSchedules.ToString());
            // The null from GetSchedule becomes an empty ScheduleDto; otherwise the first row is
            // mapped.
            return dt == null ? new ScheduleDto() : SharedUtils.MapDataRowToObject<ScheduleDto>(dt.Rows[0], false);
        }

        /// <summary>Todos os horários, ou só o do id dado</summary>
        public DataTable getAllSchedules(string idSchedules)
        {
            // An empty id drops the WHERE, so every schedule is returned ordered by name; the
            // unused @id parameter is still bound.
            return ExecuteDataTable("SELECT * FROM Schedules" + (string.IsNullOrWhiteSpace(idSchedules) ? "" : " WHERE idSchedules = @id") + " ORDER BY name",
                P("id", Id(idSchedules)));
        }

        public DataTable getSchedulesBreaks(string idSchedules)
        {
            // Breaks come back in exitHour order, with the schedule id aliased as idSchedules.
            return ExecuteDataTable("SELECT b.*, sb.idSchedule AS idSchedules FROM Breaks b JOIN SchedulesBreaks sb ON sb.idBreak = b.idBreaks " +
                                    "WHERE sb.idSchedule = @id ORDER BY b.exitHour", P("id", Id(idSchedules)));
        }

        public DataTable getAllSchedulesBreaks()
        {
            // Every break of every schedule, grouped by schedule and then by exitHour.
            return ExecuteDataTable("SELECT b.*, sb.idSchedule AS idSchedules FROM Breaks b JOIN SchedulesBreaks sb ON sb.idBreak = b.idBreaks " +
                                    "ORDER BY sb.idSchedule, b.exitHour");
        }

        public DataTable GetAllSchoolSchedules()
        {
            // All SchoolSchedules rows, in no set order.
            return ExecuteDataTable("SELECT * FROM SchoolSchedules");
        }

        public DataTable GetSchoolSchedulesScalesByEmployeeAndDate(string idEmployee, DateTime date)
        {
            // The comparison is on calendar days at both ends, so a scale ending on the given day
            // still matches.
            return ExecuteDataTable("SELECT * FROM SchoolSchedulesScales WHERE idEmployees = @id AND @date::date BETWEEN startDate::date AND endDate::date",
                P("id", Id(idEmployee)), P("date", date));
        }

        #endregion Schedules

        #region Movements

        public DataTable GetAllEmployeesMovements(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Both bounds are inclusive. ignoreToBreakTime is a constant false column in every
            // row, and rows are ordered by employee then time.
            return ExecuteDataTable("SELECT m.*, m.idEmployee AS idEmployees, false AS ignoreToBreakTime FROM Moviments m " +
                                    "WHERE m.date >= @start AND m.date <= @end " + InList("m.idEmployee", listIdEmployees) +
                                    " ORDER BY m.idEmployee, m.date",
                P("start", startDate), P("end", endDate));
        }

        /// <summary>Os últimos movimentos do colaborador até à data</summary>
        public DataTable GetLastMovimentFromDateTime(int top, string idEmployee, DateTime date)
        {
            // Newest first, at or before date, with at most top rows.
            return ExecuteDataTable("SELECT * FROM Moviments WHERE idEmployee = @id AND date <= @date ORDER BY date DESC LIMIT @top",
                P("id", Id(idEmployee)), P("date", date), P("top", top));
        }

        /// <summary>Códigos de trabalho dos movimentos de assiduidade; os outros são de tarefas</summary>
        private const string AttendanceWorkCodes = "('0','1','2','3','4','5','6','7','8','9','10')";

        /// <summary>Os últimos movimentos de tarefa (código de trabalho fora de 0 a 10) do colaborador até à data</summary>
        public DataTable GetLastMovimentFromDateTimeExteriorWork(int top, string idEmployee, DateTime date)
        {
            // Work codes are compared as text against the AttendanceWorkCodes list, so a code such
            // as '11' or any non-numeric code counts here.
            return ExecuteDataTable("SELECT * FROM Moviments WHERE idEmployee = @id AND date <= @date " +
                                    "AND workCode NOT IN " + AttendanceWorkCodes + " ORDER BY date DESC LIMIT @top",
                P("id", Id(idEmployee)), P("date", date), P("top", top));
        }

        public string addMoviment(DateTime date, string idEmployee, string idMovimentType, string idReason, string offline, string idUser, string observations,
                                  string workCode)
        {
            // Returns the new idMoviments as text. A null workCode is written as "0", and null
            // offline or observations are written as empty strings.
            return ExecuteScalar("INSERT INTO Moviments (idEmployee, date, movimentType, idReason, offline, idUser, observations, workCode) " +
                                 "VALUES (@id, @date, @type, @reason, @offline, @user, @obs, @workCode) RETURNING idMoviments",
                P("id", Id(idEmployee)), P("date", date), P("type", Id(idMovimentType)), P("reason", Id(idReason)), P("offline", offline ?? string.Empty),
                P("user", Id(idUser)), P("obs", observations ?? string.Empty), P("workCode", workCode ?? "0")).ToString();
        }

        #endregion Movements

        #region Absences and vacations

        /// <summary>
        /// The inner join with Reasons drops absences whose reason has no Reasons row. Employee and
        /// reason ids are also aliased as idEmployee and idReason, so callers can read either name.
        /// </summary>
        private const string AbsencesSelect =
            "SELECT a.idAbsences, a.idEmployees, a.idEmployees AS idEmployee, a.startDate, a.endDate, a.numberDays, a.hours, a.minutes, " +
            "a.reason AS idReason, a.comments, a.approved, a.setBySoftware, r.name AS reasonName, r.abbreviation, r.discountFromExpectedHours, " +
            "r.countToEffectiveHours, r.discountFromCompensatoryBreak, r.absenceTimeIsAddedToTheEffectiveHoursColumn, r.countAsDayOff, r.backColor, r.textColor " +
            "FROM Absences a JOIN Reasons r ON r.idReasons = a.reason ";

        /// <summary>
        /// A fixed list of reason ids, inserted as SQL text. It separates system faults from other
        /// absences here and in GetApprovalsFromDay.
        /// </summary>
        private const string SystemFaultReasons =
            "('64696ecc-4ffd-4e76-b646-67b947444cbb', '64696ecc-4ffd-4e76-b646-67b947444cbc', '64696ecc-4ffd-4e76-b646-67b947444cbe')";

        public DataTable GetAllEmployeesAbsences(string listIdEmployees, DateTime startDate, DateTime endDate, bool absenceInNotApprove)
        {
            // The overlap test is inclusive at both ends. When absenceInNotApprove is true,
            // unapproved absences are included; otherwise only approved ones are returned.
            return ExecuteDataTable(AbsencesSelect + "WHERE a.startDate <= @end AND a.endDate >= @start " + (absenceInNotApprove ? "" : " AND a.approved ") +
                                    InList("a.idEmployees", listIdEmployees) + " ORDER BY a.idEmployees, a.startDate",
                P("start", startDate), P("end", endDate));
        }

        /// <summary>Ausências do colaborador no intervalo; num horário isento, as do dia "date"</summary>
        public DataTable GetEmployeeAbsencesFromDate(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento,
                                                     bool onlyApproved = false, bool includeSystemFaults = true)
        {
            // For an isento schedule the given interval is replaced by the whole calendar day of
            // date.
            if (isento)
            {
                startDate = date.Date;
                endDate = SharedUtils.GetEndDay(date);
            }

            // endDate > start is strict, so an absence ending exactly at the interval start is
            // left out. includeSystemFaults false excludes the reasons in SystemFaultReasons.
            return ExecuteDataTable(AbsencesSelect + "WHERE a.idEmployees = @id AND a.startDate <= @end AND a.endDate > @start " +
                                    (onlyApproved ? " AND a.approved " : "") + (includeSystemFaults ? "" : " AND a.reason NOT IN " + SystemFaultReasons) +
                                    " ORDER BY a.startDate",
                P("id", Id(idEmployee)), P("start", startDate), P("end", endDate));
        }

        /// <summary>Faltas criadas pelo sistema, sem comentários, no intervalo (num horário isento, no dia "date")</summary>
        public DataTable GetEmployeeAbsencesToRemove(string idEmployee, DateTime startDate, DateTime endDate, DateTime date, bool isento)
        {
            // Same isento narrowing as GetEmployeeAbsencesFromDate, so both readers look at the
            // same span.
            if (isento)
            {
                startDate = date.Date;
                endDate = SharedUtils.GetEndDay(date);
            }

            // Only rows set by the software, with an empty comment and a system fault reason, are
            // returned. An absence that has a comment is never returned here.
            return ExecuteDataTable(AbsencesSelect + "WHERE a.idEmployees = @id AND a.startDate <= @end AND a.endDate > @start " +
                                    "AND a.setBySoftware AND a.comments = '' AND a.reason IN " + SystemFaultReasons,
                P("id", Id(idEmployee)), P("start", startDate), P("end", endDate));
        }

        public int addEmployeeAbsences(string idEmployee, DateTime startDate, DateTime endDate, int numberDays, string idReason, string comments, bool approved,
                                       int hours, int minutes, string justify, out string idAbsences, bool approvedBySuperior)
        {
            // Every row inserted here has setBySoftware true, which is one of the conditions
            // GetEmployeeAbsencesToRemove matches. The new id is returned through idAbsences.
            idAbsences = ExecuteScalar("INSERT INTO Absences (idEmployees, startDate, endDate, numberDays, hours, minutes, reason, comments, approved, " +
                                       "setBySoftware, justify, approvedBySuperior) " +
                                       "VALUES (@id, @start, @end, @days, @hours, @minutes, @reason, @comments, @approved, true, @justify, @superior) " +
                                       "RETURNING idAbsences",
                P("id", Id(idEmployee)), P("start", startDate), P("end", endDate), P("days", numberDays), P("hours", hours), P("minutes", minutes),
                P("reason", Id(idReason)), P("comments", comments ?? string.Empty), P("approved", approved), P("justify", justify ?? string.Empty),
                P("superior", approvedBySuperior)).ToString();
            // Returns 0 once the insert has run; there is no try block, so a failure throws to the
            // caller.
            return 0;
        }

        public int delEmployeeAbsences(string idEmployee, string idAbsences)
        {
            // Both the absence id and the employee must match, so an id belonging to another
            // employee deletes nothing. Returns the row count.
            return ExecuteNonQuery("DELETE FROM Absences WHERE idAbsences = @idAbsences AND idEmployees = @id",
                P("idAbsences", Id(idAbsences)), P("id", Id(idEmployee)));
        }

        public DataTable GetAllEmployeesVacations(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Only approved vacations, with an overlap test inclusive at both ends; the employee
            // id is also aliased as idEmployee.
            return ExecuteDataTable("SELECT v.*, v.idEmployees AS idEmployee FROM Vacations v WHERE v.approved AND v.startDate <= @end AND v.endDate >= @start " +
                                    InList("v.idEmployees", listIdEmployees) + " ORDER BY v.idEmployees, v.startDate",
                P("start", startDate), P("end", endDate));
        }

        public DataTable GetEmployeeVacationFromDate(string idEmployee, DateTime date)
        {
            // Matches approved vacations that touch any part of the calendar day of date.
            return ExecuteDataTable("SELECT * FROM Vacations WHERE approved AND idEmployees = @id AND startDate <= @end AND endDate >= @start",
                P("id", Id(idEmployee)), P("start", date.Date), P("end", SharedUtils.GetEndDay(date)));
        }

        #endregion Absences and vacations

        #region Extra hours and hours package

        public int DeleteExtraHoursFromEmployeeOnPeriod(string listIdEmployees, DateTime startDate, DateTime endDate)
        {
            // Both bounds are inclusive. An empty list adds no employee filter, so every
            // employee's rows in the range are deleted.
            return ExecuteNonQuery("DELETE FROM ExtraHours WHERE date >= @start AND date <= @end " + InList("idEmployee", listIdEmployees),
                P("start", startDate), P("end", endDate));
        }

        public DataTable GetHoursPackageResumeDay(string idEmployee, DateTime date)
        {
            // Matches the day through the split year, month and day columns, not the date column.
            return ExecuteDataTable("SELECT * FROM HoursPackageResume WHERE idEmployee = @id AND year = @year AND month = @month AND day = @day",
                P("id", Id(idEmployee)), P("year", date.Year), P("month", date.Month), P("day", date.Day));
        }

        public int InsertHoursPackageResume(string idEmployee, int total, DateTime date, bool approved, string idTypeHourPackageReal, bool justificationByEmployee)
        {
            // Day, month and year are taken from date, so they always agree with it.
            return ExecuteNonQuery("INSERT INTO HoursPackageResume (idEmployee, date, idTypeHourPackageReal, total, day, month, year, approved, justificationByEmployee) " +
                                   "VALUES (@id, @date, @type, @total, @day, @month, @year, @approved, @justification)",
                P("id", Id(idEmployee)), P("date", date), P("type", Id(idTypeHourPackageReal)), P("total", total), P("day", date.Day), P("month", date.Month),
                P("year", date.Year), P("approved", approved), P("justification", justificationByEmployee));
        }

        public int UpdateHoursPackageResume(string idHoursPackageResume, int total)
        {
            // Changes only total; returns the affected-row count.
            return ExecuteNonQuery("UPDATE HoursPackageResume SET total = @total WHERE idHoursPackageResume = @id",
                P("total", total), P("id", Id(idHoursPackageResume)));
        }

        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndDate(string idEmployee, int month, int year)
        {
            // All balance rows of one employee for the given month and year.
            return ExecuteDataTable("SELECT * FROM HoursPackage WHERE idEmployee = @id AND month = @month AND year = @year",
                P("id", Id(idEmployee)), P("month", month), P("year", year));
        }

        /// <summary>Saldos dos meses anteriores ao da data, do mais recente para o mais antigo</summary>
        public DataTable GetAllHoursPackageFiltrerByIdEmployeeAndBeforeDate(string idEmployee, DateTime date)
        {
            // A strictly earlier month index is used: for a date in March of year Y the bound is
            // 12Y+3, so March itself is excluded and February of Y comes first.
            return ExecuteDataTable("SELECT * FROM HoursPackage WHERE idEmployee = @id AND year * 12 + month < @month ORDER BY year DESC, month DESC",
                P("id", Id(idEmployee)), P("month", date.Year * 12 + date.Month));
        }

        /// <summary>Soma dos saldos do mês; approved 1 ou 0 filtra pela aprovação, -1 soma todos</summary>
        public DataTable GetTotalHoursPackageFromMonthOfEmployee(string idEmployee, int month, int year, int approved = -1)
        {
            // COALESCE makes the sum 0 when nothing matches, so one row always comes back.
            // approved 1 binds true and 0 binds false; any other value of 0 or more also binds
            // false, and a negative value drops the clause.
            return ExecuteDataTable("SELECT COALESCE(SUM(total), 0)::int AS total FROM HoursPackageResume WHERE idEmployee = @id AND month = @month AND year = @year " +
                                    (approved < 0 ? "" : " AND approved = @approved"),
                P("id", Id(idEmployee)), P("month", month), P("year", year), P("approved", approved == 1));
        }

        public DataTable GetHoursPackageManualFromMonthOfEmployee(string idEmployee, int month, int year)
        {
            // Only rows flagged manual, returning both total and totalManual.
            return ExecuteDataTable("SELECT total, totalManual FROM HoursPackageResume WHERE manual AND idEmployee = @id AND month = @month AND year = @year",
                P("id", Id(idEmployee)), P("month", month), P("year", year));
        }

        public DataTable GetHoursPackageManualAdjustmentsByDate(string idEmployee, int month, int year)
        {
            // All manual adjustments of the employee for that month and year.
            return ExecuteDataTable("SELECT * FROM HoursPackageManualAdjustments WHERE idEmployee = @id AND month = @month AND year = @year",
                P("id", Id(idEmployee)), P("month", month), P("year", year));
        }

        public int InsertHoursPackage(string idEmployee, DateTime date, int balance)
        {
            // Month and year come from date, and they are the keys UpdateHoursPackage later
            // matches on.
            return ExecuteNonQuery("INSERT INTO HoursPackage (idEmployee, date, month, year, balance) VALUES (@id, @date, @month, @year, @balance)",
                P("id", Id(idEmployee)), P("date", date), P("month", date.Month), P("year", date.Year), P("balance", balance));
        }

        public int UpdateHoursPackage(string idEmployee, DateTime date, int balance)
        {
            // Matches on employee, month and year, and also moves date to the new value; returns 0
            // when that month has no row yet.
            return ExecuteNonQuery("UPDATE HoursPackage SET balance = @balance, date = @date WHERE idEmployee = @id AND month = @month AND year = @year",
                P("balance", balance), P("date", date), P("id", Id(idEmployee)), P("month", date.Month), P("year", date.Year));
        }

        #endregion Extra hours and hours package
    }
}
