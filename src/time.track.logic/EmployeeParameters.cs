/*
 * Loads one employee's parameter row into EmployeeParametersDto, either by fetching the employee
 * through the shared Logic database access or from a table already in hand.
 */
using System.Data;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// Parâmetros de um colaborador (colunas da tabela Employees)
    /// </summary>
    public class EmployeeParameters
    {
        private readonly Logic _logic;
        public EmployeeParametersDto EmployeeParametersDto { get; set; } = new EmployeeParametersDto();

        public EmployeeParameters(Logic logic)
        {
            _logic = logic;
        }

        public void GetEmployeeParameters(EmployeeDto employee)
        {
            GetEmployeeParameters(_logic.DbMethods.getEmployee(employee.IdEmployees.ToString()), employee.IdEmployees.ToString());
        }

        public void GetEmployeeParameters(DataTable dtEmployee, string idEmployee)
        {
            // The filter matches the idEmployees column against the id as text; a null table or no
            // match yields a fresh default instance instead of an error.
            DataRow[] drEmployee = dtEmployee?.Select($"idEmployees = '{idEmployee}'");
            EmployeeParametersDto = drEmployee != null && drEmployee.Length > 0
                ? SharedUtils.MapDataRowToObject<EmployeeParametersDto>(drEmployee[0], false)
                : new EmployeeParametersDto();
        }
    }
}
