/*
 * A student row for bulk signup, with name, status text and an Include flag.
 */
using System;

namespace Galsanex.Platform.Application
{

    public class ExtendedCareBulkSignup
    {
        public Guid StudentID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Status { get; set; }
        public bool Include { get; set; }
    }
}
