/*
 * Stores named, per-user templates of runtime parameter changes for a system filter, persisted
 * through LINQ to SQL in the tw_SystemFilterRuntimeParameterTemplate table. UI calls go through
 * App: QuickInsertFromUI and QuickUpdateFromUI serialize a ParameterDictionary into the Changes
 * string and save it with Update, while GetWithChangesIntact and GetChangesDictionary parse it
 * back. Validates uses App.Get to stop a user reusing a Title for the same SystemFilter. The pick
 * list offers the signed-in user's templates for one filter. Each query opens its own data context
 * through NewDataContext.
 */
#region Using
using System.Linq;
using System.Collections.Generic;
using TF = Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Lin = System.Data.Linq;
using TCLA = Galsanex.Common.Lib.Application;
using System.Data.Linq;
using System;
using System.Xml;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using User = Galsanex.Platform.Application.User;
using System.Web.Script.Serialization;


using Galsanex.Common.Lib.Serialization;

#endregion
namespace Galsanex.Platform.Application {
    /// <summary>
    /// Attaches the nested Validates and CascadingDelete classes below to this type.
    /// </summary>
    [SystemFilterRuntimeParameterTemplate.Validates]
    [SystemFilterRuntimeParameterTemplate.CascadingDelete]
    public class SystemFilterRuntimeParameterTemplate : GalsanexPlatformObject<SystemFilterRuntimeParameterTemplate, Galsanex.Platform.Application.Data.tw_SystemFilterRuntimeParameterTemplate> {

        #region Properties
        /// <summary>
        /// Primary key, given a fresh Guid when a record is created.
        /// </summary>
        [TCLA.PrimaryKey]
        [TCLA.NewValue(TCLA.NewValue.SpecialValue.NewGuid)]
        [TCLA.IsRequired]
        [TF.NiceName("System Filter Runtime Parameter Template")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Hidden]
        [TF.Disabled]
        public Guid SystemFilterRuntimeParameterTemplateID { get; set; }

        /// <summary>
        /// Compared as an exact string: validation checks it against an existing record's
        /// SystemFilter, and the pick list checks it against the SystemFilterID key it is given.
        /// </summary>
        [TCLA.IsRequired]
        [TF.NiceName("System Filter")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Searchable]
        [TCLA.StringLength(1000)]
        [TCLA.NewValue("")]
        public string SystemFilter { get; set; }

        [TCLA.IsRequired]
        [TF.NiceName("Title")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Searchable]
        [TCLA.StringLength(100)]
        [TCLA.NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// JSON text of a ParameterDictionary, written by ChangeUIChangesToStorageString and read
        /// back with JavaScriptSerializer; unlike Title and SystemFilter it has no length limit.
        /// </summary>
        [TCLA.IsRequired]
        [TF.NiceName("Changes")]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Searchable]
        [TF.IsTextArea]
        [TCLA.NewValue("")]
        public string Changes { get; set; }

        [TCLA.IsRequired]
        [TF.NiceName("Is Public")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.BoolDisplay("Yes", "No", "unknown")]
        [TCLA.NewValue(true)]
        public bool IsPublic { get; set; }

