/*
 * Stores, looks up, drafts and sends email records, each attached to a parent record that is
 * identified by a GUID and a system class number. The Email properties map to the tw_Email row
 * type, and their attributes drive display, validation and default values. The nested static App
 * class does the work: lookups that add column filters to a QueryModifier, lookups limited to the
 * current user's email accounts, copying and deleting across parents, and the bulk and draft
 * sending paths, which build bodies through Template.App and hand them to EmailAccount.App. Full
 * adds display titles and transient fields used while sending. Composite pairs a Target and a Join
 * email that share one EmailID.
 */
using System;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute receives the fifteen persisted property names in this order; the four audit
    /// fields declared at the end of the property list (Created, CreatedBy, Modified, ModifiedBy)
    /// are not in it.
    /// </summary>
    [GenerateOrder(new string[] { "EmailID", "ParentID", "ParentSystemClassID", "CommunicationLogID", "TemplateID", "EmailAccountID", "SentOn", "LastRetryOn", "FromEmailAddress", "ToEmailAddresses", "CC", "BCC", "Subject", "Body", "IsHtml" })]
    [Email.CascadingDelete]
    public class Email : GalsanexPlatformObject<Email, Data.tw_Email>, IFilterable
    {
        #region Properties
        // Primary key, filled for new objects from the GalsanexNewGuid special value; NewComposite
        // copies this value onto the join half, and CopyTo and the send builders replace it with
        // Guid.NewGuid().
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.GalsanexNewGuid)]
        [IsRequired]
        [NiceName("Email")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EmailID { get; set; }

        // Together with ParentSystemClassID this names the owning record; there is no ForeignKey
        // attribute because the parent's type varies, and GetEmailForProcessing resolves the pair
        // through SystemClass.App.GetParent.
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        // The ForeignKey attribute names ParentSystemClassTitle as the display column, which Full
        // and Composite carry as a plain string.
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.ListEditModal)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int ParentSystemClassID { get; set; }

        [NiceName("Communication Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? CommunicationLogID { get; set; }


        // Null whenever the body was typed directly: ConstructEmail and GetEmailForProcessing
        // clear it for the Plaintext and Html types, and GetEmailType reports Template as soon as
        // it has any value.
        [PicklistField(PicklistName = typeof(EmailsTemplatePickList), Mode = PicklistMode.NewWindow, FinderType = typeof(Galsanex.Platform.Application.Views.EmailsTemplateView))]
        [ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
        [NiceName("Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? TemplateID { get; set; }

        // May be null; GetList, GetByDonorProfileID and GetByDonationID show emails with no
        // account to every signed-in user, while an email with an account needs a
        // tw_UserJoinEmailAccounts row linking that account to the current user.
        [PicklistField(PicklistName = typeof(EmailAccount.EmailAccountPickList), Mode = PicklistMode.NewWindow)]
        [ForeignKey(typeof(EmailAccount), "Title", "EmailAccountTitle", "EmailAccount")]
        [NiceName("Email Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? EmailAccountID { get; set; }

        // A null value marks a draft: AdditionalSelections, GetFull and GetList all derive IsDraft
        // as SentOn == null, and CopyTo compares it when deciding whether a copy already exists.
        [NiceName("Sent On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime? SentOn { get; set; }

        [NiceName("Last Retry On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime? LastRetryOn { get; set; }

        // Limited to 100 characters and defaulting to an empty string rather than null, so new
        // emails start with text the templating helpers can work on.
        [IsRequired]
        [NiceName("Subject")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public string Subject { get; set; }

        [IsRequired]
        [NiceName("From Email Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(255)]
        [Searchable]
        [NewValue("")]
        public string FromEmailAddress { get; set; }

        // Unlike the other address fields this one has no DoNotEncode attribute; SendEmails strips
        // commas and semicolons from it, so each target there yields a single address string.
        [IsRequired]
        [NiceName("To Email Addresses")]
        [DataField]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public string ToEmailAddresses { get; set; }

        // The builders in App set CC and BCC to an empty string instead of leaving them null, and
        // ConstructEmail replaces a stored null with an empty string too.
        [IsTextArea]
        [NiceName("CC")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string CC { get; set; }

        [IsTextArea]
        [NiceName("BCC")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string BCC { get; set; }

        // Defaults to false for new objects, but ConstructEmail and GetEmailForProcessing set it
        // to true unless the email type is Plaintext.
        [NiceName("Is Html")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsHtml { get; set; }

        [IsRequired]
        [NiceName("Body")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public string Body { get; set; }

        // Filled from the GalsanexNow special value and disabled for editing; GetList uses it as
        // the second default sort key.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.GalsanexNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.GalsanexNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion // Properties

        #region Constructors
        public Email()
            : base()
        {
        }
        // Wraps an existing data row; Composite uses this constructor to turn each of its two rows
        // into an Email.
        public Email(Galsanex.Platform.Application.Data.tw_Email obj)
            : base(obj)
        {
        }
        #endregion // Constructors

        #region GetDataContext
        // Each call creates a new PlatformDataContext, so callers own it and dispose it in a using
        // block; CommandTimeout is in seconds, making 36000 ten hours per command.
        public override DataContext GetDataContext()
        {
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        // Builds a throwaway Email only to reach the instance GetDataContext, so every read of
        // this property returns a separate context that the caller must dispose.
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new Email().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
            }
        }
        #endregion // GetDataContext

        #region GetEditorViewType
        public override Type GetEditorViewType()
        {
            return typeof(Galsanex.Platform.Application.Views.EmailView);
        }
        #endregion // GetEditorViewType

        #region GetFilterCount
        // Counts the records matched by one filter: the ID is placed on a fresh QueryModifier as
        // FilterID, the base search query is built, and Apply applies that filter before Count.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                IQueryable<Full> query = App.search_query(ctx, modifier);
                // The count is taken inside the using block, before the context is disposed,
                // because the query cannot run once the context is gone.
                int count = query.Apply(ctx, modifier).Count();

                return count;
            }
        }
        #endregion // GetFilterCount

        #region GetSystemClassId
        // A fixed class number for this type; SaveWithMetaData passes it through GetSystemClassId
        // as the owner class when replacing meta data.
        public override int GetSystemClassId()
        {
            return 900;
        }
        #endregion // GetSystemClassId

        #region SecurableName
        public override string SecurableName
        {
            get
            {
                return "Email";
            }
        }
        #endregion // SecurableName

        #region AppLogic
        #region App
        // Static application logic for Email; the generic arguments tie the entity, its row type,
        // the Full projection, the GUID key and this class together, and the base supplies the
        // Search, New, Get, Update, Delete and search_query calls used below.
        public class App : GalsanexCrudApplicationLogic<Email, Data.tw_Email, Full, Guid, App>
        {
            #region GetByParentSystemClassID
            /// <summary>
            /// Returns a PagedResult of Full type objects, filtered by ParentSystemClassID
            /// </summary>
            /// <param name="ParentSystemClassID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                // A null modifier is replaced by a fresh one; a caller's modifier is changed in
                // place by the added filter, so reusing it afterwards keeps this
                // ParentSystemClassID filter.
                modifier = modifier ?? new QueryModifier();
                // The filter value is passed as text with its type name, so 42 becomes the string
                // "42" tagged "System.Int32".
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return App.Search(modifier);
            }
            #endregion // GetByParentSystemClassID

            #region NewWithParentSystemClassID
            public static Email NewWithParentSystemClassID(int ParentSystemClassID)
            {
                // The value goes in through a ParameterDictionary so New applies it while building
                // the object; the email is not saved here.
                Email rval = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return rval;
            }
            #endregion // NewWithParentSystemClassID

            #region GetByTemplateID
            /// <summary>
            /// Returns a PagedResult of Full type objects, filtered by TemplateID
            /// </summary>
            /// <param name="TemplateID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<Full> GetByTemplateID(Guid TemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Guid.ToString() gives the hyphenated 36-character form, tagged as "System.Guid"
                // for the column filter.
                modifier.AddColumnFilter(new ColumnFilter("TemplateID", "System.Guid", TemplateID.ToString()));
                return App.Search(modifier);
            }
            #endregion // GetByTemplateID

            #region NewWithTemplateID
            public static Email NewWithTemplateID(Guid TemplateID)
            {
                Email rval = New(new ParameterDictionary().AddTo("TemplateID", TemplateID));
                return rval;
            }
            #endregion // NewWithTemplateID

            #region GetByEmailAccountID
            /// <summary>
            /// Returns a PagedResult of Full type objects, filtered by EmailAccountID
            /// </summary>
            /// <param name="EmailAccountID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<Full> GetByEmailAccountID(Guid EmailAccountID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EmailAccountID", "System.Guid", EmailAccountID.ToString()));
                return App.Search(modifier);
            }
            #endregion // GetByEmailAccountID

            #region NewWithEmailAccountID
            public static Email NewWithEmailAccountID(Guid EmailAccountID)
            {
                Email rval = New(new ParameterDictionary().AddTo("EmailAccountID", EmailAccountID));
                return rval;
            }
            #endregion // NewWithEmailAccountID

            #region New
            /// <summary>
            /// A version of New that accepts both the ParentID and ParentSystemClassID...should be used when
            /// creating a new email which should be added to the parent.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <returns></returns>
            public static Email New(Guid ParentID, int ParentSystemClassID)
            {
                // Builds an unsaved email from the base New defaults and then sets both parent
                // fields; AddTo, NewComposite and the Composite join all start from here.
                Email rval = New();
                rval.ParentID = ParentID;
                rval.ParentSystemClassID = ParentSystemClassID;
                return rval;
            }
            #endregion // New

            #region GetByParentID
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

                return Search(modifier);
            }
            #endregion // GetByParentID

            #region AddTo
            /// <summary>
            /// Attaches an email ID to a parent once: it scans the records GetByParentID returns
            /// for the same EmailID and only when none matches saves a new email carrying that ID
            /// and parent; a match returns Success without writing.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid EmailID, Guid ParentID, int ParentSystemClassID)
            {
                bool hasEmailID = false;
                var emailsOnParent = GetByParentID(ParentID, null) ;
                if (emailsOnParent  != null && emailsOnParent.TotalRecords > 0)
                {
                    foreach(var e in emailsOnParent )
                    {
                        if (e.EmailID == EmailID)
                        {
                            hasEmailID = true;
                            break;
                        }
                    }
                }

                if (!hasEmailID)
                {
                    // The new record gets only the parent fields and the given EmailID; every
                    // other field keeps the defaults from New.
                    var toAdd = New(ParentID, ParentSystemClassID);
                    toAdd.EmailID = EmailID;
                    return Update(toAdd);
                }
                else
                    return ValidationResultCollection.Success;
            }
            #endregion // AddTo

            #region DeleteByParentID
            /// <summary>
            /// Deletes every email of a parent in one read-committed transaction; each result is
            /// added into rval, the loop stops at the first failure, and Complete is called only
            /// when all deletions succeeded, so a failed run commits none of them.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection rval = ValidationResultCollection.Success;
                    var items = GetByParentID(ParentID, null);
                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            var vrc = Delete(item, true);
                            rval += vrc;
                            if (!vrc.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }

                    if (rval.WasSuccessful)
                        trans.Complete();
                    return rval;
                }
            }
            #endregion // DeleteByParentID

            #region Update (Composite)
            /// <summary>
            /// Saves both halves of a composite inside one transaction; the join is written only
            /// after the target succeeded, and the transaction completes only when both did.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                var rval = ValidationResultCollection.Success;
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    rval += Update(comp.Target);
                    if (rval.WasSuccessful)
                    {
                        rval += Update(comp.Join);
                    }


                    if (rval.WasSuccessful)
                        trans.Complete();
                }
                return rval;
            }
            #endregion // Update (Composite)

            #region SearchComposites
            /// <summary>
            /// Filters the composite query by ParentID first and then lets Apply add the modifier's
            /// own filters, sorting and paging inside the context's lifetime.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Joins two copies of the base search query on EmailID and projects each pair into a
            /// Composite using only the first side's fields; the projection does not set Target or
            /// Join.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                var Target = App.search_query(ctx, modifier);
                var Join = App.search_query(ctx, modifier);
                return Target.Join(Join, obj => obj.EmailID, t => t.EmailID, (obj, t) => new Composite()
                 {
                     EmailID = obj.EmailID,
                     ParentID = obj.ParentID, 
                     ParentSystemClassID = obj.ParentSystemClassID,
                     CommunicationLogID = obj.CommunicationLogID,
                     TemplateID = obj.TemplateID,
                     EmailAccountID = obj.EmailAccountID,
                     SentOn = obj.SentOn,
                     LastRetryOn = obj.LastRetryOn,
                     Subject = obj.Subject,
                     FromEmailAddress = obj.FromEmailAddress,
                     ToEmailAddresses = obj.ToEmailAddresses,
                     CC = obj.CC,
                     BCC = obj.BCC,
                     IsHtml = obj.IsHtml,
                     Body = obj.Body,
                     Created = obj.Created,
                     CreatedBy = obj.CreatedBy,
                     Modified = obj.Modified,
                     ModifiedBy = obj.ModifiedBy,
                     ParentSystemClassTitle = obj.ParentSystemClassTitle,
                     TemplateTitle = obj.TemplateTitle,
                     EmailAccountTitle = obj.EmailAccountTitle,
                     ParentTitle = obj.ParentTitle
                 }
               );
            }
            #endregion // SearchComposites

            #region Get (Composite)
            /// <summary>
            /// Finds one composite by adding ParentID and EmailID column filters to a new modifier;
            /// FirstOrDefault returns null when no record matches both.
            /// </summary>
            public static Composite Get(Guid EmailID, Guid ParentID)
            {
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("EmailID", "System.Guid", EmailID.ToString()));

                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Select(s => s);
                    return query.Apply(ctx, modifier).FirstOrDefault();
                }
            }
            #endregion // Get (Composite)

            #region NewComposite
            /// <summary>
            /// Creates two unsaved emails, a plain target and a join that carries the parent, then
            /// gives the join the target's EmailID so both halves share one key before the
            /// Composite constructor combines them.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = New();
                var join =  New(ParentID, ParentSystemClassID);
                join.EmailID = target.EmailID;

                var comp = new Composite(target, join);

                return comp;
            }
            /// <summary>
            /// Same as the two-argument overload, then looks for an ExpandsTrait on the target;
            /// when one exists, the dictionary it builds from From is applied to the composite, and
            /// when none exists the composite is returned unchanged.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, String From)
            {
                var comp = NewComposite(ParentID, ParentSystemClassID);
                var trait = TraitAttribute.CreateOn<ExpandsTrait, Email>(comp.Target);
                if (trait != null)
                    comp.ApplyDictionary(trait.Expand(From));
                return comp;
            }
            #endregion // NewComposite

            #region UpdateComposite
            /// <summary>
            /// Splits a composite into two new Email objects filled from the same properties and
            /// saves target then join in one transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var target = new Email();
                    var join = new Email();
                    target.CopyProperties(obj);
                    join.CopyProperties(obj);
                    ValidationResultCollection vrc = ValidationResultCollection.Success;

                    try
                    {
                        vrc += Update(target);
                    }
                    catch (FoundSimilar FS)
                    {
                        // A FoundSimilar exception from saving the target is not treated as a
                        // failure: vrc stays successful and the join is pointed at the similar
                        // record's EmailID before it is saved.
                        join.EmailID = FS.SimilarObject.GetValue<Guid>("EmailID");
                    }

                    if (vrc.WasSuccessful)
                        vrc += Update(join);

                    if (vrc.WasSuccessful)
                        trans.Complete();

                    return vrc;
                }
            }
            #endregion // UpdateComposite

            #region AdditionalSelections
            /// <summary>
            /// Adds a computed IsDraft column to the base selection, evaluated in the query as
            /// SentOn == null.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_Email, object>>> AdditionalSelections(DataContext Context)
            {
                var rval = new Dictionary<string, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_Email, object>>>();
                rval.Add("IsDraft", x => x.SentOn == null);

                return rval;
            }
            #endregion // AdditionalSelections

            #region GetFull
            /// <summary>
            /// Hides the base GetFull so loaded records also get IsDraft and EmailType; a null from
            /// the base passes straight through.
            /// </summary>
            public static new Full GetFull(Guid PrimaryKeyID)
            {
                var rval = GalsanexCrudApplicationLogic<Email, Data.tw_Email, Full, Guid, App>.GetFull(PrimaryKeyID);
                if (rval != null)
                {
                    rval.IsDraft = !rval.SentOn.HasValue;
                    rval.EmailType = GetEmailType(rval);
                }
                return rval;
            }
            #endregion // GetFull

            #region CopyTo
            /// <summary>
            /// Copies every email of one parent onto another without transaction or early stop:
            /// each source email gets a new ID and the target parent, results are summed into rval,
            /// and emails that already exist on the target are skipped.
            /// </summary>
            public static ValidationResultCollection CopyTo(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                ValidationResultCollection rval = ValidationResultCollection.Success;

                var emailsToCopy = GetAllForParent(FromParentID);
                if (emailsToCopy != null && emailsToCopy.Count > 0)
                {
                    // A null PagedData is replaced by an empty list so the duplicate check below
                    // always has a list to search.
                    List<Full> currentEmails = GetByParentID(ToParentID, null).PagedData ?? new List<Full>();

                    foreach (var email in emailsToCopy)
                    {
                        // An email counts as already copied when the target parent has one with
                        // identical ToEmailAddresses text and the same SentOn; a draft to the same
                        // address matches only another draft, since both SentOn values are null.
                        bool skip = currentEmails.Where(x => x.ToEmailAddresses == email.ToEmailAddresses && x.SentOn == email.SentOn).Count() > 0;

                        if (skip)
                            continue;

                        var toCopy = new Email();
                        toCopy.CopyProperties(email);

                        // The new key keeps the source record untouched, because Update with this
                        // ID writes a new row instead of overwriting the source.
                        toCopy.EmailID = Guid.NewGuid();
                        toCopy.ParentID = ToParentID;
                        toCopy.ParentSystemClassID = ToParentSystemClassID;

                        // The copy is saved from a dictionary of its properties so that the
                        // ExplicitModifiables entry can be passed along with them.
                        var dict = new ParameterDictionary(toCopy.AsDictionary());
                        dict["ExplicitModifiables"] = true;

                        rval += Update(toCopy.EmailID, dict); 
                    }
                }

                return rval;
            }
            #endregion // CopyTo
            
            #region GetByCourseID
            /// <summary>
            /// Returns null when nobody is signed in; otherwise joins emails to tw_Registrations on
            /// ParentID, keeps those of the given course, and keeps only emails whose account is
            /// linked to the current user, with no branch for emails without an account as the
            /// donor and donation lookups have.
            /// </summary>
            public static PagedResult<Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                if (!userid.HasValue)
                    return null;

                using (var ctx = Email.NewDataContext)
                {
                    var query =
                        from e0 in App.search_query(ctx, modifier)
                        join r1 in ctx.tw_Registrations on e0.ParentID equals r1.RegistrationID
                        where r1.CourseID == CourseID
                            && ctx.tw_UserJoinEmailAccounts.Where(uj => uj.UserID == userid.Value).Select(uj => uj.EmailAccountID).Contains(e0.EmailAccountID.Value)
                        select new Full(e0)
                        {
                            EmailID = e0.EmailID,
                            EmailAccountID = e0.EmailAccountID,
                            ToEmailAddresses = e0.ToEmailAddresses,
                            Subject = e0.Subject,
                            ParentTitle = e0.ParentTitle,
                            SentOn = e0.SentOn,
                            IsDraft = e0.IsDraft,
                            EmailAccountTitle = e0.EmailAccountTitle,
                            EmailType = e0.EmailType,
                            BCC = e0.BCC,
                            CC = e0.CC,
                            IsHtml = e0.IsHtml,
                            LastRetryOn = e0.LastRetryOn,
                            Body = e0.Body,
                            ParentSystemClassTitle = e0.ParentSystemClassTitle,
                            TemplateTitle = e0.TemplateTitle,
                            Created = e0.Created,
                            CreatedBy = e0.CreatedBy,
                            Modified = e0.Modified,
                            ModifiedBy = e0.ModifiedBy
                        };

                    return query.Apply(ctx, modifier);
                }
            }
            #endregion // GetByCourseID

            #region GetByDonorProfileID
            /// <summary>
            /// Returns null when nobody is signed in; otherwise returns emails whose parent is the
            /// donor profile itself, one of its donations, or an invoice tied to one of its
            /// donations, limited to emails with no account or an account linked to the current
            /// user.
            /// </summary>
            public static PagedResult<Full> GetByDonorProfileID(Guid DonorProfileID, QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                if (!userid.HasValue)
                    return null;

                using (var ctx = Email.NewDataContext)
                {
                    // The union gathers both kinds of parent IDs: for a profile with donation D1
                    // on invoice I1, it yields D1 and I1, so emails on the profile, D1 and I1 all
                    // match.
                    var invoice_id_query = ctx.tw_Donations.Where(d => d.DonorProfileID == DonorProfileID).Select(d => d.DonationID)
                            .Union(ctx.tw_Invoices.Join(ctx.tw_Donations, i => i.InvoiceID, d => d.InvoiceID,
                                                       (i, d) => new { i,d})
                                                  .Where(h=>h.d.DonorProfileID == DonorProfileID)
                                                  .Select(h => h.i.InvoiceID));

                    var query =
                        App.search_query(ctx, modifier).Where(x => x.ParentID == DonorProfileID || invoice_id_query.Contains(x.ParentID))
                            .Where(x => x.EmailAccountID == null
                                || ctx.tw_UserJoinEmailAccounts.Where(uje => uje.UserID == userid.Value).Select(uje => uje.EmailAccountID).Contains(x.EmailAccountID.Value));

                    return query.Apply(ctx, modifier);
                }
            }
            #endregion // GetByDonorProfileID

            #region GetAllForParent
            /// <summary>
            /// Returns every email of a parent with no modifier and no paging; ToList runs the
            /// query before the context is disposed.
            /// </summary>
            public static List<Full> GetAllForParent(Guid ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    return App.search_query(ctx, null).Where(x =>  x.ParentID == ParentID).ToList();
                }
            }
            #endregion // GetAllForParent

            #region GetByDonationID
            /// <summary>
            /// Like GetByDonorProfileID but for a single donation: the parent must be the donation
            /// itself or the invoice joined to it, with the same null-or-linked account rule.
            /// </summary>
            public static PagedResult<Full> GetByDonationID(Guid DonationID, QueryModifier modifier = null)
            {
                var userid = PermissionHelper.CurrentUserID;
                if(!userid.HasValue)
                    return null;

                using (var ctx = Email.NewDataContext)
                {
                    var invoice_id_query = ctx.tw_Invoices.Join(ctx.tw_Donations, i => i.InvoiceID, d => d.InvoiceID,
                                                       (i, d) => new { i,d})
                                                  .Where(h=>h.d.DonationID == DonationID)
                                                  .Select(h => h.i.InvoiceID);

                    var query =
                        App.search_query(ctx, modifier).Where(x => x.ParentID == DonationID || invoice_id_query.Contains(x.ParentID))
                            .Where(x => x.EmailAccountID == null
                                || ctx.tw_UserJoinEmailAccounts.Where(uje => uje.UserID == userid.Value).Select(uje => uje.EmailAccountID).Contains(x.EmailAccountID.Value));

                    return query.Apply(ctx, modifier);
                }
            }
            #endregion // GetByDonationID

            #region SaveWithMetaData
            /// <summary>
            /// Saves an email and, when it carries MetaDatas, replaces the meta data kept for its
            /// EmailID and class number; both steps share one transaction that completes only on
            /// success, and any exception becomes an exception result instead of propagating.
            /// </summary>
            public static ValidationResultCollection SaveWithMetaData(Full email)
            {
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    try
                    {
                        var rval = Update(email);
                        if (rval.WasSuccessful)
                        {
                            if (email.MetaDatas != null)
                            {
                                // Add or replace the meta data information.
                                rval += MetaDataValue.App.ReplaceForParentForSystemParents(email.EmailID, email.GetSystemClassId(), email.MetaDatas);
                            }
                        }

                        if (rval.WasSuccessful) trans.Complete();
                        return rval;
                    }
                    catch (Exception ex)
                    {
                        return ValidationResultCollection.CreateException(ex.Message);
                    }
                }
            }
            #endregion // SaveWithMetaData

            #region GetSimpleEmail
            /// <summary>
            /// Builds an unsaved email with addresses and parent filled in; CC and BCC are set to
            /// empty strings so later senders do not meet nulls.
            /// </summary>
            public static Email GetSimpleEmail(string ToEmailAddresses, string FromEmailAddress, Guid ParentID, int ParentSystemClassID)
            {
                Email rval = New();
                rval.ToEmailAddresses = ToEmailAddresses;
                rval.FromEmailAddress = FromEmailAddress;
                rval.ParentID = ParentID;
                rval.ParentSystemClassID = ParentSystemClassID;
                rval.CC = "";
                rval.BCC = "";

                return rval; 
            }
            #endregion // GetSimpleEmail

            #region SendDraftWithConfirm
            /// <summary>
            /// Confirmed has three states: null returns a NeedsConfirmed result so the caller can
            /// ask the user, false returns plain Success without sending, and true goes on to
            /// SendDraft.
            /// </summary>
            public static ValidationResultCollection SendDraftWithConfirm(Guid EmailID, Guid? EmailAccountID, string Subject, string Body, System.Web.HttpPostedFile File1, System.Web.HttpPostedFile File2, System.Web.HttpPostedFile File3, bool? Confirmed, string ExtraBcc)
            {
                var rval = ValidationResultCollection.Success;
                if (!Confirmed.HasValue)
                {
                    rval.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NeedsConfirmed,
                        Message = "Are you sure you want to send this Draft Email?",
                    });
                    return rval;
                }
                else if (Confirmed == false)
                {
                    return rval;
                }
                else
                    return SendDraft(EmailID, EmailAccountID, Subject, Body, File1, File2, File3, ExtraBcc);
            }
            #endregion // SendDraftWithConfirm

            #region SendDraft
            /// <summary>
            /// Sends a stored draft: it validates the ID, loads the email, overrides subject and
            /// body when text is given, picks the account, attaches up to three uploaded files and
            /// hands the result to EmailAccount.App.SendEmailFrom; a missing email or account
            /// throws instead of returning a result.
            /// </summary>
            public static ValidationResultCollection SendDraft(Guid EmailID, Guid? EmailAccountID, string Subject, string Body, System.Web.HttpPostedFile File1, System.Web.HttpPostedFile File2, System.Web.HttpPostedFile File3, string ExtraBcc)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Email>(EmailID, "EmailID", "SendDraft", true);

                var email  = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Email, Galsanex.Platform.Application.Data.tw_Email, Full, Guid, App>.Get(EmailID);
                if (email == null)
                    throw new Exception("The email provided to SendDraft does not exist.");

                // If a different subject line was entered, apply it to the e-mail
                if (!string.IsNullOrEmpty(Subject))
                    email.Subject = Subject;

                // If a different body was entered, apply it to the e-mail
                if (!string.IsNullOrEmpty(Body))
                    email.Body = Body;

                // The e-mail account that was passed in should override the email account that may
                // already exist on the email.  This is to account for when the email account is not 
                // already saved on the email.
                var emailAccountInUseID = EmailAccountID.HasValue ? EmailAccountID : email.EmailAccountID;

                // With neither an argument nor a stored account there is nothing to send through,
                // so the method throws before loading any account.
                if (!emailAccountInUseID.HasValue)
                    throw new Exception("The email specified in SendDraft is not tied to an Email Account.  It must be in order to use SendDraft.");

                var emailAccount = Common.Lib.Application.GalsanexCrudApplicationLogic<EmailAccount, 
                                        Galsanex.Platform.Application.Data.tw_EmailAccount, 
                                        EmailAccount.Full, 
                                        Guid, 
                                        EmailAccount.App
                                        >.Get(emailAccountInUseID.Value);

                if (emailAccount == null)
                    throw new Exception("The email account being used in SendDraft does not exist. (" + emailAccountInUseID.Value.ToString() + ")");

                // The loaded email is wrapped in a Full because only Full has AttachFiles; the
                // list is created even when no file is given, and null file arguments are skipped.
                var emailToSend = new Email.Full(email);
                emailToSend.AttachFiles = new List<System.Net.Mail.Attachment>();
                if (File1 != null) emailToSend.AttachFiles.Add(Common.Lib.Helpers.WebHelper.ConvertToAttachment(File1));
                if (File2 != null) emailToSend.AttachFiles.Add(Common.Lib.Helpers.WebHelper.ConvertToAttachment(File2));
                if (File3 != null) emailToSend.AttachFiles.Add(Common.Lib.Helpers.WebHelper.ConvertToAttachment(File3));

                return EmailAccount.App.SendEmailFrom(emailAccount, emailToSend, true, ExtraBcc, false, false);
            }
            #endregion // SendDraft

            #region SaveDraft
            /// <summary>
            /// Unlike SendDraft, this writes the given Subject and Body unconditionally, so null or
            /// empty arguments overwrite the stored text before Update.
            /// </summary>
            public static ValidationResultCollection SaveDraft(Guid EmailID, string Subject, string Body)
            {
                Email email = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Email, Galsanex.Platform.Application.Data.tw_Email, Full, Guid, App>.Get(EmailID);

                email.Subject = Subject;
                email.Body = Body;

                return Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Email, Galsanex.Platform.Application.Data.tw_Email, Full, Guid, App>.Update(email);
            }
            #endregion // SaveDraft

            #region ProcessEmails
            /// <summary>
            /// Shared draft-or-send loop: with no Targets it builds a single target from the
            /// ToEmailAddresses, ParentID, ParentSystemClassID and EmailID arguments; each target
            /// is resolved to an address and parent, built by GetEmailForProcessing, then saved as
            /// a draft or sent through EmailAccount.App.
            /// </summary>
            private static ValidationResultCollection ProcessEmails(bool SaveDrafts, Guid? EmailID, string EmailType, Guid ParentID, int ParentSystemClassID, Guid EmailAccountID, string Subject, string ToEmailAddresses, Guid? TemplateID, string EmailBodyHtml, string EmailBodyPlainText, List<ParameterDictionary> Targets, ParameterDictionary Parameters)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Email>(EmailAccountID, "EmailAccountID", "SaveSimpleDraft", true);

                EmailAccount emailAccount = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<EmailAccount, Galsanex.Platform.Application.Data.tw_EmailAccount, EmailAccount.Full, Guid, EmailAccount.App>.Get(EmailAccountID);
                if (emailAccount == null)
                    return ValidationResultCollection.CreateException("The email account indicated does not exist!");

                var rval = ValidationResultCollection.Success;
                // A null Parameters becomes an empty dictionary so the meta data key checks below
                // can run unguarded.
                Parameters = Parameters ?? new ParameterDictionary();

                if (Targets == null)
                {
                    ValidateParameter.EnsureStringExists<Email>(ToEmailAddresses, "ToEmailAddresses", "SaveSimpleDraft", true);
                    ValidateParameter.EnsureGuidIsNotEmpty<Email>(ParentID, "ParentID", "SaveSimpleDraft", true);

                    var parm2 = new ParameterDictionary();
                    parm2["ParentID"] = ParentID;
                    parm2["ParentSystemClassID"] = ParentSystemClassID;
                    parm2["EmailID"] = EmailID;

                    if (!string.IsNullOrEmpty(ToEmailAddresses))
                        parm2["ToEmailAddresses"] = ToEmailAddresses;

                    Targets = new List<ParameterDictionary>() { parm2 };
                }

                ParameterDictionary globalMetaData = null;
                // When both keys are present, "MetaData" wins over "MetaDatas"; the chosen value
                // is wrapped in a new ParameterDictionary and handed to every email built below.
                if (Parameters.ContainsKey("MetaData"))
                    globalMetaData = new ParameterDictionary(Parameters["MetaData"]);
                else if(Parameters.ContainsKey("MetaDatas"))
                        globalMetaData = new ParameterDictionary(Parameters["MetaDatas"]);

                List<String> failedEmails = new List<string>();
                
                foreach (var target in Targets)
                {
                    // In case no EmailTargetList key is found for the 
                    // given target, assume target to just be itself.
                    var iterateOver = new List<ParameterDictionary>()  {target };

                    // A target holding an EmailTargetList is replaced by its entries, each element
                    // of the object array wrapped in its own ParameterDictionary; otherwise the
                    // target is processed on its own.
                    if (target.ContainsKey("EmailTargetList"))
                    {
                        iterateOver = new List<ParameterDictionary>();
                        var targetList = target["EmailTargetList"] as object[];
                        foreach (object o in targetList)
                            iterateOver.Add(new ParameterDictionary(o));
                    }

                    foreach (var targ in iterateOver)
                    {
                        // EmailID is read from the outer target, so every entry of an
                        // EmailTargetList is built against the same stored email or, when the key
                        // is absent, gets a new one.
                        Guid? EID = target.GetValueOr<Guid?>("EmailID", null);

                        string _ToEmailAddresses = null;
                        Guid? _ParentID = null;
                        int? _ParentSystemClassID = null;
                        List<ParameterDictionary> _Informational = null;
                        RetrieveTargetInformation(targ, out _ToEmailAddresses, out _ParentID, out _ParentSystemClassID, out _Informational);

                        // Entries lacking an address, a parent ID or a class number are skipped
                        // without adding any result.
                        if (!string.IsNullOrEmpty(_ToEmailAddresses) && _ParentID.HasValue && _ParentSystemClassID.HasValue)
                        {
                            ValidationResultCollection vrc = null;
                            Full email = GetEmailForProcessing(EID, EmailType, _ParentID.Value, _ParentSystemClassID.Value,
                                                                        EmailAccountID, Subject, _ToEmailAddresses,
                                                                        TemplateID, EmailBodyHtml, EmailBodyPlainText, globalMetaData, targ);


                            if (SaveDrafts)
                                vrc = Galsanex.Platform.Application.EmailAccount.App.SaveDraftFor(emailAccount, email, _Informational);
                            else
                                vrc = Galsanex.Platform.Application.EmailAccount.App.SendEmailFrom(emailAccount, email, _Informational);

                            // The address list means different things by mode: when sending it
                            // collects failed addresses, and when saving drafts it collects the
                            // addresses whose drafts were saved.
                            if (!vrc.WasSuccessful)
                            {
                                rval += vrc;
                                if (!SaveDrafts) failedEmails.AddTo(email.ToEmailAddresses);
                            }
                            else
                            {
                                if (SaveDrafts) failedEmails.AddTo(email.ToEmailAddresses);
                            }
                        }
                    }
                }

                // When the list has entries, rval is replaced by a fresh Success carrying the
                // message, so the individual results added above are not returned; each address is
                // followed by a <br/> tag.
                if (failedEmails.Count > 0)
                {
                    // Let the user know that we were unable to send
                    // some of the emails.
                    string em = "";
                    foreach (var f in failedEmails)
                    {
                        em += $"{f}<br/>";
                    }
                    rval = ValidationResultCollection.Success;
                    rval.Message = (SaveDrafts ? "Emails were saved as <b>draft</b>:<br/>":"Some emails could not be sent but <b>were saved as drafts</b>:<br/>") + em;
                }

                return rval;
            }
            #endregion // ProcessEmails

            #region SendEmails
            public static ValidationResultCollection SendEmails(bool SaveDrafts, bool DoBccSendOnFirst, string ExtraBcc, Guid EmailAccountID, string Subject,
                                                                string EmailType, Guid? TemplateID, string EmailBodyHtml, string EmailBodyPlainText, Dictionary<EmailTarget, ParameterDictionary> Targets)
            {
                // Convenience overload that passes no attachments.
                return SendEmails(SaveDrafts, DoBccSendOnFirst, ExtraBcc, EmailAccountID, Subject, EmailType, TemplateID, EmailBodyHtml, EmailBodyPlainText, Targets, null);
            }

            /// <summary>
            /// Bulk sender keyed by EmailTarget: for each target with an address and a parent it
            /// templates the subject, builds the email with ConstructEmail and either saves a draft
            /// or sends it; ordinary exceptions are caught per target, recorded and answered with a
            /// draft save, so one bad target does not stop the rest.
            /// </summary>
            public static ValidationResultCollection SendEmails(bool SaveDrafts, bool DoBccSendOnFirst, string ExtraBcc, Guid EmailAccountID, string Subject,
                                                                string EmailType, Guid? TemplateID, string EmailBodyHtml, string EmailBodyPlainText, Dictionary<EmailTarget, ParameterDictionary> Targets, List<System.Net.Mail.Attachment> Files)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Email>(EmailAccountID, "EmailAccountID", "SendEmails", true);

                EmailAccount emailAccount = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<EmailAccount, Galsanex.Platform.Application.Data.tw_EmailAccount, EmailAccount.Full, Guid, EmailAccount.App>.Get(EmailAccountID);
                if (emailAccount == null)
                    return ValidationResultCollection.CreateException("The email account indicated does not exist!");

                ValidationResultCollection rval = ValidationResultCollection.Success;

                string response = "";
                List<String> failedEmails = new List<string>();

                // doBccOnFirst is passed as true to SendEmailFrom only until one send succeeds;
                // from then on every later target gets false.
                bool doBccOnFirst = DoBccSendOnFirst;

                foreach (var target in Targets.Keys)
                {
                    string tmpTo = "";

                    bool draftSaved = false;

                    Full tmpEmail  = null;

                    try
                    {
                        tmpTo = target.EmailAddress;

                        var targetParameters = Targets[target];
                        var parentID = targetParameters.GetValueOr<Guid?>("ParentID", null);
                        var parentSystemClassID = targetParameters.GetValueOr<int?>  ("ParentSystemClassID", null);

                        // Targets without an address, ParentID or ParentSystemClassID are skipped
                        // before any email is built.
                        if (string.IsNullOrEmpty(tmpTo) || !parentID.HasValue || !parentSystemClassID.HasValue)
                        {
                            continue;
                        }

                        // Commas and semicolons are removed from the address, so a target's
                        // address text cannot be split into several recipients.
                        tmpTo = tmpTo.Replace(",", "").Replace(";", "");

                        // The subject is templated separately for each target with its own
                        // parameters, and a null subject is treated as an empty string.
                        string tmpSub = Common.Lib.Helpers.TextHelper.PerformSimpleTemplating(Subject ?? "", targetParameters);

                        ValidationResultCollection vrc = null;

                        tmpEmail = ConstructEmail(null, EmailType, parentID.Value, parentSystemClassID.Value, EmailAccountID, tmpSub, tmpTo, TemplateID, EmailBodyHtml, EmailBodyPlainText, targetParameters, Files);

                        if (SaveDrafts)
                        {
                            vrc = Galsanex.Platform.Application.EmailAccount.App.SaveDraftFor(emailAccount, tmpEmail, null);

                            if (vrc.WasSuccessful)
                                draftSaved = true;
                        }
                        else
                        {
                            vrc = Galsanex.Platform.Application.EmailAccount.App.SendEmailFrom(emailAccount, tmpEmail, null, doBccOnFirst, ExtraBcc);

                            if (vrc.WasSuccessful)
                                doBccOnFirst = false;
                        }

                        // A failing result's message replaces response, whereas exception messages
                        // in the catch below are appended to it.
                        if (!vrc.WasSuccessful)
                        {
                            response = vrc.Message;
                            rval += vrc;
                            if (!SaveDrafts) failedEmails.AddTo(tmpEmail.ToEmailAddresses);
                        }
                        else
                        {
                            if (SaveDrafts) failedEmails.AddTo(tmpEmail.ToEmailAddresses);
                        }
                    }
                    catch (Emailing.EmailConfigException ece)
                    {
                        // Re-throw this - we don't ever want to show these to users.
                        throw ece;
                    }
                    catch (Exception ex)
                    {
                        failedEmails.AddTo(tmpTo);
                        response += string.Format("{0} failed because: {1}</br>", tmpTo, ex.Message);

                        if (!draftSaved)
                        {
                            try
                            {
                                // Save a draft of the email so the user has a way to get back to the email that attempted to send with
                                // the unsuccessful response "response".
                                var draftResult = Galsanex.Platform.Application.EmailAccount.App.SaveDraftFor(emailAccount, tmpEmail, null);
                                if (!draftResult.WasSuccessful)
                                {
                                    // Only the first entry of ExceptionsWarningsAndFatals is
                                    // reported for a failed draft save.
                                    response += string.Format("Additionally, the draft email for {0} was unable to save because: {1}</br>", tmpTo, draftResult.ExceptionsWarningsAndFatals[0].Message);
                                }
                            }
                            catch (Exception ex2)
                            {
                                response += string.Format("Additionally, the draft email for {0} was unable to save because: {1}</br>", tmpTo, ex2.Message);
                            }
                        }
                    }
                }


                // Builds the same summary as ProcessEmails and, when any error text was gathered,
                // appends it under a red bold heading.
                if (failedEmails.Count > 0)
                {
                    // Let the user know that we were unable to send
                    // some of the emails.
                    string em = "";
                    foreach (var f in failedEmails)
                    {
                        em += $"{f}<br/>";
                    }
                    rval = ValidationResultCollection.Success;
                    rval.Message = (SaveDrafts ? "Emails were saved as <b>draft</b>:<br/>" : "Some emails could not be sent but <b>were saved as drafts</b>:<br/>") + em;

                    if (!string.IsNullOrEmpty(response))
                    {
                        string msgChange = $"{rval.Message}<br/><div style=\"font-weight:bold;color:red;\">There was an error attempting to send the emails:</div>{response}";
                        rval.Message = msgChange;
                    }
                }

                return rval;
            }
            #endregion // SendEmails

            #region ConstructEmail
            /// <summary>
            /// Builds an unsaved Full for SendEmails: it infers the type when none is given,
            /// produces the body through Template.App.GetEmailBody, then either refreshes a stored
            /// email or creates a new one with attachments.
            /// </summary>
            private static Full ConstructEmail(Guid? EmailID, string EmailType, Guid ParentID, int ParentSystemClassID, Guid EmailAccountID, string Subject, string ToEmailAddresses, Guid? TemplateID, string EmailBodyHtml, string EmailBodyPlainText, ParameterDictionary Parameters, List<System.Net.Mail.Attachment> Files)
            {
                // The inference order is template, then plain text, then HTML: with no TemplateID,
                // an empty plain text and an HTML body, the type becomes Html; with none of them,
                // the type stays empty, the body stays "" and ishtml stays true.
                if (string.IsNullOrEmpty(EmailType))
                {
                    if (TemplateID.HasValue)
                    {
                        EmailType = "Template";
                    }
                    else if (!String.IsNullOrEmpty(EmailBodyPlainText))
                    {
                        EmailType = "Plaintext";
                    }
                    else if (!String.IsNullOrEmpty(EmailBodyHtml))
                    {
                        EmailType = "Html";
                    }
                }

                string body = "";
                bool ishtml = true;
                if (EmailType == "Template")
                {
                    // A Template type without a TemplateID is accepted when an HTML body is
                    // present, which can only happen when the caller passed "Template" explicitly.
                    if (!TemplateID.HasValue && string.IsNullOrEmpty(EmailBodyHtml))
                        throw new ValidationException("Please provide a Template or Email Body");

                    body = Template.App.GetEmailBody(TemplateID, Parameters, EmailBodyHtml, null);
                }
                else if (EmailType == "Plaintext")
                {
                    ishtml = false;
                    // Clearing TemplateID keeps GetEmailType from later reporting a Template for
                    // an email whose body was typed directly.
                    TemplateID = null;
                    body = Template.App.GetEmailBody(null, Parameters, null, EmailBodyPlainText);
                }
                else if (EmailType == "Html")
                {
                    TemplateID = null;
                    body = Template.App.GetEmailBody(null, Parameters, null, EmailBodyHtml);
                }

                Full email = null;

                // For a stored email only the body, template, subject, format and attachments are
                // replaced; its saved ToEmailAddresses and parent fields are kept, and the
                // arguments for them are ignored.
                if (EmailID.HasValue)
                {
                    email = new Full(Get(EmailID.Value));
                    email.Body= body;
                    email.TemplateID = TemplateID;
                    email.Subject= Subject;
                    email.IsHtml = ishtml;
                    email.CC = email.CC ?? "";
                    email.BCC = email.BCC ?? "";
                    email.AttachFiles = Files;
                }
                else
                {
                    email = new Full()
                    {
                        EmailID = Guid.NewGuid(),
                        Body = body,
                        Subject = Subject,
                        ToEmailAddresses = ToEmailAddresses,
                        TemplateID = TemplateID,
                        IsHtml = ishtml,
                        BCC = "",
                        CC = "",
                        ParentID = ParentID,
                        ParentSystemClassID = ParentSystemClassID,
                        AttachFiles = Files
                    };
                }
                
                return email;
            }
            #endregion // ContructEmail

            #region CreateDummyEmailAddress
            /// <summary>
            /// Returns a syntactically valid address whose local part is a new GUID, so each call
            /// yields a distinct value.
            /// </summary>
            public static string CreateDummyEmailAddress()
            {
                return string.Format("{0}@placeholder.example", Guid.NewGuid().ToString());
            }
            #endregion // CreateDummyEmailAddress

            #region RetrieveTargetInformation
            /// <summary>
            /// Reads a target's address, parent, class number and informational entries; a null
            /// dictionary yields an empty address and nulls for the rest.
            /// </summary>
            public static void RetrieveTargetInformation(ParameterDictionary parameters, out string ToEmailAddresses, out Guid? ParentID, out int? ParentSystemClassID, out List<ParameterDictionary> Informationals)
            {
                if(parameters == null)
                {
                    ToEmailAddresses = "";
                    ParentID = null;
                    ParentSystemClassID = null;
                    Informationals = null;
                    return;
                }

                // Each inner lookup is passed as the fallback of the outer one, so the keys are
                // tried in the order DefaultEmailAddressTitle, Email, ToEmailAddresses,
                // EmailAddress, EmailAddressTitle.
                ToEmailAddresses = parameters.GetValueOr<string>("DefaultEmailAddressTitle", 
                                        parameters.GetValueOr<string>("Email",
                                             parameters.GetValueOr<string>("ToEmailAddresses",
                                                 parameters.GetValueOr<string>("EmailAddress", 
                                                    parameters.GetValueOr<string>("EmailAddressTitle", null)))));

                ParentID = parameters.GetValueOr<Guid?>("ParentID", null);
                ParentSystemClassID = parameters.GetValueOr<int?>("ParentSystemClassID", null);
                Informationals = parameters.GetValueOr<List<ParameterDictionary>>("Informational", null);
            }
            #endregion // RetrieveTargetInformation

            #region GetEmailForProcessing
            /// <summary>
            /// Builds an unsaved Full for ProcessEmails: it resolves the parent as IEmailable,
            /// turns it into a dictionary of template values, adds the global meta data, infers the
            /// type and renders the body against that dictionary before refreshing a stored email
            /// or creating a new one.
            /// </summary>
            private static Full GetEmailForProcessing(Guid? EmailID, string EmailType, Guid ParentID, int ParentSystemClassID, Guid EmailAccountID, string Subject, string ToEmailAddresses, Guid? TemplateID, string EmailBodyHtml, string EmailBodyPlainText, ParameterDictionary MetaData, ParameterDictionary Parameters)
            {
                var parent = SystemClass.App.GetParent(ParentID, ParentSystemClassID) as IEmailable;

                if (parent == null)
                    throw new Exception("The parent specified for the email does not exist, does not implement IEmailable, or could not be found. (" + ParentID.ToString() + ", " + ParentSystemClassID.ToString());

                // The parent's dictionary, not the raw target parameters, is what every body is
                // rendered against, so template fields come from the parent record.
                var parentContainer = parent.GetParentAsDictionary(ParentID, ToEmailAddresses, Parameters);

                if (MetaData != null)
                    parentContainer["MetaData"] = MetaData;

                if (string.IsNullOrEmpty(EmailType))
                {
                    if (TemplateID.HasValue)
                        EmailType = "Template";
                    else if (!String.IsNullOrEmpty(EmailBodyPlainText))
                        EmailType = "Plaintext";
                    else if (!String.IsNullOrEmpty(EmailBodyHtml))
                        EmailType = "Html";
                }

                string body = "";
                bool ishtml = true;
                // Unlike ConstructEmail, the Template type here requires a TemplateID and a stored
                // template, with no HTML body to fall back on.
                if (EmailType == "Template")
                {
                    if (!TemplateID.HasValue)
                        throw new ValidationException("Please provide a Template");

                    var tmp = Template.App.Get(TemplateID.Value);
                    if (tmp == null)
                        throw new Exception("The template indicated does not exist!");

                    body = Template.App.DoServerSideTemplating(tmp, parentContainer);
                }
                else if (EmailType == "Plaintext")
                {
                    ishtml = false;
                    TemplateID = null;
                    // Plain text and HTML bodies both pass through GetForEmailPreview with the
                    // parent dictionary, and only its TemplateText is kept as the body.
                    var tmp = Template.App.GetForEmailPreview(null, parentContainer, null, EmailBodyPlainText, null);

                    body = tmp.TemplateText;
                }
                else if (EmailType == "Html")
                {
                    TemplateID = null;
                    var tmp = Template.App.GetForEmailPreview(null, parentContainer, null, EmailBodyHtml, null);

                    body = tmp.TemplateText;
                }

                Full email = null;
                if (EmailID.HasValue)
                {
                    email = new Full(Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Email, Galsanex.Platform.Application.Data.tw_Email, Full, Guid, App>.Get(EmailID.Value));
                    email.Body = body;
                    email.TemplateID = TemplateID;
                    email.Subject = Subject;
                    email.IsHtml = ishtml;
                    email.CC = email.CC ?? "";
                    email.BCC = email.BCC ?? "";
                }
                else
                {
                    email = new Full()
                    {
                        EmailID = Guid.NewGuid(),
                        Body = body,
                        Subject = Subject,
                        ToEmailAddresses = ToEmailAddresses,
                        TemplateID = TemplateID,
                        IsHtml = ishtml,
                        BCC = "",
                        CC = "",
                        ParentID = ParentID,
                        ParentSystemClassID = ParentSystemClassID
                    };
                }

                // The meta data is kept on the email so a later SaveWithMetaData can store it
                // against the email's own ID.
                if (MetaData != null)
                    email.MetaDatas = MetaData;

                return email;
            }
            #endregion // GetEmailForProcessing

            #region GetEmailType
            /// <summary>
            /// Classifies an email for display: any TemplateID means Template, else IsHtml means
            /// Html, and everything else is Plaintext whether or not a body exists.
            /// </summary>
            public static string GetEmailType(Email email)
            {
                if (email.TemplateID.HasValue) 
                    return "Template";
                if (email.IsHtml)
                    return "Html";
                if (!String.IsNullOrEmpty(email.Body))
                    return "Plaintext";

                return "Plaintext";
            }
            #endregion // GetEmailType

            #region Overrides
            /// <summary>
            /// Returns a paged result of all Emails that belong to the parent identified by 
            /// the provided ParentID.
            /// </summary>
            /// <param name="ParentID">The Guid identifier of the parent to search for.</param>
            /// <returns></returns>
            public static PagedResult<Full> GetList (Guid? ParentID, QueryModifier modifier = null)
            {
                // Lists emails visible to the current user, optionally for one parent; it returns
                // null when nobody is signed in and otherwise queries tw_Emails directly, so the
                // title fields of Full stay unset in its results.
                var userid = PermissionHelper.CurrentUserID;
                if (!userid.HasValue)
                    return null;

                // Read once before the query is built, so it enters the query as a constant that
                // admits every row for an administrator.
                var galsanex_admin = PermissionHelper.CurrentUserIsGalsanexAdmin();

                using (var ctx = Email.NewDataContext)
                {

                    // If we weren't given an order to sort by, sort them by that
                    // which are drafts first, then in order of when they were created...
                    if (!modifier.HasSorts)
                    {
                        // Default sorting is installed only when the caller gave none, and it is
                        // written onto the caller's modifier.
                        modifier.Sorts = new List<SortBy>()
                        {
                            new SortBy() { PropertyName="IsDraft", Direction=SortDirection.Ascending},
                            new SortBy() { PropertyName="Created", Direction=SortDirection.Ascending},
                        };
                    }

                    // A row is visible when it has no account, when its account is linked to the
                    // current user in tw_UserJoinEmailAccounts, or when the user is an
                    // administrator.
                    var query =
                        from e0 in ctx.tw_Emails
                        where e0.EmailAccountID == null
                            || (e0.EmailAccountID != null
                                && ctx.tw_UserJoinEmailAccounts.Where(uj => uj.EmailAccountID == e0.EmailAccountID && uj.UserID == userid.Value).Count() > 0)
                            || galsanex_admin
                        select new Full()
                        {
                            EmailID = e0.EmailID,
                            ParentID = e0.ParentID,
                            ParentSystemClassID = e0.ParentSystemClassID,
                            CommunicationLogID = e0.CommunicationLogID,
                            TemplateID = e0.TemplateID,
                            EmailAccountID = e0.EmailAccountID,
                            SentOn = e0.SentOn,
                            LastRetryOn = e0.LastRetryOn,
                            Subject = e0.Subject,
                            FromEmailAddress = e0.FromEmailAddress,
                            ToEmailAddresses = e0.ToEmailAddresses,
                            CC = e0.CC,
                            BCC = e0.BCC,
                            IsHtml = e0.IsHtml,
                            Body = e0.Body,
                            Created = e0.Created,
                            CreatedBy = e0.CreatedBy,
                            Modified = e0.Modified,
                            ModifiedBy = e0.ModifiedBy,
                            IsDraft = e0.SentOn == null
                        };

                    if (modifier.HasColumnFilters)
                    {
                        foreach (var colFilter in modifier.ColumnFilters)
                        {
                            // The IsDraft column name is matched ignoring case, but the value must
                            // be exactly "true" or "false" in lower case; any other value adds no
                            // condition here.
                            if (string.Equals(colFilter.ColumnName, "IsDraft", StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (colFilter.Value == "true")
                                {
                                    query = query.Where(x => x.SentOn == null);
                                }
                                else if (colFilter.Value == "false")
                                {
                                    query = query.Where(x => x.SentOn != null);
                                }
                            }
                        }
                    }

                    if (ParentID.HasValue)
                    {
                        // The parent filter is added after the draft filters and before Apply runs
                        // the modifier's own filters, sorting and paging.
                        query = from q in query where q.ParentID == ParentID.Value select q;
                    }

                    return query.Apply(ctx, modifier);
                }
            }
            #endregion // Overrides
        }
        #endregion // App

        #region SystemFilters
        public class SystemFilters
        {
        }
        #endregion // SystemFilters
        #endregion // AppLogic

        #region CascadingDelete
        // Delete hook attached to Email by the CascadingDelete attribute on the class.
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            #region OnBeforeDelete
            /// <summary>
            /// Objects that are not an Email get a successful result without any further work; for
            /// an Email, a NeedsConfirmed result is added only when second_confirm_message holds
            /// text, and the transaction completes whenever the result is successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var rval = ValidationResultCollection.Success;
                var obj = to_delete as Email;

                if (obj == null)
                    return rval; // Passes make-believe success.

                using (var trans = Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string second_confirm_message = "";

                    if (!string.IsNullOrEmpty(second_confirm_message) && rval.WasSuccessful)
                        rval.AddResult(
                           new ValidationResult()
                           {
                               ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.NeedsConfirmed,
                               Message = "Are you sure you want to delete this record?<br/><br/>" + second_confirm_message
                           }

                        );

                    if(rval.WasSuccessful)
                        trans.Complete();

                    return rval;
                }
            }
            
            #endregion // OnBeforeDelete
        }
        #endregion // CascadingDelete

        #region Full
        // Email with display titles filled by the search queries plus fields that are never
        // stored: meta data for SaveWithMetaData, the IsDraft and EmailType display values, and
        // attachments for sending.
        [XmlType("EmailFull", Namespace = "https://www.schemas.example/schemas/EmailFull")]
        public class Full : Email, IExtend<Email, Full>
        {
            #region Properties
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Template")]
            public string TemplateTitle { get; set; }
            [DataField]
            [NiceName("Email Account")]
            public string EmailAccountTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// Filled by GetEmailForProcessing from the global meta data and read by
            /// SaveWithMetaData, which skips the meta data step when it is null.
            /// </summary>
            public ParameterDictionary MetaDatas { get; set; }
            public bool IsDraft { get; set; }
            public string EmailType { get; set; }

            /// <summary>
            /// Set by SendDraft and ConstructEmail and passed with the email to EmailAccount.App;
            /// it is never written by Update.
            /// </summary>
            public List<System.Net.Mail.Attachment> AttachFiles { get; set; }
            #endregion // Properties

            #region Constructors
            public Full()
            {
            }

            /// <summary>
            /// Hands the source object to ApplicationCommon.Apply; SendDraft, ConstructEmail and
            /// GetEmailForProcessing use this to turn a loaded Email into a Full.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion // Constructors
        }
        #endregion // Full

        #region Composite
        // Pairs two emails that describe one logical email, a Target and a Join; NewComposite
        // gives both the same EmailID, and Update(Composite) and UpdateComposite save them in that
        // order.
        [XmlType("EmailComposite", Namespace = "https://www.schemas.example/schemas/EmailComposite")]
        public class Composite : Full, IComposite<Email, Email>
        {
            #region Composite Elements
            public Composite()
            {
            }
            public Composite(Galsanex.Platform.Application.Data.tw_Email obj, Galsanex.Platform.Application.Data.tw_Email join)
            {
                // Both rows are given to ApplicationCommon.Apply for the composite's own fields,
                // and each is also wrapped in an Email for Target and Join.
                ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = new Email(obj);
                this.Join = new Email(join);
            }
            public Composite(Email obj, Email join)
            {
                ApplicationCommon.Apply(this, new object[] { obj, join });
                // These constructor arguments are stored by reference, so later changes to
                // comp.Target in NewComposite reach the same objects that Update(Composite) saves.
                this.Target = obj;
                this.Join = join;
            }
            public Email Target { get; set; }
            public Email Join { get; set; }

            #endregion Composite Elements
            /// <summary>
            /// These three properties hide the same-named ones inherited from Full;
            /// search_query_composite fills them through the Composite type, so code reading them
            /// through a Full reference sees the hidden base values instead.
            /// </summary>
            public string ParentSystemClassTitle { get; set; }
            public string TemplateTitle { get; set; }
            public string EmailAccountTitle { get; set; }
        }
        #endregion // Composite

        #region PickLists
        public class EmailPickList : PickList
        {
            /// <summary>
            /// Lists all emails sorted by Subject, showing the subject and using the EmailID as the
            /// value; with no results it returns a single "None to display" item whose value is
            /// null.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> rval = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Subject");

                PagedResult<Full> things = null;

                bool search = true;

                if (search)
                    things = App.Search(modifier);

                if (things == null || things.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var r in things)
                    rval.Add(new PickListItem(r.Subject.ToString(), r.EmailID.ToString()));

                return rval;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Email);
                }
                // Assignments are ignored, so OperatingOnType always reports Email.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.EmailView);
                }
            }
        }
        #endregion // PickLists
    }
}
