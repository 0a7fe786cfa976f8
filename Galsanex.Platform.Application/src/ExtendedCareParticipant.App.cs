/*
 * Holds the application logic for extended care participants: lookups by person, session, student
 * and linked persons, a portal update that can also register the participant for a session, and
 * the billing pipeline. ExtendedCareBillingQueryByList joins signups, occurrences, persons,
 * sessions, signup configs and invoice joins for a date range, then fills each row's rate settings
 * from its signup config's metadata. ParseQuery turns those rows into line items with per-item
 * charges, list-wide totals copied onto every item, and extra summary rows for whole-session
 * signups. ExtendedCareBillingCharges chains the two for one participant, and UnitTests feeds
 * hand-built rows straight into ParseQuery. Methods that query directly open their own context
 * from NewDataContext and finish reading before it is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

using System.Data.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;


namespace Galsanex.Platform.Application
{
    public partial class ExtendedCareParticipant : GalsanexPlatformObject<ExtendedCareParticipant, tw_ExtendedCareParticipant>
    {
        public partial class App : GalsanexCrudApplicationLogic<ExtendedCareParticipant, tw_ExtendedCareParticipant, Full, Guid, ExtendedCareParticipant.App>
        {
            /// <summary>
            /// Returns the searched participants that have no join row for the given session. The
            /// exclusion is a subquery inside the same query, so the modifier's filters and paging
            /// work on participants that already passed it.
            /// </summary>
            public static PagedResult<ExtendedCareParticipant.Full> GetNotInExtendedCareSession(Guid ExtendedCareSessionID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // The join table comes from the same context as the main query, which lets the
                    // exclusion be composed into one database query.
                    var table = ExtendedCareParticipantJoinExtendedCareSession.App.table(ctx);

                    var query = search_query(ctx, modifier);

                    var query2 = query.Where(a => !table
                        .Where(b => b.ExtendedCareSessionID == ExtendedCareSessionID)
                        .Select(b => b.ExtendedCareParticipantID)
                        .Contains(a.ExtendedCareParticipantID));


                    // Apply is called while the context is still open, so the paged result is
                    // produced before the using block disposes it.
                    var results = query2.Apply(ctx, modifier);

                    return results;
                }
            }



            /// <summary>
            /// Adds a PersonID column filter to the modifier and runs the standard Search. A
            /// passed-in modifier is changed in place, so reusing it for another call keeps this
            /// filter; with null a fresh modifier is used.
            /// </summary>
            public static PagedResult<ExtendedCareParticipant.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Builds a participant through New with PersonID preset from the parameter dictionary;
            /// CreateForStudentIfNotExist passes the result to Update afterwards.
            /// </summary>
            public static ExtendedCareParticipant NewWithPersonID(Guid PersonID)
            {
                var pdpchism = new ParameterDictionary().AddTo("PersonID", PersonID);
                ExtendedCareParticipant new_obj = New(pdpchism);
                return new_obj;
            }
            /// <summary>
            /// Maps extra selection names to expressions read through the participant's tw_Person
            /// navigation, so person fields can be selected next to the participant's own columns.
            /// The Firstname and Lastname keys match properties of Full.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_ExtendedCareParticipant, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var thirtyDaysAgo = Extension.MakeStartDate(DateTime.Now);
                Dictionary<string, Expression<Func<tw_ExtendedCareParticipant, object>>> results =
                       new Dictionary<string, Expression<Func<tw_ExtendedCareParticipant, object>>>();

                results.Add("PersonTitle", x => x.tw_Person.Firstname);
                results.Add("Firstname", x => x.tw_Person.Firstname);
                results.Add("Lastname", x => x.tw_Person.Lastname);
                results.Add("DateOfBirth", x => x.tw_Person.DateOfBirth);

                return results;
            }

            /// <summary>
            /// Every distinct PersonID that has at least one participant row; Distinct runs in the
            /// database and the order of the list is not specified.
            /// </summary>
            public static List<Guid> GetAllPersonIDs()
            {
                using(var context = NewDataContext)
                {
                    var persons = context.tw_ExtendedCareParticipants.Select(ecp => ecp.PersonID).Distinct();
                    return persons.ToList();
                }
                
            }

            public List<decimal> GetForBalanceView(Guid ExtendedCareParticipantID, DateTime DateRangeBegin, DateTime DateRangeEnd)
            {
                var dictionary = new Dictionary<Guid, decimal>();
                decimal total = 0;

                var signups = ExtendedCareSignup.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, null);

                foreach(var signup in signups)
                {
                    if (signup.AttendanceType != "CHECKED_OUT") continue;
                    var occurrence = Occurrence.App.Get(signup.OccurrenceID);
                    var ecss = ExtendedCareSessionSignupConfig.App.Get(signup.ExtendedCareSessionSignupConfigID);

                    var metaDatas = MetaDataValue.App.GetByParentID(signup.ExtendedCareSessionSignupConfigID, null);
                    var RatePerType = "";
                    decimal RatePerValue = 0;
                    if (metaDatas != null && metaDatas.Count > 0)
                    {
                        foreach (var metaDataValue in metaDatas)
                        {
                            var mdv = new MetaDataValue();
                            mdv.CopyProperties(metaDataValue);
                            if (metaDataValue.Key == "RATE_PER_TYPE") RatePerType = metaDataValue.Value;
                            if (metaDataValue.Key == "RATE_PER_VALUE") RatePerValue = Convert.ToDecimal(metaDataValue.Value);

                        }
                    }


                    var difference = occurrence.EndDateTime - occurrence.BeginDateTime;
                    var cost = 0.0m;
                    if(RatePerType == "PER_MINUTE")
                    {
                        cost = Convert.ToDecimal(difference.TotalMinutes) * RatePerValue;
                    }
                    else if(RatePerType == "PER_HOUR")
                    {
                        cost = Convert.ToDecimal(difference.TotalHours) * RatePerValue;
                    }
                    else if(RatePerType == "PER_OCCURRENCE")
                    {
                        cost = Convert.ToDecimal(difference.TotalDays) * RatePerValue;
                    }

                    total += cost;
                    dictionary.Add(signup.ExtendedCareSignupID, cost);
                }

                return new List<decimal>();
            }

            /// <summary>
            /// Takes the persons returned by PersonJoin.App.GetListBothSides for PersonID and
            /// returns the participants belonging to those other persons, with the modifier
            /// applied. PersonID itself is included only when it appears as an OtherPersonID in the
            /// returned links.
            /// </summary>
            public PagedResult<ExtendedCareParticipant.Full> GetForPublic(Guid PersonID, QueryModifier modifier)
            {
                using (var context = NewDataContext)
                {
                    var related = PersonJoin.App.GetListBothSides(PersonID, true, true, null, true, null);
                    var others = related.Select(x => x.OtherPersonID).ToList();

                    var query = search_query(context, modifier);
                    // The in-memory ID list becomes an IN list in the database query; an empty
                    // list yields no participants.
                    query = query.Where(x => others.Contains(x.PersonID));
                    return query.Apply(context, modifier);
                }
            }
            /// <summary>
            /// Returns the Full of the person's first existing participant in search order, or,
            /// when the person has none, a Full built from New with Firstname and Lastname copied
            /// from the Person.
            /// </summary>
            public ExtendedCareParticipant.Full GetNewWithPersonID(Guid PersonID)
            {
                var study = GetByPersonID(PersonID, null);
                // Built up front as the fallback; it is replaced when a participant already
                // exists.
                var ret = new ExtendedCareParticipant.Full(ExtendedCareParticipant.App.New());

                if (study != null && study.Count > 0)
                    ret = ExtendedCareParticipant.App.GetFull(study.Select(x => x.ExtendedCareParticipantID).FirstOrDefault());
                else
                {
                    var person = Person.App.Get(PersonID);
                    ret.Firstname = person.Firstname;
                    ret.Lastname = person.Lastname;
                }

                return ret;
            }
            /// <summary>
            /// Updates the participant with Changes and, when Changes carries an
            /// ExtendedCareSessionID, also creates or updates the participant's join to that
            /// session, all inside one read-committed transaction scope. The scope is completed
            /// only when every collected result succeeded, so a failed join update keeps the
            /// participant update from committing as well.
            /// </summary>
            public ValidationResultCollection UpdateForPortal(Guid ExtendedCareParticipantID, ParameterDictionary Changes)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vrc = new ValidationResultCollection();
                    // Results are accumulated with += so a later failure is added to this result
                    // instead of replacing it.
                    vrc += ExtendedCareParticipant.App.Update(ExtendedCareParticipantID, Changes);

                    var ecsID = Changes.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                    if (ecsID != null)
                    {

                        var qm = new QueryModifier();
                        // Narrows the participant's joins to the requested session, so an existing
                        // join for that session is reused instead of a second one being added.
                        qm.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", ecsID.Value.ToString()));
                        var extendedCareSession = ExtendedCareSession.App.Get(ecsID.Value);

                        var join = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(ExtendedCareParticipantID, qm).FirstOrDefault();
                        // No join for this session yet: a new one is built for the participant,
                        // and its session is set on the next line.
                        if(join == null) join = new ExtendedCareParticipantJoinExtendedCareSession.Full(ExtendedCareParticipantJoinExtendedCareSession.App.NewWithExtendedCareParticipantID(ExtendedCareParticipantID));

                        join.ExtendedCareSessionID = ecsID.Value;

                        // Approval is reset on every call from the session's AutoApproveSignups,
                        // so re-saving an approved join for a session without auto approval sets
                        // it back to unapproved.
                        if (extendedCareSession.AutoApproveSignups) join.IsApproved = true;
                        else join.IsApproved = false;

                        var ecsgID = Changes.GetValueOr<Guid?>("ExtendedCareSessionGroupID", null);
                        // A missing group ID leaves the join's current preferred group untouched.
                        if(ecsgID != null) join.PreferredExtendedCareSessionGroupID = ecsgID;

                        vrc += ExtendedCareParticipantJoinExtendedCareSession.App.Update(join);
                    }

                    Changes = Changes ?? new ParameterDictionary();

                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;

                }
            }

            /// <summary>
            /// Participants of the persons linked to PersonID, read without any modifier. Returns
            /// null, not an empty list, when there are no linked persons, and an empty list when
            /// the linked persons have no participants.
            /// </summary>
            public static List<ExtendedCareParticipant.Full> GetRelatedByPersonID(Guid PersonID)
            {
                var persons = PersonJoin.App.GetListBothSides(PersonID, true, true, null, true, null);
                List<ExtendedCareParticipant.Full> returnList = new List<ExtendedCareParticipant.Full>();
                if (persons == null || persons.Count == 0) return null;
                var ids = persons.Select(x => x.OtherPersonID).ToList();

                using (var p3 = NewDataContext)
                {
                    var q = search_query(p3, null);
                    q = q.Where(p => ids.Contains(p.PersonID));

                    // ToList runs inside the using block so the rows are read before the context
                    // is disposed.
                    returnList = q.ToList();
                }

               return returnList;

            }
                /// <summary>
                /// Gets a list of occurrences for each ECS on the Extended Care Participant
                /// </summary>
            public static List<Occurrence> GetOccurrences(Guid ParticipantID, DateTime Startdate, DateTime Enddate)
            {
                List<Occurrence> returnList = new List<Occurrence>();

                var signups = ExtendedCareSignup.App.GetByExtendedCareParticipantID(ParticipantID,null);

                foreach(var signup in signups)
                {
                    var occurence = Occurrence.App.Get(signup.OccurrenceID);
                    // Both bounds are strict: an occurrence beginning exactly at Startdate or
                    // ending exactly at Enddate is left out, as is one that only overlaps the
                    // range. Each signup costs one Occurrence lookup, and two signups for the same
                    // occurrence add it twice.
                    if(occurence.BeginDateTime > Startdate && occurence.EndDateTime < Enddate)
                    returnList.Add(occurence);
                }

                return returnList;
            }

            /// <summary>
            /// Ensures the student's person has a participant: throws when the student is missing,
            /// returns Success without changes when one already exists, and otherwise creates one
            /// and returns the Update result.
            /// </summary>
            public static ValidationResultCollection CreateForStudentIfNotExist(Guid StudentID)
            {
                var student = Student.App.Get(StudentID);
                if (student == null) throw new Exception("The student was not found!");

                var userParticipant = ExtendedCareParticipant.App.GetByPersonID(student.PersonID, null);
                if (userParticipant != null && userParticipant.Count > 0)
                    return ValidationResultCollection.Success;

                var participant = ExtendedCareParticipant.App.NewWithPersonID(student.PersonID);
                return ExtendedCareParticipant.App.Update(participant);
            }

            /// <summary>
            /// The first participant of the student's person, or null when there is none.
            /// </summary>
            public static ExtendedCareParticipant GetFirstForStudent(Guid StudentID)
            {
                var student = Student.App.Get(StudentID);
                if (student == null) return null;
                var first = GetByPersonID(student.PersonID, null).FirstOrDefault();
                // Re-reads by ID so the caller gets the plain participant instead of the Full row
                // from the search.
                return first == null ? null : Get(first.ExtendedCareParticipantID);
            }


           

            /// <summary>
            /// Runs CreateForStudentIfNotExist and then reads the first participant back; on
            /// failure it throws with the first exception, warning or fatal message of the result.
            /// </summary>
            public static ExtendedCareParticipant GetOrCreateForStudent(Guid StudentID)
            {
                var vr = CreateForStudentIfNotExist(StudentID);
                if (vr.WasSuccessful) return GetFirstForStudent(StudentID);
                throw new Exception("Unable to create the Participant: " + vr.ExceptionsWarningsAndFatals[0].Message);
            }

            /// <summary>
            /// Rounds dateTime to the nearest multiple of interval counted in ticks from
            /// DateTime.MinValue, with exact halves rounding up. Example with a 15 minute interval:
            /// for 10:07, (10:07 + 7.5 min) mod 15 min leaves 14.5 min, so the result is 10:07 +
            /// 7.5 − 14.5 = 10:00; for 10:08 the remainder is 0.5 min and the result is 10:15. A
            /// zero interval returns the value unchanged.
            /// </summary>
            public static DateTime DateTimeRound(DateTime dateTime, TimeSpan interval)
            {
                if (interval.Ticks == 0) return dateTime;

                // Adding half the interval before the modulo turns truncation into rounding to
                // nearest; (Ticks + 1) >> 1 rounds that half up when the interval has an odd
                // number of ticks.
                var halfIntervalTicks = ((interval.Ticks + 1) >> 1);

                return dateTime.AddTicks(halfIntervalTicks - ((dateTime.Ticks + halfIntervalTicks) % interval.Ticks));
            }

            /// <summary>
            /// Billing line items for one participant over the date range, using the same query and
            /// parsing as the multi-participant path.
            /// </summary>
            public static List<ExtendedCareBillingLineItem> ExtendedCareBillingCharges(Guid ExtendedCareParticipantID, DateTime BillingBeginDate, DateTime BillingEndDate, bool ShowInvoicedSignups = true)
            {

                var list = new List<Guid>() { ExtendedCareParticipantID };
                var queries = ExtendedCareBillingQueryByList(list, BillingBeginDate, BillingEndDate);

                if (ShowInvoicedSignups == false)
                {
                    // With ShowInvoicedSignups false only rows without an invoice line join are
                    // kept. The filter runs in memory after the database query, and rows dropped
                    // here do not count toward the totals ParseQuery copies onto every item.
                    queries = queries.Where(x => x.InvoiceLineItemJoinID == null).ToList();
                }


                return ParseQuery(queries, BillingBeginDate, BillingEndDate);
            }

            /// <summary>
            /// Builds one line item per query row in input order, lets the item compute its own
            /// charges, and sums charges, fees, overtime and invoiced amounts across all rows.
            /// After the loop every item receives the same grand totals, the list is sorted by
            /// OccurrenceBeginDateTime, and one summary row is appended per participant and session
            /// among the All Occurrences items that carry a positive
            /// WholeSessionJustThisLineCharge. An empty input gives an empty list.
            /// </summary>
            public static List<ExtendedCareBillingLineItem> ParseQuery(List<ExtendedCareBillingQueryResultShape> results, DateTime BillingBeginDate, DateTime BillingEndDate)
            {
                var lineItems = new List<ExtendedCareBillingLineItem>();
                // Collects the session IDs for which AddBillingCharge reported a whole-session
                // charge; the set is passed back into each later AddBillingCharge call.
                var wholeSessionHash = new HashSet<Guid>();
                decimal tmpLineTotal = 0.0m;
                decimal tmpCharges = 0.0m;
                decimal tmpFees = 0.0m;
                decimal tmpOvertimeCharges = 0.0m;
                decimal tmpOvertimeFees = 0.0m;
                // Whole-session charge and description from the latest row that reported one;
                // carried into the following items and at the end into every item.
                decimal tmp_whole_session_charge = 0.0m;
                decimal tmp_invoiced = 0.0m;
                string tmp_whole_session_description = "";
                bool is_whole_session = false;

                foreach (var result in results)
                {
                    var name = result.CheckedOutByName;
                    // The checked-out-by name is resolved from the parent record only when both
                    // its ID and its system class ID are present; otherwise the stored
                    // CheckedOutByName is kept. A Person parent missing from the database shows as
                    // Unknown, while a Contact parent that is not found falls back to a Person
                    // lookup with the same ID before Unknown.
                    if (result.CheckedOutByParentID.HasValue && result.CheckedOutByParentSystemClassID.HasValue)
                    {
                        // The Person and Contact class IDs are obtained by building a new instance
                        // of each and asking for its system class ID.
                        if (result.CheckedOutByParentSystemClassID.Value == new Person().GetSystemClassId())
                        {
                            var checkedOutPerson = Person.App.Get(result.CheckedOutByParentID.Value);
                            if (checkedOutPerson != null) name = string.Format("{0} {1}", checkedOutPerson.Firstname, checkedOutPerson.Lastname);
                            else name = "Unknown";
                        }
                        else if (result.CheckedOutByParentSystemClassID.Value == new Contact().GetSystemClassId())
                        {
                            var contact = Contact.App.Get(result.CheckedOutByParentID.Value);
                            if (contact != null) name = string.Format("{0} {1}", contact.FirstName, contact.LastName);
                            else
                            {
                                var person = Person.App.Get(result.CheckedOutByParentID.Value);
                                if (person != null) name = string.Format("{0} {1}", person.Firstname, person.Lastname);
                                else name = "Unknown";
                            }
                        }
                    }

                    // WholeSessionCharge and WholeSessionDescription take the values left by
                    // earlier rows, so an item sees only the whole-session values of rows before
                    // it; the loop after the totals overwrites them on every item.
                    var item = new ExtendedCareBillingLineItem()
                    {
                        BillingBeginDate = BillingBeginDate,
                        BillingEndDate = BillingEndDate,
                        SelectedDateRangeForDisplay = string.Format("{0:MMMM d, yyyy} - {1:MMMM d, yyyy}", BillingBeginDate, BillingEndDate),
                        PersonID = result.PersonID,
                        WholeSessionCharge = tmp_whole_session_charge,
                        WholeSessionDescription = tmp_whole_session_description,
                        ExtendedCareSessionID = result.ExtendedCareSessionID,
                        ExtendedCareSessionTitle = result.ExtendedCareSessionTitle,
                        CheckedOutBy = name,
                        InvoiceLineItemJoinID = result.InvoiceLineItemJoinID,
                        ExtendedCareSignupID = result.ExtendedCareSignupID,
                        Invoiced = result.Invoiced,
                        SignupModelCode = result.SignupModelCode,
                        InvoiceLineItemJoinParentSystemClassID = new ExtendedCareSignup().GetSystemClassId(),
                        WholeSessionInvoiceLineItemJoinID = result.WholeSessionInvoiceLineItemJoinID,
                        WholeSessionInvoiced = result.WholeSessionInvoiced,
                        WholeSessionNotInvoiced = result.WholeSessionNotInvoiced,
                        RatePerType = result.RatePerType
                    };

                    item.AddDateTimeInfo(result);

                    #region Add any charges
                    // A true result marks this row's session as charged as a whole: the session ID
                    // is recorded, its charge and description become the values carried forward,
                    // and the whole list is flagged IsWholeSession.
                    if (item.AddBillingCharge(result, wholeSessionHash))
                    {
                        wholeSessionHash.Add(item.ExtendedCareSessionID);
                        tmp_whole_session_charge = item.WholeSessionCharge;
                        tmp_whole_session_description = item.WholeSessionDescription;
                        is_whole_session = true;
                    }


                    item.AddOptOutCharge(result);
                    item.AddOvertimeCharge(result);

                    #endregion

                    #region Increment Culmulative Values
                    // The running sums are read after all three charge calls, so they reflect what
                    // those calls set on the item.
                    tmpLineTotal += item.LineTotal;
                    tmpCharges += item.Charge;
                    tmpFees += item.Fees;
                    tmpOvertimeCharges += item.OvertimeCharge;
                    tmp_invoiced += item.Invoiced;



                    if(item.SignupModelCode == "All Occurrences")
                    {
                        item.StillDue = tmp_whole_session_charge - item.Invoiced;
                    }
                    #endregion



                    item.Name = result.Name;
                    item.AttendanceTypeForDisplay = ExtendedCareAttendanceTypePicklist.GetDisplay(item.AttendanceType);
                    // StillDue and NotInvoiced are both the line total less what is already
                    // invoiced on this signup; for example a 10.00 line with 4.00 invoiced gives
                    // 6.00 for each.
                    item.StillDue = item.LineTotal - item.Invoiced;
                    item.NotInvoiced = item.LineTotal - item.Invoiced;


                    lineItems.Add(item);
                }


                //Add whole_session based signup erors to the tmpLineTotal
                tmpLineTotal += tmp_whole_session_charge;



                #region Set the totals for all line items on each item of the list
                // The grand line total used here already includes the last carried whole-session
                // charge, added once after the loop, so AllNotInvoiced is that total less
                // everything invoiced, rounded with RoundForMoney. Example: items of 10 and 20
                // with 5 invoiced and no whole-session charge give AllLineTotal 30, AllInvoiced 5
                // and AllNotInvoiced 25.
                foreach (var item in lineItems)
                {
                    item.AllLineTotal = tmpLineTotal;
                    item.AllChargeTotal = tmpCharges;
                    item.AllFeeTotal = tmpFees;
                    item.AllOvertimeTotal = tmpOvertimeCharges;
                    item.WholeSessionCharge = tmp_whole_session_charge;
                    item.WholeSessionDescription = tmp_whole_session_description;
                    item.IsWholeSession = is_whole_session;
                    item.AllInvoiced = tmp_invoiced.RoundForMoney();
                    item.AllNotInvoiced = (tmpLineTotal - tmp_invoiced).RoundForMoney();

                }
                #endregion

                // Sorting happens after the totals, so it only changes display order; the summary
                // rows added below come after all sorted items.
                lineItems = lineItems.OrderBy(x => x.OccurrenceBeginDateTime).ToList();
                // Groups the All Occurrences items by participant and session. In each group the
                // first item in begin-time order with a positive WholeSessionJustThisLineCharge
                // supplies one summary row carrying the whole-session invoice join and the
                // session-join system class ID; a group without such an item adds nothing.
                var groups = lineItems.Where(x => x.SignupModelCode == "All Occurrences").GroupBy(x => new { x.ExtendedCareParticipantID, x.ExtendedCareSessionID });
                foreach (var group in groups)
                {
                    var total = group.Where(x => x.WholeSessionJustThisLineCharge > 0.0m).FirstOrDefault();
                    if (total == null) continue;
                    lineItems.Add(new ExtendedCareBillingLineItem()
                    {
                        Charge = total.WholeSessionJustThisLineCharge,
                        IsWholeSession = true,
                        ExtendedCareParticipantID = total.ExtendedCareParticipantID,
                        ExtendedCareSessionID = total.ExtendedCareSessionID,
                        InvoiceLineItemJoinID = total.WholeSessionInvoiceLineItemJoinID,
                        Invoiced = total.WholeSessionInvoiced,
                        NotInvoiced = total.WholeSessionJustThisLineCharge - total.WholeSessionInvoiced,
                        StillDue = total.WholeSessionJustThisLineCharge == 0.0m ? 0.0m : total.WholeSessionJustThisLineCharge - total.WholeSessionInvoiced,
                        InvoiceLineItemJoinParentSystemClassID = new ExtendedCareParticipantJoinExtendedCareSession().GetSystemClassId()

                    });
                }





                return lineItems;
            }


            /// <summary>
            /// Self-checks for ParseQuery that need no database query: each case builds
            /// ExtendedCareBillingQueryResultShape rows by hand, parses them for a fixed range and
            /// records a UnitTestShape with its pass state and a message naming each failed check.
            /// None of the rows set CheckedOutByParentID, so ParseQuery's person and contact
            /// lookups are skipped.
            /// </summary>
            public static List<UnitTestShape> UnitTests()
            {
                List<UnitTestShape> returnList = new List<UnitTestShape>();

                // A fixed entry that always reports as passed, ahead of the real cases.
                returnList.Add(new UnitTestShape { TestName = "Test Test", Passed = true, Message = "This has been a test of the Unit testing System" });


                //SIMPLE -- 60 Minutes at $10 per hour
                // CHECK_IN_TIME - CHECK_OUT_TIME  --- just a flat rate

                var query = new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "CHECKED_OUT", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    CheckedInTime = new DateTime(2000, 1, 1, 12, 0, 0),
                    CheckedOutTime = new DateTime(2000, 1, 1, 13, 0, 0),
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test One",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                };
                var testResults = new List<ExtendedCareBillingQueryResultShape>();
                testResults.Add(query);

                // Expects exactly one item whose LineTotal is 10 and whose Fees and OvertimeCharge
                // are 0.
                var results = ParseQuery(testResults, new DateTime(2000, 1, 1), new DateTime(2000, 1, 2));

                bool passed = true;
                string message = "Results:";
                if (results.Count != 1)
                {
                    passed = false;
                    message += " more than one line item returned.";
                }
                if (results[0].LineTotal != 10)
                {
                    passed = false;
                    message += " Total Does not equal 10";
                }
                if(results[0].Fees != 0)
                {
                    passed = false;
                    message += " Should not have any fees.";
                }
                if (results[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "Simple1", Passed = passed, Message = message });

                // CHECK_IN_TIME - CHECK_OUT_TIME
                // 5 occurrences
                // $10 for 1 hour.

                var queries = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester = new DateTime(2000, 1, 1);
                var endDateTester = new DateTime(2000, 1, 7);
                for(int i = 0; i < 5; i++)
                {
                    var q = new ExtendedCareBillingQueryResultShape
                    {
                        AttendanceType = "CHECKED_OUT", // for the other model
                        BillingBeginTime = "CHECKED_IN_TIME",
                        BillingEndTime = "CHECKED_OUT_TIME",
                        BillingMinimumMinutsPerSession = "60",
                        CheckedInTime = new DateTime(2000, 1, 1+i, 12, 0, 0),
                        CheckedOutTime = new DateTime(2000, 1, 1+i, 13, 0, 0),
                        ExtendedCareParticipantID = new Guid(),
                        ExtendedCareSessionID = new Guid(),
                        Name = "Test two",
                        RatePerType = "PER_HOUR",
                        RatePerValue = "10",
                    };
                    queries.Add(q);
                }

                // Five one-hour check-ins at 10 per hour; the check reads AllLineTotal from the
                // first item, which like every item carries the grand total 5 × 10 = 50.
                var results2 = ParseQuery(queries, startDateTester, endDateTester);

                passed = true;
                message = "Results:";
                if (results2.Count != 5)
                {
                    passed = false;
                    message += " 5 line items not returned.";
                }
                if (results2[0].AllLineTotal != 50)
                {
                    passed = false;
                    message += " Total Does not equal 50";
                }
                if (results2[0].Fees != 0)
                {
                    passed = false;
                    message += " Should not have any fees.";
                }
                if (results2[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "Simple2", Passed = passed, Message = message });

                //4 occurrences of one hour each with one hour of overtime with one housr precision 60PPH 1PPM over

                var query3 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester3 = new DateTime(2000, 1, 1);
                var endDateTester3 = new DateTime(2000, 1, 7);
                for (int i = 0; i < 4; i++)
                {
                    var q = new ExtendedCareBillingQueryResultShape
                    {
                        AttendanceType = "CHECKED_OUT", // for the other model
                        BillingBeginTime = "CHECKED_IN_TIME",
                        BillingEndTime = "CHECKED_OUT_TIME",
                        BillingMinimumMinutsPerSession = "60",
                        CheckedInTime = new DateTime(2000, 1, 1 + i, 12, 0, 0),
                        CheckedOutTime = new DateTime(2000, 1, 1 + i, 13, 0, 0),
                        ExtendedCareParticipantID = new Guid(),
                        ExtendedCareSessionID = new Guid(),
                        Name = "Test two",
                        RatePerType = "PER_HOUR",
                        RatePerValue = "10",
                    };
                    query3.Add(q);
                }

                // The fifth row is checked in from 12:00 to 14:00 against an occurrence ending at
                // 13:00, with overtime at 1 per minute and no rounding; the 60 minutes after 13:00
                // give the 60 overtime expected on results3[4], and the grand total is expected to
                // be 110.
                query3.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "CHECKED_OUT", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    CheckedInTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    CheckedOutTime = new DateTime(2000, 1, 5, 14, 0, 0),
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test two",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1"
                });

                var results3 = ParseQuery(query3, startDateTester3, endDateTester3);

                passed = true;
                message = "Results:";
                if (results3.Count != 5)
                {
                    passed = false;
                    message += " 5 line items not returned.";
                }
                if (results3[0].AllLineTotal != 110)
                {
                    passed = false;
                    message += " Total Does not equal 110";
                }
                if (results3[0].Fees != 0)
                {
                    passed = false;
                    message += " Should not have any fees.";
                }
                if (results3[4].OvertimeCharge != 60)
                {
                    passed = false;
                    message += " Overtime should be 60";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "Overtime1", Passed = passed, Message = message });


                //One Occurrence with a fee for Opt out
                var query4 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester4 = new DateTime(2000, 1, 1);
                var endDateTester4 = new DateTime(2000, 1, 7);

                // The opt-out is made a day earlier at 13:00, 23 hours before the occurrence
                // begins at 12:00 and well past the 90 minute opt-out cut-off; the expected fees
                // of 20 equal the OptOutFee value.
                query4.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "OPT_OUT", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test two",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1",
                    CheckoutRoundingMinutes = "0",
                    EarlyCancelationCutOffMinutes = "60",
                    EarlyCancelationFee = "5",
                    ExtendedCareSessionSignupConfigID = new Guid(),
                    ExtendedCareSignupID = new Guid(),
                    LastMinuteCancellationCutOffMinutes = "30",
                    LastMinuteCancellationFee = "10",
                    MinimumOccurrencesRequired = "0",
                    NoShowFee = "15",
                    OccurrenceID = new Guid(),
                    OptOutCutOffMinutes = "90",
                    OptOutDateTime = new DateTime(2000, 1, 4, 13, 0, 0),
                    OptOutFee = "20",
                    SignupCutOffMinutes = "120"
                });
                var results4 = ParseQuery(query4, startDateTester4, endDateTester4);

                passed = true;
                message = "Results:";
                if (results4.Count != 1)
                {
                    passed = false;
                    message += " 1 line items not returned.";
                }
                if (results4[0].AllLineTotal != 20)
                {
                    passed = false;
                    message += " Total Does not equal 20.";
                }
                if (results4[0].Fees != 20)
                {
                    passed = false;
                    message += " Fees should be 20.";
                }
                if (results4[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge.";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "OptOut1", Passed = passed, Message = message });


                //one occurrence with no charge
                var query5 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester5 = new DateTime(2000, 1, 1);
                var endDateTester5 = new DateTime(2000, 1, 7);

                // Same settings as the opt-out case but with CHECKED_OUT and no check-in or
                // check-out times; line total, fees and overtime are all expected to be 0.
                query5.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "CHECKED_OUT", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test two",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1",
                    CheckoutRoundingMinutes = "0",
                    EarlyCancelationCutOffMinutes = "60",
                    EarlyCancelationFee = "5",
                    ExtendedCareSessionSignupConfigID = new Guid(),
                    ExtendedCareSignupID = new Guid(),
                    LastMinuteCancellationCutOffMinutes = "30",
                    LastMinuteCancellationFee = "10",
                    MinimumOccurrencesRequired = "0",
                    NoShowFee = "15",
                    OccurrenceID = new Guid(),
                    OptOutCutOffMinutes = "90",
                    OptOutDateTime = new DateTime(2000, 1, 4, 13, 0, 0),
                    OptOutFee = "20",
                    SignupCutOffMinutes = "120"
                });
                var results5 = ParseQuery(query5, startDateTester5, endDateTester5);

                passed = true;
                message = "Results:";
                if (results5.Count != 1)
                {
                    passed = false;
                    message += " 1 line items not returned.";
                }
                if (results5[0].AllLineTotal != 0)
                {
                    passed = false;
                    message += " Total Does not equal 0.";
                }
                if (results5[0].Fees != 0)
                {
                    passed = false;
                    message += " Fees should be 0.";
                }
                if (results5[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge.";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "OptOut2", Passed = passed, Message = message });



                //one occurrence with a late Opt out fee
                var query6 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester6 = new DateTime(2000, 1, 1);
                var endDateTester6 = new DateTime(2000, 1, 7);

                // The opt-out here is at 11:20, 40 minutes before the 12:00 begin, which lies
                // inside the 90 and 60 minute cut-offs but outside the 30 minute one; the expected
                // fees are 10.
                query6.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "OPT_OUT", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test six",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1",
                    CheckoutRoundingMinutes = "0",
                    EarlyCancelationCutOffMinutes = "60",
                    EarlyCancelationFee = "5",
                    ExtendedCareSessionSignupConfigID = new Guid(),
                    ExtendedCareSignupID = new Guid(),
                    LastMinuteCancellationCutOffMinutes = "30",
                    LastMinuteCancellationFee = "10",
                    MinimumOccurrencesRequired = "0",
                    NoShowFee = "15",
                    OccurrenceID = new Guid(),
                    OptOutCutOffMinutes = "90",
                    OptOutDateTime = new DateTime(2000, 1, 5, 11, 20, 0),
                    OptOutFee = "20",
                    SignupCutOffMinutes = "120"
                });
                var results6 = ParseQuery(query6, startDateTester6, endDateTester6);

                passed = true;
                message = "Results:";
                if (results6.Count != 1)
                {
                    passed = false;
                    message += " 1 line items not returned.";
                }
                if (results6[0].AllLineTotal != 10)
                {
                    passed = false;
                    message += " Total Does not equal 10.";
                }
                if (results6[0].Fees != 10)
                {
                    passed = false;
                    message += " Fees should be 10.";
                }
                if (results6[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge.";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "OptOut3", Passed = passed, Message = message });


                //Check in for one occurrence without a check out
                var query7 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester7 = new DateTime(2000, 1, 1);
                var endDateTester7 = new DateTime(2000, 1, 7);

                // A CHECKED_IN row with no check-in time on it is expected to produce one item
                // with nothing charged.
                query7.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "CHECKED_IN", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test seven",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1",
                    CheckoutRoundingMinutes = "0",
                    EarlyCancelationCutOffMinutes = "60",
                    EarlyCancelationFee = "5",
                    ExtendedCareSessionSignupConfigID = new Guid(),
                    ExtendedCareSignupID = new Guid(),
                    LastMinuteCancellationCutOffMinutes = "30",
                    LastMinuteCancellationFee = "10",
                    MinimumOccurrencesRequired = "0",
                    NoShowFee = "15",
                    OccurrenceID = new Guid(),
                    OptOutCutOffMinutes = "90",
                    OptOutDateTime = new DateTime(2000, 1, 5, 11, 20, 0),
                    OptOutFee = "20",
                    SignupCutOffMinutes = "120"
                });
                var results7 = ParseQuery(query7, startDateTester7, endDateTester7);

                passed = true;
                message = "Results:";
                if (results7.Count != 1)
                {
                    passed = false;
                    message += " 1 line items not returned.";
                }
                if (results7[0].AllLineTotal != 0)
                {
                    passed = false;
                    message += " Total Does not equal 0.";
                }
                if (results7[0].Fees != 0)
                {
                    passed = false;
                    message += " Fees should be 0.";
                }
                if (results7[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge.";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "CheckIn1", Passed = passed, Message = message });

                //Wait list for one occurrence
                var query8 = new List<ExtendedCareBillingQueryResultShape>();
                var startDateTester8 = new DateTime(2000, 1, 1);
                var endDateTester8 = new DateTime(2000, 1, 7);

                // A waitlisted signup is expected to produce one item with no charge, fee or
                // overtime.
                query8.Add(new ExtendedCareBillingQueryResultShape
                {
                    AttendanceType = "WAITLIST", // for the other model
                    BillingBeginTime = "CHECKED_IN_TIME",
                    BillingEndTime = "CHECKED_OUT_TIME",
                    BillingMinimumMinutsPerSession = "60",
                    ExtendedCareParticipantID = new Guid(),
                    ExtendedCareSessionID = new Guid(),
                    Name = "Test eight",
                    RatePerType = "PER_HOUR",
                    RatePerValue = "10",
                    OccurrenceEndTime = new DateTime(2000, 1, 5, 13, 0, 0),
                    OccurrenceBeginTime = new DateTime(2000, 1, 5, 12, 0, 0),
                    OvertimeCheckoutRoundingMinutes = "0",
                    OvertimeRatePerType = "PER_MINUTE",
                    OvertimeRatePerValue = "1",
                    CheckoutRoundingMinutes = "0",
                    EarlyCancelationCutOffMinutes = "60",
                    EarlyCancelationFee = "5",
                    ExtendedCareSessionSignupConfigID = new Guid(),
                    ExtendedCareSignupID = new Guid(),
                    LastMinuteCancellationCutOffMinutes = "30",
                    LastMinuteCancellationFee = "10",
                    MinimumOccurrencesRequired = "0",
                    NoShowFee = "15",
                    OccurrenceID = new Guid(),
                    OptOutCutOffMinutes = "90",
                    OptOutDateTime = new DateTime(2000, 1, 5, 11, 20, 0),
                    OptOutFee = "20",
                    SignupCutOffMinutes = "120"
                });
                var results8 = ParseQuery(query8, startDateTester8, endDateTester8);

                passed = true;
                message = "Results:";
                if (results8.Count != 1)
                {
                    passed = false;
                    message += " 1 line items not returned.";
                }
                if (results8[0].AllLineTotal != 0)
                {
                    passed = false;
                    message += " Total Does not equal 0.";
                }
                if (results8[0].Fees != 0)
                {
                    passed = false;
                    message += " Fees should be 0.";
                }
                if (results8[0].OvertimeCharge != 0)
                {
                    passed = false;
                    message += " should not have overtime Charge.";
                }
                if (passed) message += " Success!";

                returnList.Add(new UnitTestShape { TestName = "WaitList1", Passed = passed, Message = message });
                return returnList;
            }

            /// <summary>
            /// The signups of the given participants (all when none are given) whose occurrence begins
            /// between BillingBeginDate and BillingEndDate (client dates, both days included), in the
            /// given sessions (all when none are given), with the rate settings of their signup config.
            /// </summary>
            public static List<ExtendedCareBillingQueryResultShape> ExtendedCareBillingQueryByList(List<Guid> ExtendedCareParticipantIDs, DateTime BillingBeginDate, DateTime BillingEndDate, List<Guid> ExtendedCareSessionIDs = null)
            {
                // The range is half-open: midnight of the begin day up to midnight after the end
                // day, each converted with NormalizeFromClientTimezone. For a range from the 1st
                // to the 7th, occurrences beginning from the 1st at 00:00 up to but not including
                // the 8th at 00:00 are included.
                var from_utc = BillingBeginDate.Date.NormalizeFromClientTimezone();
                var to_utc = BillingEndDate.Date.AddDays(1).NormalizeFromClientTimezone();
                int signup_scid = new ExtendedCareSignup().GetSystemClassId();
                List<ExtendedCareBillingQueryResultShape> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Inner joins drop any signup whose occurrence, participant, person, session
                    // or signup config row is missing. Each signup then picks up the first
                    // matching session join, the first invoice line join on the signup, and the
                    // first invoice line join on that session join; when several exist, which one
                    // comes first is left to the database.
                    var signups = from s in ctx.tw_ExtendedCareSignups
                                  join o in ctx.tw_Occurrences on s.OccurrenceID equals o.OccurrenceID
                                  join ep in ctx.tw_ExtendedCareParticipants on s.ExtendedCareParticipantID equals ep.ExtendedCareParticipantID
                                  join p in ctx.tw_Persons on ep.PersonID equals p.PersonID
                                  join es in ctx.tw_ExtendedCareSessions on s.ExtendedCareSessionID equals es.ExtendedCareSessionID
                                  join c in ctx.tw_ExtendedCareSessionSignupConfigs on s.ExtendedCareSessionSignupConfigID equals c.ExtendedCareSessionSignupConfigID
                                  where o.BeginDateTime >= from_utc && o.BeginDateTime < to_utc
                                  let sessionJoin = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions.Where(j => j.ExtendedCareParticipantID == s.ExtendedCareParticipantID && j.ExtendedCareSessionID == s.ExtendedCareSessionID).FirstOrDefault()
                                  let invoiceJoin = ctx.tw_InvoiceLineItemJoins.Where(j => j.ParentID == s.ExtendedCareSignupID).FirstOrDefault()
                                  let wholeJoin = ctx.tw_InvoiceLineItemJoins.Where(j => j.ParentID == sessionJoin.ExtendedCareParticipantJoinExtendedCareSessionID).FirstOrDefault()
                                  select new { s, o, ep, p, es, c, sessionJoin, invoiceJoin, wholeJoin };
                    // A null or empty ID list means no filter on that column; a non-empty list
                    // becomes an IN list in the query.
                    if (ExtendedCareSessionIDs != null && ExtendedCareSessionIDs.Count > 0)
                        signups = signups.Where(x => ExtendedCareSessionIDs.Contains(x.s.ExtendedCareSessionID));
                    if (ExtendedCareParticipantIDs != null && ExtendedCareParticipantIDs.Count > 0)
                        signups = signups.Where(x => ExtendedCareParticipantIDs.Contains(x.s.ExtendedCareParticipantID));

                    // Rows are ordered by occurrence begin in the database and materialized with
                    // ToList before the projection, so the null checks and Trim run in memory.
                    // Missing joins map to Guid.Empty for the session join ID, null for the
                    // invoice join IDs and 0 for the invoiced amounts; Trim drops the stray space
                    // when a name part is empty.
                    results = signups.OrderBy(x => x.o.BeginDateTime).ToList().Select(x => new ExtendedCareBillingQueryResultShape
                    {
                        ExtendedCareParticipantID = x.s.ExtendedCareParticipantID,
                        ExtendedCareSignupID = x.s.ExtendedCareSignupID,
                        ExtendedCareSessionSignupConfigID = x.s.ExtendedCareSessionSignupConfigID,
                        ExtendedCareSessionID = x.s.ExtendedCareSessionID,
                        ExtendedCareParticipantJoinExtendedCareSessionID = x.sessionJoin != null ? x.sessionJoin.ExtendedCareParticipantJoinExtendedCareSessionID : Guid.Empty,
                        OccurrenceID = x.s.OccurrenceID,
                        InvoiceLineItemJoinID = x.invoiceJoin != null ? x.invoiceJoin.InvoiceLineItemJoinID : (Guid?)null,
                        InvoiceLineItemJoinParentSystemClassID = signup_scid,
                        Invoiced = x.invoiceJoin != null ? x.invoiceJoin.Total : 0,
                        WholeSessionInvoiceLineItemJoinID = x.wholeJoin != null ? x.wholeJoin.InvoiceLineItemJoinID : (Guid?)null,
                        WholeSessionInvoiced = x.wholeJoin != null ? x.wholeJoin.Total : 0,
                        AttendanceType = x.s.AttendanceType,
                        CheckedInTime = x.s.CheckInDateTime,
                        CheckedOutTime = x.s.CheckOutDateTime,
                        CheckedOutByParentID = x.s.CheckedOutByParentID,
                        CheckedOutByName = x.s.CheckedOutByName,
                        OccurrenceBeginTime = x.o.BeginDateTime,
                        OccurrenceEndTime = x.o.EndDateTime,
                        Name = (x.p.Firstname + " " + x.p.Lastname).Trim(),
                        PersonID = x.p.PersonID,
                        ExtendedCareSessionTitle = x.es.Title,
                        SignupModelCode = x.c.SignupModelCode
                    }).ToList();
                }

                // The rate settings are kept as metadata of each signup config.
                foreach (var config in results.GroupBy(r => r.ExtendedCareSessionSignupConfigID))
                {
                    // One metadata lookup per distinct signup config instead of per row; every row
                    // of the group gets the same rate, rounding, cut-off and fee settings, stored
                    // as strings through Convert.ToString.
                    var shape = MetaDataValue.App.GetFilledExtendedCareShape(config.Key);
                    foreach (var r in config)
                    {
                        r.RatePerType = shape.RatePerType;
                        r.RatePerValue = Convert.ToString(shape.RatePerValue);
                        r.CheckoutRoundingMinutes = Convert.ToString(shape.CheckoutRoundingMinutes);
                        r.OvertimeRatePerType = shape.OvertimeRatePerType;
                        r.OvertimeRatePerValue = Convert.ToString(shape.OvertimeRatePerValue);
                        r.OvertimeCheckoutRoundingMinutes = Convert.ToString(shape.OvertimeCheckoutRoundingMinutes);
                        r.BillingBeginTime = shape.BillingBeginTime;
                        r.BillingEndTime = shape.BillingEndTime;
                        r.BillingMinimumMinutsPerSession = Convert.ToString(shape.BillingMinimumMinutesPerSession);
                        r.OptOutFee = Convert.ToString(shape.OptOutFee);
                        r.OptOutCutOffMinutes = Convert.ToString(shape.OptOutCutOffMinutes);
                        r.EarlyCancelationFee = Convert.ToString(shape.EarlyCancellationFee);
                        r.EarlyCancelationCutOffMinutes = Convert.ToString(shape.EarlyCancellationCutOffMinutes);
                        r.LastMinuteCancellationFee = Convert.ToString(shape.LastMinuteCancellationFee);
                        r.LastMinuteCancellationCutOffMinutes = Convert.ToString(shape.LastMinuteCancellationCutOffMinutes);
                        r.NoShowFee = Convert.ToString(shape.NoShowFee);
                        r.SignupCutOffMinutes = Convert.ToString(shape.SignupCutOffMinutes);
                        r.MinimumOccurrencesRequired = Convert.ToString(shape.MinimumOccurrencesRequired);
                    }
                }

                return results;
            }
        }
    }
}
