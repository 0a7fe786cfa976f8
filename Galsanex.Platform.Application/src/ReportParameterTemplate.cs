/*
 * Stores named, per-user sets of report parameters and provides the queries and UI helpers around
 * them. Each template row records a report type, a title, an owner and the chosen parameters
 * serialized as JSON in Changes. The nested App class saves rows through Update, looks them up by
 * owner, title and report type, and turns Changes back into a ParameterDictionary. Grid and search
 * methods load rows, give each one a display name taken from the report picklists or cut from its
 * type string, then apply the caller's query modifier to the in-memory list. A picklist offers the
 * current user's templates for one report type, and a delete hook runs before a row is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Entity class mapped to the tw_ReportParameterTemplate data row; the CascadingDelete
    /// attribute attaches the nested hook that runs before each delete.
    /// </summary>
    [ReportParameterTemplate.CascadingDelete]
    public class ReportParameterTemplate :
    GalsanexPlatformObject<ReportParameterTemplate, Galsanex.Platform.Application.Data.tw_ReportParameterTemplate>
    {
        /// <summary>
        /// Key column, filled with a fresh Guid when a new object is created; it is hidden and
        /// disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Report Parameter Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ReportParameterTemplateID { get; set; }

        /// <summary>
        /// Identifies the report a template belongs to; it is compared against picklist item values
        /// to find a display name, and otherwise parsed as a comma-separated type string.
        /// </summary>
        [IsRequired]
        [NiceName("Report Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public string ReportType { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Owner of the template; the foreign key lists UserTitle as the display column that Full
        /// exposes.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [IsRequired]
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid UserID { get; set; }

        /// <summary>
        /// New templates default to public, but Copy sets this to false so copies start private.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsPublic { get; set; }

        /// <summary>
        /// Holds the report parameters as JSON written by SimpleJSON.Serialize;
        /// GetWithParametersIntact reads it back.
        /// </summary>
        [IsRequired]
        [NiceName("Changes")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Changes { get; set; }

        /// <summary>
        /// Both timestamps default to the current time when a new object is created and are
        /// read-only in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public ReportParameterTemplate()
        {

        }

        /// <summary>
        /// Wraps an existing data row; the base constructor takes its values from obj.
        /// </summary>
        public ReportParameterTemplate(tw_ReportParameterTemplate obj)
            : base(obj)
        {

        }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // GetDataContext is an instance method, so a throwaway instance is built to reach it;
            // each read returns a new context that the caller must dispose, as the using blocks
            // below do.
            get { return new ReportParameterTemplate().GetDataContext() as PlatformDataContext; }
        }

        public override int GetSystemClassId()
        {
            // Throws instead of returning an id, so any caller that needs this type's system class
            // id gets an exception.
            throw new Exception("The type ReportParameterTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "ReportParameterTemplate"; }
        }

        public class App : GalsanexCrudApplicationLogic<ReportParameterTemplate, tw_ReportParameterTemplate, ReportParameterTemplate.Full, Guid, ReportParameterTemplate.App>
        {
            public const string DEFAULT_ASSESSMENT_REPORT_GUID = "D37ACC7A-3335-4BF8-B941-90E3954172BC";

            public App()
            {

            }

            /// <summary>
            /// Adds an equality filter on UserID to the caller's modifier (or a new one) and runs
            /// the standard Search, so other filters, sorting and paging in the modifier still
            /// apply.
            /// </summary>
            public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("UserID", "System.Guid", UserID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new object through New with UserID preset, so the other defaults (new Guid
            /// key, IsPublic true, timestamps) still come from the attribute defaults.
            /// </summary>
            public static ReportParameterTemplate NewWithUserID(Guid UserID)
            {
                ReportParameterTemplate template = New(new ParameterDictionary().AddTo("UserID", UserID));
                return template;
            }

            /// <summary>
            /// Builds a new template owned by NewUserID from the given title, type and Changes, and
            /// saves it; the result of Update is returned as is.
            /// </summary>
            public static ValidationResultCollection Copy(Guid NewUserID, string NewTitle, string ReportType, string Changes, Guid ReportTemplateParameterID)
            {
                var vrc = ValidationResultCollection.Success;
                var copy = NewWithUserID(NewUserID);
                copy.Title = NewTitle;
                copy.ReportType = ReportType;
                // Copies always start private, overriding the public default set by New.
                copy.IsPublic = false;
                copy.Changes = Changes;
                vrc = Update(copy);
                return vrc;
            }

            public static Full GetForCopy(Guid ReportParameterTemplateID, string ReportName)
            {
                var full = GetFull(ReportParameterTemplateID);
                // NewTitle starts as the current title so a copy form opens prefilled; ReportName
                // is supplied by the caller rather than looked up.
                full.NewTitle = full.Title;
                full.ReportName = ReportName;
                return full;
            }

            public static PagedResult<Full> GetForCurrentUserGrid(QueryModifier modifier = null)
            {
                using (var db = NewDataContext)
                {
                    // The owner filter is applied after search_query and the rows are loaded into
                    // memory with ToList, because ReportName is computed in C# and cannot be part
                    // of the database query.
                    var templates = search_query(db, modifier).Where(x => x.UserID == PermissionHelper.CurrentUserID).ToList();
                    // Both report picklists are merged into one list whose Value is matched
                    // against ReportType and whose Text becomes the display name.
                    List<PickListItem> reports = DonationReports.GetDonationReportsFlat();
                    reports.AddRange(new ReportsForCategoryPickList().GetAllReports());

                    foreach (var item in templates)
                    {
                        string reportName = "";
                        var matches = reports.Where(x => x.Value == item.ReportType);
                        // A picklist match wins; when several items share the value, the first
                        // one's text is used.
                        if (matches.Count() > 0)
                        {
                            item.ReportName = matches.Select(x => x.Text).FirstOrDefault();
                        }
                        else
                        {
                            // Templates without a report type keep no ReportName and are skipped.
                            if (string.IsNullOrEmpty(item.ReportType))
                                continue;

                            // Takes the text before the first comma, then drops everything up to
                            // each dot, keeping only the last segment: "Reports.Monthly, Lib"
                            // becomes "Reports.Monthly" and then "Monthly". With no comma, or a
                            // comma at position 0, reportName stays empty.
                            int index = item.ReportType.IndexOf(",");
                            if (index > 0)
                                reportName = item.ReportType.Substring(0, index);
                            while (reportName.Contains("."))
                            {
                                index = reportName.IndexOf(".");
                                reportName = reportName.Substring(index + 1, reportName.Length - 1 - index);
                            }
                            item.ReportName = reportName;
                        }
                    }

                    // The modifier is applied to the in-memory list, after ReportName has been
                    // filled in.
                    return templates.AsQueryable().Apply(db, modifier);
                }
            }

            /// <summary>
            /// Same naming pass as GetForCurrentUserGrid but across all users' templates.
            /// </summary>
            public static PagedResult<Full> SearchFull(QueryModifier modifier = null)
            {
                using (var db = NewDataContext)
                {
                    var templates = search_query(db, modifier).ToList();
                    List<PickListItem> reports = DonationReports.GetDonationReportsFlat();
                    reports.AddRange(new ReportsForCategoryPickList().GetAllReports());

                    foreach (var item in templates)
                    {
                        string reportName = "";
                        var matches = reports.Where(x => x.Value == item.ReportType);
                        if (matches.Count() > 0)
                        {
                            item.ReportName = matches.Select(x => x.Text).FirstOrDefault();
                        }
                        else
                        {
                            // The lowercase title is set only for rows with no picklist match, and
                            // it is set before the empty-ReportType skip.
                            item.ReportParameterTemplateTitleLower = item.Title.ToLower();
                            if (string.IsNullOrEmpty(item.ReportType))
                                continue;

                            int index = item.ReportType.IndexOf(",");
                            if (index > 0)
                                reportName = item.ReportType.Substring(0, index);
                            while (reportName.Contains("."))
                            {
                                index = reportName.IndexOf(".");
                                reportName = reportName.Substring(index + 1, reportName.Length - 1 - index);
                            }
                            item.ReportName = reportName;
                        }
                    }

                    return templates.AsQueryable().Apply(db, modifier);
                }
            }

            public static PagedResult<Full> GetForReport(string ReportType, QueryModifier modifier = null)
            {
                using (var db = NewDataContext)
                {
                    // search_query gets no modifier here, so the caller's modifier is applied only
                    // once, by Apply, on top of the report-type filter.
                    var query = search_query(db, null).Where(x => x.ReportType == ReportType);
                    return query.Apply(db, modifier);
                }
            }

            public static ReportParameterTemplate Get(Guid UserID, string Title, string ReportType)
            {
                using (var db = NewDataContext)
                {
                    // Matches on title, owner and report type together; that triple is what
                    // QuickInsertFromUI treats as a duplicate. Returns null when no row matches.
                    var query = db.tw_ReportParameterTemplates
                        .Where(tpl => tpl.Title == Title && tpl.UserID == UserID && tpl.ReportType == ReportType)
                        .Select(tpl => new ReportParameterTemplate(tpl));
                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Saves the current parameters under a title for the signed-in user;
            /// CurrentUserID.Value throws when no user id is set.
            /// </summary>
            public static ValidationResultCollection QuickInsertFromUI(string ReportType, string Title, ParameterDictionary Parameters, Guid? OptionalUseIfSameTitleTemplateID)
            {
                var vrc = ValidationResultCollection.Success;
                var existing = Get(PermissionHelper.CurrentUserID.Value, Title, ReportType);
                if (existing != null)
                {
                    // A same-title template is overwritten only when the caller names its exact
                    // id; on success the saved object is returned in Data.
                    if (OptionalUseIfSameTitleTemplateID.HasValue && existing.ReportParameterTemplateID == OptionalUseIfSameTitleTemplateID.Value)
                    {
                        existing.Changes = SimpleJSON.Serialize(Parameters);
                        vrc = Update(existing);
                        if (vrc.WasSuccessful)
                            vrc.Data = existing;
                        return vrc;
                    }

                    // Any other same-title template blocks the insert, and the method returns with
                    // a message asking for a different title and saves nothing.
                    vrc.Message = string.Format("You already have a Template named {0}, please enter a different Title.", Title);
                    return vrc;
                }

                // No clash: a new template owned by the current user is created and saved, and
                // returned in Data on success.
                var template = New();
                template.ReportType = ReportType;
                template.Title = Title;
                template.UserID = PermissionHelper.CurrentUserID.Value;
                template.Changes = SimpleJSON.Serialize(Parameters);
                vrc = Update(template);
                if (vrc.WasSuccessful)
                    vrc.Data = template;
                return vrc;
            }

            public static ValidationResultCollection QuickUpdateFromUI(Guid ReportParameterTemplateID, ParameterDictionary Parameters)
            {
                // Overwrites only Changes on an existing template, loaded by id, and saves it.
                var template = Get(ReportParameterTemplateID);
                template.Changes = SimpleJSON.Serialize(Parameters);
                return Update(template);
            }

            public static Full GetWithParametersIntact(Guid ReportParameterTemplateID)
            {
                var full = GetFull(ReportParameterTemplateID);
                if (full != null)
                {
                    var serializer = new JavaScriptSerializer();
                    // Changes is parsed as JSON back into a ParameterDictionary, the reverse of
                    // what QuickInsertFromUI and QuickUpdateFromUI write; a null full is returned
                    // unchanged.
                    full.Parameters = serializer.Deserialize<ParameterDictionary>(full.Changes);
                }
                return full;
            }
        }

        public class SystemFilters
        {
            public SystemFilters()
            {

            }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public CascadingDelete()
            {

            }

            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                var obj = to_delete as ReportParameterTemplate;
                // Objects that are not templates pass through with a success result.
                if (obj == null) return vrc;

                // Work in the hook runs inside a read-committed transaction scope.
                using (var s = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string message = "";
                    // An informational confirmation prompt is added only when message has text and
                    // no error has been recorded.
                    if ( ! string.IsNullOrEmpty(message) && vrc.WasSuccessful )
                        vrc.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Information,
                            Message = "Are you sure you want to delete this record?<br/><br/>"+message});

                    // Complete is called only when the result is successful; disposing the scope
                    // without it leaves the transaction uncommitted.
                    if(vrc.WasSuccessful) s.Complete();
                    return vrc;
                }
            }
        }

        [XmlType("ReportParameterTemplateFull", Namespace = "https://www.vendor.example/schemas/ReportParameterTemplateFull")]
        public class Full : ReportParameterTemplate, IExtend<ReportParameterTemplate, ReportParameterTemplate.Full>
        {
            public Full()
            {

            }

            /// <summary>
            /// Wraps the single object in an array so it takes the same ApplicationCommon.Apply
            /// path as the array constructor.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("User")]
            public string UserTitle { get; set; }

            /// <summary>
            /// Filled only by GetWithParametersIntact, from the JSON in Changes.
            /// </summary>
            public ParameterDictionary Parameters { get; set; }

            public string LaunchViewName { get; set; }

            public string LaunchCommand { get; set; }

            /// <summary>
            /// Display name of the report, set by GetForCopy from its argument and by the grid and
            /// search methods from the picklists or the type string.
            /// </summary>
            public string ReportName { get; set; }

            public string NewTitle { get; set; }

            public Guid NewUserID { get; set; }

            public string ReportParameterTemplateTitleLower { get; set; }
        }

        public class ReportParameterTemplatePickList : PickList
        {
            public ReportParameterTemplatePickList()
            {

            }

            public override List<PickListItem> GetItems(object key)
            {
                // Returns null rather than an empty list when no user is signed in.
                Guid? userId = PermissionHelper.CurrentUserID;
                if (!userId.HasValue)
                    return null;

                // The key may carry a ReportType; without one, reporttype is null and only
                // templates whose ReportType is null are listed.
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();
                string reporttype = parameters.GetValueOr<string>("ReportType", null);
                var items = new List<PickListItem>();
                var templates = App.GetByUserID(userId.Value, null);

                // The "None to display" placeholder appears only when the user has no templates at
                // all; a user whose templates all belong to other report types gets an empty list
                // instead.
                if (templates == null || templates.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };

                // Each item shows the title and carries the template id as its value, sorted by
                // title.
                foreach (var template in templates.Where(x => x.ReportType == reporttype).OrderBy(x => x.Title))
                    items.Add(new PickListItem(Convert.ToString(template.Title), Convert.ToString(template.ReportParameterTemplateID)));

                return items;
            }

            public override Type OperatingOnType
            {
                get { return typeof(ReportParameterTemplate); }
                // The setter ignores assigned values, so the operating type is always
                // ReportParameterTemplate.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.ReportParameterTemplateView); }
            }
        }
    }

}
