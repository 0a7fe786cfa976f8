/*
 * Configures a multi-part form request batch view whose targets are enrollments: each incoming
 * query record becomes one guardian candidate to receive the request, and each target is titled by
 * the enrollment's search name.
 */
using System;
using System.Collections.Generic;

using Galsanex.Platform.Application.Datasources;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class MultiPartFormRequestBatchTypeEnrollmentsSendToGuardiansView : MultiPartFormRequestBatchTypeViewBase
    {
        public override MPFRequestBatchTypeBase BatchType
        {
            // A new batch type instance is built on every read of this property.
            get { return new EnrollmentForGuardiansMPFRequestBatchType(); }
        }

        public override string TargetIDPropertyName
        {
            get
            {
                return "EnrollmentID";
            }
        }

        public override string FormTitle
        {
            get
            {
                return "Request Information about Enrollment and Alert their Guardians";
            }
        }

        public override string TitleMethod(Guid TargetID, string BatchTitle, string MultiPartFormTitle)
        {
            // Loads the full enrollment by its ID, and the title is that enrollment's search name
            // alone.
            var target = Enrollment.App.GetFull(TargetID);
            return target.SearchName;
        }

        public override List<Candidate> ProcessCandidate(Common.Lib.ParameterDictionary Record)
        {
            EnrollmentGuardianQuery q = new EnrollmentGuardianQuery();
            // Fills the query's fields from the record so its enrollment, guardian and student
            // values can be read.
            q.ApplyDictionary(Record);

            return new List<Candidate>()
            {
                new Candidate()
                {
                    // Each record yields exactly one candidate: the guardian is the recipient,
                    // while the enrollment ID and student name identify what the request concerns.
                    OriginalTargetID = q.EnrollmentID,
                    PersonID = q.GuardianPersonID,
                    Name = $"{q.GuardianFirstname} {q.GuardianLastname}",
                    EmailAddress = q.GuardianEmail,
                    OriginalTargetName = $"{q.StudentFirstname} {q.StudentLastname}"
                }
            };
        }
    }
}
