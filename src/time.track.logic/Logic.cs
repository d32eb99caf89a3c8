using System;
using System.Data;
using time.track.logic.DAL;
using time.track.logic.Dtos;

namespace time.track.logic
{
    /// <summary>
    /// Ponto de entrada da biblioteca: acesso a dados, parâmetros, cálculo e utilizador em sessão
    /// </summary>
    public class Logic
    {
        public DbMethods DbMethods { get; }
        public Parameters Parameters { get; }
        public Core Core { get; }
        public EmployeeDetailsDto EmployeeDetails { get; }

        /// <param name="connectionString">Ligação à base de dados PostgreSQL</param>
        /// <param name="idUser">Utilizador em sessão (tabela Users)</param>
        public Logic(string connectionString, string idUser)
        {
            // Built first because the user lookup below needs it.
            DbMethods = new DbMethods(connectionString);
            DataTable dtUser = DbMethods.GetUser(idUser);
            // Throws before Parameters and Core are built, so no partly built instance is
            // returned.
            if (dtUser == null || dtUser.Rows.Count == 0)
                throw new ArgumentException("User not found: " + idUser, nameof(idUser));

            EmployeeDetails = new EmployeeDetailsDto { User = SharedUtils.MapDataRowToObject<UserDto>(dtUser.Rows[0], false) };
            // Created last, so DbMethods and EmployeeDetails are already set if these constructors
            // read them through this.
            Parameters = new Parameters(this);
            Core = new Core(this);
        }
    }
}
