/*
 * Holds the application logic for contract line items. Static lookups add a column filter to a
 * QueryModifier and run the inherited Search. Factory methods prefill parent links and display
 * titles on unsaved objects. Writers save one or many items through the inherited Update. Each
 * item hangs off a parent given by ParentID plus ParentSystemClassID; the parents handled here are
 * leads, lead contracts and enrollment-configuration/program joins. Transactional writers open a
 * read-committed TransactionHelper scope, add each ValidationResultCollection into a running
 * result, and call scope.Complete only while that result is still successful.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

using System.Xml.Serialization;
using System.Transactions;
using System.Xml.Schema;
using System.Reflection.Emit;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class LeadContractLineItem
    {
        /// <summary>
        /// Contains application-level logic, validation, etc.
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, LeadContractLineItem.Full, Guid, App>
        {
            /// <summary>
            /// Adds a ParentSystemClassID filter to the caller's modifier, or to a fresh one when
            /// it is null, so the caller's paging and sorting still apply; the caller's modifier
            /// object is changed in place.
            /// </summary>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Only ParentSystemClassID is seeded, through the parameter dictionary given to New;
            /// ParentID is left as New produces it.
            /// </summary>
            public static LeadContractLineItem NewWithParentSystemClassID(int ParentSystemClassID)
            {
                LeadContractLineItem obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return obj;
            }

            /// <summary>
            /// Builds a default item through New() and then links it to the parent; the item keeps
            /// the LeadContractLineItemID that New assigned.
            /// </summary>
            public static LeadContractLineItem New(Guid ParentID, int ParentSystemClassID)
            {
                LeadContractLineItem obj = New();
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                return obj;
            }

            /// <summary>
            /// Same pattern as GetByParentSystemClassID, filtering on ParentID; the Guid is passed
            /// in string form along with the System.Guid type name.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Ensures a line item with the given ID exists under ParentID. When no item of that
            /// parent carries the ID, a new one with that exact key is built and saved; when one
            /// does, nothing is written and Success is returned.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid LeadContractLineItemID, Guid ParentID, int ParentSystemClassID)
            {
                bool WasFound = false;

                //problem to solve: Added by default Object Factory, but now want to apply to this object.  the object already exists in the table.

                PagedResult<Full> matching_items = GetByParentID(ParentID, null);
                if (matching_items != null && matching_items.TotalRecords > 0)
                {
                    // Linear scan over the returned rows that stops at the first matching key.
                    foreach (Full itm in matching_items)
                    {
                        if (itm.LeadContractLineItemID == LeadContractLineItemID)
                        {
                            WasFound = true;
                            break;
                        }
                    }
                }

                if (!WasFound)
                {
                    var o = LeadContractLineItem.App.New(ParentID, ParentSystemClassID);
                    // Overwrites the key New generated, so the saved row uses the caller's ID.
                    o.LeadContractLineItemID = LeadContractLineItemID;

                    return Update(o);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }
            }

            /// <summary>
            /// Deletes all line items of a parent as one unit. Each Delete result is added into
            /// vrc, and the loop stops at the first failing delete. The scope completes only when
            /// every delete succeeded, so a failed run leaves it uncompleted.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    PagedResult<Full> matching_items = GetByParentID(ParentID, null);
                    // A null result counts as nothing to delete and returns Success.
                    if (matching_items != null)
                    {
                        foreach (var itm in matching_items)
                        {
                            ValidationResultCollection vrc_local = Delete(itm, true);
                            vrc += vrc_local;
                            if (!vrc_local.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;
                }
            }


            /// <summary>
            /// Saves the Target half first, and the Join half only if Target succeeded, both in one
            /// scope; a failure in either leaves the scope uncompleted.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                var vrc = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    vrc += Update(comp.Target);
                    if (vrc.WasSuccessful)
                    {
                        vrc += Update(comp.Join);
                    }
                    if (vrc.WasSuccessful) scope.Complete();
                }
                return vrc;
            }

            /// <summary>
            /// Builds the composite query and narrows it to ParentID; Apply then adds the
            /// modifier's filters, sorting and paging while the data context is still open inside
            /// the using block.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Composite> filtered_query = from s in search_query_composite(ctx, modifier)
                                                           where s.ParentID == ParentID
                                                           select s;
                    return filtered_query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Joins the searchable query with a second copy of itself on LeadContractLineItemID,
            /// so each row pairs with the row of the same key. Every field of the Composite is
            /// projected from the first side. Because the key is the primary key, each line item
            /// yields one composite. The modifier reaches both search_query calls.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                IQueryable<Full> q1 = search_query(ctx, modifier);
                IQueryable<Full> q2 = search_query(ctx, modifier);

                var query = q1
                .Join(
                    q2,
                    obj => obj.LeadContractLineItemID,
                    t => t.LeadContractLineItemID,
                    (obj, t)
                    => new Composite { LeadContractLineItemID = obj.LeadContractLineItemID, ParentID = obj.ParentID, ParentSystemClassID = obj.ParentSystemClassID, Title = obj.Title, BehaviorType = obj.BehaviorType, Optional = obj.Optional, AllowDiscount = obj.AllowDiscount, DollarAmount = obj.DollarAmount, Percentage = obj.Percentage, LineItemType = obj.LineItemType, AccountingItemID = obj.AccountingItemID, AccountingClassID = obj.AccountingClassID, OptedIn = obj.OptedIn, Created = obj.Created, CreatedBy = obj.CreatedBy, Modified = obj.Modified, ModifiedBy = obj.ModifiedBy, ExcludeFromTuitionSubtotal = obj.ExcludeFromTuitionSubtotal, BeginDate = obj.BeginDate, EndDate = obj.EndDate, PerFamily = obj.PerFamily, ParentSystemClassTitle = obj.ParentSystemClassTitle, ParentTitle = obj.ParentTitle });
                return query;
            }

            /// <summary>
            /// Looks up one composite by both its key and its parent. The two column filters travel
            /// in the modifier, which goes to search_query_composite and to Apply; FirstOrDefault
            /// yields null when no row matches.
            /// </summary>
            public static Composite Get(Guid LeadContractLineItemID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("LeadContractLineItemID", "System.Guid", LeadContractLineItemID.ToString()));

                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Composite> q = search_query_composite(ctx, modifier).Select(s => s);
                    return q.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Creates both halves in memory without saving. obj takes New's defaults and a
            /// generated key, join is linked to the parent, and join is then given obj's key so
            /// both halves share one LeadContractLineItemID.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                LeadContractLineItem obj = New();
                var join = New(ParentID, ParentSystemClassID);
                join.LeadContractLineItemID = obj.LeadContractLineItemID;
                Composite rtn = new Composite(obj, join);
                return rtn;
            }

            /// <summary>
            /// Same as the two-argument overload. When the target type carries an ExpandsTrait,
            /// From is also expanded into a dictionary of values applied over the composite; with
            /// no trait, the composite is returned unchanged.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var comp = NewComposite(ParentID, ParentSystemClassID);
                var trait = TraitAttribute.CreateOn<ExpandsTrait, LeadContractLineItem>(comp.Target);
                if (trait != null) comp.ApplyDictionary(trait.Expand(From));
                return comp;
            }
            /// <summary>
            /// Splits a composite into two fresh LeadContractLineItem objects that each copy its
            /// matching properties, and saves them in one scope. If saving the first raises
            /// FoundSimilar, that save adds nothing to vrc, the second object takes the similar
            /// record's LeadContractLineItemID, and the run goes on to save it. Any other exception
            /// leaves the method with the scope uncompleted.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    LeadContractLineItem a = new LeadContractLineItem();
                    a.CopyProperties(obj);

                    LeadContractLineItem j = new LeadContractLineItem();
                    j.CopyProperties(obj);

                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    try
                    {
                        vrc += Update(a);
                    }
                    catch (FoundSimilar e)
                    {
                        j.LeadContractLineItemID = e.SimilarObject.GetValue<Guid>("LeadContractLineItemID");
                    }
                    if (vrc.WasSuccessful)
                        vrc += Update(j);

                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Gets objects by AccountingItemID, returned as type LeadContractLineItem.Full
            /// </summary>
            /// <param name="AccountingItemID">The value for AccountingItemID</param>
            /// <param name="modifier">The QueryModifier for query operations</param>
            /// <returns>PagedResult&lt;LeadContractLineItem.Full&gt;</returns>
            public static PagedResult<Full> GetByAccountingItemID(Guid AccountingItemID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AccountingItemID", "System.Guid", AccountingItemID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Builds an unsaved Full for a parent. The parent values go in through New's parameter
            /// dictionary, and either may be null. BehaviorType defaults to Charge, and the display
            /// titles are filled only when both parent values are present.
            /// </summary>
            public static Full NewWithParentInfo(Guid? ParentID, int? ParentSystemClassID)
            {
                ParameterDictionary param = new ParameterDictionary();
                param["ParentID"] = ParentID;
                param["ParentSystemClassID"] = ParentSystemClassID;
                Full item = new Full(New(param));
                item.BehaviorType = "Charge";
                if (ParentID.HasValue && ParentSystemClassID.HasValue)
                {
                    item.ParentSystemClassTitle = SystemClass.App.GetNiceName(ParentSystemClassID.Value);
                    // The parent type is recognised by comparing against the system class ID of a
                    // fresh instance of each candidate type; any other parent type gets only
                    // ParentSystemClassTitle.
                    if (ParentSystemClassID.Value == new Lead().GetSystemClassId())
                    {
                        var ld = Lead.App.Get(ParentID.Value);
                        if (ld != null)
                        {
                            // ParentTitle is the first and last name, plus the date of birth in
                            // short date form when one is present. DateOfBirth is a string parsed
                            // by Convert.ToDateTime, so text that does not parse throws here.
                            item.ParentTitle = string.Format("{0} {1}", ld.Firstname, ld.Lastname);
                            if (!string.IsNullOrEmpty(ld.DateOfBirth))
                            {
                                item.ParentTitle += string.Format(" (DoB: {0:d})", System.Convert.ToDateTime(ld.DateOfBirth));
                            }
                        }
                    }
                    else if (ParentSystemClassID.Value == new LeadEnrollmentConfigurationJoinProgram().GetSystemClassId())
                    {
                        var ld = LeadEnrollmentConfigurationJoinProgram.App.GetFull(ParentID.Value);
                        if (ld != null)
                        {
                            // The format puts a space before the dash and none after, e.g.
                            // workflow title A and program title B give "A -B".
                            item.ParentTitle = string.Format("{0} -{1}", ld.LeadWorkflowConfigurationTitle, ld.ProgramTitle);
                        }
                    }
                }
                return item;
            }

            /// <summary>
            /// Prepares the form model for adding one line item to several leads. It defaults to a
            /// dollar-amount Charge, lists each requested lead under WillBeAddedTo in input order,
            /// and leaves WontBeAddedTo empty; nothing is saved.
            /// </summary>
            public static Full GetFullForBulkAdd(List<Guid> LeadIDs)
            {
                Full rtn = new Full(New());
                rtn.WillBeAddedTo = new List<Lead.Full>();
                rtn.WontBeAddedTo = new List<Lead.Full>();
                rtn.DollarAmountOrPercentageChoice = "Dollar Amount";
                rtn.BehaviorType = "Charge";
                foreach (Guid g in LeadIDs)
                {
                    Lead.Full ld = Lead.App.GetFull(g);
                    rtn.WillBeAddedTo.Add(ld);
                }

                return rtn;
            }

            /// <summary>
            /// Gets contractLIs ordered for UI
            /// new LIs are having the same title, so can't include the title in the list... have to use type.
            /// post-sort by title to get discount after charge
            /// SplitContractAdjustment and Deposit will not be inlcuded in the list
            /// used in Enrollment paperwork report, which is through Enrollment UI
            /// </summary>
            /// <param name="ParentID">The parent ID of the LI</param>
            /// <returns></returns>
            public static List<Full> ForParentSorted(Guid ParentID)
            {
                //hack because they want these separated now, but for a short period (2 months or so) it was together.
                LeadContractInvoiceConfig cfg = new LeadContractInvoiceConfig { DepositSeparate = true, InsuranceSeparate = true, PaymentScheduleSeparate = true, ReserveSeparate = true };
                // Loads the parent's items once. Each call below receives this same list with a
                // dictionary of type codes for one section, and the results are appended in a
                // fixed order: tuition, insurance, fees, split contract adjustment, then deposit.
                List<Full> unordered = GetByParentID(ParentID, null).PagedData;
                List<Full> ordered = new List<Full>();
                if (unordered != null)
                {
                    Dictionary<string, int> tuition_sections = LeadContractLineItemTypeBase.GetTuitionSectionTypes();

                    decimal tuition_total_normalized;
                    decimal tuition_total_off_budget;
                    decimal tuition_total_total;
                    // The tuition_total_total output of this call is passed on as the extra
                    // argument to the insurance call.
                    List<Full> tuition_sections_ordered = LeadContract.App.OrderAndExtractTotalInfo(
                              unordered
                            , tuition_sections
                            , out tuition_total_normalized
                            , out tuition_total_off_budget
                            , out tuition_total_total);
                    ordered.AddRange(tuition_sections_ordered);


                    // Insurance is a one-type section keyed by the tuition insurance code.
                    Dictionary<string, int> insurance_sections = new Dictionary<string, int> { { LeadContractLineItemTypeBase.GetTuitionInsuranceType().Code, 1 } };

                    decimal insurance_total_normalized;
                    decimal insurance_total_off_budget;
                    decimal insurance_total_total;
                    List<Full> insurence_sections_ordered = LeadContract.App.OrderAndExtractTotalInfo(
                              unordered
                            , insurance_sections
                            , out insurance_total_normalized
                            , out insurance_total_off_budget
                            , out insurance_total_total
                            , tuition_total_total);
                    ordered.AddRange(insurence_sections_ordered);

                    Dictionary<string, int> fees_sections = LeadContractLineItemTypeBase.GetFeeTypes();

                    decimal fees_total_normalized;
                    decimal fees_total_off_budget;
                    decimal fees_total_total;
                    List<Full> fees_sections_ordered = LeadContract.App.OrderAndExtractTotalInfo(
                              unordered
                            , fees_sections
                            , out fees_total_normalized
                            , out fees_total_off_budget
                            , out fees_total_total);
                    ordered.AddRange(fees_sections_ordered);

                    // The split contract adjustment section passes null for the extra total and
                    // true for the final flag, unlike the sections above.
                    Dictionary<string, int> off_budget = new Dictionary<string, int> { { LeadContractLineItemTypeBase.GetSplitContractType().Code, 1 } };

                    decimal SplitContractAdjustment_total_normalized;
                    decimal SplitContractAdjustment_total_off_budget;
                    decimal SplitContractAdjustment_total_total;
                    List<Full> sss = LeadContract.App.OrderAndExtractTotalInfo(
                              unordered
                            , off_budget
                            , out SplitContractAdjustment_total_normalized
                            , out SplitContractAdjustment_total_off_budget
                            , out SplitContractAdjustment_total_total
                            , null, true);
                    ordered.AddRange(sss);

                    // At most one deposit is appended, after all sections: the first item whose
                    // LineItemType equals the contract deposit code.
                    var contract_deposit_type = LeadContractLineItemTypeBase.GetContractDepositType();
                    var deposit = unordered.Where<Full>(x => x.LineItemType == contract_deposit_type.Code).FirstOrDefault();
                    if (deposit != null) ordered.Add(deposit);
                }

                return ordered;
            }

            /// <summary>
            /// Adds the same line item to each lead in one transaction. A lead's parents are its
            /// lead contracts, keyed by contract ID so a repeated contract counts once, or the lead
            /// itself when it has no contracts. Example: two leads, the first with two contracts
            /// and the second with none, give three saved items. Both loops stop on the first
            /// failed save, and the scope completes only if every save succeeded.
            /// </summary>
            public static ValidationResultCollection BulkAddLineItemsToLeads(List<Guid> LeadIDs,
                string DollarAmountOrPercentageChoice,

                string Title,
                string BehaviorType,
                bool Optional,
                bool AllowDiscount,
                decimal? DollarAmount,
                decimal? Percentage,
                string LineItemType,
                Guid AccountingItemID,
                Guid? AccountingClassID,
                bool ExcludeFromTuitionSubTotal,

                bool PerFamily,
                string BeginDate,
                string EndDate

                )
            {
                var vrc = ValidationResultCollection.Success;
                // A null or empty list returns Success without opening a transaction.
                if (LeadIDs == null || LeadIDs.Count == 0) return vrc;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    foreach (Guid g in LeadIDs)
                    {
                        Dictionary<Guid, int> toadd = new Dictionary<Guid, int>();
                        List<LeadContract.Full> ApplicantContracts = LeadContract.App.GetByLeadID(g, null).PagedData;
                        if (ApplicantContracts != null && ApplicantContracts.Count > 0)
                        {
                            foreach (var app_contract in ApplicantContracts)
                            {
                                // Each contract's own system class ID becomes the parent class of
                                // its item.
                                toadd[app_contract.LeadContractID] = app_contract.GetSystemClassId();
                            }
                        }
                        else
                        {
                            toadd[g] = new Lead().GetSystemClassId();
                        }

                        foreach (Guid ParentID in toadd.Keys)
                        {
                            // A fresh Full for each parent, so each saved item gets its own
                            // generated key.
                            Full obj = new Full(New());
                            obj.Title = Title;
                            obj.ParentID = ParentID;
                            obj.ParentSystemClassID = toadd[ParentID];
                            obj.DollarAmountOrPercentageChoice = DollarAmountOrPercentageChoice;
                            obj.DollarAmount = DollarAmount;
                            obj.Percentage = Percentage;
                            obj.BehaviorType = BehaviorType;
                            obj.Optional = Optional;
                            obj.AllowDiscount = AllowDiscount;
                            obj.LineItemType = LineItemType;
                            obj.AccountingItemID = AccountingItemID;
                            obj.AccountingClassID = AccountingClassID;
                            obj.ExcludeFromTuitionSubtotal = ExcludeFromTuitionSubTotal;

                            obj.PerFamily = PerFamily;
                            obj.BeginDate = BeginDate;
                            obj.EndDate = EndDate;

                            // vrc accumulates across all leads, so once any save fails,
                            // WasSuccessful stays false and the outer check below breaks as well.
                            vrc += App.Update(obj);
                            if (!vrc.WasSuccessful)
                            {
                                break;
                            }
                        }
                        if (!vrc.WasSuccessful)
                        {
                            break;
                        }
                    }
                    if (vrc.WasSuccessful) scope.Complete();
                }
                return vrc;
            }

            /// <summary>
            /// Enrollment entry point: forwards every argument to BulkAddToConfigJoins with
            /// Reenrollments set to false, which selects the enrollment-only configuration joins.
            /// </summary>
            public static ValidationResultCollection BulkAddToConfigJoinsForEnrollments(Guid LeadEnrollmentConfigurationID,
                List<Program.Full> Programs,

                string DollarAmountOrPercentageChoice,

                string Title,
                string BehaviorType,
                bool Optional,
                bool AllowDiscount,
                decimal? DollarAmount,
                decimal? Percentage,
                string LineItemType,
                Guid AccountingItemID,
                Guid? AccountingClassID,
                bool ExcludeFromTuitionSubTotal,

                bool PerFamily,
                string BeginDate,
                string EndDate

                )
            {
                return BulkAddToConfigJoins(
                    LeadEnrollmentConfigurationID,
                    Programs,

                    DollarAmountOrPercentageChoice,

                    Title,
                    BehaviorType,
                    Optional,
                    AllowDiscount,
                    DollarAmount,
                    Percentage,
                    LineItemType,
                    false,
                    AccountingItemID,
                    AccountingClassID,
                    ExcludeFromTuitionSubTotal,

                    PerFamily,
                    BeginDate,
                    EndDate);
            }


            /// <summary>
            /// Re-enrollment entry point: forwards the same arguments with Reenrollments set to
            /// true.
            /// </summary>
            public static ValidationResultCollection BulkAddToConfigJoinsForReenrollments(Guid LeadEnrollmentConfigurationID,
                List<Program.Full> Programs,

                string DollarAmountOrPercentageChoice,

                string Title,
                string BehaviorType,
                bool Optional,
                bool AllowDiscount,
                decimal? DollarAmount,
                decimal? Percentage,
                string LineItemType,
                Guid AccountingItemID,
                Guid? AccountingClassID,
                bool ExcludeFromTuitionSubTotal,

                bool PerFamily,
                string BeginDate,
                string EndDate

                )
            {
                return BulkAddToConfigJoins(
                    LeadEnrollmentConfigurationID,
                    Programs,

                    DollarAmountOrPercentageChoice,

                    Title,
                    BehaviorType,
                    Optional,
                    AllowDiscount,
                    DollarAmount,
                    Percentage,
                    LineItemType,
                    true,
                    AccountingItemID,
                    AccountingClassID,
                    ExcludeFromTuitionSubTotal,

                    PerFamily,
                    BeginDate,
                    EndDate);
            }


            /// <summary>
            /// Adds one line item per selected program, attached to that program's join under the
            /// given enrollment configuration. Only programs with Include set count; if none
            /// remain, or the list is null or empty, a Programs result is returned without saving.
            /// Programs with no matching join are skipped. The loop stops at the first failed save,
            /// and this method opens no transaction scope, so items saved before a failure remain
            /// saved.
            /// </summary>
            public static ValidationResultCollection BulkAddToConfigJoins(Guid LeadEnrollmentConfigurationID,
                List<Program.Full> Programs,


                string DollarAmountOrPercentageChoice,

                string Title,
                string BehaviorType,
                bool Optional,
                bool AllowDiscount,
                decimal? DollarAmount,
                decimal? Percentage,
                string LineItemType,
                bool Reenrollments,
                Guid AccountingItemID,
                Guid? AccountingClassID,
                bool ExcludeFromTuitionSubTotal,

                bool PerFamily,
                string BeginDate,
                string EndDate

                )
            {
                var vrc = ValidationResultCollection.Success;
                if (Programs == null || Programs.Count == 0)
                {
                    vrc.AddResult("Programs", "Please select at least 1 Program.");
                    return vrc;
                }
                Programs = Programs.Where<Program.Full>(x => x.Include).ToList<Program.Full>();
                if (Programs.Count == 0)
                {
                    vrc.AddResult("Programs", "Please select at least 1 Program.");
                    return vrc;
                }

                // Reenrollments chooses which set of configuration-to-program joins is searched;
                // the lookup runs once, before the loop.
                List<LeadEnrollmentConfigurationJoinProgram.Full> join_items = ((Reenrollments) ? LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationForReenrollmentsOnly(LeadEnrollmentConfigurationID, null).PagedData : LeadEnrollmentConfigurationJoinProgram.App.GetByLeadEnrollmentConfigurationForEnrollmentsOnly(LeadEnrollmentConfigurationID, null).PagedData);

                foreach (Program.Full program in Programs)
                {
                    // When a program has several joins, the first one with its ProgramID is used.
                    LeadEnrollmentConfigurationJoinProgram.Full join_item = join_items.Where<LeadEnrollmentConfigurationJoinProgram.Full>(x => x.ProgramID == program.ProgramID).FirstOrDefault();
                    if (join_item == null)
                    {
                        continue;
                    }

                    Full item = new Full(New());
                    // {{ProgramName}} is replaced by the program title, e.g. "Fee for
                    // {{ProgramName}}" with program "Art" gives "Fee for Art"; a null title
                    // becomes an empty string.
                    item.Title = (Title ?? "").Replace("{{ProgramName}}", program.Title);
                    // The item's parent is the join row, not the program or the configuration.
                    item.ParentID = join_item.LeadEnrollmentConfigurationJoinProgramID;
                    item.ParentSystemClassID = join_item.GetSystemClassId();
                    item.DollarAmountOrPercentageChoice = DollarAmountOrPercentageChoice;
                    item.DollarAmount = DollarAmount;
                    item.Percentage = Percentage;
                    item.BehaviorType = BehaviorType;
                    item.Optional = Optional;
                    item.AllowDiscount = AllowDiscount;
                    item.LineItemType = LineItemType;
                    item.AccountingItemID = AccountingItemID;
                    item.AccountingClassID = AccountingClassID;
                    item.ExcludeFromTuitionSubtotal = ExcludeFromTuitionSubTotal;

                    item.PerFamily = PerFamily;
                    item.BeginDate = BeginDate;
                    item.EndDate = EndDate;

                    vrc += Update(item);
                    if (!vrc.WasSuccessful)
                    {
                        break;
                    }
                }
                return vrc;
            }

            /// <summary>
            /// Split Contract Adjustment
            /// </summary>
            /// <param name="LeadContractID">LeadContractID to which to apply the split adjustment discount</param>
            /// <param name="SplitAmount">Amounf of the discount</param>
            /// <returns>ValidationResultCollection</returns>
            public static ValidationResultCollection ApplySplitDiscount(Guid LeadContractID, int SplitAmount)
            {
                // A contract may have at most one split contract adjustment: if an item with that
                // type code exists, a LineItemType result is returned without saving.
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                List<Full> unordered = GetByParentID(LeadContractID, null).PagedData;
                if (unordered != null)
                {
                    if (unordered.Where<Full>(x => x.LineItemType == new SplitContractAdjustmentLeadContractLineItemType().Code).Count() > 0)
                    {
                        vrc.AddResult("LineItemType", "This contract already has a Split Contract Adjustment.  Another cannot be added.");
                        return vrc;
                    }
                }

                // The adjustment is a non-optional Discount that allows no further discount, with
                // SplitAmount stored as a percentage; e.g. 40 gives Percentage 40 and the title
                // "Split Contract Adjustment (40%)".
                LeadContractLineItem obj = New();
                obj.ParentID = LeadContractID;
                obj.ParentSystemClassID = new LeadContract().GetSystemClassId();
                obj.LineItemType = new SplitContractAdjustmentLeadContractLineItemType().Code;
                obj.BehaviorType = "Discount";
                obj.AllowDiscount = false;
                obj.Optional = false;
                obj.Percentage = (decimal)SplitAmount;
                obj.Title = string.Format("Split Contract Adjustment ({0}%)", SplitAmount);

                vrc += Update(obj);
                return vrc;
            }

            /// <summary>
            /// Copies each line item of one parent to another in one transaction, giving each copy
            /// a new key and the target parent. Items that are both a Discount and a split contract
            /// adjustment are not copied. The loop keeps going after a failed save, but the scope
            /// completes only when all saves succeeded.
            /// </summary>
            public static ValidationResultCollection Copy(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    PagedResult<Full> existing_items = GetByParentID(FromParentID, null);
                    if (existing_items != null)
                    {
                        foreach (var itm in existing_items)
                        {
                            if (itm.BehaviorType == "Discount" && itm.LineItemType == new SplitContractAdjustmentLeadContractLineItemType().Code)
                            {
                                //skip it
                            }
                            else
                            {
                                // The loaded item is re-keyed before Update, so the save targets a
                                // new key under the new parent.
                                itm.LeadContractLineItemID = Guid.NewGuid();
                                itm.ParentID = ToParentID;
                                itm.ParentSystemClassID = ToParentSystemClassID;
                                vrc += Update(itm);
                            }
                        }
                    }
                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Grid-edit update that normalizes the change set before the generic update runs.
            /// "Percentage" sets the DollarAmount change to null, "Dollar Amount" sets the
            /// Percentage change to null, and any other value changes nothing. A Title longer than
            /// 100 characters keeps only its first 100, e.g. 130 characters become 100, matching
            /// the column's StringLength(100).
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                string DollarAmountOrPercentageChoice = Changes.GetValueOr<string>("DollarAmountOrPercentageChoice", null);

                //grid hijack
                if (!string.IsNullOrEmpty(DollarAmountOrPercentageChoice))
                {
                    if (DollarAmountOrPercentageChoice == "Percentage")
                        Changes["DollarAmount"] = null;
                    else if (DollarAmountOrPercentageChoice == "Dollar Amount")
                        Changes["Percentage"] = null;
                }
                if (Changes.ContainsKey("Title"))
                {
                    string ttl = Changes.GetValueOr<string>("Title", "");
                    if (ttl.Length > 100)
                    {
                        Changes["Title"] = ttl.Substring(0, 100);
                    }
                }
                Guid? AccountingItemID = Changes.GetValueOr<Guid?>("AccountingItemID", null);
                // When the changes hold a non-empty AccountingItemID, that item's
                // InvoiceLineItemType must equal the line item type. The type is taken from the
                // changes, or from the stored item when the changes omit it.
                if (AccountingItemID.HasValue && AccountingItemID.Value != Guid.Empty)
                {
                    AccountingItem acci_item = AccountingItem.App.Get(AccountingItemID.Value);
                    string line_item_type = Changes.GetValueOr<string>("LineItemType", null);
                    if (string.IsNullOrEmpty(line_item_type)) line_item_type = LeadContractLineItem.App.Get(PrimaryKeyID).LineItemType;

                    // The mismatch is added to the results, which are returned without running
                    // the base update.
                    if (acci_item.InvoiceLineItemType != line_item_type)
                    {
                        vrc.AddResult("LineItemType", $"The accounting item type ({line_item_type} chosen is not the correct type for this line item ({acci_item.InvoiceLineItemType})");
                        return vrc;
                    }
                }

                // The base class is named explicitly because an unqualified Update with these
                // argument types resolves to this same method.
                vrc += GalsanexCrudApplicationLogic<LeadContractLineItem, tw_LeadContractLineItem, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                return vrc;
            }

            /// <summary>
            /// The line items of the family's other lead contracts in the super term (contracts
            /// whose responsible person is a financially responsible member of the family), each
            /// with its contract's invoice as PerFamilyInvoiceID.
            /// </summary>
            public static List<Full> GetForFamilyAndSuperTerm(Guid FamilyID, Guid SuperTermID, Guid LeadContractID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The inner join keeps only line items whose ParentID is a lead contract. The
                    // family check requires an active, financially responsible member record for
                    // the contract's ResponsiblePersonID.
                    var rows = (from li in search_query(ctx, null)
                                join lc in ctx.tw_LeadContracts on li.ParentID equals lc.LeadContractID
                                join l in ctx.tw_Leads on lc.LeadID equals l.LeadID
                                where l.SuperTermID == SuperTermID && lc.LeadContractID != LeadContractID
                                   && ctx.tw_FamilyMembers.Any(m => m.FamilyID == FamilyID && m.PersonID == lc.ResponsiblePersonID && m.FinanciallyResponsible && m.Active)
                                select new { li, lc.InvoiceID }).ToList();
                    // PerFamilyInvoiceID is set after ToList, on the materialized items, because
                    // the projection holds each item and its invoice ID separately.
                    foreach (var r in rows)
                        r.li.PerFamilyInvoiceID = r.InvoiceID;
                    return rows.Select(r => r.li).ToList();
                }
            }
        }
    }
}
