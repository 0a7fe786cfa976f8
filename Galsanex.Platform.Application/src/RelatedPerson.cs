/*
 * Plain data holder for a person related to another, with IDs, name, email and a relationship
 * label, and no behavior.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {

    public class RelatedPerson {

        public Guid PersonID { get; set; }

        public Guid RelationTypeID { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Email { get; set; }
        public string Relationship { get; set; }

    }
}
