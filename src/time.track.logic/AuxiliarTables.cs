using System.Data;

namespace time.track.logic
{
    /// <summary>
    /// Tabelas auxiliares em memória (filtradas com DataTable.Select)
    /// </summary>
    public class AuxiliarTables
    {
        /// <summary>
        /// Each table is null until assigned, so it must be set before it is filtered.
        /// </summary>
        public DataTable Employees { get; set; }
        public DataTable Holidays { get; set; }
        public DataTable Schedules { get; set; }
        public DataTable Breaks { get; set; }
    }
}
