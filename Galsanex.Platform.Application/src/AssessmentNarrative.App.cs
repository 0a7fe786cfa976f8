/*
 * Supplies the query and construction helpers for assessment narratives, centred on
 * GetNewOrExistingForStudentInCourse. The two GetBy methods narrow a generic Search with one
 * column filter. The NewWith methods preset one field on a fresh object. AdditionalSelections adds
 * the narrative type code to each search row, and the main method then filters on that code. The
 * main method finds the student's registration and its assessment-period link, picks or builds the
 * narrative of the requested type, then adds display fields and the read-only flag from the
 * course, student and assessment period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq.SqlClient;

using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class AssessmentNarrative
    {
        public class App : GalsanexCrudApplicationLogic<AssessmentNarrative, tw_AssessmentNarrative, AssessmentNarrative.Full, System.Guid, AssessmentNarrative.App>
        {
            /// <summary>
            /// Used when the caller passes a null or empty type code.
            /// </summary>
            public const string DEFAULT_NARRATIVE_TYPE = "NARRATIVE";
            /// <summary>
            /// A narrative of this type gets no fallback: if no type with this code exists,
            /// building a new one throws instead of using the default type.
            /// </summary>
            public const string CANVAS_NARRATIVE_TYPE = "CANVAS";

            /// <summary>
            /// The filter is added to the same modifier instance the caller passed, not to a copy,
            /// so a reused modifier keeps this filter; a null modifier is replaced by a fresh one.
            /// </summary>
            public static PagedResult<AssessmentNarrative.Full> GetByAssessmentNarrativeTypeID(Guid AssessmentNarrativeTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssessmentNarrativeTypeID", typeof(Guid).ToString(), AssessmentNarrativeTypeID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a narrative through New with AssessmentNarrativeTypeID preset from the
            /// parameter dictionary.
            /// </summary>
            public static AssessmentNarrative NewWithAssessmentNarrativeTypeID(Guid AssessmentNarrativeTypeID)
            {
                AssessmentNarrative ret = New(new ParameterDictionary().AddTo("AssessmentNarrativeTypeID", AssessmentNarrativeTypeID));
                return ret;
            }

            /// <summary>
            /// Same pattern as GetByAssessmentNarrativeTypeID, filtered on the
            /// registration-to-period link; GetNewOrExistingForStudentInCourse calls it with a null
            /// modifier.
            /// </summary>
            public static PagedResult<AssessmentNarrative.Full> GetByRegistrationJoinAssessmentPeriodID(Guid RegistrationJoinAssessmentPeriodID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("RegistrationJoinAssessmentPeriodID", typeof(Guid).ToString(), RegistrationJoinAssessmentPeriodID.ToString()));
                return Search(modifier);
            }

            public static AssessmentNarrative NewWithRegistrationJoinAssessmentPeriodID(Guid RegistrationJoinAssessmentPeriodID)
            {
                AssessmentNarrative ret = New(new ParameterDictionary().AddTo("RegistrationJoinAssessmentPeriodID", RegistrationJoinAssessmentPeriodID));
                return ret;
            }

            /// <summary>
            /// Projects the related type's Code through the navigation property under the key
            /// AssessmentNarrativeTypeCode, the name of the Full property that
            /// GetNewOrExistingForStudentInCourse compares with the requested code.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_AssessmentNarrative, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var selections = new Dictionary<string, Expression<Func<tw_AssessmentNarrative, object>>>();
                selections.Add("AssessmentNarrativeTypeCode", x => x.tw_AssessmentNarrativeType.Code);
                return selections;
            }

            /// <summary>
            /// Returns null when the student has no registration for the course. Throws when the
            /// course or student does not exist, or when no period link exists and none is passed.
            /// A link found by registration and period replaces any
            /// RegistrationJoinAssessmentPeriodID passed in.
            /// </summary>
            public static AssessmentNarrative.Full GetNewOrExistingForStudentInCourse(Guid StudentID, Guid CourseID, Guid AssessmentPeriodID, Guid? RegistrationJoinAssessmentPeriodID, bool IsAssociate, string AssessmentNarrativeTypeCode = DEFAULT_NARRATIVE_TYPE)
            {
                // This runs first, so an empty code still selects and creates NARRATIVE-type
                // records.
                if (String.IsNullOrEmpty(AssessmentNarrativeTypeCode))
                    AssessmentNarrativeTypeCode = DEFAULT_NARRATIVE_TYPE;

                ValidateParameter.EnsureGuidIsNotEmpty<AssessmentNarrative>(StudentID, "StudentID", "GetNewOrExistingForStudentInCourse", true);
                ValidateParameter.EnsureGuidIsNotEmpty<AssessmentNarrative>(CourseID, "CourseID", "GetNewOrExistingForStudentInCourse", true);
                ValidateParameter.EnsureGuidIsNotEmpty<AssessmentNarrative>(AssessmentPeriodID, "AssessmentPeriodID", "GetNewOrExistingForStudentInCourse", true);

                var registration = Registration.App.FindFor(CourseID, StudentID);
                var course = Course.App.Get(CourseID);
                if (course == null) throw new Exception("The CourseID provided does not exist! (" + CourseID.ToString() + ")");
                var course_join_ap = CourseJoinAssessmentPeriod.App.Get(CourseID, AssessmentPeriodID);

                var student = Student.App.GetFull(StudentID);
                if (student == null) throw new Exception("The StudentID provided does not exist! (" + StudentID.ToString() + ")");

                if (registration != null)
                {
                    var regapj = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(registration.RegistrationID, AssessmentPeriodID);
                    if (regapj != null)
                    {
                        RegistrationJoinAssessmentPeriodID = regapj.RegistrationJoinAssessmentPeriodID;
                    }
                    else
                    {
                        if (!RegistrationJoinAssessmentPeriodID.HasValue)
                            throw new Exception("When an existing Registration Join Assessment Period does not exist, a RegistrationJoinAssessmentPeriodID must be provided to AssessmentNarrative GetNewOrExistingForStudentInCourse!");
                    }

                    //Try to find the narrative of that given type
                    Full narrative = null;
                    // Keeps narratives whose type code matches, newest Modified first. When more
                    // than one remains, those with null or empty text are dropped: with three
                    // matches of which one has text, that one survives; with three empty matches,
                    // none survive and a new narrative is built below.
                    var narratives = GetByRegistrationJoinAssessmentPeriodID(RegistrationJoinAssessmentPeriodID.Value, null).Where(x => x.AssessmentNarrativeTypeCode == AssessmentNarrativeTypeCode).OrderByDescending(x => x.Modified);
                    if (narratives.Count() > 1)
                        narratives = narratives.Where(x => x.NarrativeText != null && x.NarrativeText != "").OrderByDescending(x => x.Modified);
                    
                    if (narratives != null && narratives.Count() > 0)
                    {
                        //take the most recently modified one of that type, else the first one found
                        narrative = narratives.Where(x => x.AssessmentNarrativeTypeCode == AssessmentNarrativeTypeCode).OrderByDescending(x => x.Modified).FirstOrDefault() ?? narratives.FirstOrDefault();
                        // The chosen narrative is the newest by Modified; its assessment ID, title
                        // and percentage come from the full period-link record, not from the
                        // narrative row.
                        var rjap = RegistrationJoinAssessmentPeriod.App.GetFull(RegistrationJoinAssessmentPeriodID.Value);
                        narrative.AssessmentID = rjap.AssessmentID;
                        narrative.AssessmentTitle = rjap.AssessmentTitle;
                        narrative.PercentageEntered = rjap.PercentageEntered;
                    }
                    else if (narrative == null)
                    {
                        // The new narrative wraps New() in Full and receives the link, period and
                        // registration, plus the link record's assessment title and ID when that
                        // record was found.
                        narrative = new Full(New());
                        narrative.RegistrationJoinAssessmentPeriodID = RegistrationJoinAssessmentPeriodID.Value;
                        narrative.AssessmentPeriodID = AssessmentPeriodID;
                        if (regapj != null)
                        {
                            narrative.AssessmentTitle = regapj.AssessmentTitle;
                            narrative.AssessmentID = regapj.AssessmentID;
                        }
                        narrative.RegistrationID = registration.RegistrationID;
                        // The type is looked up by code. A missing Canvas type throws; any other
                        // missing code falls back to the default narrative type.
                        var codereturned = AssessmentNarrativeType.App.Get(AssessmentNarrativeTypeCode);
                        if (codereturned == null && AssessmentNarrativeTypeCode == CANVAS_NARRATIVE_TYPE)
                            throw new Exception("Canvas Assessment Type has not been configured. Contact support. Error Code: 82326151");
                        if (codereturned == null)
                        {
                            codereturned = new AssessmentNarrativeType.Full(AssessmentNarrativeType.App.GetDefault());
                        }
                        if (codereturned == null)
                            throw new Exception("A default Assessment Narrative Type has not been set!  Please create one!");

                        narrative.AssessmentNarrativeTypeID = codereturned.AssessmentNarrativeTypeID;
                    }

                    // This applies to found and new narratives alike. Associates close on
                    // AssociateDueDate, falling back to AssessmentDueDate; everyone else closes on
                    // AssessmentDueDate. After closing the narrative is read-only; before it, an
                    // associate's access follows the logged-in person's edit right on this
                    // registration. Example: an associate with no AssociateDueDate and an
                    // AssessmentDueDate tomorrow is not closed, so the permission check decides.
                    var ap = AssessmentPeriod.App.Get(AssessmentPeriodID);
                    if (ap != null)
                    {
                        narrative.PublicMessage = ap.PublicMessage;
                        var closeDate = IsAssociate ? ap.AssociateDueDate ?? ap.AssessmentDueDate : ap.AssessmentDueDate;
                        if (closeDate < DateTime.UtcNow)
                            narrative.ReadOnly = true;
                        else if (IsAssociate)
                        {
                            var p =Person.App.GetLoggedInPerson();
                            // With no logged-in person, ReadOnly keeps the value it already had.
                            if (p != null)
                            {
                                var tjppj = TermJoinProgramJoinPerson.App.CanEditForRegistration(p.PersonID, registration.RegistrationID);
                                narrative.ReadOnly = !tjppj;
                            }
                        }
                    }
                    // These come from the course, the course's link to the period and the student,
                    // all loaded at the start.
                    narrative.PersonTitle = student.PersonTitle;
                    narrative.CourseTitle = course.Title;
                    narrative.HideNarrative = course_join_ap.HideNarrative;
                    narrative.AssessmentEntryType = course.AssessmentEntryType;
                    return narrative;
                }
                return null;
            }
        }
    }
}
