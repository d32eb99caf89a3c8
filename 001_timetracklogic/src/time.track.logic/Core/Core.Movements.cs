using System;
using System.Data;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        public void AddMonthAbsence(string idEmployee, DateTime date)
        {
            throw new NotImplementedException();
        }

        public bool CheckExceptions(string idEmployee, DateTime date, DataTable dayMovements)
        {
            throw new NotImplementedException();
        }

        public void DiscountVacationsDayIfWork(string idEmployee, ref bool existVacations, bool hasMovements, DateTime date, DataRow[] vacations)
        {
            throw new NotImplementedException();
        }

        public void ProccessTimeAndMovsFromBreaks(string idEmployee, Schedules schedule, ref DataTable dayMovements, ref TimeSpan allAbsencesOnDay, ref DataTable previous)
        {
            throw new NotImplementedException();
        }

        public void RecalcMovements(DataRow[] movements, Schedules schedule, DateTime day, EmployeeParametersDto employeeParameters)
        {
            throw new NotImplementedException();
        }

        public bool IsDuplicatedMoviment(DateTime date, string idEmployee)
        {
            throw new NotImplementedException();
        }

        public void AddExtraHoursWeekSchedule(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, TimeSpan time)
        {
            throw new NotImplementedException();
        }
    }
}
