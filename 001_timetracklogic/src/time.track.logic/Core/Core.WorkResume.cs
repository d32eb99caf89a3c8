using System;
using System.Collections.Generic;
using System.Data;
using time.track.logic.Dtos;

namespace time.track.logic
{
    public partial class Core
    {
        public TimeSpan ApplyExtraHoursDiscountTolerance(TimeSpan tsExtraHours, bool isHoliday, bool halfHoliday, Schedules schedule, DataTable todayMoviments)
        {
            throw new NotImplementedException();
        }

        public TimeSpan RemoveToleranceTimeFromExtraHours(TimeSpan tsExtraHours, bool isHoliday, bool halfHoliday, Schedules schedule, DataTable todayMoviments)
        {
            throw new NotImplementedException();
        }

        public void HandleMaxLateMonth(string idEmployee, DateTime date, bool late, TimeSpan lateTime, Schedules schedule, DataTable todayMoviments,
            ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            throw new NotImplementedException();
        }

        public void HandleLateEntryOrEarlyExit(string idEmployee, DateTime date, bool isHoliday, bool halfHoliday, bool onVacancies, ref bool late, ref TimeSpan lateTime,
            Schedules schedule, DataTable todayMoviments, ref DataTable dtAbsencessAdded, ref TimeSpan tsTotalAbsences)
        {
            throw new NotImplementedException();
        }

        public (bool, DataTable) GetExtraHoursType(string idEmployee, EmployeeParametersDto employeeParameters, string idCountry)
        {
            throw new NotImplementedException();
        }

        public void AddExtraHours(string idEmployee, DateTime date, TimeSpan tsExtraHours, DataTable todayMoviments, EmployeeParametersDto employeeParameters, Schedules schedule,
            bool removeBreakHour, bool weekend, DataTable dtParametersExtraHours, bool isHoliday)
        {
            throw new NotImplementedException();
        }

        public DateTime HandleNightWork(DateTime date, EmployeeParametersDto employeeParameters, Schedules schedule, string idEmployee, bool weekend,
            DataTable dtParametersExtraHours, DataTable todayMoviments, TimeSpan tsFullEffectiveWorkHours, bool isHoliday)
        {
            throw new NotImplementedException();
        }

        public (DateTime[], List<DateTime>) GetListMovements(DataTable todayMoviments)
        {
            throw new NotImplementedException();
        }

        public (DateTime, DateTime, TimeSpan, DateTime, DateTime, TimeSpan, DateTime, DateTime, TimeSpan, TimeSpan, TimeSpan, TimeSpan) CalculateDateTimes(
            TimeSpan tsFullEffectiveWorkHours, TimeSpan tsExpectedWorkHours, bool isHoliday, Schedules schedule, DateTime date,
            EmployeeParametersDto employeeParameters, List<DateTime> movementDates)
        {
            throw new NotImplementedException();
        }

        public double CalculateCompensatoryBreakMinutes(DateTime startOfWorkDate, DateTime breakStartDate, DateTime exitOfNextDayDate, DateTime dateNextDayMoviment,
            TimeSpan tsBreakStart, TimeSpan tsBreakStop, Schedules schedule, DateTime date, string idEmployee)
        {
            throw new NotImplementedException();
        }

        public (TimeSpan, DateTime) CalculateCompensatoryBreak(EmployeeParametersDto employeeParameters, Schedules schedule, double minutes, DateTime breakStartDate,
            TimeSpan discountFromCompensatoryBreakTime)
        {
            throw new NotImplementedException();
        }

        public TimeSpan CalculateMeal(TimeSpan tsFullEffectiveWorkHours, TimeSpan tsExpectedWorkHours, Schedules schedule)
        {
            throw new NotImplementedException();
        }

        public (bool, bool, bool, bool) GetApprovalStatus(string idEmployee, DateTime startOfDay, DateTime endOfDay, DateTime date)
        {
            throw new NotImplementedException();
        }

        public (string, string) DetermineColors(DataTable dtAbsences, bool onVacancies, bool existExceptions, bool approvalExtraHours, bool approvalAbsences,
            bool approvalOnVacancies, bool approvalLateAndFaultLatitudeMinutes, bool isHoliday, DateTime date, DataTable todayMoviments, ref string stringAbsences)
        {
            throw new NotImplementedException();
        }

        public string DetermineExtraHoursToDisplay(bool extraHoursManual, DateTime extraHoursManualValue, bool ignoreExtraHours, EmployeeParametersDto employeeParameters,
            TimeSpan tsExtraHours, ref string resumeInfo)
        {
            throw new NotImplementedException();
        }

        public void HandleEmployeesCostCenterAllocation(EmployeesWorkResumeInformation employeesWorkResumeInformation, DateTime date, DataTable todayMoviments,
            Schedules schedule, string idEmployee)
        {
            throw new NotImplementedException();
        }

        public void SaveWorkResumeExtraHoursDetails(bool addToEffectiveDayData, string idWorkResume, TimeSpan tsExtraHours, DataRow[] drWorkResumes, Schedules schedule,
            bool isHoliday, DataTable todayMoviments, bool removeBreakHour)
        {
            throw new NotImplementedException();
        }

        public bool ResumePackageHours(string idEmployee, DateTime date, DataTable dtEmployee, Schedules schedule, bool isHoliday, string idWorkResume, DateTime extraHours,
            DateTime breakStartDate, DateTime expectedWorkHours, DateTime fullEffectiveWorkHours, EmployeeParametersDto employeeParameters)
        {
            throw new NotImplementedException();
        }

        private void AdjustForFixedSchedule(Schedules schedule, DateTime date, ref DateTime dateMoviment, bool isEntry)
        {
            throw new NotImplementedException();
        }

        public TimeSpan CalculateAbsenceTime(Schedules schedule, DateTime date, DateTime startAbsenceDate, DateTime endAbsenceDate, TimeSpan tsToAdd)
        {
            throw new NotImplementedException();
        }
    }
}
