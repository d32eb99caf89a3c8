using System.Collections.Generic;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Class with employee values to import
    /// </summary>
    public class EmployeeRecalcDto {

        /// <summary>
        /// No property is initialized, so Employee, Department, EmployeeParameters and ScheduleList
        /// are null until filled.
        /// </summary>
        public EmployeeDto Employee { get; set; }

        public DepartmentDto Department { get; set; }

        public EmployeeParametersDto EmployeeParameters { get; set; }

        public List<ScheduleDto> ScheduleList { get; set; }
    }
}
