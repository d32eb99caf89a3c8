using System.Data;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// Parâmetros gerais e tabelas auxiliares em memória
    /// </summary>
    public class Parameters
    {
        public ParametersDto ParametersDto { get; set; }
        public AuxiliarTables AllAuxTab { get; set; }

        /// <summary>
        /// Loads the parameters once per instance. Only the first row is mapped, and with no rows
        /// every field keeps the ParametersDto defaults.
        /// </summary>
        public Parameters(Logic logic)
        {
            DataTable dtParameters = logic.DbMethods.GetParameters();
            ParametersDto = dtParameters != null && dtParameters.Rows.Count > 0
                ? SharedUtils.MapDataRowToObject<ParametersDto>(dtParameters.Rows[0], false)
                : new ParametersDto();

            // Employees, Schedules e Breaks são preenchidas por quem as usa
            AllAuxTab = new AuxiliarTables { Holidays = logic.DbMethods.getAllHolidays() };
        }
    }
}
