/*
 * Models an email address row that belongs to a parent, identified by the pair ParentID and
 * ParentSystemClassID, together with the logic that reads and writes such rows. The nested App
 * class holds the static operations: filtered searches, creating rows, linking an existing address
 * id to a parent, moving rows between parents, changing the default, and saving target/join
 * composites. Each query opens its own PlatformDataContext through NewDataContext and disposes it
 * when done. Writes that touch several rows run inside a read-committed TransactionHelper scope
 * that completes only when every accumulated ValidationResultCollection succeeded. The nested
 * Validates and CascadingDelete classes are attached through attributes and check the address
 * format and block deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application
{

    /// <summary>
    /// The attributes tie this type to its table and traits, run the nested Validates and
    /// CascadingDelete classes, and declare Default as a default flag grouped by ParentID.
    /// </summary>
    [JoinTrait(typeof(tw_EmailAddress) , typeof(EmailAddressesTrait))]
    [EmailAddress.Validates]
    [HasDefaultTrait("Default", "ParentID")]
    [EmailAddress.CascadingDelete]
    public class EmailAddress : GalsanexPlatformObject<EmailAddress, tw_EmailAddress>, IFilterable
    {
        
        /// <summary>
        /// Static application logic for EmailAddress rows; the generic base supplies New, Get,
        /// Search, Update, Delete and search_query that the methods below build on.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<EmailAddress, tw_EmailAddress, Full, Guid, EmailAddress.App> 
        {
            public App() {}

            #region relationship functions
            /// <summary>
            /// Adds an EmailTypeID equality filter to the caller's modifier, or to a new one when
            /// none is passed, and runs the standard search; the caller's modifier object is
            /// changed in place.
            /// </summary>
            public static PagedResult<Full> GetByEmailTypeID(Guid EmailTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EmailTypeID", "System.Guid", EmailTypeID.ToString()));
                return EmailAddress.App.Search(modifier);
            }

            /// <summary>
            /// Creates a new record whose EmailTypeID is preset through the parameter dictionary
            /// that New accepts.
            /// </summary>
            public static EmailAddress NewWithEmailTypeID( Guid EmailTypeID )
            {
                EmailAddress obj = EmailAddress.App.New(new ParameterDictionary().AddTo("EmailTypeID",EmailTypeID));
                return obj;
            }

            /// <summary>
            /// Same filtering pattern as GetByEmailTypeID, here on the integer ParentSystemClassID
            /// column.
            /// </summary>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return EmailAddress.App.Search(modifier);
            }

            public static EmailAddress NewWithParentSystemClassID( int ParentSystemClassID )
            {
                EmailAddress obj = EmailAddress.App.New(new ParameterDictionary().AddTo("ParentSystemClassID",ParentSystemClassID));
                return obj;
            }
            #endregion

            /// <summary>
            /// New() fills defaults from the NewValue attributes, such as a fresh EmailAddressID
            /// GUID; the parent fields are then set by hand.
            /// </summary>
            public static EmailAddress New(Guid ParentID, int ParentSystemClassID)
            {
                EmailAddress obj = EmailAddress.App.New();

                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                
                return obj;
            }

            /// <summary>
            /// Returns the rows for one parent. Move, DeleteByParentID and AddTo all depend on this
            /// method.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return EmailAddress.App.Search(modifier);
            }

            /// <summary>
            /// Links an already existing EmailAddressID to a parent. A link row is added only when
            /// none of the parent's rows carries that id. If the id is already linked, the call
            /// returns success and leaves MakeDefault unapplied.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid EmailAddressID, Guid ParentID, int ParentSystemClassID, bool MakeDefault)
            {
                bool already = false;

                // find if this primary person already has this address
                PagedResult<Full> results = EmailAddress.App.GetByParentID(ParentID, null);
                if (results != null && results.TotalRecords > 0)
                {
                    foreach (var v in results)
                    {
                        if (v.EmailAddressID == EmailAddressID)
                        {
                            already = true;
                            break;
                        }
                    }
                }
                // Example: if the parent has rows with ids X and Y and EmailAddressID is Y, the
                // loop stops at Y with already set to true, and nothing is written.
                if (!already)
                {
                    // we are linking to an existing address ID, so we just need to insert the row in the link table
                    var o = New(ParentID, ParentSystemClassID);
                    // New() generated a fresh GUID. Replacing it makes the link row share the
                    // existing address id instead of starting a new address.
                    o.EmailAddressID = EmailAddressID;  // over-ride the new GUID
                    o.Default = MakeDefault;

                    // save it
                    return EmailAddress.App.Update(o);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }
            }

            /// <summary>
            /// Deletes every row of a parent as one unit of work. The loop stops at the first
            /// failed delete, and the scope is then disposed without Complete, so earlier deletes
            /// in the same scope are not committed.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {

                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    PagedResult<Full> results = EmailAddress.App.GetByParentID(ParentID, null);
                    if (results != null)
                    {
                        foreach (var v in results)
                        {
                            // Results are summed into vrc so the caller sees every message. The
                            // break keeps later rows from being attempted once one delete has
                            // failed.
                            var u = EmailAddress.App.Delete(v, true);
                            vrc += u;
                            if (!u.WasSuccessful) { break; }
                        }
                    }
                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Finds the parent's default composite by filtering on ParentID and Default = true. It
            /// returns the first row of the result page, or null when none matches.
            /// </summary>
            public static Composite GetDefaultForParent(Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("Default", "System.Boolean", "true"));
                var qry = SearchComposites(ParentID, modifier);
                if (qry != null && qry.TotalRecords > 0)
                    return qry.PagedData[0];
                else 
                    return null;
            }
            
            /// <summary>
            /// Loads the record by its id, sets Default and saves it. A missing record returns
            /// success and changes nothing.
            /// </summary>
            public static ValidationResultCollection SetDefaultFor(Guid ParentID, Guid EmailAddressID)
            {
                // there is a new address to set as default
                var target = EmailAddress.App.Get(EmailAddressID);
                if (target != null)
                {
                    target.Default = true;
                    return EmailAddress.App.Update(target);
                }
                else
                {
                    return ValidationResultCollection.Success;
                }
            }


            /// <summary>
            /// Saves both halves of a composite in one transaction. The join is saved only if the
            /// target saved, and the scope completes only if both succeeded.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    vrc += EmailAddress.App.Update(comp.Target);
                    
                    if (vrc.WasSuccessful)
                    {
                        vrc += EmailAddress.App.Update(comp.Join);
                    }

                    if (vrc.WasSuccessful) scope.Complete();
                }
                return vrc;

            }

            /// <summary>
            /// Builds the composite query, restricts it to the given parent, then applies the
            /// modifier's filters and paging with the same context. The context is disposed when
            /// the method returns, so the result comes back already materialized.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = EmailAddress.NewDataContext)
                {
                    var qry = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return qry.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Pairs search_query rows with rows that share the same EmailAddressID and projects
            /// each pair into a Composite. Every field, including the lookup titles, is copied from
            /// the first row of the pair.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                return from obj in search_query(ctx, modifier)
                       join t in search_query(ctx, modifier) on obj.EmailAddressID equals t.EmailAddressID
                       select new Composite
                       {
                           EmailAddressID = obj.EmailAddressID,
                           ParentID = obj.ParentID,
                           ParentSystemClassID = obj.ParentSystemClassID,
                           Email = obj.Email,
                           Default = obj.Default,
                           EmailTypeID = obj.EmailTypeID,
                           IsEmergency = obj.IsEmergency,
                           DoNotPublish = obj.DoNotPublish,
                           DoNotEmail = obj.DoNotEmail,
                           Created = obj.Created,
                           CreatedBy = obj.CreatedBy,
                           Modified = obj.Modified,
                           ModifiedBy = obj.ModifiedBy,
                           OldEmailAddressID = obj.OldEmailAddressID,
                           EmailTypeTitle = obj.EmailTypeTitle,
                           ParentSystemClassTitle = obj.ParentSystemClassTitle,
                           ParentTitle = obj.ParentTitle
                       };
            }

            /// <summary>
            /// Looks up one composite by address id and parent, both given as column filters. It
            /// returns null when nothing matches.
            /// </summary>
            public static Composite Get(Guid EmailAddressID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("EmailAddressID", "System.Guid", EmailAddressID.ToString()));
                using (PlatformDataContext ctx = EmailAddress.NewDataContext)
                {
                    var qry = search_query_composite(ctx, modifier).Select(s => s);
                    return qry.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds an unsaved target/join pair. The join is created with the parent fields and
            /// then takes the target's generated EmailAddressID, so both halves refer to the same
            /// address.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                EmailAddress target = EmailAddress.App.New();
                EmailAddress join = New(ParentID, ParentSystemClassID);
                join.EmailAddressID = target.EmailAddressID;
                Composite comp = new Composite(target, join);
                return comp;
            }

            /// <summary>
            /// Same as the two-argument overload. If an ExpandsTrait can be created on the target,
            /// the dictionary it expands from From is then copied onto the composite's properties.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                Composite comp = NewComposite(ParentID, ParentSystemClassID);
                ExpandsTrait expands = TraitAttribute.CreateOn<ExpandsTrait, EmailAddress>(comp.Target);
                if (expands != null) Extension.ApplyDictionary(comp, expands.Expand(From));
                return comp;
            }

            /// <summary>
            /// Splits a composite into two fresh records by copying its properties onto each, then
            /// saves the target followed by the join in one transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    EmailAddress target = new EmailAddress();
                    Extension.CopyProperties(target, obj);
                    EmailAddress join = new EmailAddress();
                    Extension.CopyProperties(join, obj);

                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    try
                    {
                        // A FoundSimilar exception means the save met an existing similar record.
                        // In that case vrc stays successful, and the join is pointed at that
                        // record's EmailAddressID so the parent links to it instead of a
                        // duplicate.
                        vrc += EmailAddress.App.Update(target);
                    }
                    catch (FoundSimilar ex)
                    {
                        // link to the already existing address
                        join.EmailAddressID = Extension.GetValue<Guid>(ex.SimilarObject, "EmailAddressID");
                    }
                    if (vrc.WasSuccessful) vrc += EmailAddress.App.Update(join);
                    if (vrc.WasSuccessful) scope.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Adds an EmailAddressTitle selection equal to Email, the value shown in the
            /// Full.EmailAddressTitle property.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_EmailAddress, object>>> AdditionalSelections(DataContext Context)
            {
                var selections = new Dictionary<string, Expression<Func<tw_EmailAddress, object>>>();
                selections.Add("EmailAddressTitle", x => x.Email);
                return selections;
            }
            
            // moves the email addresses of one parent to another parent
            public static ValidationResultCollection Move(Guid  SourceParentID, Guid TargetParentID, int TargetParentSystemClassID)
            {
                // Both parent ids must be non-empty GUIDs before any row is read.
                ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(SourceParentID, "SourceParentID", "Move", true);
                ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(TargetParentID, "TargetParentID", "Move", true);

                var vrc = ValidationResultCollection.Success;
                // get source parent records
                PagedResult<EmailAddress.Full> srcAddresses = EmailAddress.App.GetByParentID(SourceParentID, null);
                // When the source parent has no rows, vrc is still the initial Success and nothing
                // is written.
                if ( srcAddresses != null &&  srcAddresses.Count > 0) {
                    
                    // pre-fetch target parent records
                    // we will use these to cross-index by join key
                    // in each object
                    PagedResult<EmailAddress.Full> targetAddresses = EmailAddress.App.GetByParentID(TargetParentID, null);
                    // The target's existing default is looked up once. If one exists, moved rows
                    // must drop their own Default flag so the target keeps a single default.
                    EmailAddress.Full targetDefault = (targetAddresses == null) ? null : targetAddresses.Where(x => x.Default == true).FirstOrDefault();

                    // Each source row is either moved or deleted. Results are added to vrc without
                    // stopping, so later rows are still attempted after a failure. No transaction
                    // scope wraps this loop.
                    foreach (EmailAddress.Full join in srcAddresses)
                    {
                        // we only have to search email here
                        EmailAddress.Full check = targetAddresses == null  ? null :
                            targetAddresses.Where(x => x.Email.ToLower() == join.Email.ToLower()).FirstOrDefault();
                        if (check == null)
                        {
                            // the target does not have this address association yet. Move it. 
                            // With everybody except the default address (they are not allowed to have more than one!)
                            if (targetDefault != null) join.Default = false;
                            join.ParentID = TargetParentID;
                            join.ParentSystemClassID = TargetParentSystemClassID;
                            vrc += EmailAddress.App.Update(join);
                        }
                        else
                        {
                            // target has the same value, no need to move this one, just delete
                            vrc += EmailAddress.App.Delete(join, true);
                        }
                    }
                }
                return vrc;
            }

            // ensures that the specified email address is added for the ParentSystemClassID and ParentID
            public static ValidationResultCollection AddTo(string EmailAddressText, Guid ParentID, int ParentSystemClassID, bool MakeDefault)
            {
                return AddTo(EmailAddressText, ParentID, ParentSystemClassID, MakeDefault, null );
            }

            /// <summary>
            /// Ensures that the text is linked to the parent through a case-insensitive lookup. For
            /// an existing row it can only turn Default on; it never turns Default off. When no row
            /// exists it creates a new address row with the given flag.
            /// </summary>
            public static ValidationResultCollection AddTo(string EmailAddressText, Guid ParentID, int ParentSystemClassID, bool MakeDefault, Guid? EmailTypeID)
            {
                var exists = Get(ParentID, ParentSystemClassID, EmailAddressText);
                if (exists != null)
                {
                    if (MakeDefault)
                    {
                        // make the existing address the default
                        exists.Default = true;
                        return EmailAddress.App.Update(exists);
                    }
                    else
                    {
                        // is already in there as not the default, nothing to do
                        return ValidationResultCollection.Success;
                    }
                }
                else
                {
                    // With no type supplied, EmailType.App.GetDefault() provides the type id for
                    // the new row.
                    if (!EmailTypeID.HasValue)
                    {
                        var defaultType = EmailType.App.GetDefault();
                        EmailTypeID = defaultType.EmailTypeID;
                    }

                    EmailAddress emailAddress = EmailAddress.App.New();
                    emailAddress.EmailTypeID = EmailTypeID.Value;
                    emailAddress.Email = EmailAddressText;
                    emailAddress.ParentID = ParentID;
                    emailAddress.ParentSystemClassID = ParentSystemClassID;
                    emailAddress.Default = MakeDefault;

                    return EmailAddress.App.Update(emailAddress);
                }
            }
         
            // Get an existing EmailAddress assigned to the ParentSystemClassID and ParentID given.
            // Returns null if not found.
            public static EmailAddress.Full Get(Guid ParentID, int ParentSystemClassID, string EmailAddressText)
            {
                // Null or empty text returns null without touching the database.
                if (string.IsNullOrEmpty(EmailAddressText)) return null;

                // The parameter is lowercased here and the column inside the query, so the
                // comparison ignores case on both sides.
                EmailAddressText = EmailAddressText.ToLower();

                using (PlatformDataContext ctx = NewDataContext)
                {
                    return
                        App.search_query(ctx, null)
                        .Where(x => x.ParentID == ParentID)
                        .Where(x => x.ParentSystemClassID == ParentSystemClassID)
                        .Where(x => x.Email.ToLower() == EmailAddressText)
                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// Returns every row, under any parent, whose Email equals the text exactly as the
            /// query compares it. The list is empty when nothing matches.
            /// </summary>
            public static List<EmailAddress.Full> Get(string email)
            {                         
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var filteredList = App.search_query(ctx, null).Where(e => e.Email == email);
                    return filteredList.ToList();
                }
            }

            /// <summary>
            /// Returns true when any row with this exact email text has DoNotEmail set, and passes
            /// that row out as violation. Empty text or no matching rows gives false with violation
            /// set to null.
            /// </summary>
            public static bool NeverEmail(string EmailAddressNoTitle, out Full violation)
            {
                violation = null;
                if (!string.IsNullOrEmpty(EmailAddressNoTitle))
                {
                    var records = Get(EmailAddressNoTitle);
                    if (records != null && records.Count>0)
                    {
                        violation = records.Where(x => x.DoNotEmail == true).FirstOrDefault();
                        return violation != null;
                    }
                }
                return false;
            }

            //This is called from MyAccount (txtEmail_Changed), and the id's for the Person or Company must be determined apart from just the Primary
            public static ValidationResultCollection UpdateFromMyAccount(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // The record is read before the update so the alert can compare the old value with
                // the new one. It is null when the id does not exist yet.
                var address = App.Get(PrimaryKeyID);
                if (Changes.ContainsKey("FastString")) Changes["Email"] = Changes["FastString"];

                //Added ->
                int childSystemClassId = Changes.GetValueOr<int>("ParentSystemClassID", 0);
                Guid? parentID = Changes.GetValueOr<Guid?>("ParentID", null);
                if (childSystemClassId == 0 && parentID != null)
                {
                    //Lets find the ParentSystemClassID and set it
                    var person = Person.App.Get(parentID.Value);
                    if (person != null)
                    {
                        childSystemClassId = person.GetSystemClassId();
                    }
                    else
                    {
                        var company = Company.App.Get(parentID.Value);
                        if (company != null)
                        {
                            childSystemClassId = company.GetSystemClassId();
                        }
                    }
                    Changes["ParentSystemClassID"] = childSystemClassId;
                }
                //<-Added

                var retval = EmailAddress.App.Update(PrimaryKeyID, Changes);
                if (retval.WasSuccessful)
                {
                    var changedAddress = App.Get(PrimaryKeyID);
                    // An existing old record sends alerts with the flag false and both versions.
                    // Otherwise the flag is true and no old record is passed.
                    if (address != null)
                        MyAccountEmailAddressChangeAlert.SendUpdateAlerts(false, changedAddress, address);
                    else
                        MyAccountEmailAddressChangeAlert.SendUpdateAlerts(true, changedAddress, null);
                }
                return retval;
            }
        }

        /// <summary>
        /// Pick list of email addresses that uses the ID as the item value and the Email text as
        /// the label.
        /// </summary>
        public class EmailAddressPickList : PickList
        {
        
            /// <summary>
            /// The key is read as a ParameterDictionary, and any other type is treated as an empty
            /// one. An EmailAddressID entry narrows the search, and results are sorted by Email.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Email");

                PagedResult<Full> list = null;
                bool doWork = true;

                ParameterDictionary parms = (key as ParameterDictionary) ?? new ParameterDictionary();

                // where clauses
                if (parms != null && parms.ContainsKey("EmailAddressID"))
                {
                    object whereVal = parms["EmailAddressID"];
                    
                    if (whereVal != null) modifier.AddSearch("EmailAddressID", whereVal.ToString());
                }   
                
                // run the search
                if (doWork) list = EmailAddress.App.Search(modifier);

                // An empty result still yields one placeholder item whose value is null, so the
                // list is never empty.
                if (list == null || list.TotalRecords == 0)
                {
                    return new List<PickListItem>
                    {
                        new PickListItem("None to display", null)
                    };
                }
                else
                {

                    foreach (var item in list)
                    {
                        items.Add(new PickListItem(Convert.ToString(item.Email), Convert.ToString(item.EmailAddressID)));
                    }

                }
                return items;
            }

            /// <summary>
            /// Always reports EmailAddress. Values assigned to the setter are ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(EmailAddress);
                }
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(EmailAddressView);
                }
            }
        }

        public class SystemFilters
        {
            
        }

        /// <summary>
        /// Accepts an empty Email here, leaving that case to the IsRequired attribute. Other text
        /// is trimmed and must parse as a MailAddress whose Address equals the trimmed text.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                var ret = ValidationResultCollection.Success;
                var email = This as EmailAddress;
                if (!String.IsNullOrEmpty(email.Email))
                {
                    try
                    {

                        var val = email.Email.Trim();
                        var addr = new System.Net.Mail.MailAddress(val);
                        // The equality test rejects input that parses but is not a bare address.
                        // For example, a display name followed by an address in angle brackets
                        // parses, but its Address is only the bracketed part, so the two differ.
                        if (addr.Address != val)
                        {
                            ret.AddResult("Email", "The email address is not valid.");
                        }
                    }
                    catch
                    {
                        ret.AddResult("Email", "The email address is not valid.");
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Delete guard run before an EmailAddress is removed. It adds a blocking Exception result
        /// when any Employee references this address id.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {

                ValidationResultCollection vrc = ValidationResultCollection.Success;

                var obj = to_delete as EmailAddress;
                // Objects that are not EmailAddress pass through with success.
                if (obj == null) return vrc;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {

                    // If a record is not eligible for delete, please report BLOCKED CHILD RECORDS
                    // in ValidationResults as an Exception.

                    var cascadeConfirmation = "";

                    // Any employee count above zero produces an Exception result that makes vrc
                    // unsuccessful, so the delete is reported as blocked.
                    PagedResult<Employee.Full> emps = Employee.App.GetByEmailAddressID(obj.EmailAddressID, null);
                    if (emps != null && emps.TotalRecords > 0)
                    {
                        vrc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Employees are using this Email Address", emps.TotalRecords));
                    }

                    // show the confirmation warning
                    if (!String.IsNullOrEmpty(cascadeConfirmation) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.RequestConfirm, Message = "Are you sure you want to delete this record?<br/><br/>" + cascadeConfirmation });

                    if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                };
            }
        }

        #region properties
        /// <summary>
        /// Primary key, filled with a new GUID on creation. The link-row methods above overwrite it
        /// so that several parents can share one address id.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Email Address Temp")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EmailAddressID { get; set; }
        /// <summary>
        /// Together with ParentSystemClassID, identifies the owning parent record.
        /// </summary>
        [IsRequired]
        [NiceName("Parent"), Sortable]
        [DataField, DoNotEncode]
        public Guid ParentID { get; set; }
        [IsRequired]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Fastchange)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [NiceName("Type of Parent"), Sortable]
        [DataField, DoNotEncode]
        
        public int ParentSystemClassID { get; set; }
        /// <summary>
        /// UniqueValue ties Email uniqueness to ParentID. New records start with an empty string,
        /// which Validates accepts and IsRequired then checks.
        /// </summary>
        [IsRequired]
        [NiceName("Email Address"), Sortable]
        [DataField, DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        [UniqueValue(UniqueOnPropertyName="ParentID")]
        public string Email { get; set; }
        /// <summary>
        /// Only one row per parent is meant to hold true. Move and HasDefaultTrait rely on this
        /// flag.
        /// </summary>
        [IsRequired]
        [NiceName("Default"), Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }
        /// <summary>
        /// New records take the type's default key. The string AddTo overloads set it explicitly.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.DefaultKey)]
        [PicklistField(PicklistName = typeof(EmailType.EmailTypePickList), Mode = PicklistMode.Fastchange)]
        [ForeignKey(typeof(EmailType), "Title", "EmailTypeTitle", "Email Type")]
        [NiceName("Email Type"), Sortable]
        [DataField, DoNotEncode]
        public Guid EmailTypeID { get; set; }
        [IsRequired]
        [NiceName("Is Emergency"), Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsEmergency { get; set; }
        [IsRequired]
        [NiceName("Do Not Publish"), Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool DoNotPublish { get; set; }
        /// <summary>
        /// Checked by NeverEmail to decide whether an address must not be mailed.
        /// </summary>
        [IsRequired]
        [NiceName("Do Not Email"), Sortable]
        [DataField, DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool DoNotEmail { get; set; }
        [IsRequired]
        [NiceName("Created"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        [NiceName("Created By"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable]
        [DataField, DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Starts as a new GUID on every new record.
        /// </summary>
        [IsRequired]
        [NiceName("Old Email Address"), Sortable]
        [DataField, DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        
        public Guid OldEmailAddressID { get; set; }

        #endregion

        #region constructors     

        public EmailAddress() : base() { }
        public EmailAddress(tw_EmailAddress obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 allows a single command up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext. Each access returns a new
        /// context that the caller owns and must dispose, as the using blocks above do.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new EmailAddress().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        #region IFilterable

        /// <summary>
        /// Counts rows that match a saved filter: the id is placed in a modifier's FilterID, and
        /// the count runs after Apply.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                return App.search_query(ctx, modifier)
                    .Apply(ctx, modifier)
                    .Count();
            }
        }

        #endregion

        /// <summary>
        /// Always throws, so callers must not ask this type for a system class id.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type EmailAddress does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "EmailAddress"; }
        }

        #region composite class

        /// <summary>
        /// An address paired with its link row. Target and Join are the two records, and the
        /// flattened properties from Full hold the shared values, including lookup titles.
        /// </summary>
        [XmlType("EmailAddressComposite", Namespace = "https://www.vendor.example/schemas/EmailAddressComposite")]
        public class Composite : Full, IComposite<EmailAddress, EmailAddress>
        {
            public Composite()
            {
                
            }
            /// <summary>
            /// Copies values from both table rows onto this object through ApplicationCommon.Apply,
            /// then wraps each row as an EmailAddress.
            /// </summary>
            public Composite(tw_EmailAddress obj, tw_EmailAddress join)
            {
                ApplicationCommon.Apply(this, new[] { obj, join });
                this.Target = new EmailAddress(obj);
                this.Join = new EmailAddress(join);
            }
            /// <summary>
            /// Same as the table-row constructor, but keeps the given objects as Target and Join
            /// instead of wrapping rows.
            /// </summary>
            public Composite(EmailAddress obj, EmailAddress join)
            {
                ApplicationCommon.Apply(this, new[] { obj, join });
                this.Target = obj;
                this.Join = join;
            }
            public EmailAddress Target { get; set; }
            public EmailAddress Join { get; set; }

            public string EmailTypeTitle { get; set; }

            public string ParentSystemClassTitle { get; set; }

            public string ParentTitle { get; set; }
        }

        #endregion

        #region full class

        /// <summary>
        /// EmailAddress extended with lookup titles: the type and parent-class titles from the
        /// ForeignKey attributes, the parent's title, and EmailAddressTitle.
        /// </summary>
        [XmlType("EmailAddressFull", Namespace = "https://www.vendor.example/schemas/EmailAddressFull")]
        public class Full : EmailAddress, IExtend<EmailAddress, Full>
        {
            public Full()
                : base()
            {

            }

            /// <summary>
            /// ApplicationCommon.Apply fills this object's properties from the single source
            /// object.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Email Type")]
            public string EmailTypeTitle { get; set; }

            [DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            public string ParentTitle { get; set; }

            /// <summary>
            /// Not marked DataField. It is meant to receive the EmailAddressTitle selection that
            /// App.AdditionalSelections maps to Email.
            /// </summary>
            public string EmailAddressTitle { get; set; }
        }

        #endregion
    }
}
