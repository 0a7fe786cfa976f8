/*
 * Extends the lead application logic with lead queries and the households-and-guardians contact
 * shape. The GetBy and NewWith helpers filter Search or seed New on one foreign key, and
 * AdditionalSelections supplies computed Full columns, most of them drawn from the lead's status
 * log. The grid, portal and per-person mailing queries each open their own data context, compose
 * filters onto search_query and finish with Apply or FirstOrDefault inside it. The contact-shape
 * readers are layered: NoGuessing reads what lead metadata records, NoAddresses guesses from
 * guardians' default addresses when Household1Choice is absent, and WithSetFirstTime records that
 * guess once through UpdatePublicLeadContactShape and rereads it. Contract completion on a
 * multi-part form instance moves the affected leads into the contract returned status.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;
using Newtonsoft.Json;
using System.Data.Linq;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using JalmeVo.Common;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
public partial class Lead : GalsanexPlatformObject<Lead, Galsanex.Platform.Application.Data.tw_Lead>
                                          , IFilterable
								          , ITitleExpression<tw_Lead>
{

    public partial class App : GalsanexCrudApplicationLogic<Lead, tw_Lead, Full, Guid, App>
    {

        /// <summary>
        /// Each GetBy method below adds one equality filter on the named Guid column to the
        /// modifier and runs Search with it. A null modifier is replaced by a fresh one, but a
        /// passed modifier is changed in place, so reusing it for another call keeps the earlier
        /// filter as well.
        /// </summary>
        public static PagedResult<Full> GetByHeardAboutID(Guid HeardAboutID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("HeardAboutID", "System.Guid", HeardAboutID.ToString()));
            return Search(modifier);
        }
        /// <summary>
        /// Each NewWith method below hands New a one-entry ParameterDictionary keyed by the column
        /// name exactly as written.
        /// </summary>
        public static Lead NewWithHeardAboutID(Guid HeardAboutID)
        {
            Lead d = New(new ParameterDictionary().AddTo("HeardAboutID", HeardAboutID));
            return d;
        }
        public static PagedResult<Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("ProgramID", "System.Guid", ProgramID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithProgramID(Guid ProgramID)
        {
            Lead d = New(new ParameterDictionary().AddTo("ProgramID", ProgramID));
            return d;
        }
        public static PagedResult<Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("StudentID", "System.Guid", StudentID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithStudentID(Guid StudentID)
        {
            Lead d = New(new ParameterDictionary().AddTo("StudentID", StudentID));
            return d;
        }
        public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("SuperTermID", "System.Guid", SuperTermID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithSuperTermID(Guid SuperTermID)
        {
            Lead d = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
            return d;
        }
        public static PagedResult<Full> GetByStartingTermID(Guid StartingTermID, QueryModifier modifier = null)
        {
            modifier = (modifier == null) ? new QueryModifier() : modifier;
            modifier.AddColumnFilter(new ColumnFilter("StartingTermID", "System.Guid", StartingTermID.ToString()));
            return Search(modifier);
        }
        public static Lead NewWithStartingTermID(Guid StartingTermID)
        {
            Lead d = New(new ParameterDictionary().AddTo("StartingTermID", StartingTermID));
            return d;
        }

        /// <summary>
        /// The Full fields the portal's lists order, filter and read by (GetForLoggedIn,
        /// GetForLoggedInUnified) and the Leads screen: the year's code, the lead's inquiry, application (each with its date) and first and second contracts (by creation) and whether each is released to parents, the
        /// name their Lead column shows, the names its Search looks in (the lead's, and its first two
        /// related people's, the Relatives column), its latest status's id, title, code, date, type (its title and id), phase (its id, title,
        /// code and order) and order (orders 0 with none), and the phase (id, title, order) of the highest phase it reached.
        /// </summary>
        public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Lead, object>>> AdditionalSelections(DataContext Context)
        {
            // All status fields order the lead's status-log rows in Context by newest BeginDate,
            // then newest Created, so two logs with the same BeginDate resolve to the
            // later-created one. The nullable casts make FirstOrDefault yield null for a lead with
            // no logs, and the order fields turn that null into 0 with ??. The contract flags
            // likewise fall back to false. The HighestPhase fields sort by phase Order first, so a
            // lead that moved from a phase of order 3 back to order 1 still reports order 3.
            // RelatedPeopleSearch gives e.g. "Ann Lee, Bob Ray" for two people and just "Ann Lee"
            // for one.
            return new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Lead, object>>>()
            {
                {"SuperTermCode", x => x.tw_SuperTerm.Code},
                {"GridName", x => x.Lastname + ", " + x.Firstname},
                {"SearchName", x => x.Firstname + " " + x.Lastname},
                {"RelatedPeopleSearch", x => x.tw_LeadJoinPersons.OrderBy(j => j.Created).Select(j => j.tw_Person.Firstname + " " + j.tw_Person.Lastname).FirstOrDefault() + (x.tw_LeadJoinPersons.Count() > 1 ? ", " + x.tw_LeadJoinPersons.OrderBy(j => j.Created).Select(j => j.tw_Person.Firstname + " " + j.tw_Person.Lastname).Skip(1).FirstOrDefault() : "")},
                {"LeadInquiryID", x => x.tw_LeadInquiries.Select(i => (Guid?)i.LeadInquiryID).FirstOrDefault()},
                {"LeadApplicationID", x => x.tw_LeadApplications.Select(a => (Guid?)a.LeadApplicationID).FirstOrDefault()},
                {"DateOfInquiry", x => x.tw_LeadInquiries.Select(i => i.DateOfInquiry).FirstOrDefault()},
                {"DateOfApplication", x => x.tw_LeadApplications.Select(a => a.DateOfApplication).FirstOrDefault()},
                {"LeadContractID", x => x.tw_LeadContracts.OrderBy(c => c.Created).Select(c => (Guid?)c.LeadContractID).FirstOrDefault()},
                {"SecondLeadContractID", x => x.tw_LeadContracts.OrderBy(c => c.Created).Select(c => (Guid?)c.LeadContractID).Skip(1).FirstOrDefault()},
                {"LeadContractReleasedToParents", x => x.tw_LeadContracts.OrderBy(c => c.Created).Select(c => (bool?)c.ReleaseToParents).FirstOrDefault() ?? false},
                {"SecondLeadContractReleasedToParents", x => x.tw_LeadContracts.OrderBy(c => c.Created).Select(c => (bool?)c.ReleaseToParents).Skip(1).FirstOrDefault() ?? false},
                {"LastStatusOrder", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (int?)l.tw_LeadStatus.Order).FirstOrDefault() ?? 0},
                {"LastLeadStatusID", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (Guid?)l.LeadStatusID).FirstOrDefault()},
                {"LastLeadPhaseID", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (Guid?)l.tw_LeadStatus.LeadPhaseID).FirstOrDefault()},
                {"LastStatusTitle", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.Title).FirstOrDefault()},
                {"CurrentStatusFull", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.Title).FirstOrDefault()},
                {"LastStatusType", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.tw_LeadStatusType.Title).FirstOrDefault()},
                {"LastStatusPhaseTitle", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.tw_LeadPhase.Title).FirstOrDefault()},
                {"LastStatusCode", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.Code).FirstOrDefault()},
                {"LastStatusCreatedDate", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (DateTime?)l.Created).FirstOrDefault()},
                {"LastStatusTypeID", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (Guid?)l.tw_LeadStatus.LeadStatusTypeID).FirstOrDefault()},
                {"LastStatusPhaseCode", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.tw_LeadPhase.Code).FirstOrDefault()},
                {"LastStatusPhaseOrder", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (int?)l.tw_LeadStatus.tw_LeadPhase.Order).FirstOrDefault() ?? 0},
                {"HighestPhaseLastLeadPhaseID", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.tw_LeadStatus.tw_LeadPhase.Order).ThenByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (Guid?)l.tw_LeadStatus.LeadPhaseID).FirstOrDefault()},
                {"HighestPhaseLastStatusPhaseTitle", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.tw_LeadStatus.tw_LeadPhase.Order).ThenByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => l.tw_LeadStatus.tw_LeadPhase.Title).FirstOrDefault()},
                {"HighestPhaseLastStatusPhaseOrder", x => Context.GetTable<tw_LeadStatusLog>().Where(l => l.LeadID == x.LeadID).OrderByDescending(l => l.tw_LeadStatus.tw_LeadPhase.Order).ThenByDescending(l => l.BeginDate).ThenByDescending(l => l.Created).Select(l => (int?)l.tw_LeadStatus.tw_LeadPhase.Order).FirstOrDefault() ?? 0},
            };
        }

        /// <summary>
        /// The Leads screen's grid: Search kept to leads for a first enrollment.
        /// </summary>
        public static PagedResult<Full> SearchInitialLeadsOnly(QueryModifier modifier)
        {
            // The reenrollment filter is composed onto the search query before Apply, so Apply
            // pages only the kept leads, and it runs inside the using block, before the context is
            // disposed.
            using (var ctx = Lead.NewDataContext) { return search_query(ctx, modifier).Where(x => !x.IsReenrollment).Apply(ctx, modifier); }
        }

        /// <summary>
        /// The Reenrollment Leads screen's grid: Search kept to reenrollment leads.
        /// </summary>
        public static PagedResult<Full> SearchReenrollmentLeadsOnly(QueryModifier modifier)
        {
            // Same composition as SearchInitialLeadsOnly with the flag reversed, so the two grids
            // split leads on IsReenrollment.
            using (var ctx = Lead.NewDataContext) { return search_query(ctx, modifier).Where(x => x.IsReenrollment).Apply(ctx, modifier); }
        }

        /// <summary>
        /// The lead for the portal's view form (VIEWLEAD maps the selected LeadID to
        /// PrimaryKeyID). Only a lead the signed-in person is a guardian of is returned; with
        /// nobody signed in, or another person's lead, the result is null.
        /// </summary>
        public static Lead.Full GetLeadForPortalView(Guid PrimaryKeyID)
        {
            // The signed-in person is read before any context is opened; without one, no lead
            // query runs.
            var person = Person.App.GetLoggedInPerson();
            if (person == null) return null;

            using (var ctx = Lead.NewDataContext)
            {
                // search_query gets no modifier, so no caller filters or paging apply. A lead
                // joined to the person without IsGuardian, or an unknown LeadID, both make
                // FirstOrDefault return null.
                return search_query(ctx, null)
                    .Where(l => l.LeadID == PrimaryKeyID)
                    .Where(l => ctx.tw_LeadJoinPersons.Where(j => j.LeadID == l.LeadID).Where(j => j.IsGuardian).Select(j => j.PersonID).Contains(person.PersonID))
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Moves the lead of each contract on the form instance into the contract returned
        /// status once all of that contract's required signatures are done.
        /// </summary>
        public static ValidationResultCollection SetStatusIfContractCompleteFromMPFInstance(Guid MultiPartFormInstanceID)
        {
            // results starts as Success and gathers each Enter outcome through +=.
            var results = ValidationResultCollection.Success;
            // Every contract attached to the form instance is visited.
            foreach (var contract in LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID))
            {
                // While results is unsuccessful, later contracts are neither checked nor entered.
                // Two completed contracts on the same lead each call Enter for that lead.
                if (results.WasSuccessful && LeadContract.App.CheckIfContractHasRequiredSignaturesAndAllCompleted(contract.LeadContractID))
                    results += new ContractReturnedLeadStatus().Enter(contract.LeadID);
            }
            return results;
        }

        // People joined to the given leads whose default address receives mail, by name.
        public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMail(List<Guid> LeadIDs, QueryModifier modifier = null)
        {
            using (PlatformDataContext ctx = NewDataContext)
            {
                // Every person joined to any of the given leads is taken, whatever the join's
                // flags; an empty LeadIDs list matches no one.
                var person_ids = ctx.tw_LeadJoinPersons.Where(j => LeadIDs.Contains(j.LeadID)).Select(j => j.PersonID).Inline();
                // The modifier reaches search_query only; Apply is given null. A person qualifies
                // only through an address join that is both their default and marked ReceiveMail,
                // and the Lastname, Firstname order is what the per-household list relies on.
                return Person.App.search_query(ctx, modifier)
                    .Where(p => person_ids.Contains(p.PersonID)
                        && ctx.tw_AddressJoins.Any(aj => aj.ParentID == p.PersonID && aj.Default && aj.ReceiveMail))
                    .OrderBy(p => p.Lastname).ThenBy(p => p.Firstname)
                    .Apply(ctx, null);
            }
        }

        // As above, one person per default address (household).
        public static PagedResult<Person.Full> GetListWithAddressesThatReceiveMailPerHousehold(List<Guid> LeadIDs, QueryModifier modifier = null)
        {
            // Builds on the per-person list, whose name order decides which person stands for each
            // household.
            var all = GetListWithAddressesThatReceiveMail(LeadIDs, modifier);
            // People without a DefaultAddress are dropped. GroupBy keeps groups in
            // first-appearance order, so Ann Lee and Bob Lee at address A and Cy Ray at address B
            // give Ann Lee and Cy Ray.
            var households = all.PagedData
                .Where(p => p.DefaultAddress != null)
                .GroupBy(p => p.DefaultAddress.AddressID)
                .Select(g => g.First())
                .ToList();
            // TotalRecords is the size of this reduced list, 2 in the example above, not a count
            // taken from the database.
            return new PagedResult<Person.Full>() { PagedData = households, TotalRecords = households.Count };
        }

        /// <summary>
        /// The lead's households and guardians as UpdatePublicLeadContactShape last recorded
        /// them in the lead's metadata, with each guardian's join flags and relation. Nothing is
        /// guessed: a slot with no recorded value stays empty. Null when the lead does not exist.
        /// </summary>
        public static PublicLeadContactShape GetPublicLeadContactShapeNoGuessing(Guid LeadID)
        {
            // An unknown LeadID returns null before any metadata is read.
            if (Lead.App.Get(LeadID) == null) return null;

            // value gives null for a key with no metadata row; id also gives null when the stored
            // text does not parse as a Guid.
            Func<string, string> value = key => MetaDataValue.App.GetSingle(LeadID, key)?.Value;
            Func<string, Guid?> id = key => { Guid g; return Guid.TryParse(value(key), out g) ? g : (Guid?)null; };
            // The lead's joins are loaded once and searched in memory by person id; a null
            // PagedData counts as no joins.
            var joins = LeadJoinPerson.App.GetByLeadID(LeadID, null).PagedData ?? new List<LeadJoinPerson.Full>();
            Func<Guid?, LeadJoinPerson.Full> join = personID => personID == null ? null : joins.FirstOrDefault(x => x.PersonID == personID.Value);

            var shape = new PublicLeadContactShape { LeadID = LeadID };

            // Address ids come from metadata alone and are returned as recorded, without checking
            // that the address still exists.
            shape.Household1AddressID = id("Household1AddressID");
            // A recorded choice wins; otherwise a recorded address id implies Existing, and no
            // address implies None.
            shape.Household1Choice = value("Household1Choice") ?? (shape.Household1AddressID.HasValue ? "Existing" : "None");
            shape.Household2AddressID = id("Household2AddressID");
            shape.Household2Choice = value("Household2Choice") ?? (shape.Household2AddressID.HasValue ? "Existing" : "None");

            shape.Household1Guardian1PersonID = id("Household1Guardian1PersonID");
            // Without a recorded choice, the shape's own default value stays.
            shape.Household1Guardian1Choice = value("Household1Guardian1Choice") ?? shape.Household1Guardian1Choice;
            var j = join(shape.Household1Guardian1PersonID);
            // Join flags are filled only when a person id is recorded and that person is still
            // joined to the lead; otherwise the slot keeps the shape's defaults. The three slots
            // below repeat this pattern.
            if (j != null) { shape.Household1Guardian1IsGuardian = j.IsGuardian; shape.Household1Guardian1ReceiveCommunication = j.ReceiveCommunication; shape.Household1Guardian1RelativeTypeID = j.RelativeTypeID; }

            shape.Household1Guardian2PersonID = id("Household1Guardian2PersonID");
            shape.Household1Guardian2Choice = value("Household1Guardian2Choice") ?? shape.Household1Guardian2Choice;
            j = join(shape.Household1Guardian2PersonID);
            if (j != null) { shape.Household1Guardian2IsGuardian = j.IsGuardian; shape.Household1Guardian2ReceiveCommunication = j.ReceiveCommunication; shape.Household1Guardian2RelativeTypeID = j.RelativeTypeID; }

            shape.Household2Guardian1PersonID = id("Household2Guardian1PersonID");
            shape.Household2Guardian1Choice = value("Household2Guardian1Choice") ?? shape.Household2Guardian1Choice;
            j = join(shape.Household2Guardian1PersonID);
            if (j != null) { shape.Household2Guardian1IsGuardian = j.IsGuardian; shape.Household2Guardian1ReceiveCommunication = j.ReceiveCommunication; shape.Household2Guardian1RelativeTypeID = j.RelativeTypeID; }

            shape.Household2Guardian2PersonID = id("Household2Guardian2PersonID");
            shape.Household2Guardian2Choice = value("Household2Guardian2Choice") ?? shape.Household2Guardian2Choice;
            j = join(shape.Household2Guardian2PersonID);
            if (j != null) { shape.Household2Guardian2IsGuardian = j.IsGuardian; shape.Household2Guardian2ReceiveCommunication = j.ReceiveCommunication; shape.Household2Guardian2RelativeTypeID = j.RelativeTypeID; }

            return shape;
        }

        /// <summary>
        /// The shape for the households form: what is recorded, or, for a lead with nothing
        /// recorded yet, its guardians guessed into the household slots (those sharing the first
        /// guardian's default address, or with none, in household 1; the others in household 2),
        /// each household an existing address; no new address is filled in. Null when the lead
        /// does not exist.
        /// </summary>
        public static PublicLeadContactShape GetPublicLeadContactShapeNoAddresses(Guid LeadID)
        {
            // Starts from the recorded reading, which already returns null for a missing lead.
            var shape = GetPublicLeadContactShapeNoGuessing(LeadID);
            // A Household1Choice metadata row marks a shape as recorded, and then the recorded
            // shape is returned without guessing.
            if (shape == null || MetaDataValue.App.GetSingle(LeadID, "Household1Choice") != null) return shape;

            // Only joins flagged IsGuardian are candidates, taken in the order GetByLeadID returns
            // them.
            var guardians = (LeadJoinPerson.App.GetByLeadID(LeadID, null).PagedData ?? new List<LeadJoinPerson.Full>()).Where(x => x.IsGuardian).ToList();
            var home = new List<LeadJoinPerson.Full>();
            var away = new List<LeadJoinPerson.Full>();
            Guid? homeAddressID = null, awayAddressID = null;
            foreach (var g in guardians)
            {
                var address = AddressJoin.App.GetDefaultForParent(g.PersonID);
                Guid? addressID = address == null ? (Guid?)null : address.AddressID;
                // The first guardian always lands in household 1, and its default address,
                // possibly null, becomes homeAddressID.
                if (home.Count == 0) homeAddressID = addressID;
                // Later guardians join household 1 while it holds fewer than two and their address
                // is missing or matches. The rest fill household 2 up to two, the first there
                // setting awayAddressID, and further guardians are left out. E.g. G1 at A, G2 with
                // no address, G3 at A and G4 at B: G1 and G2 go home, G3 and G4 go away, with
                // awayAddressID A.
                if (home.Count < 2 && (addressID == null || addressID == homeAddressID)) home.Add(g);
                else if (away.Count < 2) { if (away.Count == 0) awayAddressID = addressID; away.Add(g); }
            }
            // With no guardians, or a first guardian lacking a default address, household 1
            // becomes New with no address id. Household 2 is None unless its first guardian had an
            // address.
            shape.Household1Choice = homeAddressID.HasValue ? "Existing" : "New";
            shape.Household1AddressID = homeAddressID;
            shape.Household2Choice = awayAddressID.HasValue ? "Existing" : "None";
            shape.Household2AddressID = awayAddressID;
            // Guessed slots are marked IsGuardian true and copy the relation and
            // ReceiveCommunication from the join; the guardian Choice fields stay as NoGuessing
            // set them.
            if (home.Count > 0) { shape.Household1Guardian1PersonID = home[0].PersonID; shape.Household1Guardian1RelativeTypeID = home[0].RelativeTypeID; shape.Household1Guardian1IsGuardian = true; shape.Household1Guardian1ReceiveCommunication = home[0].ReceiveCommunication; }
            if (home.Count > 1) { shape.Household1Guardian2PersonID = home[1].PersonID; shape.Household1Guardian2RelativeTypeID = home[1].RelativeTypeID; shape.Household1Guardian2IsGuardian = true; shape.Household1Guardian2ReceiveCommunication = home[1].ReceiveCommunication; }
            if (away.Count > 0) { shape.Household2Guardian1PersonID = away[0].PersonID; shape.Household2Guardian1RelativeTypeID = away[0].RelativeTypeID; shape.Household2Guardian1IsGuardian = true; shape.Household2Guardian1ReceiveCommunication = away[0].ReceiveCommunication; }
            if (away.Count > 1) { shape.Household2Guardian2PersonID = away[1].PersonID; shape.Household2Guardian2RelativeTypeID = away[1].RelativeTypeID; shape.Household2Guardian2IsGuardian = true; shape.Household2Guardian2ReceiveCommunication = away[1].ReceiveCommunication; }
            return shape;
        }

        /// <summary>
        /// The recorded shape; the first time (nothing recorded yet, and the lead has a guardian)
        /// the guess of GetPublicLeadContactShapeNoAddresses is recorded first. Null when the
        /// lead does not exist.
        /// </summary>
        public static PublicLeadContactShape GetPublicLeadContactShapeWithSetFirstTime(Guid LeadID)
        {
            var shape = GetPublicLeadContactShapeNoAddresses(LeadID);
            // Nothing is written when the lead is missing, a shape is already recorded or no
            // guardian was guessed into the first slot; the shape is then returned as read.
            if (shape == null || MetaDataValue.App.GetSingle(LeadID, "Household1Choice") != null || shape.Household1Guardian1PersonID == null) return shape;
            // Records the guess, and a failure is raised as an exception carrying the results'
            // text instead of being returned.
            var results = UpdatePublicLeadContactShape(shape);
            if (!results.WasSuccessful) throw new Exception("The lead's contacts could not be recorded: " + results.ToString());
            // Rereads the metadata, so the caller gets what was stored instead of the in-memory
            // guess.
            return GetPublicLeadContactShapeNoGuessing(LeadID);
        }
    }

}

}
