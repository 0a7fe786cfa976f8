/*
 * Defines a relationship label, stored as tw_RelativeType, with a neutral, a female and a male
 * title plus a link to a counterpart type, and uses attributes to describe each field for the data
 * layer and admin screens. The nested App class finds labels by title, creates them on demand,
 * picks a title to match a gender, and works out the titles for both people in a relationship. The
 * picklist builds the counterpart dropdown, ordering and labelling items by a gender drawn from
 * its parameters. CascadingDelete blocks deletion while person or inquiry links still point at the
 * type, and Full adds the counterpart's title. Each query opens its own context through
 * NewDataContext and disposes it when its using block ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application

{
    /// <summary>
    /// The CascadingDelete attribute refers to the nested class of that name declared further down
    /// in this type.
    /// </summary>
    [OrderedTrait]
    [RelativeType.CascadingDelete]
    public class RelativeType : GalsanexPlatformObject<RelativeType, tw_RelativeType>
    {
        /// <summary>
        /// Create depends on New() having filled this key already, because it copies the key into
        /// CounterpartRelativeTypeID before saving.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.GUID_NEW)]
        [IsRequired]
        [NiceName("Relative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid RelativeTypeID {get; set;} 

        /// <summary>
        /// Get and Create match this field by exact equality, and it is the fallback title whenever
        /// a gender is empty or "nb".
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title {get; set;} 

        /// <summary>
        /// Used when a gender starts with "f" in Derive and the picklist, but in CalculateTitles
        /// any non-empty gender other than "nb" that does not start with "m" gets this title.
        /// </summary>
        [NiceName("Female Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string FemaleTitle {get; set;} 

        [NiceName("Male Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string MaleTitle {get; set;} 

        /// <summary>
        /// Points at the type that describes the relationship from the other person's side; Create
        /// sets it to the record's own ID, so such a type is its own counterpart.
        /// </summary>
        [PicklistField(PicklistName = typeof (RelativeTypePickList), Mode=PicklistMode.DropDown)]
        [ForeignKey(typeof (RelativeType), nameof (Title), "CounterpartRelativeTypeTitle", "Counterpart Relative Type")]
        [NiceName("Counterpart Relative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid CounterpartRelativeTypeID {get; set;} 

        /// <summary>
        /// GetPublic sorts its results by this value.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order {get; set;} 
        
        /// <summary>
        /// Records default to public, but Create sets this to false, so types it adds stay out of
        /// GetPublic.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsPublic {get; set;} 
        
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATETIME_NOW)]
        public System.DateTime Created {get; set;} 

        /// <summary>
        /// User who created the record
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable< System.Guid > CreatedBy {get; set;} 

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATETIME_NOW)]
        public System.DateTime Modified {get; set;} 
        
        /// <summary>
        /// User who modified the record
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable< System.Guid > ModifiedBy {get; set;} 
        
        /// <summary>
        /// Used to create a blank object
        /// </summary>
        public RelativeType()
        {
        }
        
        /// <summary>
        /// This is used to create an object from a data record
        /// </summary>
        public RelativeType(tw_RelativeType obj) : base(obj) {}

        /// <summary>
        /// Returns the data context to use for this object
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours on
            // this context.
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }
        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext; the caller owns the returned
        /// context and must dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext => new RelativeType().GetDataContext() as PlatformDataContext;

        public override int GetSystemClassId()
        {
            // Every call throws, so any caller that needs a system class id fails for this type.
            throw new System.Exception($"The type {nameof(RelativeType)} does not have its SystemClassId set!");
        }

        #region Securable
        /// <summary>
        /// Return the Securable Name
        /// </summary>
        public override string SecurableName 
        {
            get
            { 
                // The securable name is the class name, "RelativeType".
                return nameof(RelativeType); 
            }
        }
        #endregion

        #region Application

        /// <summary>
        /// Static operations for relative types, each opening and disposing its own data context.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<RelativeType, tw_RelativeType, RelativeType.Full, System.Guid, RelativeType.App>
        {
            #region Get Methods
            /// <summary>
            /// Get the type using the title
            /// </summary>
            /// <param name="Title">The type title</param>
            /// <returns>The type</returns>
            public static RelativeType Get(string Title)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // No ordering is applied, so if several rows share a title, the row returned
                    // is whichever the database yields first; null when none match.
                    return (from x in ctx.tw_RelativeTypes
                            where x.Title == Title
                            select new RelativeType(x)).FirstOrDefault();
                }
            }

            #endregion

            #region Create
            /// <summary>
            /// If the type doesn't exist, create it
            /// </summary>
            public static RelativeType Create(string Title, string FemaleTitle, string MaleTitle)
            {
                // Creation is keyed on the neutral title: if a row with that title exists it is
                // returned unchanged, and the female and male arguments are ignored.
                var x = Get(Title);
                if (x != null) return x;

                x = GalsanexCrudApplicationLogicBase<RelativeType, tw_RelativeType, RelativeType.Full, RelativeType.App>.New();
                x.Title = Title;
                x.FemaleTitle = FemaleTitle;
                x.MaleTitle = MaleTitle;
                x.IsPublic = false;
                // A new type is made its own counterpart, so with a Title of "Cousin" both people
                // in the relationship see "Cousin".
                x.CounterpartRelativeTypeID = x.RelativeTypeID;
                // Nothing is stored until Update runs; the returned object is the one that was
                // saved.
                Update(x);

                return x;
            }
            #endregion

            #region GetByAnyTitle

            public static RelativeType GetByAnyTitle(string Title)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // An exact neutral-title match takes priority; only when none is found does
                    // the second query search the female and male titles.
                    var x = (from y in ctx.tw_RelativeTypes
                             where y.Title == Title
                             select new RelativeType(y)).FirstOrDefault();
                    if (x == null)
                    {
                        // Runs on the same open context, and takes the first row whose female or
                        // male title matches, with no ordering between them.
                        x = (from y in ctx.tw_RelativeTypes
                             where y.FemaleTitle == Title || y.MaleTitle == Title
                             select new RelativeType(y)).FirstOrDefault();
                    }

                    return x;
                }
            }
            #endregion

            #region Get Guardian Type

            public static RelativeType GetGuardianType()
            {
                // Returns null if no row is titled exactly "Guardian".
                return Get("Guardian");
            }
            #endregion

            #region Derive Title

            /// <summary>
            /// Reads only the first letter of the lower-cased gender: "Male" gives MaleTitle, "F"
            /// gives FemaleTitle, and "nb", "x" or an empty value give Title; a null type gives
            /// null.
            /// </summary>
            public static string Derive(string Gender, RelativeType Type)
            {
                if (Type == null) return null;
                if (string.IsNullOrEmpty(Gender)) return Type.Title;

                string gender = Gender.ToLower();

                if (gender.StartsWith("m"))
                {
                    return Type.MaleTitle;
                }
                else if (gender.StartsWith("f"))
                {
                    return Type.FemaleTitle;
                }

                return Type.Title;
            }
            #endregion

            #region TitleDirection

            public enum TitleDirection
            {
                /// <summary>
                /// The target is related to the related person
                /// </summary>
                TargetToRelated = 0,
                /// <summary>
                /// The related person is related to the target
                /// </summary>
                RelatedToTarget = 1,
            }
            public class Titles
            {
                public string Title { get; set; }               // The TargetPerson Relative Type
                public string CounterpartTitle { get; set; }    // The RelativePerson Relative Type
            }

            /// <summary>
            /// Types must contain an entry whose RelativeTypeID matches, because type is
            /// dereferenced without a null check; the two person IDs take no part in the result.
            /// </summary>
            public static Titles CalculateTitles(
                System.Guid TargetPersonID,
                string TargetPersonGender,
                System.Guid RelatedPersonID,
                string RelatedPersonGender,
                System.Guid RelativeTypeID,
                TitleDirection Direction,
                List<RelativeType> Types)
            {
                var type = Types.Where(x => x.RelativeTypeID == RelativeTypeID).FirstOrDefault();
                // The counterpart is found by searching for a type whose CounterpartRelativeTypeID
                // points at this ID, not by reading this type's own field. For example, if Child
                // points at Parent, asking about Parent yields Child; if nothing points at it, the
                // type stands for itself.
                var counterpart = Types.Where(x => x.CounterpartRelativeTypeID == RelativeTypeID).FirstOrDefault();

                counterpart = counterpart ?? type;

                var titles = new Titles();
                // In this direction, Title comes from the chosen type with the target's gender,
                // and CounterpartTitle comes from the counterpart with the related person's
                // gender.
                if (Direction == TitleDirection.TargetToRelated)
                {
                    titles.Title = type.Title;
                    titles.CounterpartTitle = counterpart.Title;

                    var gender = TargetPersonGender;
                    if (!string.IsNullOrEmpty(gender))
                    {
                        gender = gender.ToLower();
                        // An empty gender keeps the neutral title already set, "nb" picks the
                        // neutral title, a value starting with "m" picks the male title, and
                        // anything else, for example "female" or "unknown", picks the female
                        // title.
                        if (gender == "nb")
                        {
                            titles.Title = type.Title;
                        }
                        else if (gender.StartsWith("m"))
                        {
                            titles.Title = type.MaleTitle;
                        }
                        else
                        {
                            titles.Title = type.FemaleTitle;
                        }
                    }
                    gender = RelatedPersonGender;

                    if (!string.IsNullOrEmpty(gender))
                    {
                        gender = gender.ToLower();
                        if (gender == "nb")
                        {
                            titles.CounterpartTitle = counterpart.Title;
                        }
                        else if (gender.StartsWith("m"))
                        {
                            titles.CounterpartTitle = counterpart.MaleTitle;
                        }
                        else
                        {
                            titles.CounterpartTitle = counterpart.FemaleTitle;
                        }
                    }
                }
                else if (Direction == TitleDirection.RelatedToTarget)
                {
                    // The roles swap here: Title comes from the counterpart with the related
                    // person's gender, and CounterpartTitle from the type with the target's
                    // gender. For Parent/Child with a male related person and a female target,
                    // this gives Title = Child.MaleTitle and CounterpartTitle =
                    // Parent.FemaleTitle.
                    titles.Title = counterpart.Title;
                    titles.CounterpartTitle = type.Title;
                    var gender = RelatedPersonGender;

                    if (!string.IsNullOrEmpty(gender))
                    {
                        gender = gender.ToLower();
                        if (gender == "nb")
                        {
                            titles.Title = counterpart.Title;
                        }
                        else if (gender.StartsWith("m"))
                        {
                            titles.Title = counterpart.MaleTitle;
                        }
                        else
                        {
                            titles.Title = counterpart.FemaleTitle;
                        }
                    }

                    gender = TargetPersonGender;
                    if (!string.IsNullOrEmpty(gender))
                    {
                        gender = gender.ToLower();
                        if (gender == "nb")
                        {
                            titles.CounterpartTitle = type.Title;
                        }
                        else if (gender.StartsWith("m"))
                        {
                            titles.CounterpartTitle = type.MaleTitle;
                        }
                        else
                        {
                            titles.CounterpartTitle = type.FemaleTitle;
                        }
                    }
                }

                return titles;
            }

            #endregion

            #region GetPublic

            /// <summary>
            /// The modifier is used twice, once to build the base search and again in Apply, and
            /// the public filter and Order sort sit between them. All of this runs inside the using
            /// block, while the context is still open.
            /// </summary>
            public static PagedResult<RelativeType.Full> GetPublic(QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    return GalsanexCrudApplicationLogicBase<RelativeType, tw_RelativeType, RelativeType.Full, RelativeType.App>.search_query(ctx, modifier)
                        .Where(x => x.IsPublic)
                        .OrderBy(x => x.Order)
                        .Apply(ctx, modifier);
                }
            }
            #endregion

        }

        #endregion

        #region SystemFilters
        public class SystemFilters
        {
            #region Constructors
            public SystemFilters()
            {
            }
            #endregion
        }

        #endregion

        #region CascadingDelete

        /// <summary>
        /// Checks run before a relative type is deleted and report every link that still uses it.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// When overridden, provides the ability to perform additional validation
            /// and cascade delete before a record is deleted
            /// </summary>
            /// <param name="to_delete">The object where we call Delete</param>
            /// <param name="Confirmed">Set to true if the user has confirmed they would like to proceed with the cascading delete</param>
            /// <param name="ctx">The active data context</param>
            public override ValidationResultCollection OnBeforeDelete(
                object to_delete,
                bool Confirmed,
                System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection rc = ValidationResultCollection.Success;
                var org = to_delete as RelativeType;
                // Objects that are not relative types pass without any checks.
                if (org == null) return rc;

                // The read-committed transaction is completed only when every check passed;
                // otherwise it is disposed without Complete.
                using (var tran = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string confirm = "";

                    // A null result counts as no rows because of the null-conditional check, and
                    // each non-zero count adds an error that includes the number of rows.
                    var people = PersonJoin.App.GetByRelativeTypeID(org.RelativeTypeID, null);
                    if (people?.TotalRecords > 0)
                    {
                        rc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Related People are using the Relative Types.", people.TotalRecords));
                    }

                    var inquiryRelatives = InquiryJoin.App.GetByRelativeTypeID(org.RelativeTypeID, null);
                    if (inquiryRelatives?.TotalRecords > 0)
                    {
                        rc += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Inquiry Relatives are using the Relative Type.", inquiryRelatives.TotalRecords));
                    }

                    if (!string.IsNullOrEmpty(confirm) && rc.WasSuccessful)
                    {
                        rc.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + confirm
                        });
                    }

                    if (rc.WasSuccessful) tran.Complete();

                    return rc;
                }
            }
        }
        #endregion

        #region Full

        /// <summary>
        /// Sets the XML type name and namespace used when this class is serialized.
        /// </summary>
        [XmlType("RelativeTypeFull", Namespace = "https://schemas.example/schemas/RelativeTypeFull")]
        public class Full : RelativeType, IExtend<RelativeType, RelativeType.Full>
        {
            #region Constructors
            public Full() { }
            public Full(object obj) => ApplicationCommon.Apply(this, new object[] { obj });
            public Full(object[] args) => ApplicationCommon.Apply(this, args);
            #endregion

            #region Extends

            /// <summary>
            /// This name matches the third argument of the ForeignKey attribute on
            /// CounterpartRelativeTypeID, which resolves the counterpart's Title into this field.
            /// </summary>
            [DataField]
            [NiceName("Counterpart Relative Type")]
            public string CounterpartRelativeTypeTitle {
                get;
                set;
            }

            #endregion


        }

        #endregion

        #region PickLists

        /// <summary>
        /// Supplies the dropdown items for CounterpartRelativeTypeID, showing each type's title for
        /// the other person's gender.
        /// </summary>
        public class RelativeTypePickList : PickList
        {
            public override List<PickListItem> GetItems(object key) 
            {
                // A key that is not a ParameterDictionary, null included, is replaced by an empty
                // dictionary, so the lookups below simply find nothing.
                ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
                parms = parms ?? new ParameterDictionary();

                string gender = "";
                // The gender comes from the first source that yields a value: the stored gender of
                // the person whose ID is OtherPersonID, then OtherPersonGender, then Gender.
                var personID = parms.GetValueOr<System.Nullable<System.Guid>>("OtherPersonID", null);
                if(personID.HasValue)
                {
                    var person = Person.App.Get(personID.Value);
                    if (person != null) gender = person.Gender;
                }
                if (string.IsNullOrEmpty(gender))
                {
                    gender = parms.GetValueOr<string>("OtherPersonGender", null);
                }
                if (string.IsNullOrEmpty(gender))
                {
                    gender = parms.GetValueOr<string>("Gender", null);
                }

                string result_gender = string.IsNullOrEmpty(gender) ? null : gender.ToLower();
                var list = new List<PickListItem>();
                var relativeTypes = RelativeType.App.Search((QueryModifier)null);

                // Items are sorted by Title when there is no gender, by FemaleTitle for genders
                // starting with "f", and by MaleTitle otherwise, "nb" included.
                var orderedTypes = string.IsNullOrEmpty(result_gender) ? relativeTypes.OrderBy(x => x.Title) :
                                  result_gender.StartsWith("f") ? relativeTypes.OrderBy(x => x.FemaleTitle) :
                                  relativeTypes.OrderBy(x => x.MaleTitle);

                foreach (RelativeType.Full o in orderedTypes)
                {
                    // An empty gender or "nb" shows Title, a gender starting with "f" shows
                    // FemaleTitle, and any other value shows MaleTitle; so "nb" shows neutral
                    // labels but keeps the male-title order.
                    var TitleDisplay = string.IsNullOrEmpty(gender) || result_gender == "nb" ? o.Title :
                                           result_gender.StartsWith("f") ? o.FemaleTitle : o.MaleTitle;
                    
                    // The item value is the type's GUID as a string, which is what the counterpart
                    // field stores.
                    list.Add(new PickListItem(
                            TitleDisplay, 
                            System.Convert.ToString(o.RelativeTypeID)));
                }

                return list;
            }
            public override System.Type OperatingOnType {
                get {
                    return typeof(RelativeType);
                }
                // The setter ignores its value, so the operating type is always RelativeType.
                set {
                }
            }
            public override System.Type FinderType
            {
                get
                {
                    // Returns null, so this picklist supplies no finder type.
                    return null;
                }
            }
        }
        #endregion
    }
}
