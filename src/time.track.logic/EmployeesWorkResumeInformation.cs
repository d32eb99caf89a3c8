using System.Collections.Generic;
using System.Data;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// Dados de um colaborador para calcular os resumos diários de um intervalo
    /// </summary>
    public class EmployeesWorkResumeInformation
    {
        public EmployeeDto Employee { get; set; }
        public EmployeeParametersDto EmployeeParameters { get; set; }
        /// <summary>
        /// Starts empty, never null.
        /// </summary>
        public List<Schedules> ListSchedules { get; set; } = new List<Schedules>();
        /// <summary>
        /// The tables start null. The calendar calls Select on DtVacations and DtAbsences without
        /// checking, so a null table makes every day fail and be skipped.
        /// </summary>
        public DataTable DtWorkResumes { get; set; }
        public DataTable DtAbsences { get; set; }
        public DataTable DtMovements { get; set; }
        public DataTable DtVacations { get; set; }
    }
}
