using System;
using System.Data;

namespace time.track.logic.DAL
{
    /// <summary>Movimentos e exceções do dia (passos antes de gravar o resumo diário)</summary>
    public partial class DbMethods
    {
        /// <summary>Muda o tipo de um movimento (entrada/saída)</summary>
        public int ChangeMovimentType(string idMoviments, string idMovimentType)
        {
            // Returns the number of rows changed, so 0 means no movement has that id.
            return ExecuteNonQuery("UPDATE Moviments SET movimentType = @type WHERE idMoviments = @id",
                P("type", Id(idMovimentType)), P("id", Id(idMoviments)));
        }

        /// <summary>Exceções do colaborador no dia que ainda não foram tratadas nem ignoradas</summary>
        public DataTable GetNotTratedExceptionsFromDay(string idEmployee, DateTime date)
        {
            // Matches on the stored year, month and day columns, so the time of the date is
            // ignored. Rows flagged as treated or ignored are left out.
            return ExecuteDataTable("SELECT * FROM Exceptions WHERE idEmployee = @id AND year = @year AND month = @month AND day = @day " +
                                    "AND NOT trated AND NOT ignored",
                P("id", Id(idEmployee)), P("year", date.Year), P("month", date.Month), P("day", date.Day));
        }
    }
}
