/*
 * Stores recurrence rules that describe when a parent item repeats, and expands each saved rule
 * into concrete Occurrence rows. Editing a rule through Update, UpdateForExtendedCare or
 * UpdateForCourse saves the changes and then calls GenerateFor inside the same transaction.
 * GenerateFor deletes the rule's ordinary occurrences and reads the exception occurrences that
 * remain. It then steps through dates in CreateOccurrences, drops days off and days that already
 * hold an exception, and saves the rest. BeginTime and EndTime travel as HHmm integers throughout.
 * The other client-facing methods either rewrite or toggle existing occurrences after a
 * confirmation round trip, or build and save Target/Join composites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Platform.Application.ClientSettings;

using d = Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// [RecurrenceRule.CascadingDelete] names the nested CascadingDelete class below, whose
    /// OnBeforeDelete checks activity time slots and occurrences before a rule is removed.
    /// </summary>
    [JoinTrait(typeof(d.tw_RecurrenceRule), typeof(RecursTrait))]
    [Galsanex.Common.Admin.Views.GenerateOrder("RecurrenceRuleID", "ParentID", "ParentSystemClassID",
                                                "BeginDate",
                                                "BeginTime", "EndTime",
                                                "UntilDateTime", "Duration",
                                                "Frequency", "Count", "Interval", "ByDay", "ByMonth",
                                                "Active")]
    [RecurrenceRule.CascadingDelete]
    public class RecurrenceRule : GalsanexPlatformObject<RecurrenceRule, d.tw_RecurrenceRule>
    {
        #region Public Properties

        /// <summary>
        /// Primary key of the rule; generated occurrences carry it in RecurrenceRuleID, and a
        /// composite's Join row is given the same value as its Target.
        /// </summary>
        [PrimaryKey, Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid),
        IsRequired,
        Galsanex.Common.Admin.Views.NiceName("Recurrence Rule"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        Galsanex.Common.Admin.Views.Hidden,
        Galsanex.Common.Admin.Views.Disabled]
        public Guid RecurrenceRuleID { get; set; }
        /// <summary>
        /// Identifier of the item the rule belongs to; GenerateFor passes it with
        /// ParentSystemClassID to SystemClass.App.GetParent, and every generated occurrence is
        /// stamped with it.
        /// </summary>
        [IsRequired,
         Galsanex.Common.Admin.Views.NiceName("Item Title"),
         Galsanex.Common.Admin.Views.Sortable,
         Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid ParentID { get; set; }

        /// <summary>
        /// Class id of the parent; GenerateFor compares it with Course's GetSystemClassId to decide
        /// whether school days must be filtered.
        /// </summary>
        [IsRequired,
        Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList),Mode = Galsanex.Common.Admin.Views.PicklistMode.List),
        ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type"),
        Galsanex.Common.Admin.Views.NiceName("Item Type"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode]
        public int ParentSystemClassID { get; set; }
        /// <summary>
        /// First date the generator evaluates; only its date part is used, because
        /// CreateOccurrences rebuilds each occurrence from Year/Month/Day plus BeginTime.
        /// </summary>
        [IsRequired,
        Galsanex.Common.Admin.Views.NiceName("Begin Date"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now),
        DatetimeDisplay(Display = DatetimeDisplayEnum.Date),
        ManagedDate,
        Galsanex.Common.Admin.Views.ForceDateTimeToManagedDateString
        ]
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// Split by GetHour and GetMinute as HHmm, so the default 900 means 9:00 and 1530 means
        /// 15:30.
        /// </summary>
        [IsRequired,
        Galsanex.Common.Admin.Views.NiceName("Begin Time"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(900)]
        public int BeginTime { get; set; }  //STORE THIS AS MILITARY FORMATTED INT Hi  e.g.  1500
        /// <summary>
        /// Read the same way as BeginTime; the default 1700 is split into hour 17 and minute 0.
        /// </summary>
        [IsRequired,
        Galsanex.Common.Admin.Views.NiceName("End Time"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(1700)]
        public int EndTime { get; set; } //STORE THIS AS MILITARY FORMATTED INT Hi  e.g.  1500
        /// <summary>
        /// Upper bound of generation; CreateOccurrences passes it through Extension.MakeEndDate and
        /// stops looping once the iterator reaches it. When null, the loop condition is false after
        /// the first pass.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Until Date Time"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now),
        ManagedDateTime
        ]
        public DateTime? UntilDateTime { get; set; }
        [Galsanex.Common.Admin.Views.NiceName("Duration"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode]
        public int? Duration { get; set; }
        
        /// <summary>
        /// The generator recognizes "day", "week", "month" and "year"; each case advances the
        /// iterator by Interval units of that kind.
        /// </summary>
        [IsRequired,
        Galsanex.Common.Admin.Views.NiceName("Frequency"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,        
        Galsanex.Common.Admin.Views.DoNotEncode,
        StringLength(50),
        Galsanex.Common.Admin.Views.Searchable,
        NewValue("week")]
        public string Frequency { get; set; }
        /// <summary>
        /// Limit on loop passes in CreateOccurrences: 0 leaves the pass count unlimited, so only
        /// UntilDateTime stops generation.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Count"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(0)]
        public int? Count { get; set; }
        /// <summary>
        /// Step size applied to the iterator for each pass, e.g. Interval 2 with "week" jumps
        /// fourteen days.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Interval"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue(1)]
        public int? Interval { get; set; }
        /// <summary>
        /// JSON object read only for weekly rules: each key is a day number with 0 for Sunday, and
        /// a key above 6 is treated as 0.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("By Day"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue("")]
        public string ByDay { get; set; }
        /// <summary>
        /// Copied into composites and kept with the rule; CreateOccurrences does not read it.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("By Month"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        NewValue("")]
        public string ByMonth { get; set; }
        [Galsanex.Common.Admin.Views.NiceName("Active"),
        Galsanex.Common.Admin.Views.Sortable,
        Galsanex.Common.Admin.Views.DataField,
        Galsanex.Common.Admin.Views.DoNotEncode,
        Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>",
                                                 "<span class='tw-inactive'>Inactive</span>"),
        NewValue(true)]
        public bool Active { get; set; }
        #region Audit Tracking

        [IsRequired,
         Galsanex.Common.Admin.Views.NiceName("Created"),
         Galsanex.Common.Admin.Views.Sortable,
         Galsanex.Common.Admin.Views.DataField,
         Galsanex.Common.Admin.Views.DoNotEncode,
         Galsanex.Common.Admin.Views.Disabled,
         NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now),
         DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime Created { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Created By"),
         Galsanex.Common.Admin.Views.Sortable,
         Galsanex.Common.Admin.Views.DataField,
         Galsanex.Common.Admin.Views.DoNotEncode,
         Galsanex.Common.Admin.Views.Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired,
         Galsanex.Common.Admin.Views.NiceName("Modified"),
         Galsanex.Common.Admin.Views.Sortable,
         Galsanex.Common.Admin.Views.DataField,
         Galsanex.Common.Admin.Views.DoNotEncode,
         Galsanex.Common.Admin.Views.Disabled,
         NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now),
         DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime Modified { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Modified By"),
         Galsanex.Common.Admin.Views.Sortable,
         Galsanex.Common.Admin.Views.DataField,
         Galsanex.Common.Admin.Views.DoNotEncode,
         Galsanex.Common.Admin.Views.Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion
        #endregion

        #region Constructors and Data Context

        public RecurrenceRule()
        {
        }

        public RecurrenceRule(d.tw_RecurrenceRule obj) : base(obj)
        {
        }

        /// <summary>
        /// Each call opens a new PlatformDataContext on the class's connection string;
        /// CommandTimeout is in seconds, so long regeneration queries get up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new d.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so every read returns a fresh
        /// context that the caller must dispose, as the using blocks below do.
        /// </summary>
        protected static d.PlatformDataContext NewDataContext
        {
            get { return new RecurrenceRule().GetDataContext() as d.PlatformDataContext; }
        }

        public override Type GetEditorViewType()
        {
            // Editor view the admin framework pairs with this type.
            return typeof(Platform.Application.Views.RecurrenceRuleView);
        }

        public override int GetSystemClassId()
        {
            // Class id that identifies recurrence rules, in the same way Course's GetSystemClassId
            // is compared against ParentSystemClassID elsewhere in this file.
            return 520;
        }

        public override string SecurableName
        {
            get { return "RecurrenceRule"; }
        }

        #endregion

        /// <summary>
        /// Static application logic for rules: lookups by parent, composite handling, occurrence
        /// generation, and bulk edits of a rule's existing occurrences.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>
        {
            #region Query Modification Methods and Helpers
            public static PagedResult<RecurrenceRule.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                // A missing modifier is replaced with an empty one. A supplied modifier is changed
                // in place, so the caller's object keeps the added filter.
                modifier = modifier ?? new QueryModifier();
                // The filter value is passed as a string alongside the CLR type name, e.g. 520
                // becomes "520" tagged "System.Int32".
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(System.Int32).FullName, ParentSystemClassID.ToString()));

                // Returns whatever page the generic Search produces for the combined filters and
                // any paging or sorting already on the modifier.
                return App.Search(modifier);
            }
            #endregion
            #region Utility Functions


            public static RecurrenceRule NewWithParentSystemClassID(int ParentSystemClassID)
            {
                // Seeds the new rule through the ParameterDictionary, so ParentSystemClassID is
                // set while the other fields take their new-object defaults.
                RecurrenceRule r = RecurrenceRule.App.New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return r;
            }

            /// <summary>
            /// Useful for dialogs that edit parent classes that may have more than one recurrence rule, useful in cases like Special Meetings or Special Meeting Dates.  
            /// Parent forms can combine multiple RecurrenceRule Editors if they each have their own ParentSystemClassID however, so that parameter is here.
            /// </summary>
            /// <param name="ParentSystemClassID"></param>
            /// <returns></returns>
            public static RecurrenceRule New(Guid ParentID, int ParentSystemClassID)
            {
                // Starts from the generic New so attribute defaults such as a fresh Guid key and
                // the 900/1700 times are filled before the parent fields are set.
                RecurrenceRule rr = RecurrenceRule.App.New();
                rr.ParentID = ParentID;
                rr.ParentSystemClassID = ParentSystemClassID;
                return rr;
            }
            #endregion
            #region Client Side Hookups - Distinct Implementations or non-CRUD


            public static PagedResult<RecurrenceRule.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                // Same pattern as GetByParentSystemClassID: the modifier gains a ParentID filter
                // and is passed to Search.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).FullName, ParentID.ToString()));
                return App.Search(modifier);
            }

            public static Galsanex.Common.Lib.Validation.ValidationResultCollection AddTo(
                Guid RecurrenceRuleID, Guid ParentID, int ParentSystemClassID)
            {
                // Adds a rule row with a caller-chosen key to a parent, but only if no rule
                // already attached to that parent has that key; a match returns Success without
                // writing.
                bool AlreadyExists = false;
                // Passing null gives an unfiltered default modifier, so the result is every rule
                // of the parent that one default page returns.
                PagedResult<RecurrenceRule.Full> all_for_parent = RecurrenceRule.App.GetByParentID(ParentID, null);
                if (all_for_parent != null && all_for_parent.TotalRecords > 0)
                {
                    foreach (RecurrenceRule.Full e in all_for_parent)
                    {
                        if (e.RecurrenceRuleID == RecurrenceRuleID)
                        {
                            AlreadyExists = true;
                            break;
                        }
                    }
                }
                if (!AlreadyExists)
                {
                    // New(ParentID, ParentSystemClassID) generates its own key, which is then
                    // overwritten with the requested RecurrenceRuleID before saving.
                    RecurrenceRule r = RecurrenceRule.App.New(ParentID, ParentSystemClassID);
                    r.RecurrenceRuleID = RecurrenceRuleID;
                    return RecurrenceRule.App.Update(r);
                }
                else
                    return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every rule of a parent inside one read-committed transaction, all or
            /// nothing.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                    PagedResult<RecurrenceRule.Full> p = RecurrenceRule.App.GetByParentID(ParentID, null);
                    if (p != null)
                    {
                        foreach (RecurrenceRule.Full r in p)
                        {
                            // The true argument is forwarded to Delete, the same flag
                            // CascadingDelete receives as Confirmed, so attached occurrences are
                            // deleted rather than only reported.
                            Galsanex.Common.Lib.Validation.ValidationResultCollection vrc2 = RecurrenceRule.App.Delete(r, true);
                            // Results are accumulated so the returned collection holds every
                            // message up to and including the first failure, which also ends the
                            // loop.
                            vrc += vrc2;
                            if (!vrc2.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    // The transaction completes only when every delete succeeded; otherwise
                    // disposing the scope rolls all of them back.
                    if (vrc.WasSuccessful)
                        transaction.Complete();
                    return vrc;
                }
            }
            /// <summary>
            /// Saves a composite's Target and then its Join in one transaction; a failed Target
            /// skips the Join, and any failure leaves the scope uncompleted.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    vrc += RecurrenceRule.App.Update(comp.Target);

                    if (vrc.WasSuccessful)
                    {
                        vrc += RecurrenceRule.App.Update(comp.Join);
                    }

                    if (vrc.WasSuccessful) ts.Complete();
                }

                return vrc;
            }
            #endregion
            #region Composites

            /// <summary>
            /// Returns the composite rows of one parent, with the rest of the filtering, sorting
            /// and paging applied by Apply against the same context.
            /// </summary>
            public static PagedResult<RecurrenceRule.Composite> SearchComposites(Guid ParentID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                using (d.PlatformDataContext ctx = RecurrenceRule.NewDataContext)
                {
                    // The ParentID condition is added to the query before Apply runs, so it
                    // narrows the rows that the modifier's paging then counts.
                    IQueryable<RecurrenceRule.Composite> search_query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);

                    // Apply runs inside the using block, so the query executes before the context
                    // is disposed.
                    return search_query.Apply(ctx, modifier);

                }
            }

            #region Composite Query Generators

            /// <summary>
            /// Builds a query of composites by joining the rule search query with a second copy of
            /// itself on RecurrenceRuleID and projecting every field from the left side.
            /// </summary>
            public static IQueryable<RecurrenceRule.Composite> search_query_composite(System.Data.Linq.DataContext ctx,
                                                                                  Galsanex.Common.Lib.QueryModifier modifier)
            {
                // Both sides come from App.search_query with the same modifier and context, so
                // each left row is matched with the row carrying its own key.
                IQueryable<RecurrenceRule.Full> right = App.search_query(ctx, modifier);
                IQueryable<RecurrenceRule.Full> left = App.search_query(ctx, modifier);

                IQueryable<RecurrenceRule.Composite> search_query = left.Join(right,
                                                                              obj => obj.RecurrenceRuleID,
                                                                              t => t.RecurrenceRuleID, (obj, t) => new RecurrenceRule.Composite()
                                                                              {
                                                                                  RecurrenceRuleID = obj.RecurrenceRuleID,
                                                                                  ParentID = obj.ParentID,
                                                                                  ParentSystemClassID = obj.ParentSystemClassID,
                                                                                  BeginDate = obj.BeginDate,
                                                                                  BeginTime = obj.BeginTime,
                                                                                  EndTime = obj.EndTime,
                                                                                  UntilDateTime = obj.UntilDateTime,
                                                                                  Duration = obj.Duration,
                                                                                  Frequency = obj.Frequency,
                                                                                  Count = obj.Count,
                                                                                  Interval = obj.Interval,
                                                                                  ByDay = obj.ByDay,
                                                                                  ByMonth = obj.ByMonth,
                                                                                  Active = obj.Active,
                                                                                  Created = obj.Created,
                                                                                  CreatedBy = obj.CreatedBy,
                                                                                  Modified = obj.Modified,
                                                                                  ModifiedBy = obj.ModifiedBy,
                                                                                  ParentSystemClassTitle = obj.ParentSystemClassTitle,
                                                                                  ParentTitle = obj.ParentTitle
                                                                              });

                return search_query;
            }

            #endregion

            /// <summary>
            /// Loads one composite by both keys; the two column filters go into the modifier so
            /// Apply narrows to at most the matching row, and FirstOrDefault returns null when none
            /// matches.
            /// </summary>
            public static RecurrenceRule.Composite Get(Guid RecurrenceRuleID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).FullName, ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("RecurrenceRuleID", typeof(System.Guid).FullName, RecurrenceRuleID.ToString()));

                using (d.PlatformDataContext ctx = RecurrenceRule.NewDataContext)
                {
                    IQueryable<RecurrenceRule.Composite> search_query = search_query_composite(ctx, modifier)
                                                                                          .Select(s => s);
                    return search_query.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Creates an unsaved composite: Target takes New's defaults, Join is bound to the
            /// parent, and both share Target's generated key so the pair describes one rule.
            /// </summary>
            public static RecurrenceRule.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                RecurrenceRule Target = RecurrenceRule.App.New();
                RecurrenceRule Join = RecurrenceRule.App.New(ParentID, ParentSystemClassID);

                // Copying the key keeps Target and Join pointing at the same RecurrenceRuleID;
                // without it each would carry a separate New Guid.
                Join.RecurrenceRuleID = Target.RecurrenceRuleID;

                RecurrenceRule.Composite composite = new RecurrenceRule.Composite(Target, Join);

                return composite;
            }

            /// <summary>
            /// Same as NewComposite above, then pre-fills values derived from From when the Target
            /// has an ExpandsTrait.
            /// </summary>
            public static RecurrenceRule.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                RecurrenceRule.Composite c = NewComposite(ParentID, ParentSystemClassID);

                // CreateOn may return null, in which case the composite is returned unchanged.
                ExpandsTrait exp = TraitAttribute.CreateOn<ExpandsTrait, RecurrenceRule>(c.Target);
                if (exp != null)
                    c.ApplyDictionary(exp.Expand(From));

                return c;
            }

            /// <summary>
            /// Splits an edited composite back into two rule objects and saves them in one
            /// transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(RecurrenceRule.Composite obj)
            {
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    RecurrenceRule targ = new RecurrenceRule();
                    RecurrenceRule join = new RecurrenceRule();

                    // Both objects are filled from the same composite, so they start with
                    // identical field values including RecurrenceRuleID.
                    targ.CopyProperties(obj);
                    join.CopyProperties(obj);

                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    try
                    {
                        vrc += RecurrenceRule.App.Update(targ);
                    }
                    catch (FoundSimilar fs)
                    {
                        join.RecurrenceRuleID = fs.SimilarObject.GetValue<Guid>("RecurrenceRuleID");
                    }

                    // The Join is saved only if the Target step left no failure in vrc.
                    if (vrc.WasSuccessful)
                        vrc += RecurrenceRule.App.Update(join);

                    if (vrc.WasSuccessful) scope.Complete();

                    return vrc;
                }
            }

            /// <summary>
            /// Saves the field changes, regenerates all occurrences from the updated rule in the
            /// same transaction, and then tries to assign a resource to upcoming occurrences.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                RecurrenceRule rule;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                //We need to update here and secondly edit all the occurrences it created.  We'll have to go from the top here, ugh.
                {
                    // Calls the generic base Update explicitly, because this class's own
                    // Update(Guid, ParameterDictionary) would otherwise call itself.
                    vrc += GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>.Update(PrimaryKeyID, Changes);

                    if (vrc.WasSuccessful)
                    {
                        // The rule is reloaded after saving so GenerateFor works from the stored
                        // values rather than from Changes.
                        rule = RecurrenceRule.App.Get(PrimaryKeyID);
                        // If regeneration fails, the scope is not completed and the field changes
                        // roll back together with it.
                        vrc += GenerateFor(rule);

                    }

                    if (vrc.WasSuccessful)
                        scope.Complete();
                }
                #region try to apply resource assignment
                // The resource step runs after the transaction scope is disposed, so its outcome
                // never undoes the rule or occurrence changes.
                if (vrc.WasSuccessful)
                {
                    rule = RecurrenceRule.App.Get(PrimaryKeyID);

                    // ResourceID is optional in Changes; without it the method returns the result
                    // of the update and regeneration.
                    Guid? ResourceID = Changes.GetValueOr<Guid?>("ResourceID", null);
                    //do the override
                    if (ResourceID != null)
                    {
                        var occur_page = Occurrence.App.GetByParentID(rule.ParentID);
                        if (occur_page != null && occur_page.PagedData != null && occur_page.PagedData.Count() > 0)
                        {
                            // Occurrences are fetched by parent and then narrowed to this rule,
                            // since a parent can own several rules.
                            List<Occurrence.Full> occurrences = occur_page.PagedData.Where(x => x.RecurrenceRuleID == rule.RecurrenceRuleID).ToList();

                            ValidationResultCollection rs_for_all = ValidationResultCollection.Success;

                            var now = DateTime.UtcNow;
                            foreach (Occurrence.Full occur in occurrences)
                            {
                                // Occurrences that begin before the current UTC time are skipped;
                                // only those at or after now are reconciled.
                                if (occur.BeginDateTime < now)
                                {
                                    //this occur is not relevant
                                    continue;
                                }

                                // Results are summed over all reconciles without stopping, so
                                // every conflict message is collected.
                                rs_for_all = rs_for_all + ResourceJoinOccurrence.App.Reconcile((Guid)ResourceID, occur.OccurrenceID, false);
                            }

                            if (!rs_for_all.WasSuccessful)
                            {
                                //something is wrong
                                //but doesn't make sense to break the normal behavior by failure
                                string msg = String.Join(", ", rs_for_all.ExceptionsWarningsAndFatals.Select(x => x.Message));
                                // Conflicts are only appended to the message; the returned
                                // collection's success state is left as it was.
                                vrc.Message = vrc.Message + "<br/>" + "Some Resources could not be added due to conflicts:<br/>" + msg;

                            }
                        }
                    }
                }
                #endregion

                return vrc;
            }

            /// <summary>
            /// Sets the end of generation to seven days after the local current time, e.g. a rule
            /// created at 10:00 on a Monday ends at 10:00 the following Monday.
            /// </summary>
            public static RecurrenceRule ApplyAdditionalNewValues(RecurrenceRule rule)
            {
                rule.UntilDateTime = DateTime.Now.AddDays(7);
                return rule;
            }

            /// <summary>
            /// This will generate the occurrences for the given rule.
            /// It handles the recurrences we actually use in the ui to keep things controlled.
            /// </summary>
            /// <param name="rule">The rule to use for creation.  Should NOT be the numeric exception events generated, though it shouldn't matter.</param>
            /// <returns>Success validation if all was well, exception validation if not.</returns>
            private static Galsanex.Common.Lib.Validation.ValidationResultCollection GenerateFor(RecurrenceRule rule, int? capacity = null, bool ReconcileSchoolDays = false)
            {
                if (rule == null)
                    throw new Exception("I cannot generate occurrences for a NULL recurrence rule!");

                Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = new Galsanex.Common.Lib.Validation.ValidationResultCollection();

                // Every step below runs in this one scope, so a failure anywhere leaves the
                // removals and any saves uncommitted.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    try
                    {
                        // Must run before GetRuleExceptions, because it can turn course
                        // occurrences with attendance into exceptions that the next call has to
                        // see.
                        vrc += RemoveApplicableOccurrences(rule); //This will remove all previous occurrences that aren't exceptions.  We're about to regenerate the full set.
                        if (vrc.WasSuccessful)
                        {
                            List<Occurrence> exceptions = GetRuleExceptions(rule); //now find all the exceptions so we can double check we should create each occurrence
                            // Title, Description and the other copied fields come from this
                            // parent; a missing parent throws, and the catch below turns that into
                            // an exception result.
                            object parent = SystemClass.App.GetParent(rule.ParentID, rule.ParentSystemClassID);

                            if (parent == null)
                                throw new Exception("A recurrence rule is attempting to generate its occurrence, but its parent does not exist! (ParentID = " + rule.ParentID.ToString() + ")");

                            List<Occurrence> occurrences = CreateOccurrences(rule, rule.ParentID, rule.ParentSystemClassID, parent); //create the occurrences that should exist

                            // School days are consulted for course parents, or for any parent when
                            // ReconcileSchoolDays is set, e.g. from UpdateForCourse or
                            // UpdateForExtendedCare.
                            if (rule.ParentSystemClassID == new Course().GetSystemClassId() || ReconcileSchoolDays)
                            {
                                // Collects the ids of school day types flagged DayOff; a null
                                // PagedData is treated as an empty list so the set is simply
                                // empty.
                                List<Guid> dayoff_types = (SchoolDayType.App.Search(null).PagedData ?? new List<SchoolDayType.Full>()).Where(x => x.DayOff).Select(x => x.SchoolDayTypeID).ToList();
                                QueryModifier qm = new QueryModifier();
                                // For a course, school days are limited to its super term; with no
                                // super term, or a non-course parent, the modifier has no filter
                                // and every school day is searched.
                                if (rule.ParentSystemClassID == new Course().GetSystemClassId())
                                {
                                    //current parent is a course so seek the schooldays only on the super term of the course
                                    //(first term)
                                    //if not super term null is returned
                                    Guid? SuperTermID = Course.App.GetSuperTermOfCourse(rule.ParentID);
                                    if (SuperTermID.HasValue)
                                    {
                                        qm.AddColumnFilter(new ColumnFilter("ParentID", "Guid", SuperTermID.ToString()));
                                    }
                                }

                                var schooldays = SchoolDay.App.Search(qm);

                                // An occurrence is dropped only when its client-local date matches
                                // a school day whose type is a day off; dates with no school day
                                // record are kept.
                                occurrences = occurrences.Where(o =>
                                {
                                    // BeginDateTime is normalized to the client time zone before
                                    // formatting, so the date compared is the one the client sees
                                    // rather than the stored one.
                                    var begin = o.BeginDateTime.NormalizeToClientTimezone().ToProperString();
                                    var schoolday = schooldays.Where(d => d.Date == begin).FirstOrDefault();
                                    if (schoolday != null)
                                    {
                                        return !dayoff_types.Contains(schoolday.SchoolDayTypeID);
                                    }
                                    return true;
                                }).ToList();
                            }

                            foreach (Occurrence occur in occurrences)
                            {
                                bool should_generate = true;
                                // One exception anywhere on the same calendar date suppresses the
                                // generated occurrence for that whole date, whatever its times.
                                if (HasExceptionOnSameDay(occur.BeginDateTime, exceptions)) //We check the begin because we don't consider the 15 minute buffer to matter as far as exceptions.
                                    should_generate = false;

                                if (should_generate)
                                {
                                    // A non-null capacity, as passed from UpdateForExtendedCare,
                                    // is written onto every occurrence that is saved.
                                    if (capacity != null)
                                        occur.Capacity = capacity;

                                    vrc += Occurrence.App.Update(occur);
                                }
                            }

                            // Commits only when removals and all saves succeeded; failed saves
                            // still add their results to vrc.
                            if (vrc.WasSuccessful)
                                ts.Complete();
                        }
                    }
                    catch (Exception Oops)
                    {
                        vrc.AddResult(Galsanex.Common.Lib.Validation.ValidationResult.Exception(Oops.Message));
                    }
                } // using ts

                return vrc;
            }

            /// <summary>
            /// Builds the unsaved occurrence list by stepping an iterator from BeginDate, one
            /// Interval of Frequency per pass, until UntilDateTime or Count ends the loop.
            /// </summary>
            private static List<Occurrence> CreateOccurrences(RecurrenceRule rule, Guid ParentID, int ParentSystemClassID, object parent)
            {
                if (rule == null) return null; //may jsut as well here since we use this elsewhere as well
                List<Occurrence> occurrences = new List<Occurrence>();
                if (rule.UntilDateTime != null)
                {
                    // This alters UntilDateTime on the rule object passed in; the change is not
                    // saved here, but later comparisons in this method use the adjusted value.
                    rule.UntilDateTime = Extension.MakeEndDate(rule.UntilDateTime.Value);
                }

                // Parent fields are read by property name, so any parent type exposing these names
                // works, and each occurrence gets copies of them.
                string Title = parent.GetValue<string>("Title");
                string Description = parent.GetValue<string>("Description");
                Guid? TagFilterID = parent.GetValue<Guid?>("TagFilterID");
                Guid? ContentID = parent.GetValue<Guid?>("ContentID");
                Guid? TemplateID = parent.GetValue<Guid?>("TemplateID");

                DateTime iterator = rule.BeginDate; //we go day by day, week by week, so this holds the value of the day we're evaluating.
                // Counts loop passes, not occurrences; a weekly pass can add several occurrences.
                int total = 0; //we use this to double check when to quit is count based
                do
                {  //create the default occurrence                    
                    // Each occurrence keeps the iterator's date with the rule's times, e.g.
                    // BeginTime 1530 and EndTime 1700 give 15:30 to 17:00 on that day.
                    DateTime osd = new DateTime(iterator.Year, iterator.Month, iterator.Day, GetHour(rule.BeginTime), GetMinute(rule.BeginTime), 0);
                    DateTime osed = new DateTime(iterator.Year, iterator.Month, iterator.Day, GetHour(rule.EndTime), GetMinute(rule.EndTime), 0);

                    // A missing client time zone setting falls back to the server's local zone.
                    TimeZoneInfo client_time_zone = ClientSettings.Timezone.GetValue() ?? TimeZoneInfo.Local;

                    // Non-weekly occurrences are converted to UTC here; weekly ones stay in client
                    // time until the per-day shift below, so the day arithmetic happens on local
                    // dates and each copy is converted exactly once.
                    if (rule.Frequency != "week")
                    {
                        osd = osd.ConvertClientTimeToUTC(client_time_zone);
                        osed = osed.ConvertClientTimeToUTC(client_time_zone);
                    }

                    Occurrence occur = new Occurrence()
                    {
                        BeginDateTime = osd,
                        EndDateTime = osed,
                        Active = true,
                        OccurrenceID = Guid.NewGuid(),
                        ParentID = ParentID,
                        ParentSystemClassID = ParentSystemClassID,
                        Cancelled = false,
                        ContentID = ContentID,
                        TemplateID = TemplateID,
                        Title = Title,
                        Description = Description,
                        RecurrenceException = false,
                        RecurrenceRuleID = rule.RecurrenceRuleID,
                        Status = ""
                    };
                    
                    if (rule.Frequency != "week") //We don't want to add an occurrence here because frequency==week(we'll check by day), this adds the initial occurrence that might not be checked.
                       occurrences.Add(occur);

                    // DayOfWeek numbers Sunday as 0 through Saturday as 6, the same numbering the
                    // ByDay keys use.
                    int diff = (int)osd.DayOfWeek;
                    switch (rule.Frequency) //switch freq to see how to calculate the next one (given the interval)
                    {
                        case "day":
                            iterator = iterator.AddDays(rule.Interval.Value);
                            break;
                        case "week":
                            // The iterator moves to the next interval now, but the day copies
                            // below are shifted from occur, which still holds the date of this
                            // pass.
                            iterator = iterator.AddDays(rule.Interval.Value * 7); //we start the iterator at the start of the next week/interval

                            Dictionary<string, object> bydays = Galsanex.Common.Lib.Ajax.JsonSerializer.Deserialize(rule.ByDay) as Dictionary<string, object>; //e.g.  - { "1": {"1" : true }, "2": {"2" : true}, "3": {"3" : true}, "4": {"4" : true}}
                            if (bydays == null)
                                throw new ValidationException("The rule is marked as Weekly, but no days were selected!  Please select at least one day.");

                            //** iterate again to create out occurrences in the week; go by sunday first, so 0=sunday, 6=saturday, etc.
                            foreach (string key in bydays.Keys)
                            {
                                // int.Parse throws on a non-numeric key, which ends generation
                                // through GenerateFor's catch.
                                int day = int.Parse(key);

                                if (day > 6) day = 0;

                                //first create an occurrence to be modified
                                Occurrence occur_incr = new Occurrence();
                                occur_incr.CopyProperties(occur);
                                occur_incr.OccurrenceID = Guid.NewGuid();

                                // Moves forward to the next matching weekday, wrapping past
                                // Saturday: starting on Wednesday (3), key 5 gives 5-3=2 days
                                // (Friday) and key 1 gives (7-3)+1=5 days (next Monday); a key
                                // equal to diff gives 0, the same day.
                                int increment = day < diff ? (7 - diff) + day : day - diff;

                                DateTime NewDay = occur.BeginDateTime.AddDays(increment);
                                DateTime DaysEnd = occur.EndDateTime.AddDays(increment);

                                // The check uses client time before conversion; when UntilDateTime
                                // is null the comparison is false and no weekly occurrence is
                                // added.
                                if (NewDay <= rule.UntilDateTime)
                                {
                                    //make sure we don't exceed the end date

                                    //New Occurrence day adds (Set StartTime to Client Timezone then move to UTC  Timezone)
                                    NewDay = NewDay.ConvertClientTimeToUTC(client_time_zone);
                                    DaysEnd = DaysEnd.ConvertClientTimeToUTC(client_time_zone);

                                    // Only the copy gets the UTC values; occur keeps client time
                                    // so the next key shifts from the same base.
                                    occur_incr.BeginDateTime = NewDay;
                                    occur_incr.EndDateTime = DaysEnd;
                                    occurrences.Add(occur_incr);
                                }
                            }
                            break;
                        case "month":
                            iterator = iterator.AddMonths(rule.Interval.Value);
                            break;
                        case "year":
                            iterator = iterator.AddYears(rule.Interval.Value);
                            break;
                    }
                    // The loop ends when the iterator reaches UntilDateTime or when Count (if
                    // non-zero) reaches total, e.g. Count 3 with "day" allows three passes and
                    // three occurrences, while Count 2 with "week" and Monday/Wednesday allows up
                    // to four. With a null Count the second test is false and the loop stops after
                    // one pass.
                    total++;

                } while ((iterator < rule.UntilDateTime) && (rule.Count == 0 || rule.Count > total)); //and/or count/end date logic                

                return occurrences;
            }

            /// <summary>
            /// Compares stored Year/Month/Day of each exception's BeginDateTime with the given
            /// date; an empty or null list means no exception.
            /// </summary>
            private static bool HasExceptionOnSameDay(DateTime day, List<Occurrence> exceptions)
            {
                if (exceptions == null || exceptions.Count == 0) return false;

                foreach (Occurrence o in exceptions)
                {
                    if (o.BeginDateTime.Year == day.Year && o.BeginDateTime.Month == day.Month && o.BeginDateTime.Day == day.Day)
                        return true;
                }

                return false;
            }

            /// <summary>
            /// Find all existing occurrences and remove ones that aren't exceptions: the rule's
            /// whole set is made again, and a course's occurrence holding attendance stays as an exception.
            /// </summary>
            /// <param name="rule"></param>
            private static ValidationResultCollection RemoveApplicableOccurrences(RecurrenceRule rule)
            {

                var occurrences = Occurrence.App.GetByRecurrenceRuleID(rule.RecurrenceRuleID);
                var vrc = new Galsanex.Common.Lib.Validation.ValidationResultCollection();

                var now = DateTime.UtcNow;
                using (d.PlatformDataContext ctx = RecurrenceRule.NewDataContext)
                {
                    foreach (Occurrence o in occurrences)
                    {
                        // Occurrences already flagged as exceptions are neither deleted nor
                        // changed.
                        if (!o.RecurrenceException)
                        {                            
                            if(o.ParentSystemClassID == new Course().GetSystemClassId())
                            {
                                var attedances = Attendance.App.GetByParentID(o.OccurrenceID, null);
                                // The continue skips the delete, so an attended course occurrence
                                // survives regeneration with its original times.
                                if (attedances != null && attedances.Count > 0)
                                {
                                    o.RecurrenceException = true;
                                    vrc += Occurrence.App.Update(o);
                                    continue;
                                }                                
                            }
                            
                            // The true argument is the same flag GenerateFor's callers pass
                            // elsewhere; the first failed delete stops the loop and the collected
                            // results are returned.
                            vrc += Occurrence.App.Delete(o.OccurrenceID, true); //we won't validate structural integrity, there's none that applies here.
                            if (!vrc.WasSuccessful)
                            {
                                //at this point just break out and return the collection with cascaded results/messages.
                                break;
                            }
                        }
                    }
                }

                return vrc;
            }

            /// <summary>
            /// Reads exception occurrences straight from the table for this rule and wraps each row
            /// as an Occurrence.
            /// </summary>
            private static List<Occurrence> GetRuleExceptions(RecurrenceRule rule)
            {
                using (d.PlatformDataContext ctx = RecurrenceRule.NewDataContext)
                {
                    var result = ctx.tw_Occurrences.Where(eo => eo.RecurrenceRuleID == rule.RecurrenceRuleID && eo.RecurrenceException == true) //select the ones for this rule which are exceptions
                                                      .Select(eo => new Occurrence(eo)); //make them flex friendly

                    // ToList runs the query while the context is still open; returning the
                    // IQueryable would fail once the using block disposes it.
                    return result.ToList();
                }
            }


            /// <summary>
            /// Integer division drops the minutes from an HHmm value, e.g. 1530 / 100 = 15.
            /// </summary>
            private static int GetHour(int time)
            {
                return time / 100;
            }

            /// <summary>
            /// Removes the whole hundreds, leaving the minutes, e.g. 1530 - 1500 = 30.
            /// </summary>
            private static int GetMinute(int time)
            {
                return time - ((time / 100) * 100);
            }

            #endregion

            #region Client Facing Utilities

            /// <summary>
            /// Moves the start time of every occurrence of the rule to a new HHmm time, keeping
            /// each occurrence's client-local date, then stores the new BeginTime on the rule. It
            /// uses the same three-way Confirmed protocol as the other bulk edits below.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection UpdateBeginTime(Guid RecurrenceRuleID, int BeginTime, bool? Confirmed)
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    // With Confirmed null, nothing is changed and only a warning asking for
                    // confirmation is returned. With false, nothing happens and Success is
                    // returned. Only true performs the edit.
                    if (Confirmed == null)
                    {
                        vrc += new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            ReturnAnyConfirmationResult = true,
                            Message = "Are you sure you want to update these occurrences? WARNING: Editing large amounts of occurrences can take a long time, please do not close the window."
                        };
                    }
                    else if (Confirmed != false)
                    {


                        RecurrenceRule rule = RecurrenceRule.App.Get(RecurrenceRuleID); //we should consider joining this for performance reasons as well.
                        PagedResult<Occurrence.Full> occurrences = Occurrence.App.GetByRecurrenceRuleID(RecurrenceRuleID);

                        // Padding to four digits lets the hour and minute be cut by position, e.g.
                        // 930 becomes "0930", giving h=9 and m=30.
                        string t = BeginTime.ToString("0000");
                        int h = Int32.Parse(t.Substring(0, 2));
                        int m = Int32.Parse(t.Substring(2, 2));

                        foreach (Occurrence.Full occurrence in occurrences)
                        {
                            //we want to do date time sanity here to avoid conversion/datetime bugs.
                            DateTime fixed_date = occurrence.BeginDateTime.NormalizeToClientTimezone();

                            // The date is taken in client time before the new hour and minute are
                            // added, so an occurrence late in the UTC day keeps the day the client
                            // sees.
                            fixed_date = fixed_date.Date.AddHours(h).AddMinutes(m);

                            occurrence.BeginDateTime = fixed_date.NormalizeFromClientTimezone();

                            vrc += Occurrence.App.Update(occurrence);
                        }

                        // The rule's BeginTime is saved only after every occurrence update
                        // succeeded; both writes commit together.
                        if (vrc.WasSuccessful)
                        {
                            Galsanex.Common.Lib.ParameterDictionary changes = new Galsanex.Common.Lib.ParameterDictionary() { { "BeginTime", BeginTime } };
                            vrc += GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>.Update(rule.RecurrenceRuleID, changes);
                        }

                        if (vrc.WasSuccessful) ts.Complete();
                    }

                    return vrc;
                }
            }

            /// <summary>
            /// Same flow as UpdateBeginTime, but applies the HHmm value to each occurrence's
            /// EndDateTime and to the rule's EndTime.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection UpdateEndTime(Guid RecurrenceRuleID, int EndTime, bool? Confirmed)
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    if (Confirmed == null)
                    {
                        vrc += new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            ReturnAnyConfirmationResult = true,
                            Message = "Are you sure you want to update these occurrences? WARNING: Editing large amounts of occurrences can take a long time, please do not close the window."
                        };
                    }
                    else if (Confirmed != false)
                    {

                        RecurrenceRule rule = RecurrenceRule.App.Get(RecurrenceRuleID); //we should consider joining this for performance reasons as well.
                        PagedResult<Occurrence.Full> occurrences = Occurrence.App.GetByRecurrenceRuleID(RecurrenceRuleID);

                        string t = EndTime.ToString("0000");
                        int h = Int32.Parse(t.Substring(0, 2));
                        int m = Int32.Parse(t.Substring(2, 2));

                        foreach (Occurrence.Full occurrence in occurrences)
                        {
                            //we want to do date time sanity here to avoid conversion/datetime bugs.
                            DateTime fixed_date = occurrence.EndDateTime.NormalizeToClientTimezone();

                            // EndDateTime is normalized to client time before its date is taken,
                            // so the end keeps the client-local day, e.g. 1700 sets 17:00 local on
                            // that date.
                            fixed_date = fixed_date.Date.AddHours(h).AddMinutes(m);

                            occurrence.EndDateTime = fixed_date.NormalizeFromClientTimezone();

                            vrc += Occurrence.App.Update(occurrence);
                        }

                        if (vrc.WasSuccessful)
                        {
                            Galsanex.Common.Lib.ParameterDictionary changes = new Galsanex.Common.Lib.ParameterDictionary() { { "EndTime", EndTime } };
                            vrc += GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>.Update(rule.RecurrenceRuleID, changes);
                        }

                        if (vrc.WasSuccessful) ts.Complete();
                    }

                    return vrc;
                }
            }

            /// <summary>
            /// Writes one capacity value to every occurrence of the rule through a partial
            /// ParameterDictionary update, after the usual confirmation round trip; the rule itself
            /// is not changed.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection UpdateCapacity(Guid RecurrenceRuleID, int Capacity, bool? Confirmed)
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    if (Confirmed == null)
                    {
                        vrc += new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            ReturnAnyConfirmationResult = true,
                            Message = "Are you sure you want to update these occurrences? WARNING: Editing large amounts of occurrences can take a long time, please do not close the window."
                        };
                    }
                    else if (Confirmed != false)
                    {
                        RecurrenceRule rule = RecurrenceRule.App.Get(RecurrenceRuleID); //we should consider joining this for performance reasons as well.
                        PagedResult<Occurrence.Full> occurrences = Occurrence.App.GetByRecurrenceRuleID(RecurrenceRuleID);

                        ParameterDictionary changes = new ParameterDictionary() { { "Capacity", Capacity } };


                        foreach (Occurrence.Full occurrence in occurrences)
                        {
                            // The same dictionary instance is reused for each occurrence, since it
                            // holds only the one Capacity entry.
                            vrc += Occurrence.App.Update(occurrence.OccurrenceID, changes);
                        }
                        if (vrc.WasSuccessful) ts.Complete();
                    }

                    return vrc;
                }

            }


            /// <summary>
            /// Deactivates every currently active occurrence of the rule in one transaction once
            /// confirmed; occurrences already inactive are left alone.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection DeactivateOccurrences(Guid RecurrenceRuleID, bool? Confirmed)
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    if (Confirmed == null)
                    {
                        vrc += new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            ReturnAnyConfirmationResult = true,
                            Message = "Are you sure you want to deactivate these occurrences? WARNING: Editing large amounts of occurrences can take a long time, please do not close the window."
                        };
                    }
                    else if (Confirmed != false)
                    {
                        RecurrenceRule rule = RecurrenceRule.App.Get(RecurrenceRuleID); //we should consider joining this for performance reasons as well.
                        PagedResult<Occurrence.Full> occurrences = Occurrence.App.GetByRecurrenceRuleID(RecurrenceRuleID);

                        foreach (Occurrence.Full occurrence in occurrences)
                        {
                            if (occurrence.Active)
                                vrc += Occurrence.App.Deactivate(occurrence.OccurrenceID, Confirmed);
                        }
                        if (vrc.WasSuccessful) ts.Complete();
                    }
                    return vrc;
                }

            }

            /// <summary>
            /// Mirror of DeactivateOccurrences; the first call returns an Info-level notice rather
            /// than a Warning, and confirmed calls activate only the inactive occurrences.
            /// </summary>
            public static Galsanex.Common.Lib.Validation.ValidationResultCollection ActivateOccurrences(Guid RecurrenceRuleID, bool? Confirmed)
            {
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

                    if (Confirmed == null)
                    {
                        vrc += new Galsanex.Common.Lib.Validation.ValidationResult()
                        {
                            ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Info,
                            ReturnAnyConfirmationResult = true,
                            Message = "WARNING: Editing large amounts of occurrences can take a long time, please do not close the window."                            
                        };
                    }
                    else if (Confirmed != false)
                    {
                        RecurrenceRule rule = RecurrenceRule.App.Get(RecurrenceRuleID); //we should consider joining this for performance reasons as well.
                        PagedResult<Occurrence.Full> occurrences = Occurrence.App.GetByRecurrenceRuleID(RecurrenceRuleID);

                        foreach (Occurrence.Full occurrence in occurrences)
                        {
                            if (!occurrence.Active)
                                vrc += Occurrence.App.Activate(occurrence.OccurrenceID);
                        }

                        if (vrc.WasSuccessful) ts.Complete();
                    }
                    return vrc;
                }

            }

            #endregion
            #region ExtenedCareSessions

            /// <summary>
            /// Returns an unsaved rule for the parent as a Full, with Capacity preset from the
            /// extended care session so the editor starts with that value.
            /// </summary>
            public static RecurrenceRule.Full NewForExtendedCare(Guid ParentID, int ParentSystemClassID, Guid ExtendedCareSessionID)
            {
                RecurrenceRule value = App.New(ParentID, ParentSystemClassID);
                RecurrenceRule.Full ret = new RecurrenceRule.Full(value);

                int capacity = ExtendedCareSession.App.Capacity(ExtendedCareSessionID);
                ret.Capacity = capacity;

                return ret;
            }

            /// <summary>
            /// Same as Update(Guid, ParameterDictionary), except that an optional Capacity in
            /// Changes is forwarded to GenerateFor and ReconcileSchoolDays can force school-day
            /// filtering for a non-course parent.
            /// </summary>
            public static ValidationResultCollection UpdateForExtendedCare(Guid PrimaryKeyID, ParameterDictionary Changes, Guid ExtendedCareSessionID, bool ReconcileSchoolDays)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                RecurrenceRule rule;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                //We need to update here and secondly edit all the occurrences it created.  We'll have to go from the top here, ugh.
                {
                    vrc += GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>.Update(PrimaryKeyID, Changes);

                    if (vrc.WasSuccessful)
                    {
                        // Capacity is not a column of the rule row; it is taken from Changes only
                        // to be stamped onto each regenerated occurrence, and null leaves the
                        // generated capacity untouched.
                        var capacity = Changes.GetValueOr<int?>("Capacity", null);
                        rule = RecurrenceRule.App.Get(PrimaryKeyID);
                        vrc += GenerateFor(rule, capacity, ReconcileSchoolDays);

                    }

                    if (vrc.WasSuccessful)
                        scope.Complete();
                }
                #region try to apply resource assignment
                // As in Update, resource reconciliation runs after the transaction, so conflicts
                // only extend the message.
                if (vrc.WasSuccessful)
                {
                    rule = RecurrenceRule.App.Get(PrimaryKeyID);

                    Guid? ResourceID = Changes.GetValueOr<Guid?>("ResourceID", null);
                    //do the override
                    if (ResourceID != null)
                    {
                        var occur_page = Occurrence.App.GetByParentID(rule.ParentID);
                        if (occur_page != null && occur_page.PagedData != null && occur_page.PagedData.Count() > 0)
                        {
                            List<Occurrence.Full> occurrences = occur_page.PagedData.Where(x => x.RecurrenceRuleID == rule.RecurrenceRuleID).ToList();

                            ValidationResultCollection rs_for_all = ValidationResultCollection.Success;

                            var now = DateTime.UtcNow;
                            foreach (Occurrence.Full occur in occurrences)
                            {
                                if (occur.BeginDateTime < now)
                                {
                                    //this occur is not relevant
                                    continue;
                                }
                                rs_for_all = rs_for_all + ResourceJoinOccurrence.App.Reconcile((Guid)ResourceID, occur.OccurrenceID, false);
                            }

                            if (!rs_for_all.WasSuccessful)
                            {
                                //something is wrong
                                //but doesn't make sense to break the normal behavior by failure
                                string msg = String.Join(", ", rs_for_all.ExceptionsWarningsAndFatals.Select(x => x.Message));
                                vrc.Message = vrc.Message + "<br/>" + "Some Resources could not be added due to conflicts:<br/>" + msg;

                            }
                        }
                    }

                }
                #endregion
                return vrc;
            }

            /// <summary>
            /// Saves the changes and regenerates with school-day filtering forced on and no
            /// capacity override; unlike the other two update paths, it does not try to assign a
            /// resource.
            /// </summary>
            public static ValidationResultCollection UpdateForCourse(Guid PrimaryKeyID, ParameterDictionary Changes, Guid CourseID, bool ReconcileSchoolDays)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                RecurrenceRule rule;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                //We need to update here and secondly edit all the occurrences it created.  We'll have to go from the top here, ugh.
                {
                    vrc += GalsanexCrudApplicationLogic<RecurrenceRule, d.tw_RecurrenceRule, RecurrenceRule.Full, Guid, RecurrenceRule.App>.Update(PrimaryKeyID, Changes);

                    if (vrc.WasSuccessful)
                    {
                        rule = RecurrenceRule.App.Get(PrimaryKeyID);
                        vrc += GenerateFor(rule, null, true);

                    }

                    if (vrc.WasSuccessful)
                        scope.Complete();
                }
                return vrc;
            }
            #endregion
        }

        #region Extensions
        /// <summary>
        /// XML serialization names for composites, set apart from the Full type's names.
        /// </summary>
        [XmlType("RecurrenceRuleComposite", Namespace = "https://vendor.example/schemas/RecurrenceRuleComposite")]
        public class Composite : RecurrenceRule.Full, Common.Lib.Application.IComposite<RecurrenceRule, RecurrenceRule>
        {
            public Composite()
            {
            }

            public Composite(d.tw_RecurrenceRule obj, d.tw_RecurrenceRule join)
            {
                // Both source rows are handed to ApplicationCommon.Apply to fill this object's own
                // fields; the two rows are also kept as Target and Join.
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = new RecurrenceRule(obj);
                Join = new RecurrenceRule(join);
            }

            public Composite(RecurrenceRule obj, RecurrenceRule join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                Target = obj;
                Join = join;
            }

            //For square peg meet round hole during join
            public string ParentSystemClassTitle { get; set; }

            public RecurrenceRule Target { get; set; }

            public RecurrenceRule Join { get; set; }
        }

        /// <summary>
        /// Runs before a rule is deleted: activity time slots that use the rule block the delete,
        /// and occurrences are either deleted (confirmed) or counted into a warning (unconfirmed).
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                Galsanex.Common.Lib.Validation.ValidationResultCollection vrc = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
                RecurrenceRule start = to_delete as RecurrenceRule;
                // Objects that are not rules pass through with Success, so the hook does nothing
                // for them.
                if (start == null) return vrc; //nothing to do here
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    string Message = "";
                    //Okay, first we need to see if there are any Time Slots that point to this rule.  If there are, we die a Viking death.
                    PagedResult<ActivityTimeSlot.Full> pr = ActivityTimeSlot.App.GetByRecurrenceRuleID(start.RecurrenceRuleID);
                    // Any using time slot adds an exception result; the occurrence step below
                    // still runs, but the final warning and the commit depend on vrc staying
                    // successful.
                    if (pr != null && pr.TotalRecords > 0)
                    {
                        vrc += ValidationResult.Exception(String.Format(
                            "Cannot delete because <b>{0}</b> Activity Time Slots are using this Recurrence Rules",
                            pr.TotalRecords));
                    }
                    //See if we need to remove Occurrences linked to this Recurrence Rule
                    int num_occur = 0;
                    PagedResult<Occurrence.Full> prOccur = Occurrence.App.GetByRecurrenceRuleID(start.RecurrenceRuleID);
                    // Only a confirmed delete removes the occurrences, each inside this hook's
                    // transaction; an unconfirmed one just counts them.
                    if (Confirmed)
                    {
                        //Remove all occurrences
                        foreach (Occurrence.Full occ in prOccur)
                            vrc += Occurrence.App.Delete(occ.OccurrenceID, true);
                    }
                    else
                    {
                        // A null TotalRecords counts as zero, which produces no message.
                        num_occur = prOccur.TotalRecords ?? 0;
                        if (num_occur > 0) Message += String.Format("<b>{0}</b> Occurrences will also be deleted.<br/>", num_occur);
                    }
                    //See if we need to give a warning here.
                    if (!String.IsNullOrEmpty(Message) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + Message
                        });

                    // The scope commits only when no exception was added, so occurrence deletes
                    // are rolled back if a time slot blocked the delete.
                    if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                }
            }
        }
        /// <summary>
        /// Rule plus display and helper fields that search queries and editors fill; Composite
        /// builds on it.
        /// </summary>
        [XmlType("RecurrenceRuleFull", Namespace = "https://vendor.example/schemas/RecurrenceRuleFull")]
        public class Full : RecurrenceRule, Common.Lib.Application.IExtend<RecurrenceRule, RecurrenceRule.Full>
        {
            public Full(object obj)
            {
                // Fills this object's fields from the single given source through
                // ApplicationCommon.Apply.
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full()
            {
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [Galsanex.Common.Admin.Views.DataField,
            Galsanex.Common.Admin.Views.NiceName("Type of Parent"),]
            public string ParentSystemClassTitle { get; set; }

            [Galsanex.Common.Admin.Views.DataField,
            Galsanex.Common.Admin.Views.NiceName("Parent"),]
            public string ParentTitle { get; set; }

            /// <summary>
            /// Counts the total capacity for a Day/Occurrences 
            /// </summary>
            [Galsanex.Common.Admin.Views.DataField]
            public int Capacity { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            public string OccurrencesWithAttendance { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            public bool HasAttendanceData { get; set; }
        }

        #region PickList

        /// <summary>
        /// Pick list over all rules, sorted by Frequency, showing each rule's Frequency with its
        /// key as the value.
        /// </summary>
        public class RecurrenceRulePickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                List<Galsanex.Common.Admin.Views.PickListItem> items = new List<Galsanex.Common.Admin.Views.PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Frequency");

                PagedResult<RecurrenceRule.Full> page = null;

                bool hasValue = true;

                if (hasValue) page = App.Search(modifier);

                // An empty or missing result gives one placeholder item with a null value instead
                // of an empty list.
                if (page == null || page.TotalRecords == 0)
                {
                    return new List<Galsanex.Common.Admin.Views.PickListItem> { new Galsanex.Common.Admin.Views.PickListItem("None to display", null) };
                }

                foreach (RecurrenceRule.Full i in page)
                {
                    items.Add(new Galsanex.Common.Admin.Views.PickListItem(i.Frequency.ToString(), i.RecurrenceRuleID.ToString()));
                }
                return items;
            }

            public override Type OperatingOnType
            {
                get { return typeof(RecurrenceRule); }
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Platform.Application.Views.RecurrenceRuleView); }
            }
        }
        #endregion

        #endregion
        #region Other Classes/Namespaces
        public class SystemFilters
        {

        }
        #endregion
    }
}
