/*
 * Maps a runtime filter parameter template, which is a titled set of condition changes for one
 * filter owned by one user, between its tw_ data row and a business object. The App class adds
 * lookups by user, by filter and by title plus user. It also has helpers that turn the UI's list
 * of changed conditions into one JSON string stored in Changes and parse that string back into
 * Full.ChangesAsDictionary. The picklist offers the current user's templates for one filter,
 * sorted by title. CascadingDelete finds no dependent records and only completes its scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Admin;
using System.Web.Script.Serialization;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Handles translations between PlatformDataContext.tw_RuntimeFilterParameterTemplate and Galsanex.Common.Lib.Application.RuntimeFilterParameterTemplate
    /// </summary>
    [RuntimeFilterParameterTemplate.CascadingDelete]
    public class RuntimeFilterParameterTemplate : GalsanexPlatformObject<RuntimeFilterParameterTemplate, Galsanex.Platform.Application.Data.tw_RuntimeFilterParameterTemplate>
    {
        public RuntimeFilterParameterTemplate() : base() { }
        public RuntimeFilterParameterTemplate(Galsanex.Platform.Application.Data.tw_RuntimeFilterParameterTemplate obj) : base(obj) { }
        /// <summary>
        /// Overridden to support results paging
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows up to ten hours per command; each call
            // returns a new context that the caller must dispose, as Get does with a using block.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read builds a new instance only to reach the GetDataContext override, and returns a
        /// fresh context.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new RuntimeFilterParameterTemplate().GetDataContext() as PlatformDataContext; } }
        public override int GetSystemClassId()
        {
            // Every call throws, so this type cannot take part in code paths that need a system
            // class id.
            throw new Exception("The type RuntimeFilterParameterTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "RuntimeFilterParameterTemplate";
            }
        }


        #region ID Properties

        [PrimaryKey]
        [DataField]
        [NiceName("Runtime Filter Parameter Template")]
        [Sortable]
        [Disabled]
        [Hidden]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_PRIMARY_KEY)]
        [IsRequired]
        public Guid RuntimeFilterParameterTemplateID { get; set; }

        /// <summary>
        /// The picklist matches templates on this value, and the ForeignKey attribute names
        /// FilterTitle on Full as its display column.
        /// </summary>
        [DataField]
        [NiceName("Filter")]
        [ForeignKey(typeof(Filter), "Title", "FilterTitle", "Filter")]
        [PicklistField(PicklistName = typeof(Filter.FilterPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.HardSelect)]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public Guid FilterID { get; set; }

        #endregion

        #region tw_RuntimeFilterParameterTemplate Properties

        [NewValue("")]
        [StringLength(100)]
        [DataField]
        [NiceName("Title")]
        [Searchable]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public String Title { get; set; }

        /// <summary>
        /// Holds the JSON made by ChangeUIChangesToStorageString, or null when the template was
        /// saved with no changes; new objects start as an empty string.
        /// </summary>
        [NewValue("")]
        [DataField]
        [NiceName("Changes")]
        [Searchable]
        [IsTextArea]
        [DoNotEncode]
        [IsRequired]
        public String Changes { get; set; }

        [NewValue(true)]
        [DataField]
        [NiceName("Is Public")]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        [BoolDisplay("Yes", "No", "unknown")]
        public Boolean IsPublic { get; set; }

        /// <summary>
        /// QuickInsertFromUI sets this to the current user, and the picklist lists only rows
        /// matching that user.
        /// </summary>
        [DataField]
        [NiceName("User")]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.HardSelect)]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        public Guid UserID { get; set; }

        [DataField]
        [NiceName("Created")]
        [Sortable]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_CREATED_VALUE)]
        [Disabled]
        [IsRequired]
        public DateTime Created { get; set; }

        [DataField]
        [NiceName("Created By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }

        [DataField]
        [NiceName("Modified")]
        [Sortable]
        [DoNotEncode]
        [NewValue(NewValue.STANDARD_MODIFIED_VALUE)]
        [Disabled]
        [IsRequired]
        public DateTime Modified { get; set; }

        [DataField]
        [NiceName("Modified By")]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }

        #endregion


        #region Narrowed Application Class

        /// <summary>
        /// The strongly typed Galsanex.Common.Lib.Application.RuntimeFilterParameterTemplate application class.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<RuntimeFilterParameterTemplate, Data.tw_RuntimeFilterParameterTemplate, Full, Guid, App>
        {
            #region Selectors

            /// <summary>
            /// Adds a UserID column filter to the modifier it is given, so a caller's modifier is
            /// changed in place and keeps the filter afterwards; a null modifier is replaced by a
            /// fresh one.
            /// </summary>
            public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
            {

                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("UserID", typeof(System.Guid).FullName, UserID.ToString()));
                return App.Search(modifier);

            }
            /// <summary>
            /// Seeds the new object's UserID through the parameter dictionary passed to App.New.
            /// </summary>
            public static RuntimeFilterParameterTemplate NewWithUserID(System.Guid UserID)
            {
                RuntimeFilterParameterTemplate obj = App.New(new ParameterDictionary().AddTo("UserID", UserID));
                return obj;
            }
            /// <summary>
            /// Works like GetByUserID, including the in-place change to a passed modifier, but
            /// filters on FilterID.
            /// </summary>
            public static PagedResult<Full> GetByFilterID(Guid FilterID, QueryModifier modifier = null)
            {

                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("FilterID", typeof(System.Guid).FullName, FilterID.ToString()));
                return App.Search(modifier);

            }
            public static RuntimeFilterParameterTemplate NewWithFilterID(System.Guid FilterID)
            {
                RuntimeFilterParameterTemplate obj = App.New(new ParameterDictionary().AddTo("FilterID", FilterID));
                return obj;
            }

            /// <summary>
            /// Matches Title exactly and UserID and returns the first match, or null when none
            /// exists. FirstOrDefault must run inside the using block, because the query only
            /// executes then and the context is disposed afterwards.
            /// </summary>
            public static RuntimeFilterParameterTemplate Get(string Title, Guid UserID)
            {
                using (PlatformDataContext conn = NewDataContext)
                {
                    var query = from x in conn.tw_RuntimeFilterParameterTemplates
                                where x.Title == Title &&
                                      x.UserID == UserID
                                select new RuntimeFilterParameterTemplate(x);
                    return query.FirstOrDefault();
                }
            }
            #endregion
            #region Update

            /// <summary> 
            /// Easy method to update a runtime filter template row
            /// </summary>
            /// <param name="Title"></param>
            /// <param name="FilterID"></param>
            /// <param name="Changes"></param>
            /// <returns></returns>
            public static ValidationResultCollection QuickInsertFromUI(string Title, System.Guid FilterID, List<ParameterDictionary> Changes)
            {

                // Builds a new template from the arguments and saves it through App.Update;
                // Changes becomes null when the list is null or empty.
                var template = RuntimeFilterParameterTemplate.App.New();
                template.Title = Title;
                template.FilterID = FilterID;
                template.Changes = ChangeUIChangesToStorageString(Changes);
                // Reading .Value throws InvalidOperationException when CurrentUserID is null, so
                // this method needs a current user.
                template.UserID = PermissionHelper.CurrentUserID.Value;
                var vr = RuntimeFilterParameterTemplate.App.Update(template);
                return vr;
            }

            /// <summary> 
            /// Easy method to update a runtime filter template row (when modifying filter conditions)
            /// </summary> 
            /// <param name="RuntimeFilterParameterTemplateID"></param> 
            /// <param name="Changes"></param> 
            /// <returns></returns> 
            public static ValidationResultCollection QuickUpdateFromUI(Guid RuntimeFilterParameterTemplateID, List<ParameterDictionary> Changes)
            {
                // get the object from the database

                RuntimeFilterParameterTemplate temp = RuntimeFilterParameterTemplate.App.Get(RuntimeFilterParameterTemplateID);

                // repopulate the changes with the thaw object

                temp.Changes = ChangeUIChangesToStorageString(Changes);

                // Only Changes is replaced; the stored title, filter and user are kept as loaded.
                return RuntimeFilterParameterTemplate.App.Update(temp);

            }

            /// <summary> 
            /// Gets the full runtime filter template (without messing with it like GetFull does) (populates the ChangesAsDictionary member)
            /// </summary> 
            /// <param name="RuntimeFilterParameterTemplateID"></param> 
            /// <returns></returns>
            public static Full GetWithChangesIntact(Guid RuntimeFilterParameterTemplateID)
            {
                // GetFull loads the row with Full's extra fields; the stored JSON is then parsed
                // into ChangesAsDictionary, while Changes keeps the raw string.
                Full obj = RuntimeFilterParameterTemplate.App.GetFull(RuntimeFilterParameterTemplateID);
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Changes must hold the JSON written by ChangeUIChangesToStorageString.
                // A template saved with an empty change list gets null, as if it had no changes.
                ParameterDictionary dict = String.IsNullOrEmpty(obj.Changes) ? null : serializer.Deserialize<ParameterDictionary>((String)obj.Changes);
                obj.ChangesAsDictionary = dict;
                return obj;

            }

            /// <summary> 
            /// Converts the given list of changes objects into a serialized string for the Changes object
            /// </summary> 
            /// <param name="Changes"></param> 
            /// <returns></returns>
            public static string ChangeUIChangesToStorageString(List<ParameterDictionary> Changes)
            {
                // Null or empty input returns null rather than an empty JSON object, and
                // GetWithChangesIntact reads that back as no changes.
                if (Changes == null || Changes.Count == 0) return null;
                /* JSON Object is returned like this:


                    { 
                        filter_condition_id_guid : { PropertyName: "", Conditional: "", Value: "" }, 
                        filter_condition_id_guid : { PropertyName: "", Conditional: "", Value: "" }, 
                        ...
                    } 



                 */

                ParameterDictionary obj = new ParameterDictionary();

                foreach (ParameterDictionary dict in Changes)
                {
                    // Each entry must carry FilterConditionID; an entry without it throws, and
                    // nothing is returned for the whole list.
                    Guid? FilterConditionID = dict.GetValueOr<System.Guid?>("FilterConditionID", null);
                    if (!FilterConditionID.HasValue) throw new Exception("A NULL FilterConditionID was provided to ChangeUIChangesToStorageString, please email tech support.");
                    // Keys are the condition id's text, one per condition, so two entries with the
                    // same id write to the same key and the later one is kept.
                    string _key = FilterConditionID.Value.ToString().ToLower();

                    string SystemFilter = dict.GetValueOr<string>("SystemFilter", null);
                    // Entries that name a SystemFilter store only their SystemFilterParameters
                    // dictionary, which is null when the entry has none; their PropertyName,
                    // Conditional and Value are not kept.
                    if (!String.IsNullOrEmpty(SystemFilter))
                    {
                        Dictionary<string, object> SystemFilterParameters = dict.GetValueOr<Dictionary<string, object>>("SystemFilterParameters", null);
                        obj[_key] = SystemFilterParameters;
                    }
                    else
                    {

                        string PropertyName = dict.GetValueOr<string>("PropertyName", null);

                        string Conditional = dict.GetValueOr<string>("Conditional", null);

                        string Value = dict.GetValueOr<string>("Value", null);

                        // Other entries keep just these three values, each null when absent.
                        // Example: an entry with PropertyName "Title" and Value "x" but no
                        // Conditional becomes { PropertyName: "Title", Conditional: null, Value:
                        // "x" } under its condition id key.
                        ParameterDictionary property_value = new ParameterDictionary();
                        property_value["PropertyName"] = PropertyName;
                        property_value["Conditional"] = Conditional;
                        property_value["Value"] = Value;

                        obj[_key] = property_value;

                    }

                }

                // Serializes the map keyed by condition id, in the shape sketched above.
                return SimpleJSON.Serialize(obj);

            }


            #endregion

        }

        #endregion

        #region System Filters

        public class SystemFilters
        {
        }

        #endregion

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Returns Success for objects of other types. included_records is never filled
                // here, so no warning is ever added and the scope is always completed.
                ValidationResultCollection vr = ValidationResultCollection.Success;
                RuntimeFilterParameterTemplate runtimefilterparametertemplate = to_delete as RuntimeFilterParameterTemplate;
                if (runtimefilterparametertemplate == null) return vr;
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    // build messages to append to confirmation or deletion request
                    string included_records = "";
                    // return warning
                    if (!string.IsNullOrEmpty(included_records) && vr.WasSuccessful) vr.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.HardWarning, Message = "Are you sure you want to delete this record?<br/><br/>" + included_records });
                    // commit changes
                    if (vr.WasSuccessful) scope.Complete();
                    return vr;
                }

            }
        }






        #region Narrowed Full Application Class

        /// <summary>
        /// This class adds the following properties to RuntimeFilterParameterTemplate instances: UserTitle (string), FilterTitle (string), 
        /// </summary>
        [XmlType("RuntimeFilterParameterTemplateFull", Namespace = "https://www.jalmevo.com/schemas/RuntimeFilterParameterTemplateFull")]
        public class Full : RuntimeFilterParameterTemplate, IExtend<RuntimeFilterParameterTemplate, Full>
        {
            #region Private Methods

            public Full() : base() { }
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            /// <summary>
            /// Both object constructors run the base constructor first, then hand their argument to
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            #endregion

            #region Foreign Keys

            /// <summary>
            /// UserTitle and FilterTitle are the columns named by the ForeignKey attributes on
            /// UserID and FilterID.
            /// </summary>
            [DataField]
            [NiceName("User")]
            public string UserTitle { get; set; }



            [DataField]
            [NiceName("Filter")]
            public string FilterTitle { get; set; }


            #endregion

            #region Changes

            /// <summary>
            /// Has no DataField attribute; GetWithChangesIntact sets it by parsing Changes.
            /// </summary>
            public ParameterDictionary ChangesAsDictionary { get; set; }

            #endregion

        }



        #endregion

        #region Narrowed Picklist

        public class RuntimeFilterParameterTemplatePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                // Returns null, not an empty list, when there is no current user.
                if (PermissionHelper.CurrentUserID == null) return null;

                List<PickListItem> choices = new List<PickListItem>();

                // A key that is not a ParameterDictionary, including null, is treated as an empty
                // map, which leaves filterid null.
                ParameterDictionary key_map = key as ParameterDictionary ?? new ParameterDictionary();
                var templates = App.GetByUserID(PermissionHelper.CurrentUserID.Value, null);
                System.Guid? filterid = key_map.GetValueOr<System.Guid?>("FilterID", null);

                // The placeholder item with a null value appears only when the user has no
                // templates at all; if the templates all belong to other filters, the result is an
                // empty list instead.
                if (templates == null || templates.TotalRecords == 0)
                {
                    return (new[] { new PickListItem("None to display", null) }).ToList();
                }
                else
                {

                    // Comparing a Guid FilterID with a null filterid is never true, so a key
                    // without FilterID yields no items.
                    var orderedParameters = templates.Where(x => x.FilterID == filterid).OrderBy(x => x.Title);

                    foreach (var template in orderedParameters) choices.Add(new PickListItem(Convert.ToString(template.Title), Convert.ToString(template.RuntimeFilterParameterTemplateID)));

                    // Each item's text is its template title, so this second ordering gives the
                    // same order as the one by Title.
                    return choices.OrderBy(x => x.Text).ToList();
                }
            }
            public override Type OperatingOnType
            {
                get { return typeof(RuntimeFilterParameterTemplate); }
                // The setter ignores any value, so the type reported is always
                // RuntimeFilterParameterTemplate.
                set { }
            }
            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.RuntimeFilterParameterTemplateView); }
            }

        }

        #endregion



    }
}
