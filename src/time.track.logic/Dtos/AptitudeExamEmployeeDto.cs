/*
 * Links an employee to an aptitude exam in the table AptitudeExamsEmployee, with the exam date and
 * the expiration date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos
{
    [TableName("AptitudeExamsEmployee")]
    public class AptitudeExamEmployeeDto
    {
        [Key]
        public Guid IdAptitudeExamEmployee { get; set; } = Guid.NewGuid();
        public Guid IdAptitudeExam { get; set; } = Guid.Empty;
        public Guid IdEmployee { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to 1900-01-01, while ExameDate defaults to DateTime.MinValue, so a check for an
        /// unset date must compare each field against its own default.
        /// </summary>
        public DateTime ExpirationDate { get; set; } = new(1900,1,1);
        public DateTime ExameDate { get; set; } = DateTime.MinValue;
        public string Description { get; set; } = string.Empty;
    }
}
