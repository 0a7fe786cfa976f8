/*
 * Defines a contact record and the static helpers that read and write it. A contact is tied to a
 * parent record through ParentID and ParentSystemClassID, and holds names, phones, emails, an
 * address, a note, and emergency and pick-up flags. Property attributes supply display names,
 * required flags, lengths, picklists and new-record defaults to the shared CRUD base. The nested
 * App class either adds column filters to a QueryModifier and calls the base Search, or runs LINQ
 * queries on a PlatformDataContext that it creates and disposes per call. A person's contacts come
 * from two sources: contacts whose ParentID is the person, and contacts whose ParentID is an
 * address linked to the person in tw_AddressJoins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Text;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Validates and CascadingDelete refer to the nested classes of those names below. OrderedTrait
    /// is given ParentID as its per-parent property name, so it handles Order together with each
    /// contact's parent.
    /// </summary>
    [Contact.Validates]
    [Contact.CascadingDelete]
    [OrderedTrait(OrderPerParentPropertyName="ParentID")]
    public class Contact : GalsanexPlatformObject<Contact, tw_Contact>
    {
        /// <summary>
        /// Primary key, hidden and disabled in forms. Its new-record value comes from a special
        /// NewValue marker rather than a literal. AddTo and NewComposite overwrite it after New
        /// when a specific ID is needed.
        /// </summary>
        [NewValue((NewValue.SpecialValue)(-666666))]
        [PrimaryKey]
        [IsRequired]
        [NiceName("Contact")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ContactID { get; set; }

        /// <summary>
        /// Carries no ForeignKey attribute because it can hold IDs of different record types.
        /// GetForPersonFull joins it to tw_Persons.PersonID in one query and to
        /// tw_Addresses.AddressID in another, and ParentSystemClassID records which kind of parent
        /// it is.
        /// </summary>
        [IsRequired]
        [NiceName("Tied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ParentID { get; set; }

        /// <summary>
        /// System class of the parent record. The ForeignKey attribute exposes SystemClass.Title
        /// under the name ParentSystemClassTitle, which Full and Composite declare.
        /// GetNewFullForPerson fills this from Person.GetSystemClassId().
        /// </summary>
        [IsRequired]
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(
            PicklistName = typeof(SystemClass.SystemClassPickList),
            Mode = PicklistMode.Dynamic)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Optional link to an existing Person. The picklist has search, type-ahead and new entries
        /// turned off, and shows PersonTitle. App.Update(Guid, ParameterDictionary) sets this to
        /// null when it would equal ParentID.
        /// </summary>
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(
            PicklistName = typeof(Person.PersonPickListWithPersonIDSearch),
            FinderEditType = typeof(Views.PersonView.NiceView),
            Mode = PicklistMode.NoSearch,
            TurnOffTypeAhead = true,
            AllowNew = false,
            JITDisplayPropertyName = "PersonTitle",
            FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        public Guid? PersonID { get; set; }

        /// <summary>
        /// FirstName and LastName are the required text fields. Both start as empty strings, and
        /// Find matches them by exact equality.
        /// </summary>
        [NiceName("First Name")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string FirstName { get; set; }

        [NiceName("Last Name")]
        [IsRequired]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string LastName { get; set; }

        /// <summary>
        /// Free text. The picklist allows new entries, so values are not limited to its list. Find
        /// compares it exactly when a Relationship argument is given.
        /// </summary>
        [NiceName("Relation Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [PicklistField(
            PicklistName = typeof(RelativeTypeTextPickList),
            Mode = PicklistMode.Dynamic,
            AllowNew = true)]
        public string RelationType { get; set; }

        /// <summary>
        /// Validates may demand this field or CellPhoneNumber, depending on a client setting.
        /// WorkPhoneNumber does not satisfy that check.
        /// </summary>
        [NiceName("Home Phone Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string HomePhoneNumber { get; set; }

        /// <summary>
        /// The mobile number. It counts toward the phone requirement in Validates, and Find filters
        /// on it through the CellPhone argument.
        /// </summary>
        [NiceName("Cell Phone Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string CellPhoneNumber { get; set; }

        /// <summary>
        /// Never checked by Validates. Find filters on it only when WorkPhone is not null.
        /// </summary>
        [NiceName("Work Phone Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string WorkPhoneNumber { get; set; }

        /// <summary>
        /// A nullable flag that defaults to true on new records. A null value is displayed as
        /// "unknown".
        /// </summary>
        [NiceName("Link Primary Phone Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool? LinkPrimaryPhoneNumber { get; set; }

        /// <summary>
        /// Find compares this exactly when its Email argument is not null. ContactPickList and the
        /// person queries carry it through unchanged.
        /// </summary>
        [NiceName("Email Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Not read by any query in this file, apart from the composite projection, which copies
        /// it.
        /// </summary>
        [NiceName("Secondary Email Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        [NewValue("")]
        public string SecondaryEmailAddress { get; set; }

        /// <summary>
        /// Nullable like LinkPrimaryPhoneNumber. It defaults to true and displays "unknown" when
        /// null.
        /// </summary>
        [NiceName("Link Primary Email Address")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool? LinkPrimaryEmailAddress { get; set; }

        /// <summary>
        /// Allows up to 100 characters, while AddressLine2 and the other address parts allow 50. In
        /// Find, a non-null AddressLine1 turns on the whole address comparison.
        /// </summary>
        [NiceName("Address Line1")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// Contacts under an address parent get their displayed address from Full.Address2 and the
        /// address row, not from this field.
        /// </summary>
        [NiceName("Address Line2")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string AddressLine2 { get; set; }

        /// <summary>
        /// Find compares City only inside the AddressLine1 group, so a City argument has no effect
        /// when AddressLine1 is null.
        /// </summary>
        [NiceName("City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string City { get; set; }

        /// <summary>
        /// The picklist is dynamic on CountryCode, so the offered regions follow the country
        /// already entered on the record.
        /// </summary>
        [NiceName("Region")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [PicklistField(
            PicklistName = typeof(WorldRegionPickList),
            Mode = PicklistMode.Dynamic,
            DynamicPropertyName = "CountryCode")]
        public string Region { get; set; }

        /// <summary>
        /// Like City and Region, this is compared in Find only when AddressLine1 is given.
        /// </summary>
        [NiceName("Postal Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string PostalCode { get; set; }

        /// <summary>
        /// Has no NewValue attribute. App.ApplyAdditionalNewValues fills it from the company
        /// country setting when one is configured.
        /// </summary>
        [NiceName("Country Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [WorldCountryPickList]
        public string CountryCode { get; set; }

        /// <summary>
        /// A text area with no StringLength attribute, unlike the other text fields. It starts
        /// empty.
        /// </summary>
        [NiceName("Note")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Note { get; set; }

        /// <summary>
        /// Required and non-nullable, defaulting to true. Its display strings are HTML spans that
        /// colour Yes green and No red.
        /// </summary>
        [IsRequired]
        [NiceName("Is Emergency")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay(
            "<span style=\"color:Green\">Yes</span>",
            "<span style=\"color:Red;\">No</span>", "unknown")]
        public bool IsEmergency { get; set; }

        /// <summary>
        /// Required and defaulting to true. GetCanPickUpContactsByPersonID keeps only rows where
        /// this is true.
        /// </summary>
        [IsRequired]
        [NiceName("Can Pick Up")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        public bool CanPickup { get; set; }

        /// <summary>
        /// Sort key used by GetForPersonFull and GetCanPickUpContactsByPersonID when the caller's
        /// modifier has no sorts.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// <summary>
        /// Created timestamp, disabled in forms. Its default comes from the same special marker
        /// that Modified uses.
        /// </summary>
        [NewValue((NewValue.SpecialValue)(-666665))]
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable. A record can be saved without a creator ID.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Last-change timestamp. It is disabled in forms and shares Created's special default
        /// marker.
        /// </summary>
        [NewValue((NewValue.SpecialValue)(-666665))]
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Nullable. No code in this file sets it.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Needed by NewDataContext and UpdateComposite, which create blank instances before
        /// filling them.
        /// </summary>
        public Contact()
        {
        }

        /// <summary>
        /// Wraps a tw_Contact row. GetForPersonByParentIDAndAddress and Find use it inside their
        /// LINQ projections.
        /// </summary>
        public Contact(tw_Contact obj) : base(obj) { }

        /// <summary>
        /// Each call builds a new PlatformDataContext on the connection string, and the caller owns
        /// and disposes it. CommandTimeout is in seconds, so 36000 allows a command to run for up
        /// to 10 hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Hides the base member. It creates a blank Contact only to reach the instance
        /// GetDataContext, so every access returns a fresh context that App methods wrap in using
        /// blocks.
        /// </summary>
        protected static new PlatformDataContext NewDataContext
        {
            get
            {
                return new Contact().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// GetNewFullForPerson shows the same kind of ID, taken from Person, being stored in a
        /// contact's ParentSystemClassID.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 250; //tw_Contact
        }

        public override string SecurableName
        {
            get
            {
                return "Contact";
            }
        }

        #region App

        /// <summary>
        /// The generic arguments bind the entity, its table row, the Full view, the Guid key type
        /// and App itself. The static methods here call the base Search, New, Get, GetFull, Update
        /// and Delete.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Contact, tw_Contact, Contact.Full, Guid, Contact.App>
        {
            /// <summary>
            /// Adds the filter to the caller's modifier object itself rather than to a copy.
            /// Passing the same modifier again therefore stacks another filter on it.
            /// </summary>
            public static PagedResult<Contact.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).FullName, ParentSystemClassID.ToString()));
                PagedResult<Contact.Full> result = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.Search(modifier);
                return result;
            }

            /// <summary>
            /// Passes the value through the ParameterDictionary given to New, so it is applied
            /// while the new record is built. Nothing is saved.
            /// </summary>
            public static Contact NewWithParentSystemClassID(int ParentSystemClassID)
            {
                Contact result = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.New(
                new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return result;
            }

            /// <summary>
            /// Like GetByParentSystemClassID, but filters on PersonID, written in the Guid's string
            /// form.
            /// </summary>
            public static PagedResult<Contact.Full> GetByPersonID(System.Guid PersonID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", typeof(Guid).FullName, PersonID.ToString()));
                PagedResult<Contact.Full> result = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.Search(modifier);
                return result;
            }

            /// <summary>
            /// Creates an unsaved contact with PersonID filled in from the parameter dictionary.
            /// </summary>
            public static Contact NewWithPersonID(System.Guid PersonID)
            {
                Contact result = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.New(
                new ParameterDictionary().AddTo("PersonID", PersonID));
                return result;
            }

            /// <summary>
            /// Sets both parent fields after the base New has applied its defaults, so these values
            /// win over the defaults. The result is not saved.
            /// </summary>
            public static Contact New(System.Guid ParentID, int ParentSystemClassID)
            {
                Contact val = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.New();
                val.ParentID = ParentID;
                val.ParentSystemClassID = ParentSystemClassID;
                return val;
            }

            /// <summary>
            /// Used by AddTo and DeleteByParentID. It mutates a passed modifier the same way the
            /// other GetBy methods do.
            /// </summary>
            public static PagedResult<Contact.Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
                PagedResult<Contact.Full> result = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.Search(modifier);
                return result;
            }

            /// <summary>
            /// Adds the contact to the parent only when it is not already there. For example,
            /// calling AddTo twice with the same IDs saves a record the first time; the second time
            /// it finds the ContactID among the parent's contacts and returns Success without
            /// writing.
            /// </summary>
            public static ValidationResultCollection AddTo(System.Guid ContactID, System.Guid ParentID, int ParentSystemClassID)
            {
                bool FoundContactID = false;
                PagedResult<Contact.Full> pr = GetByParentID(ParentID, null);
                if (pr != null && pr.TotalRecords > 0)
                {
                    foreach (Contact.Full existing in pr)
                    {
                        if (existing.ContactID == ContactID)
                        {
                            FoundContactID = true;
                            break; //Its already added to the parent just return
                        }
                    }
                }

                if (!FoundContactID)
                {
                    // The new record only has the parent fields and defaults, plus the ContactID
                    // set below, before Update saves it.
                    Contact contact = Contact.App.New(ParentID, ParentSystemClassID);
                    //Since we are using admin auto number, set it back to what we just added
                    contact.ContactID = ContactID;
                    return Contact.App.Update(contact);
                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every contact under the parent, adding up the results and stopping at the
            /// first failed delete. The transaction completes only when all deletes succeeded, so
            /// one failure rolls back the deletes done before it.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(System.Guid ParentID)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    PagedResult<Contact.Full> pr = GetByParentID(ParentID, null);
                    if (pr != null)
                    {
                        foreach (Contact.Full contact in pr)
                        {
                            // Passes true for the Confirmed flag on every delete.
                            ValidationResultCollection validationResults = Contact.App.Delete(contact, true);
                            result += validationResults;
                            if (!validationResults.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    // When the scope is left without Complete, disposing it at the end of the
                    // using block rolls the work back.
                    if (result.WasSuccessful)
                        tx.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Saves Target and then Join in one read-committed transaction. Join is skipped if
            /// Target fails, and nothing is committed unless both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Contact.Composite comp)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    result += Contact.App.Update(comp.Target);
                    if (result.WasSuccessful)
                    {
                        result += Contact.App.Update(comp.Join);
                    }
                    if (result.WasSuccessful)
                        tx.Complete();
                }
                return result;
            }

            /// <summary>
            /// Narrows the composite query to one parent. Apply then adds the modifier's filters,
            /// sorts and paging, all while the context is still open.
            /// </summary>
            public static PagedResult<Contact.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Contact.Composite> query = search_query_composite(ctx, modifier)
                    .Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Both sides come from the same search query and the same modifier, so each contact
            /// row joins to itself on ContactID. The projection copies every contact field and the
            /// three display titles from the left side into a Composite.
            /// </summary>
            public static IQueryable<Contact.Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                IQueryable<Contact.Full> source = Contact.App.search_query(ctx, modifier);
                IQueryable<Contact.Full> target = Contact.App.search_query(ctx, modifier);
                IQueryable<Contact.Composite> query = source.Join(target,
                    obj => obj.ContactID,
                    t => t.ContactID,
                    ((obj, t) => new Composite
                        {
                            ContactID = obj.ContactID,
                            ParentID = obj.ParentID,
                            ParentSystemClassID = obj.ParentSystemClassID,
                            PersonID = obj.PersonID,
                            FirstName = obj.FirstName,
                            LastName = obj.LastName,
                            RelationType = obj.RelationType,
                            HomePhoneNumber = obj.HomePhoneNumber,
                            CellPhoneNumber = obj.CellPhoneNumber,
                            WorkPhoneNumber = obj.WorkPhoneNumber,
                            LinkPrimaryPhoneNumber = obj.LinkPrimaryPhoneNumber,
                            EmailAddress = obj.EmailAddress,
                            SecondaryEmailAddress = obj.SecondaryEmailAddress,
                            LinkPrimaryEmailAddress = obj.LinkPrimaryEmailAddress,
                            AddressLine1 = obj.AddressLine1,
                            AddressLine2 = obj.AddressLine2,
                            City = obj.City,
                            Region = obj.Region,
                            PostalCode = obj.PostalCode,
                            CountryCode = obj.CountryCode,
                            Note = obj.Note,
                            IsEmergency = obj.IsEmergency,
                            CanPickup = obj.CanPickup,
                            Order = obj.Order,
                            Created = obj.Created,
                            CreatedBy = obj.CreatedBy,
                            Modified = obj.Modified,
                            ModifiedBy = obj.ModifiedBy,
                            ParentSystemClassTitle = obj.ParentSystemClassTitle,
                            PersonTitle = obj.PersonTitle,
                            ParentTitle = obj.ParentTitle,

                        }));
                return query;
            }

            /// <summary>
            /// Both IDs are added to the modifier as column filters, which the search query and
            /// Apply use. FirstOrDefault returns null when no contact matches both IDs.
            /// </summary>
            public static Contact.Composite Get(Guid ContactID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("ContactID", typeof(Guid).FullName, ContactID.ToString()));
                using (PlatformDataContext ctx = NewDataContext)
                {
                    IQueryable<Contact.Composite> query = search_query_composite(ctx, modifier).Select(s => s);
                    return query.Apply(ctx, modifier).FirstOrDefault<Contact.Composite>();
                }
            }

            /// <summary>
            /// Builds two unsaved contacts: a target with defaults, and a join carrying the parent
            /// fields. The join takes the target's ContactID, so both halves of the composite refer
            /// to the same ID.
            /// </summary>
            public static Contact.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Contact target = Contact.App.New();
                Contact join = Contact.App.New(ParentID, ParentSystemClassID);
                join.ContactID = target.ContactID;
                Contact.Composite result = new Contact.Composite(target, join);
                return result;
            }

            /// <summary>
            /// If Contact carries an ExpandsTrait, the dictionary returned by Expand(From) is
            /// applied onto the composite. Otherwise the plain composite from the two-argument
            /// overload is returned.
            /// </summary>
            public static Contact.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                Contact.Composite result = Contact.App.NewComposite(ParentID, ParentSystemClassID);
                //Expand the object
                ExpandsTrait et = TraitAttribute.CreateOn<ExpandsTrait, Contact>(result.Target);
                if (et != null)
                    result.ApplyDictionary(et.Expand(From));
                return result;
            }

            /// <summary>
            /// Copies the composite's values into two new Contact instances and saves them in order
            /// inside one transaction. If saving the target throws FoundSimilar, the target is not
            /// saved and the join is pointed at the similar record's ContactID instead.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Contact.Composite obj)
            {
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    Contact target = new Contact();
                    target.CopyProperties(obj);
                    Contact join = new Contact();
                    join.CopyProperties(obj);
                    ValidationResultCollection result = ValidationResultCollection.Success;
                    try
                    {
                        result += Contact.App.Update(target);
                    }
                    catch (FoundSimilar fs)
                    {
                        // The result is left unchanged here, so the join save below still runs and
                        // links to the existing record.
                        join.ContactID = fs.SimilarObject.GetValue<Guid>("ContactID");
                    }
                    if (result.WasSuccessful)
                        result += Contact.App.Update(join);
                    if (result.WasSuccessful)
                        tx.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Reads the company country client setting and falls back to "US" when it is null or
            /// empty. For example, an unset setting gives CountryCode "US", and a setting of "CA"
            /// gives "CA".
            /// </summary>
            public static Contact ApplyAdditionalNewValues(Contact contact)
            {
                string CountryCode = ClientSettingBase<string, Platform.Application.ClientSettings.CompanyCountry>.GetValue();
                if (String.IsNullOrEmpty(CountryCode))
                    CountryCode = "US";
                contact.CountryCode = CountryCode;
                return contact;
            }
            /// <summary>
            /// Returns a list of contacts where the ParentID exists in an AddressJoin belonging to the passed PersonID
            /// </summary>
            /// <param name="PersonID"></param>
            /// <returns></returns>
            public static List<Contact> GetForPersonByParentIDAndAddress(Guid PersonID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Matches contacts whose ParentID is the person, or is an AddressID that
                    // tw_AddressJoins links to the person. The inner query is part of the same
                    // LINQ to SQL expression, so both conditions run as one database query.
                    var results = from c in ctx.tw_Contacts
                                  where
                                      c.ParentID == PersonID
                                  || (from aj in ctx.tw_AddressJoins
                                            where
                                                aj.ParentID == PersonID

                                      select aj.AddressID).Contains(c.ParentID)
                                  select new Contact(c);

                    // ToList reads every row before the using block disposes the context.
                    return results.ToList<Contact>();
                }
            }

            /// <summary>
            /// Hides the base Update. ParentID and PersonID are taken from Changes when present,
            /// otherwise from the stored contact, or null if none exists. For example, Changes with
            /// ParentID A and PersonID A make PersonID null. For a contact not yet stored, an
            /// ExistingPersonID of B becomes PersonID B.
            /// </summary>
            public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                Contact contact = Contact.App.Get(PrimaryKeyID);

                Guid? NewParentId = Changes.GetValueOr<Guid?>("ParentID", (contact == null ? (Guid?)null : contact.ParentID));
                Guid? PersonId = Changes.GetValueOr<Guid?>("PersonID", (contact == null ? (Guid?)null : contact.PersonID));

                if (NewParentId.HasValue && NewParentId == PersonId && Changes != null)
                    Changes["PersonID"] = null;

                // This step runs after the equality check above, so a PersonID set from
                // ExistingPersonID is not compared with ParentID again.
                var existingPersonId = Changes.GetValueOr<Guid?>("ExistingPersonID", null);

                if (existingPersonId.HasValue && contact == null && Changes != null)
                {
                    Changes["PersonID"] = existingPersonId.Value;
                }

                ValidationResultCollection result = GalsanexCrudApplicationLogic<Contact, tw_Contact, Contact.Full, Guid, Contact.App>.Update(PrimaryKeyID, Changes);
                return result;
            }

            public static List<Contact> Find(Guid ParentID, string FirstName, string LastName, 
                                            string Relationship, string Email, string CellPhone, string HomePhone, string WorkPhone, 
                                            string AddressLine1, string AddressLine2, string City, string Region, string PostalCode, string CountryCode
                )
            {
                // Returns null, not an empty list, when no parent is given.
                if (ParentID == Guid.Empty) return null;

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // FirstName, LastName and ParentID always have to match exactly. Each other
                    // argument filters only when it is not null: Relationship "Aunt" keeps only
                    // contacts whose RelationType is exactly "Aunt". A non-null AddressLine1 also
                    // requires City, Region and PostalCode to equal the arguments.
                    var results = from c in ctx.tw_Contacts
                                  where c.FirstName == FirstName
                                   && c.LastName == LastName
                                  && (
                                    (Relationship == null || c.RelationType == Relationship)
                                     && (Email == null || c.EmailAddress == Email)
                                     && (CellPhone == null || c.CellPhoneNumber == CellPhone)
                                     && (WorkPhone == null || c.WorkPhoneNumber == WorkPhone)
                                     && (HomePhone == null || c.HomePhoneNumber == HomePhone)
                                     && (AddressLine1 == null || (c.AddressLine1 == AddressLine1 && c.City == City
                                     && c.Region == Region && c.PostalCode == PostalCode))
                                    )
                                && c.ParentID == ParentID

                                  select new Contact(c);

                    return results.ToList<Contact>();
                }
            }

            /// <summary>
            /// ParentID goes into the parameter dictionary only for a non-empty PersonID. When the
            /// person is found, their names and system class ID are copied onto the new unsaved
            /// Full.
            /// </summary>
            public static Contact.Full GetNewFullForPerson(Guid PersonID)
            {
                ParameterDictionary pd = new ParameterDictionary();
                if (PersonID != Guid.Empty) pd["ParentID"] = PersonID;
                Contact.Full c = new Contact.Full(Contact.App.New(pd));
                Person p = Person.App.Get(PersonID);
                if (p != null)
                {
                    c.PersonFirstName = p.Firstname;
                    c.PersonLastName = p.Lastname;
                    c.ParentSystemClassID = p.GetSystemClassId();
                }
                return c;
            }

            /// <summary>
            /// Unions the contacts whose parent is the person with those whose parent is an address
            /// linked to the person. Results are sorted by Order unless the caller supplies sorts.
            /// Each returned row then gets display titles that say which kind of parent it has.
            /// </summary>
            public static PagedResult<Contact.Full> GetForPersonFull(Guid PersonID, QueryModifier modifier = null)
            {
                //pull out contacts for the person
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Direct contacts carry the person's names, and their address fields are set
                    // to empty strings. The two projections assign the same members, so the two
                    // queries can be combined with Union.
                    var fquery1 = from emerg in ctx.tw_Contacts
                                  join person in ctx.tw_Persons on emerg.ParentID equals person.PersonID
                                  where emerg.ParentID == PersonID
                                  select new Contact.Full
                                      {
                                          ContactID = emerg.ContactID,
                                          ParentTitle = person.Lastname,
                                          FirstName = emerg.FirstName,
                                          LastName = emerg.LastName,
                                          WorkPhoneNumber = emerg.WorkPhoneNumber,
                                          CellPhoneNumber = emerg.CellPhoneNumber,
                                          HomePhoneNumber = emerg.HomePhoneNumber,
                                          EmailAddress = emerg.EmailAddress,
                                          Order = emerg.Order,
                                          CanPickup = emerg.CanPickup,
                                         IsEmergency=emerg.IsEmergency,
                                         PersonFirstName=person.Firstname,
                                         PersonLastName=person.Lastname,
                                         ParentSystemClassTitle=person.Lastname,
                                         RelationType=emerg.RelationType,
                                         Address1="",
                                         Address2="",
                                         City="",
                                         Region="",
                                         PostalCode="",
                                         CountryCode=""


                                  };
                    // Contacts under the person's linked addresses carry the address parts, and
                    // their person names are set to null. ParentTitle temporarily holds Address1
                    // until the display loop rewrites it.
                    var fquery2 = from emerg in ctx.tw_Contacts
                                  join addr in ctx.tw_Addresses on emerg.ParentID equals addr.AddressID
                                  where (from x in ctx.tw_AddressJoins
                                            where x.ParentID == PersonID
                                            select x.AddressID).Contains(addr.AddressID)
                                  select new Contact.Full
                                  {
                                      ContactID = emerg.ContactID,
                                      ParentTitle = addr.Address1,
                                      FirstName = emerg.FirstName,
                                      LastName = emerg.LastName,
                                      WorkPhoneNumber = emerg.WorkPhoneNumber,
                                      CellPhoneNumber = emerg.CellPhoneNumber,
                                      HomePhoneNumber = emerg.HomePhoneNumber,
                                      EmailAddress = emerg.EmailAddress,
                                      Order = emerg.Order,
                                      CanPickup = emerg.CanPickup,
                                      IsEmergency = emerg.IsEmergency,
                                      PersonFirstName = null,
                                      PersonLastName = null,
                                      ParentSystemClassTitle=addr.Address1,
                                      RelationType = emerg.RelationType,
                                      Address1 = addr.Address1,
                                      Address2 = addr.Address2,
                                      City = addr.City,
                                      Region = addr.Region,
                                      PostalCode = addr.PostalCode,
                                      CountryCode = addr.CountryCode


                                  };

                    // Union is a set union, so a row produced identically by both queries appears
                    // once.
                    var finalQuery = fquery1.Union(fquery2);

                    // A null modifier is replaced with a new one; otherwise the caller's modifier
                    // gets its Sorts set in place.
                    if (modifier == null || modifier.HasSorts == false)
                    {
                        if (modifier == null) modifier = new QueryModifier();
                        modifier.Sorts = new List<SortBy> { new SortBy { PropertyName = "Order" } };
                    }

                    // The loop below runs over the page returned by Apply, so only those rows get
                    // display titles.
                    var PR = finalQuery.Apply(ctx, modifier);
                    //for display...
                    foreach (Contact.Full c in PR)
                    {
                        // The branch is chosen by PersonFirstName, which only the person query
                        // fills. For Lastname "Lee" and Firstname "Ana", ParentTitle becomes "Lee,
                        // Ana".
                        if (!String.IsNullOrEmpty(c.PersonFirstName))
                        {
                            c.ParentTitle = String.Format("{0}, {1}", c.PersonLastName, c.PersonFirstName);
                            c.ParentSystemClassTitle = "Person";
                        }
                        else
                        {
                            // Address rows get a one-line address from AddressHelper, built from
                            // Address1 (held in ParentTitle) and the other parts.
                            c.ParentTitle = AddressHelper.MakeAddressForReportNoCrLf(c.ParentTitle, c.Address2, c.City, c.Region, c.PostalCode, c.CountryCode);
                            c.ParentSystemClassTitle = "Address";
                        }
                    }

                    return PR;
                }
            }

            /// <summary>
            /// Loads the full record before deleting it, because the delete alert needs its data
            /// afterwards. The alert is sent only when the delete succeeded, and an alert failure
            /// is logged without changing the returned delete result.
            /// </summary>
            public static ValidationResultCollection DeleteForPortal(Guid PrimaryKeyID, bool Confirmed)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;

                Contact.Full c = Contact.App.GetFull(PrimaryKeyID);
                result += Contact.App.Delete(PrimaryKeyID, Confirmed);
                if (result.WasSuccessful)
                {
                    try
                    {
                        ContactUpdateAlert.SendDeleteAlerts(c);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Logs the exception message and stack trace. The surrounding empty
                            // catch means a logging failure is ignored too.
                            SystemLog.App.Quick("Unable to send alert: " + e.Message, e.StackTrace);
                        }
                        catch
                        {
                            //should never happen
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Checks the same two sources as GetForPersonFull, direct person contacts first. Count
            /// runs each query on the database, and the address query runs only when the first
            /// count is zero.
            /// </summary>
            public static Boolean HasContacts(Guid PersonID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var fquery1 = from emerg in ctx.tw_Contacts
                                  join person in ctx.tw_Persons on emerg.ParentID equals person.PersonID
                                  where emerg.ParentID == PersonID
                                  select 1;
                    if (fquery1 != null && fquery1.Count() > 0) return true;

                    var fquery2 = from emerg in ctx.tw_Contacts
                                  join addr in ctx.tw_Addresses on emerg.ParentID equals addr.AddressID
                                  where (from x in ctx.tw_AddressJoins
                                      where x.ParentID == PersonID
                                      select x.AddressID).Contains(addr.AddressID)
                                  select 1;

                    if (fquery2 != null && fquery2.Count() > 0)
                        return true;

                    return false;
                }
            }
            /// <summary>
            /// Returns a list of contacts approved for pick up
            /// where the passed PersonID is the parentID
            /// </summary>
            /// <param name="PersonID"></param>
            /// <returns></returns>
            public static PagedResult<Contact.Full> GetCanPickUpContactsByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                //pull out contacts for the person
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Same projection as the direct-person query in GetForPersonFull, limited to
                    // rows where CanPickup is true.
                    var fquery1 = from emerg in ctx.tw_Contacts
                                  join person in ctx.tw_Persons on emerg.ParentID equals person.PersonID
                                  where emerg.ParentID == PersonID && emerg.CanPickup == true
                                  select new Contact.Full
                                  {
                                      ContactID = emerg.ContactID,
                                      ParentTitle = person.Lastname,
                                      FirstName = emerg.FirstName,
                                      LastName = emerg.LastName,
                                      WorkPhoneNumber = emerg.WorkPhoneNumber,
                                      CellPhoneNumber = emerg.CellPhoneNumber,
                                      HomePhoneNumber = emerg.HomePhoneNumber,
                                      EmailAddress = emerg.EmailAddress,
                                      Order = emerg.Order,
                                      CanPickup = emerg.CanPickup,
                                      IsEmergency = emerg.IsEmergency,
                                      PersonFirstName = person.Firstname,
                                      PersonLastName = person.Lastname,
                                      ParentSystemClassTitle = person.Lastname,
                                      RelationType = emerg.RelationType,
                                      Address1 = "",
                                      Address2 = "",
                                      City = "",
                                      Region = "",
                                      PostalCode = "",
                                      CountryCode = ""
                                  };

                    // Besides the person's own contacts, this also returns pick-up contacts under
                    // addresses linked to the person, which the summary above does not say.
                    var fquery2 = from emerg in ctx.tw_Contacts
                                  join addr in ctx.tw_Addresses on emerg.ParentID equals addr.AddressID
                                  where (from x in ctx.tw_AddressJoins
                                      where x.ParentID == PersonID
                                      select x.AddressID).Contains(addr.AddressID)
                                  && emerg.CanPickup == true
                                  select new Contact.Full
                                  {
                                      ContactID = emerg.ContactID,
                                      ParentTitle = addr.Address1,
                                      FirstName = emerg.FirstName,
                                      LastName = emerg.LastName,
                                      WorkPhoneNumber = emerg.WorkPhoneNumber,
                                      CellPhoneNumber = emerg.CellPhoneNumber,
                                      HomePhoneNumber = emerg.HomePhoneNumber,
                                      EmailAddress = emerg.EmailAddress,
                                      Order = emerg.Order,
                                      CanPickup = emerg.CanPickup,
                                      IsEmergency = emerg.IsEmergency,
                                      PersonFirstName = null,
                                      PersonLastName = null,
                                      ParentSystemClassTitle = addr.Address1,
                                      RelationType = emerg.RelationType,
                                      Address1 = addr.Address1,
                                      Address2 = addr.Address2,
                                      City = addr.City,
                                      Region = addr.Region,
                                      PostalCode = addr.PostalCode,
                                      CountryCode = addr.CountryCode
                                  };

                    // Sorts are set before the union here, while GetForPersonFull sets them after;
                    // the modifier is only used when Apply runs.
                    if (modifier == null || modifier.HasSorts == false)
                    {
                        if (modifier == null) modifier = new QueryModifier();
                        modifier.Sorts = new List<SortBy> { new SortBy { PropertyName = "Order" } };
                    }

                    var finalQuery = fquery1.Union(fquery2);

                    // Display titles are rewritten for the returned page exactly as in
                    // GetForPersonFull.
                    var PR = finalQuery.Apply(ctx, modifier);
                    //for display...
                    foreach (Contact.Full c in PR)
                    {
                        if (!String.IsNullOrEmpty(c.PersonFirstName))
                        {
                            c.ParentTitle = String.Format("{0}, {1}", c.PersonLastName, c.PersonFirstName);
                            c.ParentSystemClassTitle = "Person";
                        }
                        else
                        {
                            c.ParentTitle = AddressHelper.MakeAddressForReportNoCrLf(c.ParentTitle, c.Address2, c.City, c.Region, c.PostalCode, c.CountryCode);
                            c.ParentSystemClassTitle = "Address";
                        }
                    }

                    return PR;
                }
            }
        }

        #endregion

        #region SystemFilters

        /// <summary>
        /// An empty class with no members.
        /// </summary>
        public class SystemFilters
        {
        }

        #endregion

        #region Composite

        /// <summary>
        /// Extends Full with the Target and Join contacts that Update(Composite) and
        /// UpdateComposite save. XmlType gives it its own serialization name and namespace.
        /// </summary>
        [XmlType("ContactComposite", Namespace = "https://www.jalmevo.com/schemas/ContactComposite")]
        public class Composite : Contact.Full, Galsanex.Common.Lib.Application.IComposite<Contact, Contact>
        {
            public Composite() { }
            /// <summary>
            /// ApplicationCommon.Apply fills this object's fields from both rows, then each row is
            /// wrapped in a new Contact.
            /// </summary>
            public Composite(tw_Contact obj, tw_Contact join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = new Contact(obj);
                this.Join = new Contact(join);
            }

            /// <summary>
            /// Stores the instances passed in as Target and Join, rather than copies of them.
            /// </summary>
            public Composite(Contact obj, Contact join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            public Contact Target { get; set; }

            public Contact Join { get; set; }

            /// <summary>
            /// Re-declares ParentSystemClassTitle and PersonTitle, hiding Full's properties of the
            /// same names, without their NiceName and DataField attributes.
            /// </summary>
            public String ParentSystemClassTitle {get;set;}

            public String PersonTitle { get; set; }

        }

        #endregion

        #region Full

        /// <summary>
        /// Contact plus display columns that the queries fill. City, Region, PostalCode and
        /// CountryCode here hide Contact's properties of the same names, so GetForPersonFull writes
        /// and reads these through the Full type.
        /// </summary>
        [XmlType("ContactFull", Namespace = "https://www.jalmevo.com/schemas/ContactFull")]
        public class Full : Contact, IExtend<Contact, Contact.Full>
        {
            public Full() { }

            /// <summary>
            /// ApplicationCommon.Apply copies values from the given object onto this instance.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Filled by the composite projection and by GetForPersonFull, whose display loop
            /// replaces it with "Person" or "Address".
            /// </summary>
            [NiceName("Parent System Class")]
            [DataField]
            public String ParentSystemClassTitle {get;set;}

            [NiceName("Person")]
            [DataField]
            public String PersonTitle { get; set; }

            /// <summary>
            /// Holds the parent's display text. In the person queries the display loop overwrites
            /// it with a name or a formatted address.
            /// </summary>
            [NiceName("Parent")]
            [DataField]
            public String ParentTitle { get; set; }

            [NiceName("Phone Number Type")]
            [DataField]
            public Guid? PublicPhoneNumberTypeID{get;set;}

            /// <summary>
            /// Filled only for contacts whose parent is a person. The display loops test
            /// PersonFirstName to choose the person branch.
            /// </summary>
            public String PersonFirstName { get; set; }

            public String PersonLastName { get; set; }

            /// <summary>
            /// Filled from the address row for contacts under an address. It is an empty string for
            /// person rows and is not read by the display loop.
            /// </summary>
            public String Address1 { get; set; }

            public String Address2 { get; set; }

            public String City { get; set; }

            public String Region { get; set; }

            public String PostalCode { get; set; }

            public String CountryCode { get; set; }
            public String Gender { get; set; }
        }

        #endregion

        #region Validates

        /// <summary>
        /// When the EmergencyContactsRequirePhone setting is on, a contact needs a cell or home
        /// phone number. For example, a contact with only a work phone fails, and the message is
        /// attached to HomePhoneNumber.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                Contact contact = this.This as Contact;
                bool PhoneIsRequired = ClientSettingBase<bool, ClientSettings.EmergencyContactsRequirePhone >.GetValue();
                if (PhoneIsRequired)
                {
                    if (String.IsNullOrEmpty(contact.CellPhoneNumber) && String.IsNullOrEmpty(contact.HomePhoneNumber))
                        result.AddResult("HomePhoneNumber", "Please provide a Home or Cell phone number.");
                }
               
                return result;
            }
        }

        #endregion

        #region CascadingDelete

        /// <summary>
        /// Returns Success unchanged for anything that is not a Contact. Otherwise it adds a
        /// confirmation warning built from the text collected in b, and only when that text is
        /// non-empty.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns the messages in the case of attempted mass deletion
            /// </summary>
            /// <param name="to_delete"></param>
            /// <param name="Confirmed"></param>
            /// <param name="ctx"></param>
            /// <returns></returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection validationResultCollection = ValidationResultCollection.Success;
                Contact contact = to_delete as Contact;
                if (contact == null) return validationResultCollection;
                StringBuilder b = new StringBuilder();
                using (TransactionScope tx = TransactionHelper.NewReadCommitted())
                {
                    string s = b.ToString();
                    if (!String.IsNullOrEmpty(s) && validationResultCollection.WasSuccessful)
                        validationResultCollection.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + s,
                        });
                    // Completes the scope only while the collection still reports success.
                    if (validationResultCollection.WasSuccessful)
                        tx.Complete();
                    return validationResultCollection;
                }
            }
        }
        #endregion

        #region ContactPickList

        public class ContactPickList : PickList
        {
            /// <summary>
            /// Sorted by FirstName. An EmergencyContactID in a ParameterDictionary key becomes a
            /// search term, and any other key is treated as an empty dictionary. With no results it
            /// returns a single "None to display" item with a null value; otherwise each item shows
            /// "First Last" with the ContactID string as its value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> result = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "FirstName");
                ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
                if (pd.ContainsKey("EmergencyContactID"))
                {
                    object value = pd["EmergencyContactID"];
                    if (value != null)
                        modifier.AddSearch("EmergencyContactID", value.ToString());
                }
                PagedResult<Contact.Full> pr = GalsanexCrudApplicationLogicBase<Contact, tw_Contact, Contact.Full, Contact.App>.Search(modifier);
                if (pr == null || pr.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", (string)null) };
                }
                foreach (Contact.Full c in pr)
                    result.Add(new PickListItem(String.Format("{0} {1}", c.FirstName, c.LastName), Convert.ToString(c.ContactID)));
                return result;
            }

            /// <summary>
            /// The setter discards assigned values, so this always returns typeof(Contact).
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Contact);
                }
                set
                {
                }
            }

            /// <summary>
            /// Returns the contact view type, which serves as the picklist's finder.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.ContactView);
                }
            }
        }

        #endregion
    }
}