        /// <summary>
        /// Owner of the template; together with Title it forms the lookup used by App.Get and by
        /// validation.
        /// </summary>
        [TF.PicklistField(PicklistName = typeof(User.UserPickList), Mode = TF.PicklistMode.Autocomplete)]
        [TCLA.ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [TCLA.IsRequired]
        [TF.NiceName("User")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        public Guid UserID { get; set; }

        [TCLA.IsRequired]
        [TF.NiceName("Created")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Disabled]
        [TCLA.NewValue(TCLA.NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [TF.NiceName("Created By")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Disabled]
        public Guid? CreatedBy { get; set; }

        [TCLA.IsRequired]
        [TF.NiceName("Modified")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Disabled]
        [TCLA.NewValue(TCLA.NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [TF.NiceName("Modified By")]
        [TF.Sortable]
        [TF.DataField]
        [TF.DoNotEncode]
        [TF.Disabled]
        public Guid? ModifiedBy { get; set; }
        #endregion

        #region Contructors
        public SystemFilterRuntimeParameterTemplate() { }
        public SystemFilterRuntimeParameterTemplate(Galsanex.Platform.Application.Data.tw_SystemFilterRuntimeParameterTemplate obj) : base(obj) { }
        public override DataContext GetDataContext() {
            // CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours.
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        /// <summary>
        /// Builds a throwaway instance only to reach the instance GetDataContext; each read returns
        /// a new context that the caller must dispose, as the using blocks below do.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext { get { return new SystemFilterRuntimeParameterTemplate().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext; } }
        #endregion

        #region SystemClassId / SecurableName
        public override int GetSystemClassId() {
            throw new Exception("The type SystemFilterRuntimeParameterTemplate does not have its SystemClassId set!");
        }
        public override string SecurableName {
            get { return "SystemFilterRuntimeParameterTemplate"; }
        }
        #endregion
	
        #region Application Logic
        /// <summary>
        /// Static helpers over the CRUD base, which supplies Search, New, Get, GetFull and Update,
        /// with Full as the returned view type and Guid as the key.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<SystemFilterRuntimeParameterTemplate, Galsanex.Platform.Application.Data.tw_SystemFilterRuntimeParameterTemplate, Full, Guid, App> {

            /// <summary>
            /// A null modifier is replaced with an empty one; a caller-supplied modifier is changed
            /// in place, so reusing it keeps the UserID filter on later searches.
            /// </summary>
            public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null) {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("UserID", typeof(Guid).FullName, UserID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Passes UserID to New as an initial value.
            /// </summary>
            public static SystemFilterRuntimeParameterTemplate NewWithUserID(Guid UserID) {
                var ret = New(new ParameterDictionary().AddTo("UserID", UserID));
                return ret;
            }
            /// <summary>
            /// Builds on search_query so results are Full rows, matched on SystemFilter exactly and
            /// sorted by Title.
            /// </summary>
            public static List<Full> GetBySystemFilter(string SystemFilter) {
                using (var ctx = NewDataContext) {
                    var base_query = search_query(ctx);
                    var query =
                        from x in base_query
                        where x.SystemFilter == SystemFilter
                        orderby x.Title
                        select x;
                    return query.ToList();
                }
            }

            /// <summary>
            /// Reads the raw table and wraps the first row with this Title and UserID, or returns
            /// null when none exists; with several matches and no orderby, which row comes first is
            /// not fixed.
            /// </summary>
            public static SystemFilterRuntimeParameterTemplate Get(string Title, Guid UserID) {
                using (var ctx = NewDataContext) {
                    var query =
                        from x in ctx.tw_SystemFilterRuntimeParameterTemplates
                        where
                        x.Title == Title && x.UserID == UserID
                        select new SystemFilterRuntimeParameterTemplate(x)
                    ;
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// The new template belongs to the signed-in user; CurrentUserID.Value throws
            /// InvalidOperationException when there is none. The result of Update is returned as
            /// is.
            /// </summary>
            public static ValidationResultCollection QuickInsertFromUI(string Title, string SystemFilter, ParameterDictionary Changes) {
                var to_save = New();
                to_save.Title = Title;
                to_save.SystemFilter = SystemFilter;
                to_save.Changes = SystemFilterRuntimeParameterTemplate.App.ChangeUIChangesToStorageString(Changes);
                to_save.UserID = PermissionHelper.CurrentUserID.Value;
                var resource = Update(to_save);
                return resource;

            }

            /// <summary>
            /// Replaces only Changes; the ID must name an existing record, since Get's result is
            /// used without a null check.
            /// </summary>
            public static ValidationResultCollection QuickUpdateFromUI(Guid RuntimeFilterParameterTemplateID, ParameterDictionary Changes) {
                var to_save = Get(RuntimeFilterParameterTemplateID);
                to_save.Changes = SystemFilterRuntimeParameterTemplate.App.ChangeUIChangesToStorageString(Changes);
                var resource = Update(to_save);
                return resource;
            }

            /// <summary>
            /// Returns null for an unknown ID; otherwise the stored JSON is parsed into
            /// ChangesAsDictionary, so text such as {"Status":"Open"} becomes a one-entry
            /// dictionary.
            /// </summary>
            public static SystemFilterRuntimeParameterTemplate.Full GetWithChangesIntact(Guid RuntimeFilterParameterTemplateID) {
                var ret = GetFull(RuntimeFilterParameterTemplateID);
                if (ret == null) return null;
                var JSONSerializer = new JavaScriptSerializer();
                var Changes = JSONSerializer.Deserialize<ParameterDictionary>(ret.Changes);
                ret.ChangesAsDictionary = Changes;
                return ret;
            }
            /// <summary>
            /// Same parsing as GetWithChangesIntact, but only the dictionary is returned.
            /// </summary>
            public static ParameterDictionary GetChangesDictionary(Guid RuntimeFilterParameterTemplateID) {
                var ret = GetFull(RuntimeFilterParameterTemplateID);
                if (ret == null) return null;
                var JSONSerializer = new JavaScriptSerializer();
                var Changes = JSONSerializer.Deserialize<ParameterDictionary>(ret.Changes);
                return Changes;
            }
            /// <summary>
            /// Both quick save methods go through this, so the stored Changes format is set in one
            /// place.
            /// </summary>
            public static string ChangeUIChangesToStorageString(ParameterDictionary Changes) {
                var changes_as_string = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(Changes);
                return changes_as_string;
            }
        }
        #endregion


		#region View
		public class SystemFilters {
		}
        #endregion
        public class Validates : Galsanex.Common.Lib.Application.Validates {
            /// <summary>
            /// Blocks a duplicate only when Title, UserID and SystemFilter all match another
            /// record; the same Title is allowed for another filter or another user.
            /// </summary>
            public override ValidationResultCollection Validate() {
                var ret = ValidationResultCollection.Success;
                var this_ = This as SystemFilterRuntimeParameterTemplate;



                // Skipped while Title is empty or UserID is still Guid.Empty.
                if (!string.IsNullOrEmpty(this_.Title) && this_.UserID != Guid.Empty) {
                    var check = App.Get(this_.Title, this_.UserID);
                    // The ID check lets a record keep its own Title when it is updated.
                    if (check != null && check.SystemFilterRuntimeParameterTemplateID != this_.SystemFilterRuntimeParameterTemplateID) {
                        if(this_.SystemFilter == check.SystemFilter)
                            ret += ValidationResult.InvalidField("Title", "The template's Title is already being used, please try another title.");
                    }
                }

                return ret;
            }
        }

        #region CascadingDelete
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {

            /// <summary>
            /// Objects that are not templates pass straight through with success; Complete is
            /// called on the read-committed transaction only when results succeed.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
                var results = ValidationResultCollection.Success;
                var to_delete_ = to_delete as SystemFilterRuntimeParameterTemplate;
                if (to_delete_ == null)
                    return results;

                using (var tx = TransactionHelper.NewReadCommitted()) {


                    var one_to_one_relationship_messages = "";
                    if (!string.IsNullOrEmpty(one_to_one_relationship_messages) && results.WasSuccessful)
                        results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + one_to_one_relationship_messages });

                    if (results.WasSuccessful)
                        tx.Complete();

                    return results;
                }
            }
        }
        #endregion
        #region Full
        /// <summary>
        /// Extended view type adding UserTitle from the User foreign key and ChangesAsDictionary,
        /// which only GetWithChangesIntact fills.
        /// </summary>
        [System.Xml.Serialization.XmlType("SystemFilterRuntimeParameterTemplateFull", Namespace = "https://www.sis-schemas.example/schemas/SystemFilterRuntimeParameterTemplateFull")]
        public class Full : SystemFilterRuntimeParameterTemplate, TCLA.IExtend<SystemFilterRuntimeParameterTemplate, SystemFilterRuntimeParameterTemplate.Full> {

            public Full() { }
            /// <summary>
            /// Fills this instance from obj via ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj) { TCLA.ApplicationCommon.Apply(this, obj); }
            public Full(System.Object[] args) { TCLA.ApplicationCommon.Apply(this, args); }

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("User")]
            public string UserTitle { get; set; }

            /// <summary>
            /// Carries no DataField attribute, unlike the other properties.
            /// </summary>
            public ParameterDictionary ChangesAsDictionary { get; set; }
        }
        #endregion Full

        #region Class PickLists
        public class SystemFilterRuntimeParameterTemplatePickList : TF.PickList {
            /// <summary>
            /// Returns null rather than an empty list when no user is signed in. A key that is not
            /// a ParameterDictionary gives a null filter id, so only templates whose SystemFilter
            /// is null match.
            /// </summary>
            public override List<TF.PickListItem> GetItems(object key) {
                var user_id_p = PermissionHelper.CurrentUserID;
                if (!user_id_p.HasValue)
                    return null;

                var key_dict = key as ParameterDictionary ?? new ParameterDictionary();
                var ret = new List<TF.PickListItem>();

                var sys_filter_id = key_dict.GetValueOr<string>("SystemFilterID", null);
                // Loads the user's templates through Search, then filters them by filter id in
                // memory.
                var runtime_filter_param_templates = App.GetByUserID(user_id_p.Value);
                foreach (var t in runtime_filter_param_templates.Where(x => x.SystemFilter == sys_filter_id).OrderBy(x => x.Title))
                    ret.Add(new TF.PickListItem(t.Title, Convert.ToString(t.SystemFilterRuntimeParameterTemplateID)));

                // Text is the Title, so this second sort keeps the same order.
                return ret.OrderBy(x => x.Text).ToList();
            }
            public override Type OperatingOnType {
                get { return typeof(SystemFilterRuntimeParameterTemplate); }
                // Assignments are ignored; the type is fixed.
                set { }
            }
            public override Type FinderType {
                get { return typeof(Galsanex.Platform.Application.Views.SystemFilterRuntimeParameterTemplateView); }
            }
        }
        #endregion Class PickLists

    }
}
