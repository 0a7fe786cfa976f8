/*
 * Signup count of one extended-care session occurrence next to its capacity and its begin and end
 * times.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareSessionOccurrenceSignupSummary
    {
        public Guid ExtendedCareSessionID { get; set; }
        public Guid OccurrenceID { get; set; }
        /// <summary>
        /// Capacity is nullable, so an occurrence may have no capacity value, while SignupsCount
        /// defaults to zero.
        /// </summary>
        public int? Capacity { get; set; }
        public int SignupsCount { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
