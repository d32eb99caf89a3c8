/*
 * Describes a scale service for the "ScalesServices" table: staffing limits, time limits, rule
 * text, the department, a date range, client and contract details and working hours. Most strings
 * start empty, but a few start with a single character. The numbers default to 0, except the two
 * time limits, which start at 12, and NumberOfHoursPerWorkingDay, which starts at 8.
 */
using System;
using System.ComponentModel.DataAnnotations;

using time.track.Attributes;

namespace time.track.logic.Dtos {
    [TableName("ScalesServices")]
    public class ScaleServiceDto {
        [Key]
        public Guid   IdScaleService              { get; set; } = Guid.NewGuid();
        /// <summary>
        /// IdFather defaults to a fresh random Guid, not Guid.Empty, so a new service does not
        /// start out marked as having no parent.
        /// </summary>
        public Guid   IdFather                    { get; set; } = Guid.NewGuid();
        public string Name                        { get; set; } = string.Empty;
        public string Description                 { get; set; } = string.Empty;
        /// <summary>
        /// Unitary, MinEmpQuant, MaxEmpQuant and ServicePeriod start at 0, and nothing here checks
        /// that MinEmpQuant is no greater than MaxEmpQuant.
        /// </summary>
        public int    Unitary                     { get; set; }
        public int    MinEmpQuant                 { get; set; }
        public int    MaxEmpQuant                 { get; set; }
        public int    ServicePeriod               { get; set; }
        /// <summary>
        /// Both time limits start at 12 unless set.
        /// </summary>
        public int    SwitchTimeLimit             { get; set; } = 12;
        public int    PreferenceTimeLimit         { get; set; } = 12;
        /// <summary>
        /// Code and XmlRules start as a single space and Abbreviation as an underscore, so an unset
        /// value is not an empty string.
        /// </summary>
        public string Code                        { get; set; } = " ";
        public string Abbreviation                { get; set; } = "_";
        public string XmlRules                    { get; set; } = " ";
        public Guid   IdDepartment                { get; set; } = Guid.NewGuid();
        public string OtherText                   { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.Parse runs on each construction and gives a DateTime of Kind Unspecified.
        /// </summary>
        public DateTime StartDate                 { get; set; } = DateTime.Parse("1900-01-01");
        /// <summary>
        /// EndDate starts one day after StartDate, so a new range is not empty.
        /// </summary>
        public DateTime EndDate                   { get; set; } = DateTime.Parse("1900-01-02");
        public string ClientName                  { get; set; } = string.Empty;
        public string ClientPhone                 { get; set; } = string.Empty;
        public string ClientMail                  { get; set; } = string.Empty;
        public string ServType                    { get; set; } = string.Empty;
        public string FinanceData                 { get; set; } = string.Empty;
        public string ContactPerson               { get; set; } = string.Empty;
        public string InspPeriod                  { get; set; } = string.Empty;
        public string ServiceLocal                { get; set; } = string.Empty;
        public string ServiceResp                 { get; set; } = string.Empty;
        public string CharacterizationPhysicalSpace { get; set; } = string.Empty;
        public string DeliverReport               { get; set; } = string.Empty;
        public string ReportFrequency             { get; set; } = string.Empty;
        /// <summary>
        /// Starts at 8 unless set.
        /// </summary>
        public int NumberOfHoursPerWorkingDay     { get; set; } = 8; 
        public string Observations                { get; set; } = string.Empty;
     }
}
