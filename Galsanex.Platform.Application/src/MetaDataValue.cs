/*
 * Keeps key/value metadata rows attached to any parent record: ParentID names the parent,
 * ParentSystemClassID names its class, and Value is held as text that Type says how to read. The
 * entity's nested Validates and CascadingDelete hooks run around saves and deletes. The static App
 * class holds the data access: lookups by parent and key, upserts through Reconcile, bulk
 * validation and reconciliation against a MetaDataGroup's items, copying and moving between
 * parents, extended care settings and CSV export. Most writes go through the inherited App.Update
 * inside read-committed TransactionScopes, which complete only while the summed
 * ValidationResultCollection is still successful. SystemFilters turns metadata conditions into
 * queries of parent IDs, and MetaDataValuePickList lists rows for selection.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Entity for one metadata row, backed by tw_MetaDataValue through its generic base. The two
    /// attributes attach the nested Validates and CascadingDelete classes to this type, and
    /// IFilterable lets a saved filter count the rows it matches.
    /// </summary>
    [MetaDataValue.Validates]
    [MetaDataValue.CascadingDelete]
    public class MetaDataValue
        :
        GalsanexPlatformObject<MetaDataValue, tw_MetaDataValue>,
        IFilterable
    {
        /// <summary>
        /// Primary key. NewValue gives each new object a fresh Guid, and Hidden and Disabled keep
        /// it out of editing, yet AddTo, NewComposite, Cascade, CopyTo and UpdateComposite
        /// overwrite it in code before saving, either to share an ID or to force a new one.
        /// </summary>
        [PrimaryKey]
        [DataField]
        [Sortable]
        [NiceName("Meta Data Value")]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [Hidden]
        [Disabled]
        public Guid MetaDataValueID { get; set; }

        /// <summary>
        /// Identifier of the owning record, of whatever class ParentSystemClassID names. Nearly
        /// every lookup in App filters on it, and GetSingle pairs it with Key to find one row.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Parent")]
        [DoNotEncode]
        [IsRequired]
        public Guid ParentID { get; set; }

        /// <summary>
        /// Class number of the parent. The ForeignKey attribute brings SystemClass.Title in as
        /// ParentSystemClassTitle, and the picklist fills the choice from SystemClass. The
        /// five-argument App.New throws when this number maps to no known type.
        /// </summary>
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
        [NiceName("Type of Parent")]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Fill)]
        [DataField]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Name of the value within its parent, at most 512 characters. Lookups match it as given;
        /// only UpdateForManaged retries with a normalised form of the key before creating a new
        /// row.
        /// </summary>
        [DataField]
        [NiceName("Key")]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [StringLength(512)]
        [NewValue("")]
        [IsRequired]
        public string Key { get; set; }

        /// <summary>
        /// The stored value, always text. Type decides how it is parsed: Validate test-converts it
        /// for the chosen Type, and GetValue, GetForManaged and the SystemFilters convert it back
        /// when reading.
        /// </summary>
        [DataField]
        [NiceName("Value")]
        [Searchable]
        [IsTextArea]

        [DoNotEncode]
        [NewValue("")]
        [IsRequired]
        public string Value { get; set; }

        /// <summary>
        /// Picklist code for how Value is read. Zero counts as not chosen in Validate; the codes
        /// compared throughout are the MetaDataValueTypePickList members String, DateTime, Decimal,
        /// WholeNumber, Bool and Guid.
        /// </summary>
        [DataField]
        [NiceName("Type")]
        [Sortable]
        [DoNotEncode]
        [MetaDataValueTypePickList]
        [IsRequired]
        public int Type { get; set; }
        
        /// <summary>
        /// Creation time in UTC, set when a new object is made. GetSingleNewest and
        /// GetForLeadContractSignatories order by it descending to take the latest row for a key.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created")]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.CurrentUtcDateTime)]
        [Disabled]
        [IsRequired]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable user IDs; QuickAddTextValue fills both from PermissionHelper.CurrentUserID when
        /// it inserts a row itself.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created By")]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Also starts at the current UTC time. QuickAddTextValue leaves it unchanged when it
        /// overwrites an existing row's Value.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Modified")]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.CurrentUtcDateTime)]
        [Disabled]
        [IsRequired]
        public DateTime Modified { get; set; }

        [DataField]
        [Sortable]
        [NiceName("Modified By")]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        

        /// <summary>
        /// Empty entity, used for example by UpdateComposite and NewDataContext before values are
        /// copied in or a context is needed.
        /// </summary>
        public MetaDataValue()
            : base()
        {
        }

        /// <summary>
        /// Wraps a data row; the query methods in App build an entity through this for each
        /// tw_MetaDataValue they read.
        /// </summary>
        public MetaDataValue(tw_MetaDataValue obj)
            : base(obj)
        {
        }
#pragma warning disable CS1591

        /// <summary>
        /// Every context created for this type uses the platform database with CommandTimeout set
        /// to 36000, a value DataContext counts in seconds, so the long queries run through it are
        /// given far more than the default time.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

#pragma warning restore CS1591

        /// <summary>
        /// Returns a fresh PlatformDataContext on every read. The caller owns it, and each caller
        /// in this file disposes of it in a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // A throwaway entity lets this static property reach the instance GetDataContext
                // and with it the connection string.
                return new MetaDataValue().GetDataContext() as PlatformDataContext;
            }
        }

#pragma warning disable CS1591

        /// <summary>
        /// Counts the rows matched by a saved filter or filter condition. The ID goes into a new
        /// QueryModifier, App.search_query builds the base query, and Apply narrows it before Count
        /// runs it.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                var q = App.search_query(ctx, qm);

                // Count is executed while ctx is still open; the query is deferred until here, so
                // it must run before the using block disposes the context.
                return q.Apply(ctx, qm).Count();
            }
        }

        /// <summary>
        /// Fixed class number for this type. ParentSystemClassID on other rows stores numbers of
        /// this kind, and GetUniqueKeysForLead gathers its list of numbers by calling this method
        /// on other types.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 5;
        }

        /// <summary>
        /// Name under which access to this type is secured.
        /// </summary>
        public override string SecurableName
        {
            get { return "MetaDataValue"; }
        }

        /// <summary>
        /// Read model returned by searches and lookups. It adds the parent class title and the
        /// parent title from joined data, plus typed slots that GetForManaged fills from Value
        /// according to Type; the XmlType gives it its own name and namespace when serialized.
        /// </summary>
        [XmlType("MetaDataValueFull", Namespace = "https://www.sis-schemas.example/schemas/MetaDataValueFull")]
        public class Full : MetaDataValue, IExtend<MetaDataValue, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Both constructors copy matching values from the given object or argument array
            /// through ApplicationCommon.Apply; GetForLANVETIAReport uses the single-object form to
            /// turn a raw row into a Full.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            [DataField]
            [NiceName("Parent System Class")]
            public String ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public String ParentTitle { get; set; }


            public String DisplayValue { get; set; }
            public String Title { get; set; }

            /// <summary>
            /// Typed views of Value. GetForManaged sets only the one matching Type; DateTimeValue
            /// stays a text copy of Value, and BooleanValue is not nullable, so it reads false when
            /// nothing set it.
            /// </summary>
            public String TextValue { get; set; }
            public int? IntegerValue { get; set; }
            public String DateTimeValue { get; set; }
            public bool BooleanValue { get; set; }
            public decimal? DecimalValue { get; set; }
            public Guid? GuidValue { get; set; }
        }

        /// <summary>
        /// Pairs a Target and a Join entity with a flattened copy of their fields. The composite
        /// search, create and update methods in App build and save it.
        /// </summary>
        [XmlType("MetaDataValueComposite", Namespace = "https://www.sis-schemas.example/schemas/MetaDataValueComposite")]
        public class Composite : Full, IComposite<MetaDataValue, MetaDataValue>
        {
            public Composite() : base() { }

            /// <summary>
            /// Copies fields from both rows onto this object through ApplicationCommon.Apply, then
            /// keeps each row wrapped as its own entity in Target and Join.
            /// </summary>
            public Composite(tw_MetaDataValue obj, tw_MetaDataValue join) : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new MetaDataValue(obj);
                Join = new MetaDataValue(join);
            }

            /// <summary>
            /// Keeps the given objects themselves as Target and Join, so changes made later through
            /// Target or Join reach the objects the caller passed in.
            /// </summary>
            public Composite(MetaDataValue obj, MetaDataValue join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }

            public MetaDataValue Target { get; set; }
            public MetaDataValue Join { get; set; }

            /// <summary>
            /// Redeclares ParentSystemClassTitle and so hides the property of the same name on
            /// Full; the projection in search_query_composite sets this one.
            /// </summary>
            public String ParentSystemClassTitle { get; set; }
        }
#pragma warning restore CS1591

        /// <summary>
        /// Entity validation run through the Validates attribute. Type must be chosen and known;
        /// only then is a non-empty Value test-converted for its Type, and any conversion exception
        /// becomes an error on the Value field. A null or empty Value passes, and String values
        /// need no conversion.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                var resp = ValidationResultCollection.Success;

                // The object under validation, reached through the base class's This and treated
                // as a MetaDataValue.
                var This = (this.This as MetaDataValue);

                // Example: Type 0 gives "Please choose a Type"; an unknown code such as 99 gives
                // the not-known message with 99 appended. Either error makes WasSuccessful false,
                // which skips the value checks below.
                if (This.Type == 0)
                {
                    resp.AddResult("Type", "Please choose a Type");
                }
                else if (!MetaDataValueTypePickList.IsValid(This.Type))
                {
                    resp.AddResult("Type", "The Type provided was not known: " + This.Type);
                }

                // Value checks run only after the Type checks passed, so a bad Type yields one
                // error rather than a second parse error as well.
                if (resp.WasSuccessful
                    && !string.IsNullOrEmpty(This.Value))
                {
                    if (This.Type == MetaDataValueTypePickList.String)
                    {

                    }
                    else if (This.Type == MetaDataValueTypePickList.DateTime)
                    {
                        // Convert.ToDateTime reads the text with the current culture, so the same
                        // text can pass or fail depending on the culture the server runs under.
                        try
                        {
                            DateTime converted = Convert.ToDateTime(This.Value);
                        }
                        catch (Exception ex)
                        {
                            resp.AddResult("Value", "The value supplied is not a valid Date Time: " + This.Value);
                        }
                    }
                    else if (This.Type == MetaDataValueTypePickList.Decimal)
                    {
                        // Convert.ToDecimal also follows the current culture: "12.5" passes where
                        // '.' is the decimal separator, while "abc" throws FormatException, which
                        // is recorded against Value.
                        try
                        {
                            decimal converted = Convert.ToDecimal(This.Value);
                        }
                        catch (Exception ex)
                        {
                            resp.AddResult("Value", "The value supplied is not a valid Decimal Number: " + This.Value);
                        }
                    }
                    else if (This.Type == MetaDataValueTypePickList.WholeNumber)
                    {
                        // Convert.ToInt32 rejects fractions and values outside the Int32 range:
                        // "3.5" raises FormatException and "3000000000" OverflowException; both
                        // are caught here and reported.
                        try
                        {
                            int converted = Convert.ToInt32(This.Value);
                        }
                        catch (Exception ex)
                        {
                            resp.AddResult("Value", "The value supplied is not a valid Whole Number: " + This.Value);
                        }
                    }
                    else if (This.Type == MetaDataValueTypePickList.Bool)
                    {
                        // Convert.ToBoolean accepts only "True" or "False" in any letter case, so
                        // "yes" or "1" are reported as invalid.
                        try
                        {
                            bool converted = Convert.ToBoolean(This.Value);
                        }
                        catch (Exception ex)
                        {
                            resp.AddResult("Value", "The value supplied is not a valid True/False Value: " + This.Value);
                        }
                    }
                    else if (This.Type == MetaDataValueTypePickList.Guid)
                    {
                        // The Guid constructor accepts the usual textual Guid forms; anything else
                        // throws FormatException and is reported as an invalid GUID.
                        try
                        {
                            Guid converted = new Guid(This.Value);
                        }
                        catch (Exception ex)
                        {
                            resp.AddResult("Value", "The value supplied is not a valid GUID: " + This.Value);
                        }
                    }
                }

                return resp;
            }
        }

        /// <summary>
        /// Delete hook attached through the class attribute. It works inside its own read-committed
        /// scope and returns a success result for any object that is not a MetaDataValue.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var resp = ValidationResultCollection.Success;

                // A null or foreign object leaves the hook with the initial success result, so the
                // delete is not blocked here.
                var This = to_delete as MetaDataValue;
                if (This == null) return resp;

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string warning = "";

                    if (!string.IsNullOrEmpty(warning) && resp.WasSuccessful)
                        resp.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warning
                        });

                    // The scope completes only while the result is successful; otherwise disposing
                    // of it rolls back whatever ran inside.
                    if (resp.WasSuccessful)
                        scope.Complete();

                    return resp;
                }
            }
        }

        /// <summary>
        /// This object has code for adding business logic the object,
        /// and for extracting the object from the DB as a single result (FOR USE WITH LINQ)
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<MetaDataValue, tw_MetaDataValue, Full, Guid, App>
        {
            /// <summary>
            /// Get all records by ParentSystemClassID
            /// </summary>
            /// <param name="ParentSystemClassID">ParentSystemClassID to filter records by</param>
            /// <returns>PagedResult with Entries</returns>
            public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                // A null modifier is replaced with a new one. A caller's modifier is changed in
                // place by the added column filter, so reusing one modifier across calls stacks
                // the filters.
                modifier = modifier ?? new QueryModifier();
                // The filter value travels as text with its type name; for example 12 becomes
                // ("ParentSystemClassID", "System.Int32", "12").
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            public static MetaDataValue NewWithParentSystemClassID(int ParentSystemClassID)
            {
                // Creates an unsaved object through the inherited New with ParentSystemClassID
                // preset from a parameter dictionary; ParentID is not set.
                var retr = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return retr;
            }

            /// <summary>
            /// Make a new MetaDataValue for a given ParentID and ParentSystemClassID
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <returns></returns>
            public static MetaDataValue New(Guid ParentID, int ParentSystemClassID)
            {
                // Starts from the inherited App.New defaults and sets both parent fields; nothing
                // is saved. AddTo, NewComposite, Move and the five-argument New all build on this.
                MetaDataValue retr = App.New();
                retr.ParentID = ParentID;
                retr.ParentSystemClassID = ParentSystemClassID;
                return retr;
            }

            /// <summary>
            /// Get a page of Metadata with the given ParentID.
            /// </summary>
            /// <param name="ParentID">The ParentID to filter records by</param>
            /// <param name="modifier"><QueryModifier/> to use as modifier</param>
            /// <returns><PagedResult/> with matching records</returns>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null) { modifier = modifier ?? new QueryModifier(); modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString())); return Search(modifier); }
            
            /// <summary>
            /// Add a MetaDataValue to a parent via the object's ID.
            /// </summary>
            /// <param name="MetaDataValueID">The ID of the MetaDataValue to add</param>
            /// <param name="ParentID">The Parent to add to</param>
            /// <param name="ParentSystemClassID">The SystemClassID of the parent to add to</param>
            /// <returns><see cref="ValidationResultCollection"/>,
            /// see <see cref="Update(MetaDataValue)"/>. Returns
            /// a success result if the MetaDataValue already
            /// exists on the Parent or if the add operation is
            /// successful.</returns>
            public static ValidationResultCollection AddTo(Guid MetaDataValueID, Guid ParentID, int ParentSystemClassID)
            {
                // Check for duplicates
                bool dupe_found = false;
                // The duplicate check looks only at the rows returned in this search result for
                // the parent; when the ID is among them nothing is written and success is
                // returned.
                PagedResult<Full> page = GetByParentID(ParentID, null);
                if (page != null && page.TotalRecords > 0)
                    foreach (Full full in page)
                        if (full.MetaDataValueID == MetaDataValueID)
                        {
                            dupe_found = true;
                            break;
                        }

                if (!dupe_found)
                {
                    // Otherwise a new row for the parent is forced onto the given ID and saved;
                    // Key, Value and Type stay as App.New produced them.
                    MetaDataValue md = MetaDataValue.App.New(ParentID, ParentSystemClassID);
                    md.MetaDataValueID = MetaDataValueID;
                    return MetaDataValue.App.Update(md);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Delete any <see cref="MetaDataValue"/> with the given ParentID.
            /// Will not cascade delete if there are errors when trying to delete. For example, if deleting a Person and
            /// that Person has MetaDataValues attached, if any of those MetaDataValues reject the deletion, the Person will not be deleted either.
            /// </summary>
            /// <param name="ParentID">The parent to delete records by.</param>
            /// <returns><see cref="ValidationResultCollection"/> with result description and whether or not the operation was successful.</returns>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                // All deletes share one read-committed scope. Each result is added to resp and the
                // loop stops at the first failure; the scope is then not completed, so deletes
                // already done in it roll back and the parent's own delete can be refused as a
                // whole.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var resp = ValidationResultCollection.Success;

                    var page = GetByParentID(ParentID, null);
                    if (page != null)
                        foreach (var md in page)
                        {
                            // Each row is deleted as its Full object, with the same true flag the
                            // other delete calls in App pass.
                            var del_resp = MetaDataValue.App.Delete(md, true);
                            resp += del_resp;
                            if (!del_resp.WasSuccessful) break;
                        }

                    if (resp.WasSuccessful)
                        scope.Complete();

                    return resp;
                }
            }

            /// <summary>
            /// Update a composited MetaDataValueComposite back into the database.
            /// </summary>
            /// <param name="comp"><see cref="MetaDataValueComposite"/> to update.</param>
            /// <returns><see cref="ValidationResultCollection"/> result indicating if save was successful.</returns>
            public static ValidationResultCollection Update(Composite comp)
            {
                // Target is saved first and Join only if that worked. Both writes share one scope,
                // so a failed Join save also undoes the Target save.
                ValidationResultCollection resp = ValidationResultCollection.Success;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    resp += App.Update(comp.Target);

                    if (resp.WasSuccessful)
                    {
                        resp += MetaDataValue.App.Update(comp.Join);
                    }

                    if (resp.WasSuccessful)
                        scope.Complete();
                }
                return resp;
            }

            /// <summary>
            /// Search a page of Composites by ParentID
            /// </summary>
            /// <param name="ParentID">ParentID to filter records by</param>
            /// <param name="modifier">Query Modifier to use when searching</param>
            /// <returns><MetaDataValue>PagedResult/> with Composites</returns>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                // The ParentID condition is added to the composite query before Apply, so paging
                // and sorting from the modifier act on this parent's rows only, and Apply runs
                // while ctx is still open.
                using (var ctx = NewDataContext)
                {
                    var q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID).Apply(ctx, modifier);
                    return q;
                }
            }

            /// <summary>
            /// Provide a query that can be used to get a filtered set of MetaData as Composites
            /// </summary>
            /// <param name="ctx">Data Context</param>
            /// <param name="modifier">Query Modifier</param>
            /// <returns>Queryable set of Composites</returns>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                // Builds the same filtered query twice from the modifier and joins it to itself on
                // MetaDataValueID, taking every field of each result from the first side,
                // including ParentSystemClassTitle and ParentTitle. The query is not run here, so
                // the caller's context must stay open until it is enumerated.
                var Rows = App.search_query(ctx, modifier);

                var Targets = App.search_query(ctx, modifier);

                return Rows.Join(Targets,
                    obj => obj.MetaDataValueID
                    , t => t.MetaDataValueID
                    , (obj, t) => new Composite()
                    {
                        MetaDataValueID = obj.MetaDataValueID,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        Key = obj.Key,
                        Value = obj.Value,

                        Type = obj.Type,

                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,

                        ParentSystemClassTitle = obj.ParentSystemClassTitle,
                        ParentTitle = obj.ParentTitle
                    });
            }

            /// <summary>
            /// Get a single Composite
            /// </summary>
            /// <param name="MetaDataValueID">MetaDataValueID to filter records by</param>
            /// <returns>Matching <see cref="Composite"/> if any</returns>
            public static Composite Get(Guid MetaDataValueID, Guid ParentID)
            {
                // Both IDs go in as column filters, so a value ID that belongs to a different
                // parent yields null. FirstOrDefault runs while ctx is still open.
                QueryModifier modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("MetaDataValueID", "System.Guid", MetaDataValueID.ToString()));
                using (var ctx = NewDataContext)
                {
                    var q = search_query_composite(ctx, modifier).Select(s => s)
                        .Apply(ctx, modifier);
                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Make new Metadata Composite that has not been saved to the database yet, using the
            /// Parent ID for which this is to be made as input.
            /// </summary>
            /// <param name="ParentID"><see cref="ParentID"/> of the object to which these MetaDatas will become attached.</param>
            /// <param name="ParentSystemClassID"><see cref="ParentSystemClassID"/> of the object to which these MetaDatas will become attached.</param>
            /// <returns><see cref="MetaDataValueComposite"/> Composite, new and unsaved.</returns>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                // md gets its own new ID from App.New; metadata is made for the parent and then
                // takes md's ID, so Target and Join describe the same future row, with only Join
                // carrying ParentID and ParentSystemClassID. Nothing is saved here.
                var md = App.New();
                var metadata = New(ParentID, ParentSystemClassID);
                metadata.MetaDataValueID = md.MetaDataValueID;
                var md_c = new Composite(md, metadata);
                return md_c;
            }

            /// <summary>
            /// Make a new <see cref="Composite"/> entry. This version used filtering of which MetaData fields are to be included in the return object.
            /// </summary>
            /// <param name="ParentID">Parent ID that's going to be related to this MetaDataValue</param>
            /// <param name="ParentSystemClassID">The SystemClassID of the Parent ID</param>
            /// <param name="From">A comma-delimited string of property names of MetaData fields that should be included in this new object.</param>
            /// <returns>A new <see cref="Composite"/> with the additional MetaDataFields stubbed out</returns>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, String From)
            {
                var obj = NewComposite(ParentID, ParentSystemClassID);

                // Looks for an ExpandsTrait on the Target; when one exists, the dictionary from
                // Expand(From) is applied onto the composite to stub the named fields. Without the
                // trait the plain composite from the other overload is returned.
                var expands = TraitAttribute.CreateOn<ExpandsTrait, MetaDataValue>(obj.Target);
                if (expands != null)
                    obj.ApplyDictionary(expands.Expand(From));

                return obj;
            }

            /// <summary>
            /// Update a composited MetaDataValueComposite back into the database.
            /// </summary>
            /// <param name="obj"><see cref="MetaDataValueComposite"/> to update.</param>
            /// <returns><see cref="ValidationResultCollection"/> result indicating if save was successful.</returns>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                // Two independent entities are copied from the composite's properties. If the
                // first save throws FoundSimilar, the second copy takes the MetaDataValueID of the
                // exception's SimilarObject before it is saved. Both saves share one scope, the
                // second runs only while the result is successful, and the scope completes only if
                // both succeed.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var metadata = new MetaDataValue();
                    metadata.CopyProperties(obj);

                    var second = new MetaDataValue();
                    second.CopyProperties(obj);

                    var resp = ValidationResultCollection.Success;
                    try
                    {
                        resp += App.Update(metadata);
                    }
                    catch (FoundSimilar fs)
                    {
                        second.MetaDataValueID = fs.SimilarObject.GetValue<Guid>("MetaDataValueID");
                    }

                    if (resp.WasSuccessful)
                        resp += App.Update(second);

                    if (resp.WasSuccessful)
                        scope.Complete();

                    return resp;
                }
            }

            public static List<Full> GetForLANVETIAReport()
            {
                using (var ctx = NewDataContext)
                {
                    // Reads every row, across all parents, whose Key is one of the six key fields
                    // declared further down in App. Those fields are public and writable, so
                    // changing them changes this query. ToList runs it before the context is
                    // disposed.
                    var q = from mdgi in ctx.tw_MetaDataValues
                            where 
                                mdgi.Key == StudentProgressKey
                                || mdgi.Key == EnglishKey
                                || mdgi.Key == GermanKey
                                || mdgi.Key == DaysMissedExcusedKey
                                || mdgi.Key == DaysMissedUnexcusedKey
                                || mdgi.Key == TardiesKey
                            select new Full(mdgi);

                    return q.ToList();
                }
            }

            /// <summary>
            /// Call the Validate method on this object, but ALSO pull
            /// all of the records with the given ParentID and make sure
            /// ALL of these records are valid for their intended system class,
            /// not just the records that have been submitted.
            /// </summary>
            /// <param name="ParentID">For new objects, provide the temporary GUID that the view assigned for this object. For existing objects, this should be just the <see cref="Guid"/> ID of the object being validated.</param>
            /// <param name="ParentSystemClassID">The SystemClassID of the parent for which this object is to be validated. This is how this class determined what SystemClassID.Name rules should be applied.</param>
            /// <param name="metadata">The set of MetaData being validated in a Dictionary form. If this contains an "MetaDatas" or "SelectedMetaDatas" key, their contents will ALSO be checked. (New objects will put the entirety of their metadata payload in this dictionary using typical form submits.)</param>
            /// <returns>A <see cref="ValidationResultCollection"/> with validation results and whether or not validation success was achieved.</returns>
            public static ValidationResultCollection ValidateAndReconcile(Guid ParentID, int ParentSystemClassID, object ParentForDuplicationChecking, Guid MetaDataGroupID, ParameterDictionary metadata, bool PublicOnly = false)
            {
                // Shorter form that passes ValidateOnly as false, so it always reconciles after
                // successful validation.
                return ValidateAndReconcile(ParentID, ParentSystemClassID, ParentForDuplicationChecking, MetaDataGroupID, metadata, PublicOnly, false);
            }

            /// <summary>
            /// Call the Validate method on this object, but ALSO pull
            /// all of the records with the given ParentID and make sure
            /// ALL of these records are valid for their intended system class,
            /// not just the records that have been submitted.
            /// </summary>
            /// <param name="ParentID">For new objects, provide the temporary GUID that the view assigned for this object. For existing objects, this should be just the <see cref="Guid"/> ID of the object being validated.</param>
            /// <param name="ParentSystemClassID">The SystemClassID of the parent for which this object is to be validated. This is how this class determined what SystemClassID.Name rules should be applied.</param>
            /// <param name="metadata">The set of MetaData being validated in a Dictionary form. If this contains an "MetaDatas" or "SelectedMetaDatas" key, their contents will ALSO be checked. (New objects will put the entirety of their metadata payload in this dictionary using typical form submits.)</param>
            /// <returns>A <see cref="ValidationResultCollection"/> with validation results and whether or not validation success was achieved.</returns>
            public static ValidationResultCollection ValidateAndReconcile(Guid ParentID, int ParentSystemClassID, object ParentForDuplicationChecking, Guid MetaDataGroupID, ParameterDictionary metadata, bool PublicOnly, bool ValidateOnly)
            {
                // Validation runs first against the group's items; ReconcileForParent writes only
                // when it passed and ValidateOnly is false. An empty MetaDataGroupID throws inside
                // ValidateByMetaDataGroup before anything else happens.
                var resp = ValidateByMetaDataGroup(MetaDataGroupID, metadata, ParentForDuplicationChecking, PublicOnly);

                if (resp.WasSuccessful
                    && !ValidateOnly)
                {
                    resp += ReconcileForParent(ParentID, ParentSystemClassID, MetaDataGroupID, metadata, PublicOnly);
                }

                return resp;
            }

            /// <summary>
            /// Gets a single metadata for get/update management, giving it a type that's desireable. Types are the actual type values in the tw_MetaData object.
            /// </summary>
            /// <param name="MetaDataValueID">The meta data value ID, that is an <see cref="Guid"/></param>
            /// <returns>The fully populated MetaData <see cref="Full"/> object</returns>
            public static new MetaDataValue.Full GetForManaged(Guid MetaDataValueID)
            {
                // Declared with new, hiding an inherited method of the same name. Loads the full
                // row, then copies Value into the typed slot matching Type. The conversions are
                // not guarded, so stored text that does not parse makes this method throw; a null
                // row or an empty Value skips them and the typed slots stay null or false.
                MetaDataValue.Full ret = GetFull(MetaDataValueID);
                if (ret != null && !string.IsNullOrEmpty(ret.Value))
                {
                    if (ret.Type == MetaDataValueTypePickList.String)
                    {
                        ret.TextValue = ret.Value;
                    }
                    else if (ret.Type == MetaDataValueTypePickList.Bool)
                    {
                        ret.BooleanValue = Convert.ToBoolean(ret.Value);
                    }
                    else if (ret.Type == MetaDataValueTypePickList.WholeNumber)
                    {
                        // Example: Type WholeNumber with Value "42" sets IntegerValue to 42; Type
                        // Decimal with "1.50" sets DecimalValue to 1.50 under a culture that uses
                        // '.' as separator.
                        ret.IntegerValue = Convert.ToInt32(ret.Value);
                    }
                    else if (ret.Type == MetaDataValueTypePickList.Decimal)
                    {
                        ret.DecimalValue = Convert.ToDecimal(ret.Value);
                    }
                    else if (ret.Type == MetaDataValueTypePickList.DateTime)
                    {
                        ret.DateTimeValue = ret.Value;
                    }
                    else if (ret.Type == MetaDataValueTypePickList.Guid)
                    {
                        ret.GuidValue = new Guid(ret.Value);
                    }
                }

                return ret;
            }

            /// <summary>
            /// Updates a meta data value directly, with specific input methodons.
            /// This method saves a lot of work when updating in views where you'd normally shape it into a whole object first.
            /// </summary>
            /// <param name="MetaDataValueID">The ID of the object if it's known already.</param>
            /// <param name="ParentID">The ParentID of the metadata Parent owning this object's instance.</param>
            /// <param name="ParentSystemClassID">The ParentSystemClassID of the metadata Parent owning this object's instance.</param>
            /// <param name="Key">The key of the Key/Value pair being modified now.</param>
            /// <param name="Type">The type of the value being stored.</param>
            /// <param name="TextValue">The text belonging in the Value.</param>
            /// <param name="DateTimeValue">The DateTime value belonging in the Value.</param>
            /// <param name="IntegerValue">The int value belonging in the Value.</param>
            /// <param name="DecimalValue">The decimal value belonging in the Value.</param>
            /// <param name="BooleanValue">The boolean value belonging in this Value.</param>
            /// <returns>A <see cref="ValidationResultCollection"/></returns>
            public static new ValidationResultCollection UpdateForManaged(
                Guid MetaDataValueID,
                Guid ParentID,
                int ParentSystemClassID,
                string Key,
                int Type,
                string TextValue,
                string DateTimeValue,
                int? IntegerValue,
                decimal? DecimalValue,
                bool? BooleanValue
            )
            {
                // The lookup first uses Key exactly as passed. When nothing is found, the key is
                // normalised and looked up again before a new record is created under it.
                var metadata = GetSingle(ParentID, Key);
                // Example: if MakeKeyName turns the key into "_my_key_", the trailing and then the
                // leading underscore are cut, giving "my_key"; only one underscore is removed at
                // each end.
                if (metadata == null)
                {
                    if (!string.IsNullOrEmpty(Key))
                    {
                        Key = TextHelper.MakeKeyName(Key);
                        if (Key.EndsWith("_")) Key = Key.Substring(0, Key.Length - 1);
                        if (Key.StartsWith("_")) Key = Key.Substring(1);
                    }

                    metadata = GetSingle(ParentID, Key);
                }
                // Still no row: a new unsaved one is made with the normalised key, so later calls
                // with the original key reach it through the second lookup.
                if (metadata == null)
                {
                    metadata = App.New();
                    metadata.ParentID = ParentID;
                    metadata.ParentSystemClassID = ParentSystemClassID;
                    metadata.Key = Key;
                }

                // Type is overwritten even on an existing row before Value is set from the one
                // argument matching it. Types without a branch below, Guid among them, leave Value
                // as it was.
                metadata.Type = Type;

                if (Type == MetaDataValueTypePickList.String)
                {
                    metadata.Value = TextValue;
                }
                else if (Type == MetaDataValueTypePickList.Decimal)
                {
                    // A missing number stores a null Value; otherwise ToString writes it in the
                    // current culture, for example 2.5 as "2.5" or "2,5".
                    metadata.Value = DecimalValue == null ? (string)null : DecimalValue.Value.ToString();
                }
                else if (Type == MetaDataValueTypePickList.WholeNumber)
                {
                    metadata.Value = IntegerValue == null ? (string)null : IntegerValue.Value.ToString();
                }
                else if (Type == MetaDataValueTypePickList.DateTime)
                {
                    metadata.Value = DateTimeValue;
                }
                else if (Type == MetaDataValueTypePickList.Bool)
                {
                    // Booleans are stored as "True" or "False", the forms Convert.ToBoolean reads
                    // back in Validate and GetValue.
                    metadata.Value = BooleanValue == null ? (string)null : BooleanValue.Value.ToString();
                }

                // New and existing rows alike are saved through Update, and its result is
                // returned.
                return Update(metadata);
            }

            /// <summary>
            /// Updates all of the meta data values for a classes configurable parameters, for things like a class's shape, with the use of a form model object to aggregate data values.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <param name="shape"></param>
            /// <returns></returns>
            public static ValidationResultCollection UpdateForExtendedCare(Guid ParentID, int ParentSystemClassID, ExtendedCareSignupConfigShape shape)
            {
                // Writes each setting of the shape as its own row under a fixed key. A setting is
                // skipped when null, and numeric ones also when zero or negative, so such inputs
                // leave any stored row unchanged rather than clearing it. Types are set only when
                // a row is created; an existing row keeps its stored Type. Results are added
                // together without a transaction scope of its own.
                var resp = new ValidationResultCollection();
                // Example: RatePerValue 12.50 is stored under RATE_PER_VALUE as the text of 12.50,
                // while RatePerValue 0 writes nothing.
                if (shape.RatePerValue != null && shape.RatePerValue > 0)
                {
                    String Key = "RATE_PER_VALUE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.RatePerValue.Value.ToString();
                    resp += Update(metadata);
                }

                // RatePerType is stored as given, an empty string included, since only null is
                // skipped.
                if (shape.RatePerType != null)
                {
                    String Key = "RATE_PER_TYPE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.RatePerType;
                    resp += Update(metadata);
                }

                // A new row for this setting is created with the String type even though its value
                // is a whole number.
                if (shape.CheckoutRoundingMinutes != null && shape.CheckoutRoundingMinutes > 0)
                {
                    String Key = "CHECKOUT_ROUNDING_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.CheckoutRoundingMinutes.Value.ToString();
                    resp += Update(metadata);
                }

                // The begin and end times are saved only when their picklists accept them; a value
                // the picklist rejects is dropped without any message in the result.
                if (shape.BillingBeginTime != null
                    && ExtendedCareBillingTimePicklistBegin.ValidItem(shape.BillingBeginTime))
                {
                    String Key = "BILLING_BEGIN_TIME";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.BillingBeginTime;
                    resp += Update(metadata);
                }

                if (shape.BillingEndTime != null
                    && ExtendedCareBillingTimePicklistEnd.ValidItem(shape.BillingEndTime))
                {
                    String Key = "BILLING_END_TIME";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.BillingEndTime;
                    resp += Update(metadata);
                }

                if (shape.BillingMinimumMinutesPerSession != null && shape.BillingMinimumMinutesPerSession > 0)
                {
                    String Key = "BILLING_MINIMUM_MINUTES_PER_SESSION";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.BillingMinimumMinutesPerSession.Value.ToString();
                    resp += Update(metadata);
                }

                // The four flags are written whenever they are set, false included, as "True" or
                // "False" text with the Bool type.
                if (shape.AutoCheckInAtOccurrenceBeginTime != null)
                {
                    String Key = "AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Bool;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.AutoCheckInAtOccurrenceBeginTime.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.AutoCheckOutAtOccurrenceEndTime != null)
                {
                    String Key = "AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Bool;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.AutoCheckOutAtOccurrenceEndTime.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.AllowOnSiteSignup != null)
                {
                    String Key = "ALLOW_ON_SITE_SIGNUP";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Bool;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.AllowOnSiteSignup.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.AllowEndUserSignup != null)
                {
                    String Key = "ALLOW_END_USER_SIGNUP";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Bool;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.AllowEndUserSignup.Value.ToString();
                    resp += Update(metadata);
                }

                // The remaining counts and fees follow the same rule and are stored only when
                // positive; fees get the Decimal type and minute counts WholeNumber.
                if (shape.MinimumOccurrencesRequired != null && shape.MinimumOccurrencesRequired > 0)
                {
                    String Key = "MINIMUM_OCCURRENCES_REQUIRED";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.MinimumOccurrencesRequired.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.OptOutFee != null && shape.OptOutFee > 0)
                {
                    String Key = "OPT_OUT_FEE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.OptOutFee.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.OptOutCutOffMinutes != null && shape.OptOutCutOffMinutes > 0)
                {
                    String Key = "OPT_OUT_CUT_OFF_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.OptOutCutOffMinutes.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.EarlyCancellationFee != null && shape.EarlyCancellationFee > 0)
                {
                    String Key = "EARLY_CANCELLATION_FEE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.EarlyCancellationFee.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.EarlyCancellationCutOffMinutes != null && shape.EarlyCancellationCutOffMinutes > 0)
                {
                    String Key = "EARLY_CANCELLATION_CUT_OFF_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.EarlyCancellationCutOffMinutes.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.LastMinuteCancellationFee != null && shape.LastMinuteCancellationFee > 0)
                {
                    String Key = "LAST_MINUTE_CANCELLATION_FEE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.LastMinuteCancellationFee.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.LastMinuteCancellationCutOffMinutes != null && shape.LastMinuteCancellationCutOffMinutes > 0)
                {
                    String Key = "LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.LastMinuteCancellationCutOffMinutes.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.NoShowFee != null && shape.NoShowFee > 0)
                {
                    String Key = "NO_SHOW_FEE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.NoShowFee.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.SignupCutOffMinutes != null && shape.SignupCutOffMinutes > 0)
                {
                    String Key = "SIGNUP_CUTOFF_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.WholeNumber;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.SignupCutOffMinutes.Value.ToString();
                    resp += Update(metadata);
                }

                // ByDay is skipped when null or empty, unlike the other strings here, which are
                // skipped only when null.
                if (!String.IsNullOrEmpty(shape.ByDay))
                {
                    String Key = "BY_DAY";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.ByDay;
                    resp += Update(metadata);
                }

                // The overtime settings repeat the rules of their regular counterparts, including
                // the String type for the rounding minutes.
                if (shape.OvertimeRatePerValue != null && shape.OvertimeRatePerValue > 0)
                {
                    String Key = "OVERTIME_RATE_PER_VALUE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.Decimal;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.OvertimeRatePerValue.Value.ToString();
                    resp += Update(metadata);
                }

                if (shape.OvertimeRatePerType != null)
                {
                    String Key = "OVERTIME_RATE_PER_TYPE";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.OvertimeRatePerType;
                    resp += Update(metadata);
                }

                if (shape.OvertimeCheckoutRoundingMinutes != null && shape.OvertimeCheckoutRoundingMinutes > 0)
                {
                    String Key = "OVERTIME_CHECKOUT_ROUNDING_MINUTES";
                    var metadata = GetSingle(ParentID, Key);
                    if (metadata == null)
                    {
                        metadata = App.New();
                        metadata.ParentID = ParentID;
                        metadata.ParentSystemClassID = ParentSystemClassID;
                        metadata.Type = MetaDataValueTypePickList.String;
                        metadata.Key = Key;
                    }

                    metadata.Value = shape.OvertimeCheckoutRoundingMinutes.Value.ToString();
                    resp += Update(metadata);
                }


                return resp;
            }

            /// <summary>
            /// Gets a configuration model object for the extended care configuration that's based this class's config parameter database holders.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <returns></returns>
            public static ExtendedCareSignupConfigShape GetFilledExtendedCareShape(Guid ParentID)
            {
                // Reads all of the parent's rows into a dictionary of typed values through
                // GetValue, then takes each setting by its key, null when missing. DayOfWeek comes
                // from a DAY_OF_WEEK row, a key UpdateForExtendedCare does not write, and
                // SignupModelCode is not filled.
                var dict = GetByParentIDAsDictionary(ParentID);

                var ret = new ExtendedCareSignupConfigShape()
                {
                    AllowEndUserSignup = dict.GetValueOr("ALLOW_END_USER_SIGNUP", (Nullable<bool>)null),
                    AllowOnSiteSignup = dict.GetValueOr("ALLOW_ON_SITE_SIGNUP", (Nullable<bool>)null),
                    AutoCheckInAtOccurrenceBeginTime = dict.GetValueOr("AUTO_CHECK_IN_AT_OCCURRENCE_BEGIN_TIME", (Nullable<bool>)null),
                    AutoCheckOutAtOccurrenceEndTime = dict.GetValueOr("AUTO_CHECK_OUT_AT_OCCURRENCE_END_TIME", (Nullable<bool>)null),
                    BillingBeginTime = dict.GetValueOr<String>("BILLING_BEGIN_TIME", null),
                    BillingEndTime = dict.GetValueOr<String>("BILLING_END_TIME", null),
                    BillingMinimumMinutesPerSession = dict.GetValueOr("BILLING_MINIMUM_MINUTES_PER_SESSION", (Nullable<int>)null),
                    CheckoutRoundingMinutes = dict.GetValueOr("CHECKOUT_ROUNDING_MINUTES", (Nullable<int>)null),
                    DayOfWeek = dict.GetValueOr<String>("DAY_OF_WEEK", null),
                    EarlyCancellationCutOffMinutes = dict.GetValueOr("EARLY_CANCELLATION_CUT_OFF_MINUTES", (Nullable<int>)null),
                    EarlyCancellationFee = dict.GetValueOr("EARLY_CANCELLATION_FEE", (Nullable<decimal>)null),
                    LastMinuteCancellationCutOffMinutes = dict.GetValueOr("LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES", (Nullable<int>)null),
                    LastMinuteCancellationFee = dict.GetValueOr("LAST_MINUTE_CANCELLATION_FEE", (Nullable<decimal>)null),
                    MinimumOccurrencesRequired = dict.GetValueOr("MINIMUM_OCCURRENCES_REQUIRED", (Nullable<int>)null),
                    NoShowFee = dict.GetValueOr("NO_SHOW_FEE", (Nullable<decimal>)null),
                    OptOutCutOffMinutes = dict.GetValueOr("OPT_OUT_CUT_OFF_MINUTES", (Nullable<int>)null),
                    OptOutFee = dict.GetValueOr("OPT_OUT_FEE", (Nullable<decimal>)null),
                    RatePerType = dict.GetValueOr<String>("RATE_PER_TYPE", null),
                    RatePerValue = dict.GetValueOr("RATE_PER_VALUE", (Nullable<decimal>)null),
                    SignupCutOffMinutes = dict.GetValueOr("SIGNUP_CUTOFF_MINUTES", (Nullable<int>)null),
                    ByDay = dict.GetValueOr<String>("BY_DAY", null),
                    OvertimeRatePerType = dict.GetValueOr<String>("OVERTIME_RATE_PER_TYPE", null),
                    OvertimeRatePerValue = dict.GetValueOr("OVERTIME_RATE_PER_VALUE", (Nullable<decimal>)null),
                    OvertimeCheckoutRoundingMinutes = dict.GetValueOr("OVERTIME_CHECKOUT_ROUNDING_MINUTES", (Nullable<int>)null),
                };

                return ret;
            }

            /// <summary>
            /// Validate and Reconcile, IGNORING the MetaData Group of the Parent. Use this ONLY in special circumstances
            /// where object validation was not possible.
            /// It is assumed that the person making these changes has applied validation BEFORE calling this method,
            /// else trash can get into the database, so BE CAREFUL WHEN USING THIS METHOD!
            /// Because the End User can change things around as they please, this method doesn't guarantee the server's
            /// form no longer being able to submit bad data or violating rules for metadata (i.e., validation rules), so 
            /// do the validation before calling this method or expect bad things.
            /// 
            /// This method exists only for almost-DB-level operations! DO NOT EXPOSE THIS TO AN END-USER INTERFACE (VIEWS/CONTROLLERS) EVER
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <param name="NewMetaDatas"></param>
            /// <returns></returns>
            public static ValidationResultCollection ReplaceForParentForSystemParents(Guid ParentID, int ParentSystemClassID, ParameterDictionary NewMetaDatas)
            {
                // Deletes every row of the parent, then writes each non-null entry of NewMetaDatas
                // with a Type inferred from its .NET type, all in one scope. A failed delete
                // returns at once without completing the scope, so nothing done here is kept.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var resp = ValidationResultCollection.Success;

                    var existing = GetByParentID(ParentID, null).PagedData;
                    if (existing != null)
                        foreach (var md in existing)
                        {
                            resp += App.Delete(md.MetaDataValueID, true);
                            if (!resp.WasSuccessful) return resp;
                        }

                    // A null dictionary leaves the parent with no rows at all once the deletes
                    // succeed.
                    if (NewMetaDatas != null)
                        foreach (var key in NewMetaDatas.Keys)
                        {
                            object obj = NewMetaDatas[key];
                            if (obj == null) continue;

                            // Example: a DateTime entry gets the DateTime type and its
                            // Convert.ToString text; a long falls through to String.
                            int object_type = GetTypeFromObject(obj);
                            var md = MetaDataValue.App.New(ParentID, ParentSystemClassID, key, NewMetaDatas[key], object_type);
                            // Reconcile updates a row with the same parent and key if it finds
                            // one, else saves the new object.
                            resp += Reconcile(md);
                        }

                    if (resp.WasSuccessful)
                        scope.Complete();

                    return resp;
                }
            }

            /// <summary>
            /// Reconcile the MetaDatas for a given Parent, or create them if need be. This method uses the MetaDataGroupItem objects of the given parent's MetaData Group to validate the passed in parameters.
            /// </summary>
            /// <param name="ParentID">The parent to whom these MetaDataValues apply</param>
            /// <param name="ParentSystemClassID">The SystemClassID of the parent to whom these MetaDataValues apply</param>
            /// <param name="MetaDataGroupID">The MetaData Group of the Parent to which these MetaDataValues apply</param>
            /// <param name="MetaDatas">The MetaData to be pushed into the database in the form of a <see cref="ParameterDictionary"/></param>
            /// <returns>A <see cref="ValidationResultCollection"/></returns>
            public static ValidationResultCollection ReconcileForParent(Guid ParentID, int ParentSystemClassID, Guid MetaDataGroupID, ParameterDictionary MetaDatas, bool PublicOnly)
            {
                // An empty group ID is refused with an exception before anything else; a null
                // MetaDatas returns success without touching the database.
                if (MetaDataGroupID == Guid.Empty) throw new Exception("MetaDataGroupID is now required to use ReconcileForParent, but one was not provided.");

                var resp = ValidationResultCollection.Success;

                if (MetaDatas != null)
                {
                    using (var scope = TransactionHelper.NewReadCommitted())
                    {
                        // The group's items are loaded once and matched by key to pick each
                        // value's Type. Once a result fails, the remaining keys are skipped and
                        // the scope is not completed, so earlier writes in this call roll back.
                        var items = MetaDataGroupItem.App.GetByMetaDataGroupID(MetaDataGroupID, null).PagedData;
                        foreach (var key in MetaDatas.Keys)
                        {
                            if (!resp.WasSuccessful) continue;

                            // Find the type of data supplied by the client
                            var mditem = items == null ? null : items.Where(x => x.Key == key).FirstOrDefault();
                            // Example: a key with no group item is stored as String; an item's
                            // Type is mapped through
                            // MetaDataValueTypePickList.GetForMetaDataItemType.
                            int type = mditem == null ? MetaDataValueTypePickList.String : MetaDataValueTypePickList.GetForMetaDataItemType(mditem.Type);

                            // If the object is null, just delete its instance from the db
                            object o = MetaDatas[key];
                            // A null value or empty string means the field was cleared, so the
                            // existing row for that key, if any, is deleted instead of being saved
                            // empty.
                            if (o == null || (o is String && String.IsNullOrEmpty(o as String)))
                            {
                                var Existing = GetSingle(ParentID, key);
                                if (Existing != null) resp += App.Delete(Existing.MetaDataValueID, true);
                            } else
                            { 
                                // The five-argument New throws if ParentID is empty or the class
                                // number is unknown; Reconcile then updates or inserts by ParentID
                                // and key.
                                var md = MetaDataValue.App.New(ParentID, ParentSystemClassID, key, MetaDatas[key], type);
                                resp += Reconcile(md);
                            }
                        }

                        if (resp.WasSuccessful)
                            scope.Complete();
                    }
                }

                return resp;
            }

            /// <summary>
            /// Maps each row's Key to its typed value from GetValue. A later row with the same key
            /// overwrites an earlier one, and a null list yields an empty dictionary. Decimal rows
            /// come out as double and DateTime rows as their stored text.
            /// </summary>
            public static ParameterDictionary ConvertToDictionary(List<MetaDataValue> metadatas)
            {
                var ret = new ParameterDictionary();
                if (metadatas != null)
                    foreach (var md in metadatas)
                    {
                        var o = GetValue(md);
                        ret[md.Key] = o;
                    }
                return ret;
            }

            /// <summary>
            /// Copies the source parent's rows whose keys appear among the target group's items
            /// onto the target parent, all in one scope. Keys missing from the group are left
            /// behind, and only the first source row per key is used.
            /// </summary>
            public static ValidationResultCollection Cascade(Guid FromParentID, Guid ToParentID, int ParentSystemClassID, Guid ToParentMetaDataGroupID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var resp = ValidationResultCollection.Success;
                    var page = MetaDataValue.App.GetByParentID(FromParentID, null);
                    if (page != null && page.Count > 0)
                    {
                        // The group is fetched to confirm it exists; its items, fetched next,
                        // drive the copy.
                        var mditems = MetaDataGroup.App.Get(ToParentMetaDataGroupID);
                        if (mditems != null)
                        {
                            var intendeditems = MetaDataGroupItem.App.GetByMetaDataGroupID(mditems.MetaDataGroupID, null);
                            if (intendeditems != null && intendeditems.Count > 0)
                            {
                                foreach (var item in intendeditems)
                                {
                                    var metadata = page.Where(x => x.Key == item.Key).FirstOrDefault();
                                    if (metadata != null)
                                    {
                                        // The fetched object gets a fresh ID and the target parent
                                        // before saving, so the saved row does not carry the
                                        // source row's ID.
                                        metadata.MetaDataValueID = Guid.NewGuid();
                                        metadata.ParentID = ToParentID;
                                        metadata.ParentSystemClassID = ParentSystemClassID;
                                        resp += App.Update(metadata);
                                    }
                                }
                            }
                        }
                    }

                    if (resp.WasSuccessful)
                        scope.Complete();

                    return resp;
                }
            }

            public static List<String> GetUniqueKeysForText()
            {
                using (var ctx = NewDataContext)
                {
                    var q = from md in ctx.tw_MetaDataValues
                            where md.Value != null
                            select md.Key;

                    // Distinct keys across all parents that have a non-null Value of any Type,
                    // sorted alphabetically.
                    return q.Distinct().OrderBy(x => x).ToList();
                }
            }

            public static List<String> GetUniqueKeysForSystemClassID(int SystemClassID)
            {
                using (var ctx = NewDataContext)
                {
                    var q = from md in ctx.tw_MetaDataValues
                            where md.ParentSystemClassID == SystemClassID
                            select md.Key;

                    // Distinct keys used by parents of one class, sorted alphabetically.
                    return q.Distinct().OrderBy(x => x).ToList();
                }
            }

            /// <summary>
            /// Keys of the values stored on form instances that have requests (the additional
            /// data MultiPartFormRequest.App saves on the instance).
            /// </summary>
            public static List<String> GetUniqueKeysForMultiPartFormRequests()
            {
                using (var ctx = NewDataContext)
                {
                    // A row counts when its ParentID is the instance ID on at least one request
                    // row.
                    var q = from md in ctx.tw_MetaDataValues
                            where ctx.tw_MultiPartFormRequests.Any(r => r.MultiPartFormInstanceID == md.ParentID)
                            select md.Key;

                    return q.Distinct().OrderBy(x => x).ToList();
                }
            }

            public static List<String> GetUniqueKeysForLead()
            {
                using (var ctx = NewDataContext)
                {
                    // The four class numbers come from fresh instances of the lead-related types,
                    // so the list follows whatever their GetSystemClassId returns.
                    var scids = new List<int>() { new Lead().GetSystemClassId(),
                        new LeadInquiry().GetSystemClassId(),
                        new LeadContract().GetSystemClassId(),
                        new LeadApplication().GetSystemClassId()};
                        
                    var q = from md in ctx.tw_MetaDataValues
                            where scids.Contains(md.ParentSystemClassID)
                            select md.Key;

                    return q.Distinct().OrderBy(x => x).ToList();
                }
            }

            public static Guid? GetAsGuid(Guid ParentID, String key)
            {
                // Null when the row is missing or its Value is empty; text that is not a Guid
                // makes the constructor throw FormatException.
                var f = GetSingle(ParentID, key);

                if (f == null || string.IsNullOrEmpty(f.Value))
                {
                    return null;
                }

                return new Guid(f.Value);
            }

            public static String GetAsString(Guid ParentID, String key)
            {
                // Raw stored text, or null when no row exists; no conversion by Type happens here.
                var f = GetSingle(ParentID, key);
                return f == null ? null : f.Value;
            }

            public static MetaDataValue GetSingle(Guid ParentID, String Key)
            {
                using (var ctx = NewDataContext)
                {
                    // First row for the parent and key with no ordering, so when several rows
                    // share a key the query does not fix which one comes back; GetSingleNewest
                    // orders by Created for that case. Null when none matches.
                    var q = from md in ctx.tw_MetaDataValues
                            where md.Key == Key
                            && md.ParentID == ParentID
                            select new MetaDataValue(md);
                    return q.FirstOrDefault();
                }
            }

            /// <summary>
            /// Get a Single MetaData Value by Key and ParentID. Sorts by Newest Created Date and Descending. (For Rework Feedback to Managers)
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="Key"></param>
            /// <returns></returns>
            public static MetaDataValue GetSingleNewest(Guid ParentID, String Key)
            {
                using (var ctx = NewDataContext)
                {
                    var q = from md in ctx.tw_MetaDataValues
                            where md.Key == Key
                            && md.ParentID == ParentID
                            orderby md.Created descending
                            select new MetaDataValue(md);
                    return q.FirstOrDefault();
                }
            }
            public static MetaDataValue GetForLeadContractSignatories(Guid ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    // Newest row for the parent under either of the two contract keys; null when
                    // neither exists.
                    var q = from md in ctx.tw_MetaDataValues
                            where (md.Key == "LeadContractRelatedPersonsFirstContract"
                            || md.Key == "LeadContractRelatedPersonsSecondContract")
                            && md.ParentID == ParentID
                            orderby md.Created descending
                            select new MetaDataValue(md);
                    return q.FirstOrDefault();
                }
            }

            public static void QuickAddTextValue(Guid ParentID, int ParentSystemClassId, string Key, string Text)
            {
                using (var ctx = NewDataContext)
                {
                    // Works on tw_MetaDataValue rows directly rather than through App.Update. The
                    // match also needs ParentSystemClassID, unlike GetSingle. An existing row only
                    // has Value replaced, keeping its Type and Modified fields.
                    var exists = ctx.tw_MetaDataValues.Where(x => x.ParentID == ParentID && x.ParentSystemClassID == ParentSystemClassId && x.Key == Key).FirstOrDefault();
                    if (exists != null)
                    {
                        exists.Value = Text;
                        ctx.SubmitChanges();
                    }
                    else
                    {
                        // A new row gets a fresh ID, the String type, UTC timestamps and the
                        // current user as creator and modifier.
                        exists = new tw_MetaDataValue() 
                        { 
                            MetaDataValueID = Guid.NewGuid(), 
                            ParentID = ParentID, 
                            ParentSystemClassID = ParentSystemClassId, 
                            Key = Key, 
                            Value = Text, 
                            Type = MetaDataValueTypePickList.String,
                            Created = DateTime.UtcNow,
                            CreatedBy = PermissionHelper.CurrentUserID,
                            Modified = DateTime.UtcNow,
                            ModifiedBy = PermissionHelper.CurrentUserID
                        };
                        ctx.tw_MetaDataValues.InsertOnSubmit(exists);
                        ctx.SubmitChanges();
                    }
                }
            }

            public static List<String> GetUniqueValuesForKey(String Key)
            {
                using (var ctx = NewDataContext)
                {
                    // Distinct non-empty values stored under one key, across all parents.
                    var q = from md in ctx.tw_MetaDataValues
                            where md.Key == Key
                            && md.Value != null && md.Value != ""
                            orderby md.Value
                            select md.Value;
                    return q.Distinct().ToList();
                }
            }

            /// <summary>
            /// Keys read by GetForLANVETIAReport. They are public static fields rather than
            /// constants, so anything that assigns them changes that report's query.
            /// </summary>
            public static string StudentProgressKey = "student_did_not_progress";
            public static string EnglishKey = "english_is_first_language";
            public static string GermanKey = "german_is_first_language";
            public static string DaysMissedExcusedKey = "days_missed_excused";
            public static string DaysMissedUnexcusedKey = "days_missed_unexcused";
            public static string TardiesKey = "lanvetia_tardies";

            /// <summary>
            /// Flattens metadata into dict as prefixed entries, then sets dict["MetaDatas"] to
            /// null. Sources in order: a MetaDatas property on CheckThisForMetaDatas, used only
            /// when dict has no MetaDatas key; AlsoCheckThese's MetaDatas; and dict's own MetaDatas
            /// read as a Dictionary, a ParameterDictionary or a List&lt;MetaDataValue&gt;. Later
            /// sources overwrite entries with the same prefixed key, and dict must not be null.
            /// </summary>
            public static ParameterDictionary AttachMetaDatas(ParameterDictionary dict, ParameterDictionary AlsoCheckThese, object CheckThisForMetaDatas, string UsePrefix)
            {
                if (!dict.Keys.Contains("MetaDatas") && CheckThisForMetaDatas != null)
                {
                    // Reflection takes the property only when its declared type is exactly
                    // ParameterDictionary or List<MetaDataValue>; any other type is ignored.
                    var prop = CheckThisForMetaDatas.GetType().GetProperty("MetaDatas");
                    if (prop != null)
                    {
                        if (prop.PropertyType == typeof(ParameterDictionary))
                        {
                            dict["MetaDatas"] = CheckThisForMetaDatas.GetValue<ParameterDictionary>("MetaDatas");
                        }
                        else if (prop.PropertyType == typeof(List<MetaDataValue>))
                        {
                            dict["MetaDatas"] = CheckThisForMetaDatas.GetValue<List<MetaDataValue>>("MetaDatas");
                        }
                    }
                }

                // Each read attempt sits in an empty catch, so a MetaDatas value of another shape,
                // or a failing conversion, is skipped rather than thrown.
                if (AlsoCheckThese != null)
                    try
                    {
                        Dictionary<String, object> csp = AlsoCheckThese.GetValueOr<Dictionary<String, object>>("MetaDatas", null);
                        if (csp != null)
                            foreach (string key in csp.Keys)
                                dict[UsePrefix + key] = csp[key];
                    }
                    catch
                    {
                    }

                try
                {
                    // Example: with UsePrefix "md_" and MetaDatas holding color = "red", dict
                    // gains md_color = "red".
                    Dictionary<String, object> csp = dict.GetValueOr<Dictionary<String, object>>("MetaDatas", null);
                    if (csp != null)
                        foreach (String key in csp.Keys)
                            dict[UsePrefix + key] = csp[key];
                }
                catch
                {
                }

                try
                {
                    ParameterDictionary csp = dict.GetValueOr<ParameterDictionary>("MetaDatas", null);
                    if (csp != null)
                        foreach (String key in csp.Keys)
                            dict[UsePrefix + key] = csp[key];
                }
                catch
                {
                }


                try
                {
                    // List entries are added with their typed values from GetValue, so a
                    // WholeNumber row arrives as an int.
                    List<MetaDataValue> recipientcomms = dict.GetValueOr<List<MetaDataValue>>("MetaDatas", null);
                    if (recipientcomms != null)
                    {
                        foreach (var md in recipientcomms)
                            dict[UsePrefix + md.Key] = MetaDataValue.App.GetValue(md);
                    }
                }
                catch
                {

                }

                // Set to null rather than removed, so the MetaDatas key stays present in the
                // returned dictionary.
                dict["MetaDatas"] = null;

                return dict;
            }

            public static ValidationResultCollection CopyTo(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                // Copies every row of the source parent to the target, first deleting any target
                // row with the same key. There is no transaction scope here and results are
                // summed, so a failure does not stop later rows. Source rows stay, and each saved
                // copy gets a fresh ID.
                var resp = ValidationResultCollection.Success;

                var frommetadatas = MetaDataValue.App.GetByParentID(FromParentID, null).PagedData;
                var tometadatas = MetaDataValue.App.GetByParentID(ToParentID, null).PagedData;

                foreach (var md in frommetadatas)
                {
                    // The target list was read before the loop, so only rows that were on the
                    // target beforehand are deleted.
                    var OtherItem = tometadatas.Where(x => x.Key == md.Key).FirstOrDefault();
                    if (OtherItem != null)
                    {
                        resp += App.Delete(OtherItem, true);
                    }

                    md.MetaDataValueID = Guid.NewGuid();
                    md.ParentID = ToParentID;
                    md.ParentSystemClassID = ToParentSystemClassID;

                    resp += App.Update(md);
                }

                return resp;
            }

            public static ValidationResultCollection Move(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                // Moves the source parent's rows onto the target, settling clashes row by row. An
                // empty Value is just deleted. With no target row of the same Key and Type, the
                // row itself is re-parented. A clash with the same Value deletes the source as a
                // duplicate, and a different Value is saved under a numbered key before the source
                // is deleted.
                var resp = ValidationResultCollection.Success;
                var renamer = new Dictionary<string, int>();
                var frommetadatas = MetaDataValue.App.GetByParentID(FromParentID, null).PagedData;
                if (frommetadatas != null && frommetadatas.Count > 0)
                {
                    var tometadatas = MetaDataValue.App.GetByParentID(ToParentID, null).PagedData;

                    foreach (var from in frommetadatas)
                    {
                        bool delete_original = true;
                        if (!string.IsNullOrEmpty(from.Value))
                        {
                            // A clash needs both the same Key and the same Type, checked against
                            // the target rows read before the loop.
                            var other = tometadatas.Where(x => x.Key == from.Key && x.Type == from.Type).FirstOrDefault();
                            if (other == null)
                            {
                                from.ParentID = ToParentID;
                                from.ParentSystemClassID = ToParentSystemClassID;
                                resp += App.Update(from);

                                delete_original = false;
                            }
                            else
                            {
                                if (other.Value == from.Value)
                                {
                                    delete_original = true;
                                }
                                else
                                {
                                    // Example: source key "color" clashes and the target already
                                    // has "color1"; the index starts at 1, the loop bumps it to 2,
                                    // and the value is saved as "color2". renamer then remembers 2
                                    // for "color", so the next clash for that key starts there.
                                    var renameIndex = renamer.ContainsKey(from.Key) ? renamer[from.Key] : 1;
                                    var newkey = from.Key + renameIndex;
                                    while (tometadatas.Where(x => x.Key == newkey).Count() > 0)
                                    {
                                        renameIndex++;
                                        renamer[from.Key] = renameIndex;
                                        newkey = from.Key + renameIndex;
                                    }

                                    var newitem = MetaDataValue.App.New(ToParentID, ToParentSystemClassID);
                                    newitem.Type = from.Type;
                                    newitem.Key = newkey;
                                    newitem.Value = from.Value;

                                    resp += App.Update(newitem);

                                    delete_original = true;
                                }
                            }
                        }

                        if (delete_original)
                        {
                            // Rows that were re-parented skip this delete, since they already
                            // belong to the target.
                            App.Delete(from, true);
                        }
                    }
                }

                return resp;
            }

            /// <summary>
            /// Return a dictionary with all the MetaData of the parent, using the Key as the Dictionary Key parameter and the value as the Dictionary Value
            /// </summary>
            /// <param name="ParentID"></param>
            /// <returns></returns>
            public static ParameterDictionary GetByParentIDAsDictionary(Guid ParentID)
            {
                // An empty ParentID is checked by ValidateParameter first; the parent's rows are
                // then turned into a key-to-typed-value dictionary through ConvertToDictionary.
                ValidateParameter.EnsureGuidIsNotEmpty<MetaDataValue>(ParentID, "ParentID", "GetByParentIDAsDictionary", true);
                var metadata = new Dictionary<String, object>();
                var page = GetByParentID(ParentID, null).PagedData;
                var metadatas = page == null ? null : page.Select(x => (MetaDataValue)x).ToList();

                return new ParameterDictionary(ConvertToDictionary(metadatas));
            }

            /// <summary>
            /// Add or update a metadata value that has been attached to a parent.
            /// </summary>
            /// <param name="md"></param>
            /// <returns></returns>
            public static ValidationResultCollection Reconcile(MetaDataValue md)
            {
                // Upsert by ParentID and Key: an existing row keeps its own ID and other fields
                // and takes the new Value and Type; otherwise md itself is saved as given.
                var item = GetSingle(md.ParentID, md.Key);
                if (item != null)
                {
                    item.Value = md.Value;
                    item.Type = md.Type;
                    return Update(item);
                }
                else
                {
                    return Update(md);
                }
            }

            /// <summary>
            /// Make a new MetaData instance object that is a Fill style or Containment object.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="ParentSystemClassID"></param>
            /// <param name="Key"></param>
            /// <param name="Value"></param>
            /// <param name="Type"></param>
            /// <returns></returns>
            public static MetaDataValue.Full New(Guid ParentID, int ParentSystemClassID, string Key, object Value, int Type)
            {
                // Refuses an empty ParentID, and throws when SystemClass cannot map the class
                // number to a type. The returned Full is not saved.
                ValidateParameter.EnsureGuidIsNotEmpty<MetaDataValue>(ParentID, "ParentID", "GetNew", true);
                var type = SystemClass.App.GetType(ParentSystemClassID);
                if (type == null) throw new Exception("The parent system class provided to MetaData.GetNew does not map to a known type (" + ParentSystemClassID + ")");

                var metadata = new MetaDataValue.Full(MetaDataValue.App.New(ParentID, ParentSystemClassID));
                metadata.Key = Key;
                // Convert.ToString turns a null object into an empty string and formats dates and
                // numbers in the current culture; true becomes "True".
                metadata.Value = Convert.ToString(Value);
                metadata.Type = Type;

                return metadata;
            }

            /// <summary>
            /// Checks run in order and a boxed nullable matches its underlying type, so each pair
            /// of tests acts as one. A null value matches none and falls through to String, as do
            /// unlisted types such as long or byte; double and float are grouped with decimal.
            /// </summary>
            public static int GetTypeFromObject(object value)
            {
                // If the object is a DATE
                if (value is DateTime?
                    || value is DateTime) return MetaDataValueTypePickList.DateTime;

                // If the object is a STRING
                if (value is String) return MetaDataValueTypePickList.String;

                // If the object is an GUID
                if (value is Guid || value is Guid?) return MetaDataValueTypePickList.Guid;

                // If the object is an INT
                if (value is int || value is int?) return MetaDataValueTypePickList.WholeNumber;

                // If the object is an DECIMAL
                if (value is double || value is double?
                    || value is float || value is float?
                    || value is decimal
                    || value is decimal?) return MetaDataValueTypePickList.Decimal;

                // If the object is an BOOL
                if (value is bool || value is bool?) return MetaDataValueTypePickList.Bool;

                // Otherwise.
                return MetaDataValueTypePickList.String;
            }

            /// <summary>
            /// Builds CSV text: the header row is the first dictionary's keys followed by metadata
            /// titles, and each data row gives those keys' values followed by metadata values in
            /// the same title order. A null or empty list returns an empty string.
            /// </summary>
            public static String ExportToCSV(List<ParameterDictionary> data)
            {
                String retr = "";

                if (data != null && data.Count > 0)
                {
                    Dictionary<String, String> metadata_mash = new Dictionary<string, string>();

                    // First, loop through the data and gather a mash of all the MetaData that has ever been entered, resolving
                    // String.Empty with proper titles
                    foreach (var dict in data)
                    {
                        // First pass maps each metadata key seen in any row to a column title,
                        // preferring a MetaDataGroupItem Title from that row and falling back to
                        // the key.
                        var metadatas = dict.GetValueOr<List<MetaDataValue>>("MetaDatas", null);
                        if (metadatas != null && metadatas.Count > 0)
                        {

                            var metadatagroupitems = dict.GetValueOr<List<MetaDataGroupItem>>("MetaDataGroupItems", null);

                            foreach (var md in metadatas)
                            {
                                // A title already taken from a group item is kept; one still equal
                                // to the key may be replaced by a later row. Example: row one has
                                // no group item for "age", row two has one titled "Age (years)",
                                // so the column ends up titled "Age (years)".
                                if (!metadata_mash.ContainsKey(md.Key) || (metadata_mash.ContainsKey(md.Key) && metadata_mash[md.Key] == md.Key))
                                {
                                    var title = md.Key;
                                    if (metadatagroupitems != null)
                                    {
                                        var mdgi = metadatagroupitems.Where(x => x.Key == md.Key).FirstOrDefault();
                                        if (mdgi != null)
                                            title = mdgi.Title;
                                    }

                                    metadata_mash[md.Key] = title;
                                }
                            }

                        }
                    }

                    // Now, use that mash to build the spreadsheet
                    var first = data.FirstOrDefault();
                    var page = new List<String[]>();

                    List<SimpleExportMap> exportmaps = new List<SimpleExportMap>();
                    ParameterDictionary tocopy = data.FirstOrDefault();
                    // Regular columns come from the first row's keys only; later rows lacking one
                    // of those keys get an empty cell through the ContainsKey check below.
                    exportmaps = tocopy.Keys.Select(x => new SimpleExportMap(x)).ToList();

                    var headers = exportmaps.Select(x => x.PropertyName).ToList();
                    if (metadata_mash != null && metadata_mash.Count > 0)
                    {
                        // Metadata columns are ordered by title; the row loop uses the same
                        // ordering so each value lands under its header.
                        var mash_keys = metadata_mash.OrderBy(x => x.Value).Select(x => x.Value).ToList();
                        headers.AddRange(mash_keys);
                    }

                    page.Add(headers.ToArray()); // Header names

                    List<string> additional_headers = new List<string>();
                    foreach (var line in data)
                    {
                        var row_items = new List<string>();
                        String additional_comments = "";

                        var metadatas = line.GetValueOr<List<MetaDataValue>>("MetaDatas", null);
                        // A row without a MetaDatas list gets no metadata cells at all, so it is
                        // shorter than the header row.
                        if (metadatas != null)
                        {
                            bool first_entry = true;
                            foreach (var md_key in metadata_mash.OrderBy(x => x.Value))
                            {
                                var md = metadatas.Where(x => x.Key == md_key.Key).FirstOrDefault();
                                if (md != null)
                                {
                                    // GetDisplayValue shows booleans as Yes or No; newlines are
                                    // stripped from every cell, regular columns included.
                                    var value = GetDisplayValue(md) ?? "";

                                    value = value.Replace(System.Environment.NewLine, "");

                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        if (first_entry)
                                            first_entry = false;
                                        else
                                            additional_comments += ", ";

                                        additional_comments += string.Format("{0}:{1}", md.Key, value);
                                    }

                                    row_items.Add(value);
                                }
                                else
                                    row_items.Add("");
                            }
                        }

                        var obj_as_dict = line.AsDictionary();

                        // Each map's StringFormat, or "{0}" when absent, formats the value; a
                        // missing key formats null, which gives an empty cell.
                        var regular_row = exportmaps.Select(x => (string.Format(x.StringFormat ?? "{0}", obj_as_dict.ContainsKey(x.PropertyName) ? obj_as_dict[x.PropertyName] : null) ?? "").Replace(System.Environment.NewLine, "")).ToList();

                        regular_row.AddRange(row_items);

                        page.Add(regular_row.ToArray());
                    }

                    // CSV.MakePage turns the header and data rows into the returned text.
                    retr = Galsanex.Common.Lib.Serialization.CSV.MakePage(page.ToArray());
                }

                return retr;
            }

            public static object GetValue(MetaDataValue metadata)
            {
                // A null metadata is rejected through ValidateParameter. Null text becomes false
                // for Bool and 0 for WholeNumber and Decimal through Convert, while Guid throws on
                // null or malformed text. Decimal comes back as double, DateTime as its stored
                // text, and an unknown Type as null.
                ValidateParameter.EnsureObjectIsNotNull<MetaDataValue>(metadata, "metadata", "GetValue", true);
                switch (metadata.Type)
                {
                    case MetaDataValueTypePickList.String:
                        return metadata.Value;
                    case MetaDataValueTypePickList.Bool:
                        return Convert.ToBoolean(metadata.Value);
                    case MetaDataValueTypePickList.DateTime:
                        return metadata.Value;
                    case MetaDataValueTypePickList.WholeNumber:
                        return Convert.ToInt32(metadata.Value);
                    case MetaDataValueTypePickList.Decimal:
                        return Convert.ToDouble(metadata.Value);
                    case MetaDataValueTypePickList.Guid:
                        return new Guid(metadata.Value);
                    default: // Or null
                        return null;
                }
            }

            public static String GetDisplayValue(MetaDataValue md)
            {
                // Null in gives null. Bool rows whose text parses show "Yes" or "No"; text
                // bool.TryParse rejects, such as "1", and every other Type return Value unchanged.
                if (md == null) return null;

                if (md.Type == MetaDataValueTypePickList.Bool)
                {
                    bool b = false;
                    if (bool.TryParse(md.Value, out b))
                        return b ? "Yes" : "No";
                }
                else if (md.Type == MetaDataValueTypePickList.DateTime)
                {

                }

                return md.Value;
            }

            /// <summary>
            /// Checks submitted values against a group's items: duplicates first through
            /// MetaDataGroupDynamicForm.CheckForDuplicates on Parent, and only if that passes, URL
            /// format and required fields. Keys missing from metadata count as null.
            /// </summary>
            public static ValidationResultCollection ValidateByMetaDataGroup(Guid MetaDataGroupID, ParameterDictionary metadata, object Parent, bool PublicOnly)
            {
                var resp = ValidationResultCollection.Success;

                // Throws on an empty group before the null check, so ValidateAndReconcile without
                // a group always throws.
                if (MetaDataGroupID == Guid.Empty) throw new Exception("MetaDataGroupID is REQUIRED to use Validate.");
                if (metadata == null) return resp;

                resp += Galsanex.Platform.Application.Views.MetaDataGroupDynamicForm.CheckForDuplicates(Parent, metadata);

                if (resp.WasSuccessful)
                {
                    var mdgroups = MetaDataGroupItem.App.GetByMetaDataGroupID(MetaDataGroupID, null);

                    if (mdgroups != null && mdgroups.PagedData != null)
                    {
                        foreach (var item in mdgroups.PagedData)
                        {
                            object value = null;
                            if (metadata.ContainsKey(item.Key))
                                value = metadata[item.Key];

                            // Item types containing "bool" treat a missing value as false; since
                            // false prints as "False", a required checkbox left unset still passes
                            // the required test below.
                            if (value == null && (item.Type ?? "").Contains("bool"))
                                value = false;

                            if (item.Type == "url")
                            {
                                if (value != null)
                                {
                                    var sval = value.ToString();
                                    if (!sval.Contains("http://") && !sval.Contains("https://") && !sval.Contains(":") && !string.IsNullOrEmpty(sval))
                                        resp.AddResult(item.Title, "The entry in the URL field is not a valid link.");
                                }
                            }
                            // Required checks skip inactive items and non-input types, and with
                            // PublicOnly also non-public items. A value counts as empty when null
                            // or printing as an empty string; the error carries the item's Key as
                            // ErrorCode.
                            if (item.Active && !MetaDataTypePickList.IsNonInputType(item.Type))
                            {
                                if (!PublicOnly || item.Public)
                                {
                                    if ((value == null || value.ToString() == "") && item.IsRequired)
                                    {
                                        resp += new ValidationResult()
                                        {
                                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error
                                            ,
                                            PropertyCode = "Error"
                                            ,
                                            Message = item.Title + " is required."
                                            ,
                                            ErrorCode = item.Key
                                        };
                                    }
                                }
                            }
                        }
                    }
                }

                return resp;
            }

            /// <summary>
            /// Form model for extended care settings; UpdateForExtendedCare writes and
            /// GetFilledExtendedCareShape reads its properties, each under an uppercase key such as
            /// RATE_PER_VALUE.
            /// </summary>
            public class ExtendedCareSignupConfigShape
            {
                public string SignupModelCode { get; set; }
                public string DayOfWeek { get; set; }
                public string RatePerType { get; set; }
                public Nullable<decimal> RatePerValue { get; set; }
                public Nullable<Int32> CheckoutRoundingMinutes { get; set; }

                public string BillingBeginTime { get; set; }
                public string BillingEndTime { get; set; }
                public Nullable<Int32> BillingMinimumMinutesPerSession { get; set; }

                public Nullable<bool> AutoCheckInAtOccurrenceBeginTime { get; set; }
                public Nullable<bool> AutoCheckOutAtOccurrenceEndTime { get; set; }

                public Nullable<bool> AllowOnSiteSignup { get; set; }
                public Nullable<bool> AllowEndUserSignup { get; set; }

                public Nullable<Int32> MinimumOccurrencesRequired { get; set; }

                public Nullable<decimal> OptOutFee { get; set; }
                public Nullable<Int32> OptOutCutOffMinutes { get; set; }

                public Nullable<decimal> EarlyCancellationFee { get; set; }
                public Nullable<Int32> EarlyCancellationCutOffMinutes { get; set; }

                public Nullable<decimal> LastMinuteCancellationFee { get; set; }
                public Nullable<Int32> LastMinuteCancellationCutOffMinutes { get; set; }

                public Nullable<decimal> NoShowFee { get; set; }

                public Nullable<Int32> SignupCutOffMinutes { get; set; }

                public string ByDay { get; set; }

                public string OvertimeRatePerType { get; set; }
                public Nullable<decimal> OvertimeRatePerValue { get; set; }
                public Nullable<Int32> OvertimeCheckoutRoundingMinutes { get; set; }
            }
        }

        /// <summary>
        /// General filters used by the UI
        /// </summary>
        public class SystemFilters
        {
            /// <summary>
            /// Each filter here returns the ParentIDs of matching rows as a query for use by the
            /// filter engine. The key is read from "MetaDataKey" first, falling back to "Key".
            /// </summary>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter if Field is Filled In (i.e., Field is Not Empty)")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field that should be filled in")]
            public static IQueryable<Guid> HasKey(DataContext Context, ParameterDictionary Parameters)
            {
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<string>("Key", null));

                // Matches any row carrying the key, with no test of its Value.
                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Key == key)
                    .Select(x => x.ParentID);

                return q;
            }

            /// <summary>
            /// Used for DATA COLLECTIONS - Filter records where a given MetaData is equal to another value passed in by the end user
            /// </summary>
            /// <param name="Context">Data Context</param>
            /// <param name="Parameters">Query Parameter Dictionary</param>
            /// <returns>Queryable list of object IDs that have metadatas matching the query</returns>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter by Checkbox Values")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Value", "Boolean", Order = 3, Title = "Check this box if field should be Checked, uncheck if the field should be Unchecked")]
            public static IQueryable<Guid> FilterCheckmarkValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Only Bool rows; Value defaults to false when missing, and the stored text is
                // converted inside the query before the comparison.
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<string>("Key", null));
                var value = Parameters.GetValueOr<Boolean>("Value", false);

                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Type == MetaDataValueTypePickList.Bool)
                    .Where(x => x.Key == key
                        && Convert.ToBoolean(x.Value) == value);

                return q.Select(x => x.ParentID);
            }

            /// <summary>
            /// Used for DATA COLLECTIONS - Filter records where a given MetaData contains or does not contain input from the user
            /// </summary>
            /// <param name="Context">Data Context</param>
            /// <param name="Parameters">Query Parameter Dictionary</param>
            /// <returns>Queryable list of object IDs that have metadatas matching the query</returns>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter by Textbox, Radio Group, or Drop-Down Values")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(StringConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "String", Order = 3)]
            public static IQueryable<Guid> FilterTextValues(DataContext Context, ParameterDictionary Parameters)
            {
                // Only String-typed rows; oper picks one comparison and an unknown or missing
                // operator throws. Negated forms keep rows where the test fails, so "!Contains"
                // with "x" keeps values without x.
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<String>("Key", null));
                var oper = Parameters.GetValueOr<String>("Operator", null);
                var value = Parameters.GetValueOr<String>("Value", null);

                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Key == key)
                    .Where(x => x.Type == MetaDataValueTypePickList.String);

                switch (oper)
                {
                    case "Equal":
                        q = q.Where(a => a.Value == value);
                        break;
                    case "!Equal":
                        q = q.Where(a => a.Value != value);
                        break;
                    case "Contains":
                        q = q.Where(x => x.Value.Contains(value));
                        break;
                    case "!Contains":
                        q = q.Where(x => !x.Value.Contains(value));
                        break;
                    case "StartsWith":
                        q = q.Where(x => x.Value.StartsWith(value));
                        break;
                    case "!StartsWith":
                        q = q.Where(x => !x.Value.StartsWith(value));
                        break;
                    case "EndsWith":
                        q = q.Where(x => x.Value.EndsWith(value));
                        break;
                    case "!EndsWith":
                        q = q.Where(x => !x.Value.EndsWith(value));
                        break;
                    default:
                        throw new Exception("The operator " + oper + " is not supported in this filter.");
                }

                return q.Select(x => x.ParentID);
            }

            /// <summary>
            /// Used for DATA COLLECTIONS - Filter records where a given MetaData contains or does not contain input from the user
            /// </summary>
            /// <param name="Context">Data Context</param>
            /// <param name="Parameters">Query Parameter Dictionary</param>
            /// <returns>Queryable list of object IDs that have metadatas matching the query</returns>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter by Whole Number Input Box Values")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "int", Order = 3)]
            public static IQueryable<Guid> FilterIntegerValues(DataContext Context, ParameterDictionary Parameters)
            {
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<String>("Key", null));
                var oper = Parameters.GetValueOr<String>("Operator", null);
                // Value defaults to 0 when absent; stored text is converted to int inside the
                // query, and the operator names are those of NumberConditionOperatorPickList.
                var value = Parameters.GetValueOr<int>("Value", 0);

                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Type == MetaDataValueTypePickList.WholeNumber)
                    .Where(x => x.Key == key);


                switch (oper)
                {
                    case "Equal":
                        q = q.Where(x => Convert.ToInt32(x.Value) == value);
                        break;
                    case "!Equal":
                        q = q.Where(x => Convert.ToInt32(x.Value) != value);
                        break;
                    case "LessThan":
                        q = q.Where(x => Convert.ToInt32(x.Value) < value);
                        break;
                    case "LessThanOrEqual":
                        q = q.Where(x => Convert.ToInt32(x.Value) <= value);
                        break;
                    case "GreaterThan":
                        q = q.Where(x => Convert.ToInt32(x.Value) > value);
                        break;
                    case "GreaterThanOrEqual":
                        q = q.Where(x => Convert.ToInt32(x.Value) >= value);
                        break;
                    default:
                        throw new Exception("The operator " + oper + " is not supported in this filter.");
                }

                return q.Select(x => x.ParentID);
            }

            /// <summary>
            /// Used for DATA COLLECTIONS - Filter records where a given MetaData contains or does not contain input from the user
            /// </summary>
            /// <param name="Context">Data Context</param>
            /// <param name="Parameters">Query Parameter Dictionary</param>
            /// <returns>Queryable list of object IDs that have metadatas matching the query</returns>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter by Decimal Input Box Values")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "decimal", Order = 3)]
            public static IQueryable<Guid> FilterFloatingPointValues(DataContext Context, ParameterDictionary Parameters)
            {
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<String>("Key", null));
                var oper = Parameters.GetValueOr<String>("Operator", null);
                // The comparison value is read as double, so Decimal rows are compared as doubles;
                // it defaults to 0 when absent.
                var value = Parameters.GetValueOr<double>("Value", 0d);

                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Type == MetaDataValueTypePickList.Decimal)
                    .Where(x => x.Key == key);


                switch (oper)
                {
                    case "Equal":
                        q = q.Where(a => Convert.ToDouble(a.Value) == value);
                        break;
                    case "!Equal":
                        q = q.Where(a => Convert.ToDouble(a.Value) != value);
                        break;
                    case "LessThan":
                        q = q.Where(a => Convert.ToDouble(a.Value) < value);
                        break;
                    case "LessThanOrEqual":
                        q = q.Where(a => Convert.ToDouble(a.Value) <= value);
                        break;
                    case "GreaterThan":
                        q = q.Where(a => Convert.ToDouble(a.Value) > value);
                        break;
                    case "GreaterThanOrEqual":
                        q = q.Where(a => Convert.ToDouble(a.Value) >= value);
                        break;
                    default:
                        throw new Exception("The operator " + oper + " is not supported in this filter.");
                }

                return q.Select(x => x.ParentID);
            }

            /// <summary>
            /// Used for DATA COLLECTIONS - Filter records where a given MetaData contains or does not contain input from the user
            /// </summary>
            /// <param name="Context">Data Context</param>
            /// <param name="Parameters">Query Parameter Dictionary</param>
            /// <returns>Queryable list of object IDs that have metadatas matching the query</returns>
            [SystemFilter(typeof(MetaDataValue), Title = "Filter by Date Input Box Values")]
            [Parameter("Key", "String", Order = 0, Title = "'Key' for the field you're filtering")]
            [Parameter("Operator", "string", typeof(NumberConditionOperatorPickList), Order = 1)]
            [Parameter("Value", "DateTime", Order = 3)]
            public static IQueryable<Guid> FilterDateTimeValues(DataContext Context, ParameterDictionary Parameters)
            {
                var key = Parameters.GetValueOr("MetaDataKey", Parameters.GetValueOr<String>("Key", null));
                var oper = Parameters.GetValueOr<String>("Operator", null);
                // Value defaults to the current local time; key and operator are required up front
                // here, unlike the other filters.
                var value = Parameters.GetValueOr<DateTime>("Value", System.DateTime.Now);

                if (string.IsNullOrEmpty(key))
                    throw new Exception("Please provide a value for Key.");
                if (string.IsNullOrEmpty(oper))
                    throw new Exception("Please provide a value for Operator.");

                var q = Context.GetTable<tw_MetaDataValue>()
                    .Where(x => x.Type == MetaDataValueTypePickList.DateTime)
                    .Where(x => x.Key == key);

                switch (oper)
                {
                    case "Equal":
                        q = q.Where(a => Convert.ToDateTime(a.Value) == value);
                        break;
                    case "!Equal":
                        q = q.Where(a => Convert.ToDateTime(a.Value) != value);
                        break;
                    case "LessThan":
                        q = q.Where(a => Convert.ToDateTime(a.Value) < value);
                        break;
                    case "LessThanOrEqual":
                        q = q.Where(a => Convert.ToDateTime(a.Value) <= value);
                        break;
                    case "GreaterThan":
                        q = q.Where(a => Convert.ToDateTime(a.Value) > value);
                        break;
                    case "GreaterThanOrEqual":
                        q = q.Where(a => Convert.ToDateTime(a.Value) >= value);
                        break;
                    default:
                        throw new Exception("The operator " + oper + " is not supported in this filter.");
                }

                return q.Select(x => x.ParentID);
            }
        }

        /// <summary>
        /// Allows for Selection of a Page by this class using search criteria
        /// </summary>
        public class MetaDataValuePickList : PickList
        {
            /// <summary>
            /// Lists rows sorted by Key, each shown by its Key with its ID as the value. When key
            /// is a ParameterDictionary holding MetaDataValueID, that ID becomes a search term.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var retr = new List<PickListItem>();
                var mod = QueryModifier.EnsureDefaultSorting(null, "Key");

                PagedResult<Full> page = null;
                var search = true;

                // Anything other than a ParameterDictionary, null included, is treated as an empty
                // set of parameters.
                var parms = key as ParameterDictionary ?? new ParameterDictionary();

                if (search && parms != null && (parms).ContainsKey("MetaDataValueID"))
                {
                    var search_key = (parms)["MetaDataValueID"];
                    if (search_key != null)
                        mod.AddSearch("MetaDataValueID", search_key.ToString());
                }

                if (search)
                    page = MetaDataValue.App.Search(mod);

                // An empty result gives a single "None to display" item rather than an empty list.
                if (page == null || page.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }
                else
                {
                    /*
                     * RENDER THE RESULTS
                     */
                    foreach (var item in page)
                    {
                        // Convert.ToString turns a null Key into an empty label.
                        retr.Add(new PickListItem(Convert.ToString(item.Key), Convert.ToString(item.MetaDataValueID)));
                    }

                    return retr;
                }

            }

            /// <summary>
            /// Fixed to MetaDataValue; the setter ignores any assignment.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get { return typeof(MetaDataValue); }
                set { }
            }

            /// <summary>
            /// View type used to find records for this picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(MetaDataValueView); } }
        }
    }
}
