/*
 * Holds one task record tagged with the table name "TaskManagement", with links to a profile, cost
 * centre, employee, parent, machine and unit, document codes, index values, an icon and status
 * flags. Every string starts empty, every int and flag at zero or false, and every link at
 * Guid.Empty, except the key and the cost centre.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("TaskManagement")]
    public class TaskManagementDto
    {
        [Key]
        public Guid IdTaskManagement { get; set; } = Guid.NewGuid();
        public Guid IdTaskManagementProfile { get; set; } = Guid.Empty;
        /// <summary>
        /// Unlike the other links, this one starts at a fixed non-empty GUID, so a new task carries
        /// that cost centre until it is changed.
        /// </summary>
        public Guid IdCostCenter { get; set; } = Guid.Parse("623E6C22-5F51-469D-851E-818B95D5BF32");
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Code { get; set; } = "";
        public string CodeAuxiliar { get; set; } = "";
        public string Name { get; set; } = "";
        public string BarcodeNumber { get; set; } = "";
        public Guid IdParent { get; set; } = Guid.Empty;
        public Guid IdMachine { get; set; } = Guid.Empty;
        public Guid IdTaskManagementUnits { get; set; } = Guid.Empty;
        public string NameDevice { get; set; } = "";
        public string Observations { get; set; } = "";
        /// <summary>
        /// Starts at midnight on 2000-01-01 rather than DateTime.MinValue; DateTime.Parse runs
        /// again for each new instance.
        /// </summary>
        public DateTime ExpectedHours { get; set; } = DateTime.Parse("2000-01-01 00:00:00");
        /// <summary>
        /// Active is an int, not a bool, and starts at 0.
        /// </summary>
        public int Active { get; set; } = 0;
        public int MinNumberEmployees { get; set; } = 0;
        public int MaxNumberEmployees { get; set; } = 0;
        public string Card { get; set; } = "";
        public string CodSeccao { get; set; } = "";
        public string CodExercicio { get; set; } = "";
        public string NumDoc { get; set; } = "";
        public string TipoDoc { get; set; } = "";
        public string CodSeccaoEncomenda { get; set; } = "";
        public string CodExercicioEncomenda { get; set; } = "";
        public string NumDocEncomenda { get; set; } = "";
        public string TipoDocEncomenda { get; set; } = "";
        /// <summary>
        /// The index type is an int and the index value a float; both start at 0.
        /// </summary>
        public int TaskManagementIndexType { get; set; } = 0;
        public float TaskManagementIndexValue { get; set; } = 0;
        public string IconName { get; set; } = "";
        /// <summary>
        /// Starts as an empty array rather than null, so Length reads 0 on a new instance.
        /// </summary>
        public byte[] IconBytes { get; set; } = new byte[] { };
        public bool SendedEticadata { get; set; } = false;
        public bool OnPause { get; set; } = false;
        public bool ClosedOnSgm { get; set; } = false;
        public bool IgnoreToSgm { get; set; } = false;
    }
}
