/*
 * Holds one candidate feedback provider: a person's first and last name, their student and person
 * IDs, and an Include flag that is false unless set.
 */
using System;

namespace Galsanex.Platform.Application
{
    // ---------------------------------
    // PossibleProviderShape
    // ---------------------------------

    public class PossibleProviderShape
    {
#pragma warning disable 1591
       
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public Guid StudentID { get; set; }

        public bool Include { get; set; }

        public Guid PersonID { get; set; }
#pragma warning restore 1591
    }

}
