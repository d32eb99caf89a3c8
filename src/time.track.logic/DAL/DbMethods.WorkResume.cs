/*
 * Provides the queries the daily work summary needs apart from the summary row itself. These cover
 * which extra-hour types apply to an employee, a country or the whole system, the per-day and
 * per-period extra-hour rows, and what still awaits approval on a day. They also cover the next
 * attendance movement and the split of an employee across cost centres. The three extra-hour type
 * readers return the same columns in the same order, so a caller can read any of them the same
 * way. Per-period extra hours and cost-centre allocations each have a delete that clears a scope
 * and an add that refills it; the allocation delete keeps rows marked manualChange.
 */
using System;
using System.Data;

namespace time.track.logic.DAL
{
    /// <summary>Passos do resumo diário: horas extra por tipo e por período, aprovações, centros de custo</summary>
    public partial class DbMethods
    {
        #region Extra hours

        private const string TypeExtraHoursColumns = "x.idTypeExtraHours, x.code, x.numberHours, x.factor, t.weekend ";
        /// <summary>
        /// Sorting on the boolean numberHours = 0 puts false before true, so types with no hour
        /// limit come last, then by code; rows (A,0), (B,2), (C,4) come back as B, C, A.
        /// </summary>
        private const string TypeExtraHoursOrder = " ORDER BY x.numberHours = 0, x.code";

        /// <summary>Tipos de horas extra do colaborador (sem limite de horas por último)</summary>
        public DataTable GetEmployeesTypeExtraHours(string idEmployee)
        {
            // The NULL uuid column gives this result the same shape as the by-country query, so
            // callers can always read idTypeExtraHoursByCountry and get null for employee-level
            // types.
            return ExecuteDataTable("SELECT " + TypeExtraHoursColumns + ", NULL::uuid AS idTypeExtraHoursByCountry FROM EmployeesTypeExtraHours x " +
                                    "JOIN TypeExtraHours t ON t.idTypeExtraHours = x.idTypeExtraHours WHERE x.idEmployees = @id" + TypeExtraHoursOrder,
                P("id", Id(idEmployee)));
        }

        /// <summary>Tipos de horas extra do país</summary>
        public DataTable GetTypeExtraHoursByCountry(string idCountry)
        {
            // Same columns and order as the employee query, but here idTypeExtraHoursByCountry
            // carries the real by-country row id.
            return ExecuteDataTable("SELECT " + TypeExtraHoursColumns + ", x.idTypeExtraHoursByCountry FROM TypeExtraHoursByCountry x " +
                                    "JOIN TypeExtraHours t ON t.idTypeExtraHours = x.idTypeExtraHours WHERE x.idCountry = @country" + TypeExtraHoursOrder,
                P("country", Id(idCountry)));
        }

        /// <summary>Tipos de horas extra gerais</summary>
        public DataTable GetTypeExtraHours()
        {
            // There is no join here, so weekend is read from TypeExtraHours itself; the NULL uuid
            // column keeps the shape equal to the other two readers.
            return ExecuteDataTable("SELECT x.idTypeExtraHours, x.code, x.numberHours, x.factor, x.weekend, NULL::uuid AS idTypeExtraHoursByCountry " +
                                    "FROM TypeExtraHours x" + TypeExtraHoursOrder);
        }

        /// <summary>Horas extra (em horas) de um tipo no dia; sem tipo quando os ids vêm vazios</summary>
        public int AddExtraHours(string idEmployee, DateTime date, decimal quantity, string idTypeExtraHour, string idTypeExtraHourByCountry)
        {
            // Id turns an empty or whitespace id into SQL NULL, which is how a row without an
            // employee-level or country-level type is written; any other text that is not a Guid
            // throws when parsed.
            return ExecuteNonQuery("INSERT INTO ExtraHours (date, quantity, idTypeExtraHour, idEmployee, idTypeExtraHourByCountry) " +
                                   "VALUES (@date, @quantity, @type, @id, @typeCountry)",
                P("date", date), P("quantity", quantity), P("type", Id(idTypeExtraHour)), P("id", Id(idEmployee)), P("typeCountry", Id(idTypeExtraHourByCountry)));
        }

        public int DeleteWorkResumeExtraHours(string idWorkResume)
        {
            // Clears every per-period extra-hour row of one summary, so that
            // AddWorkResumeExtraHours can write the periods again without duplicates.
            return ExecuteNonQuery("DELETE FROM WorkResumeExtraHours WHERE idWorkResume = @id", P("id", Id(idWorkResume)));
        }

        public int AddWorkResumeExtraHours(string idWorkResume, DateTime extraStart, DateTime extraEnd, DateTime extraHours, bool extraHoursApproved)
        {
            // One row per extra-hour period of a summary; extraHours is passed as a DateTime like
            // the other duration columns of the summary.
            return ExecuteNonQuery("INSERT INTO WorkResumeExtraHours (idWorkResume, extraStart, extraEnd, extraHours, extraHoursApproved) " +
                                   "VALUES (@id, @start, @end, @hours, @approved)",
                P("id", Id(idWorkResume)), P("start", extraStart), P("end", extraEnd), P("hours", extraHours), P("approved", extraHoursApproved));
        }

