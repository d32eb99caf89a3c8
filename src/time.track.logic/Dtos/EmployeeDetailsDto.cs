/*
 * Bundles one employee's related records (employee, department, user, role, parameters) with
 * schedule and function lists, date filters, display strings and many TreeDto lists into a single
 * object. Unlike the other DTOs here it has no table-name attribute and no key, so it is built
 * from other records rather than read as one row.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace time.track.logic.Dtos
{
    public class EmployeeDetailsDto
    {
        public EmployeeDto Employee { get; set; }
        public DepartmentDto Department { get; set; }
        /// <summary>
        /// This DataTable is the only member created up front; every other reference, including
        /// each list and both single TreeDto values, starts as null, so a caller must assign or
        /// check it before use.
        /// </summary>
        public DataTable DtUserDepartment { get; set; } = new DataTable();
        public UserDto User { get; set; }
        public EmployeeParametersDto EmployeeParameters { get; set; }
        public ParametersDto Parameters { get; set; }
        public RoleDto Role { get; set; }
        public List<ScheduleDto> ScheduleList { get; set; }
        public List<FunctionDto> FunctionList { get; set; }
        public string HeaderName { get; set; }
        public string HomeUrl { get; set; }
        public string CompanyCSS { get; set; }
        /// <summary>
        /// Neither date has an initializer, so both start at DateTime.MinValue until filters are
        /// set.
        /// </summary>
        public DateTime StartDateFilters { get; set; }
        public DateTime EndDateFilters { get; set; }
        public List<DepartmentDto> DepartmentList { get; set; }
        public List<TreeDto> ListTreeDepartments { get; set; }
        public List<TreeDto> ListTreeDepartmentsEmployees { get; set; }
        public List<TreeDto> ListTreeCostCenter { get; set; }
        public List<TreeDto> ListTreeCostCenterTasks { get; set; }
        public List<TreeDto> ListTreeCanteenPlatesType { get; set; }
        public List<TreeDto> ListTreeEmployeesSectorsAddMovements { get; set; }
        public List<TreeDto> ListTreeEmployeesSelected { get; set; }
        public List<TreeDto> ListTreeDepartmentsEmployeesAll { get; set; }
        public List<TreeDto> ListTreeDepartmentsEmployeesOfTheDepartment { get; set; }
        public List<TreeDto> ListTreeSectorsMovements { get; set; }
        public List<TreeDto> ListTreeCanteenPlates { get; set; }
        public List<TreeDto> ListTreeCustomEmployeesSelected { get; set; }
        public TreeDto TreeDepartmentFocused { get; set; }
        public TreeDto TreeEmployeeSelected { get; set; }
    }
}
