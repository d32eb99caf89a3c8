/*
 * Per-employee rules read from the Employees table, covering required movements and hour-package
 * limits, filled from a DataRow by EmployeeParameters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    /// <summary>Parâmetros de um colaborador: colunas da tabela Employees</summary>
    [TableName("Employees")]
    public class EmployeeParametersDto
    {
        [Key]
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public bool OneMoveADay { get; set; }
        public bool MandatoryToMake2Movements { get; set; }
        public bool MandatoryToMake4Movements { get; set; }
        /// <summary>Dias em que conta o pacote de horas (Seg;Ter;Qua;Qui;Sex;Sab;Dom;Fer)</summary>
        public string HourPackageDayToUse { get; set; } = "Seg;Ter;Qua;Qui;Sex;Sab;Dom;Fer";
        /// <summary>
        /// Defaults to true, and a DBNull column leaves this default in place because the row
        /// mapper skips nulls.
        /// </summary>
        public bool HoursPackageAutomaticallyApproved { get; set; } = true;
        public bool HourPackageNeedEmployeeJustification { get; set; }
        public int HourPackageMaxMonthMinutes { get; set; }
        public int HourPackageMaxMonthPass { get; set; }
        public int HourPackageMaxQuarterPass { get; set; }

        [NotMapped]
        public bool PackageHourDay { get; set; }
    }
}