        #endregion Extra hours

        #region Approvals, movements, cost centres

        /// <summary>Uma linha: o que espera aprovação no dia (extraHours, absences, vacations, lateAndFault)</summary>
        public DataTable GetApprovalsFromDay(string idEmployee, DateTime startOfDay, DateTime endOfDay, DateTime date)
        {
            // Returns exactly one row of four booleans. extraHours is true when ExtraHours has a
            // row on that calendar day and no summary of that day has extraHoursAproved. Absences
            // use the strict overlap startDate <= end and endDate > start, so an absence ending
            // exactly at the start of the day does not count. Vacations are matched against the
            // whole calendar day. Absences whose reason is in SystemFaultReasons go to
            // lateAndFault, and all others go to absences.
            return ExecuteDataTable(
                "SELECT EXISTS (SELECT 1 FROM ExtraHours e WHERE e.idEmployee = @id AND e.date::date = @day::date) " +
                "AND NOT EXISTS (SELECT 1 FROM WorkResume w WHERE w.idEmployee = @id AND w.date::date = @day::date AND w.extraHoursAproved) AS extraHours, " +
                "EXISTS (SELECT 1 FROM Absences a WHERE a.idEmployees = @id AND NOT a.approved AND a.startDate <= @end AND a.endDate > @start " +
                "AND a.reason NOT IN " + SystemFaultReasons + ") AS absences, " +
                "EXISTS (SELECT 1 FROM Vacations v WHERE v.idEmployees = @id AND NOT v.approved AND v.startDate <= @dayEnd AND v.endDate >= @day::date) AS vacations, " +
                "EXISTS (SELECT 1 FROM Absences a WHERE a.idEmployees = @id AND NOT a.approved AND a.startDate <= @end AND a.endDate > @start " +
                "AND a.reason IN " + SystemFaultReasons + ") AS lateAndFault",
                P("id", Id(idEmployee)), P("day", date.Date), P("dayEnd", SharedUtils.GetEndDay(date)), P("start", startOfDay), P("end", endOfDay));
        }

        /// <summary>O primeiro movimento de assiduidade do colaborador depois da data</summary>
        public DataTable GetNextMovimentFromDateTime(string idEmployee, DateTime date)
        {
            // Strictly after date and LIMIT 1, so the result has zero or one row. Only work codes
            // in AttendanceWorkCodes or the idTaskManagement condition qualify.
            return ExecuteDataTable("SELECT * FROM Moviments WHERE idEmployee = @id AND date > @date " +
                                    "AND (workCode IN " + AttendanceWorkCodes + " OR idTaskManagement = '00000000-0000-0000-0000-000000000000') " +
                                    "ORDER BY date LIMIT 1",
                P("id", Id(idEmployee)), P("date", date));
        }

        public DataTable GetEmployeeCostCenters(string idEmployee)
        {
            // Ordered by idCostCenter, so callers walking the rows get a stable order when they
            // build allocations.
            return ExecuteDataTable("SELECT * FROM EmployeesCostCenter WHERE idEmployees = @id ORDER BY idCostCenter", P("id", Id(idEmployee)));
        }

        /// <summary>Repartições por centro de custo que começam no intervalo</summary>
        public DataTable GetEmployeeCostCenterAllocations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Matches only on startDate, inclusive at both ends; an allocation that began before
            // startDate is not returned even if it is still running.
            return ExecuteDataTable("SELECT * FROM EmployeesCostCenterAllocation WHERE idEmployees = @id AND startDate >= @start AND startDate <= @end",
                P("id", Id(idEmployee)), P("start", startDate), P("end", endDate));
        }

        /// <summary>Apaga as repartições calculadas (não alteradas à mão) que começam no intervalo</summary>
        public int DeleteEmployeeCostCenterAllocations(string idEmployee, DateTime startDate, DateTime endDate)
        {
            // Uses the same startDate range as the reader, but rows with manualChange are kept, so
            // a recomputation replaces only calculated allocations.
            return ExecuteNonQuery("DELETE FROM EmployeesCostCenterAllocation WHERE idEmployees = @id AND startDate >= @start AND startDate <= @end AND NOT manualChange",
                P("id", Id(idEmployee)), P("start", startDate), P("end", endDate));
        }

        public int AddEmployeeCostCenterAllocation(string idEmployee, string idCostCenter, int percentage, DateTime startDate, DateTime endDate)
        {
            // percentage is an int, so fractional splits must be rounded by the caller before they
            // get here.
            return ExecuteNonQuery("INSERT INTO EmployeesCostCenterAllocation (idCostCenter, idEmployees, percentage, startDate, endDate) " +
                                   "VALUES (@costCenter, @id, @percentage, @start, @end)",
                P("costCenter", Id(idCostCenter)), P("id", Id(idEmployee)), P("percentage", percentage), P("start", startDate), P("end", endDate));
        }

        #endregion Approvals, movements, cost centres
    }
}
