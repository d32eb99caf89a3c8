/*
 * Defines a canteen menu with a StartTime to EndTime window and its reservation rules. These are
 * two plate selection flags, a week-before flag, a weekday limit and minimum day counts for
 * booking and cancelling.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;

namespace time.track.logic.Dtos {
    /// <summary>
    /// Table mapping for reading and writing with database
    /// </summary>
    [TableName("CanteenMenu")]
    public class CanteenMenuDto {

        [Key]
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Name { get; set; } = "";
        public DateTime StartTime { get; set; } = DateTime.MinValue;
        public DateTime EndTime { get; set; } = DateTime.MinValue;
        public bool OnlyOnePlateType { get; set; } = false;
        public bool AllowSelectIndividualPlates { get; set; } = false;
        public bool ReservationsNeedToBeInWeekBefore { get; set; } = false;
        /// <summary>
        /// DayOfWeekUntilAllowReservation and the two day counts start at 0, and the three flags
        /// above start at false. A menu built in code holds zeros and false for every rule until
        /// they are assigned.
        /// </summary>
        public int DayOfWeekUntilAllowReservation { get; set; } = 0;
        public int MinNumberDaysToMakeReservation { get; set; } = 0;
        public int MinNumberOfDaysToCancel { get; set; } = 0;
        public DateTime CreatedAt { get; set; } = DateTime.MinValue;
        public DateTime UpdatedAt { get; set; } = DateTime.MinValue;
        public DateTime DeletedAt { get; set; } = DateTime.MinValue;
    }
}
