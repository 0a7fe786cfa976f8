/*
 * Defines the Template entity: its stored fields, with the attributes that drive editing, sorting,
 * picklists and defaults, and the App class that holds its data operations. App reads templates
 * through LINQ to SQL contexts that NewDataContext creates and each call disposes. It also builds
 * Full objects that add display titles and marker lists for the editor. Rendering runs from
 * GetEmailBody or GetForEmailPreview to GetForPreview, which loads or builds a template and hands
 * it to DoServerSideTemplating. That step retypes incoming metadata against the template's
 * metadata group and then fills the text from the parameters.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using System.Linq;
using System.Data.Linq;
using System.Transactions;
using System.Linq.Expressions;
using NHunspell;

namespace Galsanex.Platform.Application
{
    [Template.Validates]
    [Galsanex.Common.Admin.Views.GenerateIgnoreEditTabs(typeof(InvoiceView), typeof(ReportView), typeof(DonationTemplateView), 
        typeof(OccurrenceView), typeof(CourseTemplateView), typeof(EmailView), typeof(EventView), typeof(InquiryView), 
        typeof(InquiryTemplateView), typeof(ResourceView),typeof(CourseView))]
    [Galsanex.Common.Admin.Views.GenerateOrder(nameof(TemplateID), nameof(Title), nameof(TemplateSystemClassID), 
        nameof(DatasourceID), nameof(MetaDataGroupID), nameof(Active), nameof(TemplateText))]
    [Template.CascadingDelete]
    public partial class Template : GalsanexPlatformObject<Template, tw_Template>, IFilterable
    {
        /// <summary>
        /// Primary key; the NewValue attribute gives each new template a fresh Guid.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid TemplateID { get; set; }

        /// <summary>
        /// Optional link to a metadata group. Its ForeignKey attribute names MetaDataGroupTitle,
        /// the Full property that carries the group's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Optional, FinderType = typeof(MetaDataGroupView))]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
        [NiceName("Custom Form (Optional)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? MetaDataGroupID { get; set; }

        /// <summary>
        /// Nullable in type but marked required. Validates also rejects a null value, or one for
        /// which SystemClass.App.GetDataType finds nothing.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Required)]
        [ForeignKey(typeof(SystemClass), "Title", "TemplateSystemClassTitle", "Template System Class")]
        [NiceName("Template System Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Int32? TemplateSystemClassID { get; set; }

        /// <summary>
        /// The picklist for this field is tied to TemplateSystemClassID through
        /// DynamicPropertyName.
        /// </summary>
        [NiceName("Datasource (Required)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(DatasourcesForSystemClassPickList), Mode = PicklistMode.Optional, DynamicPropertyName = "TemplateSystemClassID")]
        public Guid? DatasourceID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public String Title { get; set; }

        [NiceName("Template Text")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        [IsHtmlEditor(Height = 600, Mode = HtmlEditorModeEnum.Full)]
        public String TemplateText { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public Template() { }

        public Template(tw_Template obj) : base(obj) { }

        /// <summary>
        /// Each call returns a new context with CommandTimeout set to 36000 seconds (ten hours);
        /// the caller owns it and must dispose it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway Template only to reach GetDataContext. Every read returns a fresh
        /// context, which the App methods wrap in using blocks.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new Template().GetDataContext() as PlatformDataContext;
            }
        }

        public override Type GetEditorViewType()
        {
            return typeof(TemplateView);
        }

        /// <summary>
        /// Counts templates that match a saved filter. The id goes into QueryModifier.FilterID,
        /// WhereExtensions.Apply adds the filter's conditions to the base search query, and Count
        /// runs before the context is disposed.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (PlatformDataContext ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);
                int count = WhereExtensions.Apply(query, ctx, modifier).Count();
                return count;
            }
        }

        public override int GetSystemClassId()
        {
            return 80;
        }

        public override string SecurableName
        {
            get
            {
                return "Template";
            }
        }

        public class App : GalsanexCrudApplicationLogic<Template, tw_Template, Full, Guid, App>
        {
            /// <summary>
            /// You may make searches in this CrudApp against
            /// any custom filter column referenced in Metadata, other
            /// vanilla column marked as Sortable (which may also contain a ForeignKey attribute
            /// pointing to another class) and any case-insensitive wild card text search
            /// </summary>
          
            static public PagedResult<Full> GetByTemplateSystemClassID(Int32 TemplateSystemClassID, QueryModifier modifier)
            {
                // A caller's modifier is changed in place: the TemplateSystemClassID column filter
                // is added to it before the search.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TemplateSystemClassID", typeof(Int32).FullName, TemplateSystemClassID.ToString()));
                return App.Search(modifier);
            }
          
            static public Template NewWithTemplateSystemClassID(Int32 TemplateSystemClassID)
            {
                // Passes the system class to App.New as a preset parameter.
                Template rtn = App.New(new ParameterDictionary().AddTo("TemplateSystemClassID", TemplateSystemClassID));
                return rtn;
            }
          
            static public PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
            {
                // As with the system-class search, a supplied modifier gains the MetaDataGroupID
                // filter in place.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", typeof(Guid).FullName, MetaDataGroupID.ToString()));
                return App.Search(modifier);
            }
          
            static public Template NewWithMetaDataGroupID(Guid MetaDataGroupID)
            {
                Template rtn = App.New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
                return rtn;
            }

            // Custom App Functions here

            //NOTE: This will copy the Template metadata to an new structure so that Application.Copy can be made 
            // aware of the new set and relationships involved
            static public ValidationResultCollection Copy(Guid TemplateID)
            {
                // An empty Guid or a missing template is checked by ValidateParameter before
                // anything is built.
                ValidateParameter.EnsureGuidIsNotEmpty<Template>(TemplateID, "TemplateID", nameof(App.Copy));

                var original = Template.App.Get(TemplateID);
                ValidateParameter.CheckNull(original, "The template I am supposed to copy does not exist! (" + TemplateID.ToString());

                // Only title, text, metadata group, system class and datasource are copied. The
                // copy gets a new id and ' - Copy' appended to its title, and it is active even
                // when the original is not. It is persisted through Update, whose result
                // collection is returned.
                Template newTheme = new Template();
                newTheme.TemplateID = Guid.NewGuid();
                newTheme.Title = original.Title + " - Copy";
                newTheme.TemplateText = original.TemplateText;
                newTheme.MetaDataGroupID = original.MetaDataGroupID;
                newTheme.TemplateSystemClassID = original.TemplateSystemClassID;
                newTheme.DatasourceID = original.DatasourceID;
                newTheme.Active = true;

                return Update(newTheme);
            }
         
            static public List<Template.Full> GetByDatasourceID(Guid DatasourceID)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Uses the unfiltered search query, so the results are Full objects; ToList
                    // runs the query before the context is disposed.
                    return search_query(ctx, null).Where(x => x.DatasourceID == DatasourceID).OrderBy(x => x.Title).ToList();
                }
            }
          
            static public Template Get(string Title)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Reads the table directly and returns a plain Template. When several
                    // templates share a title, no ordering decides which one FirstOrDefault
                    // returns.
                    return ctx.tw_Templates.Where(x => x.Title == Title).Select(x => new Template(x)).FirstOrDefault();
                }
            }
          
            // Full JSON data for edit view (full JSON to Edit)
            public static Full GetFull(Guid TemplateID)
            {
                // Returns null when the id is not found. Otherwise it copies the template into a
                // Full and fills both marker displays, each 'None.' when there is nothing to show.
                var obj = Get(TemplateID);

                if(obj == null)
                { return null; }

                var dynamic = new Full(obj);

                dynamic.MetaDataGroupAvailableMarkers = GetMetaDataGroupItemsDisplayForMarkers(dynamic.MetaDataGroupID);
                dynamic.DatasourceAvailableMarkers = GetDatasourceItemsDisplayForMarkers(dynamic.DatasourceID);

                return dynamic;
            }
          
            /// <summary>
            /// Returns 'None.' when no group id is given or the group yields no markers; otherwise
            /// returns the HTML rows built by ConvertMarkerListToDisplayString.
            /// </summary>
            static public string GetMetaDataGroupItemsDisplayForMarkers(Guid? MetaDataGroupID)
            {
                if(!MetaDataGroupID.HasValue)
                { return "None."; }

                var mdg = MetaDataGroup.App.GetItemsAsMarkers(MetaDataGroupID.Value);
                string rtn = mdg == null || mdg.Count == 0 ? "None." : ConvertMarkerListToDisplayString(mdg);

                return rtn;
            }
         
            static public string GetDatasourceItemsDisplayForMarkers(Guid? DatasourceID)
            {
                if (!DatasourceID.HasValue)
                { return "None."; }

                // The result is 'None.' when no id is given, the datasource is not found, or it
                // has no columns; otherwise the column names become the markers.
                var src = DatasourceHelper.GetDatasource(DatasourceID.Value);
                var markers = src == null ? null : DatasourceHelper.GetColumnsFor(src);
                var strList = markers?.Select(x => x.Name).ToList();
                string rtn = markers == null || markers.Count == 0 ? "None." : ConvertMarkerListToDisplayString(strList);

                return rtn;
            }
          
            static public string DoServerSideTemplating(Template Tpl, ParameterDictionary Parameters)
            {
                string s = Tpl.TemplateText;

                if (!string.IsNullOrEmpty(s))
                {
                    // Metadata is adjusted only when there is text to fill. An empty or null
                    // TemplateText is returned as is, and Parameters is left untouched.
                    Parameters = AdjustMetaDataForTemplating(Tpl, Parameters);

                    // AdjustMetaDataForTemplating may write a new 'MetaData' entry into the
                    // caller's dictionary, and that entry stays after this method returns.
                    return s.PerformSimpleTemplating(Parameters);
                }

                return s;
            }
          
            static public Full NewFlexible(Int32? TemplateSystemClassID, Int32? ParentSystemClassID, Int32? SystemClassID, Guid? DatasourceID)
            {
                Full rtn = new Full(New());
                rtn.DatasourceAvailableMarkers = "None.";
                rtn.MetaDataGroupAvailableMarkers = "None.";
                // The first non-null of the three ids wins: for example, (null, 5, 7) gives 5.
                // With all three null the value is 0, so it always exists and the title lookup
                // below always runs.
                rtn.TemplateSystemClassID = TemplateSystemClassID ?? (ParentSystemClassID ?? SystemClassID ?? 0);

                if (rtn.TemplateSystemClassID.HasValue)
                    rtn.TemplateSystemClassTitle = SystemClass.App.GetNiceName(rtn.TemplateSystemClassID.Value);
              
                rtn.DatasourceID = DatasourceID;
                // Datasource title and markers stay 'None.' unless an id is given and
                // DatasourceHelper finds the datasource.
                rtn.DatasourceTitle = "None.";

                if (rtn.DatasourceID.HasValue)
                {
                    var ds = DatasourceHelper.GetDatasource(rtn.DatasourceID.Value);
                    if(ds != null)
                    {
                        rtn.DatasourceTitle = ds.DatasourceTitle();
                        rtn.DatasourceAvailableMarkers = GetDatasourceItemsDisplayForMarkers(ds.DatasourceID());
                    }
                }

                return rtn;
            }

            public static string ConvertMarkerListToDisplayString(List<string> Markers)
            {
                // Each marker, sorted with the default string comparer, becomes one div row
                // holding a title and a key. The title is GetNicePropertyName's result with
                // underscores turned to spaces. The key is first written between '||' and '~~',
                // which are then replaced with '{{' and '}}', so a marker named Last_Name ends as
                // the key {{Last_Name}}. Those two pairs are replaced anywhere in the row,
                // including inside the title.
                string rtn = string.Join("", Markers.Select(x => x).OrderBy(x => x)
                    .Select(x => $"<div class='tw-marker-row'><span class='tw-marker-title'>{x.GetNicePropertyName().Replace("_", " ")}:</span><span class='tw-marker-key'>||{x}~~</span></div>")
                    .Select(x => x.Replace("||", "{{").Replace("~~", "}}")));

                return rtn;
            }
           
            public static List<SystemClass> GetSystemClassesUsedByTemplates()
            {
                using (var ctx = NewDataContext)
                {
                    // Selects the system classes whose SystemClassID appears in any template's
                    // TemplateSystemClassID, each class once.
                    var query = ctx.tw_SystemClasses
                        .Select(sc => new { sc, tsc = ctx.tw_Templates.Select(t => t.TemplateSystemClassID) })
                        .Where(h => h.tsc.Contains(h.sc.SystemClassID))
                        .OrderBy(h => h.sc.Title)
                        .Select(h => h.sc)
                        .Distinct();
                    
                    List<SystemClass> items = new List<SystemClass>();

                    foreach (var item in query)
                        items.Add(new SystemClass(item));

                    // Sorted again by Title after loading, because the Distinct that follows the
                    // ordering in the query does not promise to keep that order.
                    return items.OrderBy(item => item.Title).ToList();
                }
            }
          
            private static ParameterDictionary AdjustMetaDataForTemplating(Template Tpl, ParameterDictionary Parameters)
            {
                // Nothing changes unless the template has a metadata group and the parameters hold
                // a Dictionary<string, object> under 'MetaData', or failing that under
                // 'MetaDatas'.
                if(Tpl.MetaDataGroupID.HasValue)
                {
                    string title = null;

                    if(Parameters.ContainsKey("MetaData"))
                        title = "MetaData";
                    else if (Parameters.ContainsKey("MetaDatas"))
                        title = "MetaDatas";

                    Dictionary<string, object> origMD = null;

                    if (!string.IsNullOrEmpty(title))
                        origMD = Parameters[title] as Dictionary<string, object>;

                    if (origMD != null)
                    {
                        // The rebuilt set holds exactly the group's item keys. A present non-null
                        // value is converted by GetValueTyped, anything else becomes null, and
                        // keys outside the group are dropped. For example, with group keys Age and
                        // Name and incoming {Age: 42 as text, Extra: 1}, Age gets the typed value,
                        // Name is null and Extra is gone.
                        var metaData = new ParameterDictionary();
                        var items = MetaDataGroupItem.App.GetByMetaDataGroupID(Tpl.MetaDataGroupID.Value, null);

                        if (items != null && items.TotalRecords > 0)
                        {
                            foreach (var item in items.PagedData)
                            {
                                string k = item.Key;
                                object o = origMD.ContainsKey(k) ? origMD[k] : null;

                                if (o != null)
                                {
                                    metaData[k] = MetaDataGroupItem.App.GetValueTyped(item, o);
                                }
                                else
                                    metaData[k] = o;
                            }
                        }

                        // Always written under 'MetaData', even when the source was 'MetaDatas',
                        // which is left in place. The caller's dictionary is modified and also
                        // returned.
                        Parameters["MetaData"] = metaData;
                    }
                }

                return Parameters;
            }
            
            /// <summary>
            /// The HTML body wins over the plain-text body. Returns the filled text, or null when a
            /// TemplateID is given but no template has it.
            /// </summary>
            public static string GetEmailBody(Guid? TemplateID, ParameterDictionary Parameters, string EmailBodyHtml, string EmailBodyPlainText)
            {
                string body = null;

                if (!string.IsNullOrEmpty(EmailBodyHtml))
                    body = EmailBodyHtml;
                else if (!string.IsNullOrEmpty(EmailBodyPlainText))
                    body = EmailBodyPlainText;

                var template = GetForPreview(TemplateID, Parameters, body);

                if (template != null)
                    return template.TemplateText;

                return null;
            }
         
            public static Template GetForEmailPreview(Guid? TemplateID,ParameterDictionary Parameters, string EmailBodyHtml, string EmailBodyPlainText, string Body)
            {
                string template = null;
                Guid? emailTemplateID = null;
                Int32? emailTemplateSCID = null;

                string emailTemplateAlias = null;
                string metaKey = null;

                object o = null;

                // Unlike AdjustMetaDataForTemplating, this checks 'MetaDatas' before 'MetaData'.
                // The value is held in o so it can be put back after Parameters may be replaced
                // below.
                if (Parameters.ContainsKey("MetaDatas"))
                    metaKey = "MetaDatas";
                else if (Parameters.ContainsKey("MetaData"))
                    metaKey = "MetaData";

                if (metaKey != null)
                    o = Parameters[metaKey];

                List<ParameterDictionary> targets = null;

                ParameterDictionary pd = null;

                // When a non-empty Targets array is given, only its first entry is read for the
                // email template alias, id and system class; otherwise the parameters themselves
                // are read.
                object[] targetObjects = Parameters.GetValueOr<object[]>("Targets", null);

                if (targetObjects != null && targetObjects.Length > 0)
                {
                    pd = new ParameterDictionary(targetObjects[0]);
                    Email.App.RetrieveTargetInformation(pd, out emailTemplateAlias, out emailTemplateID, out emailTemplateSCID, out targets);
                }
                else
                {
                    Email.App.RetrieveTargetInformation(Parameters, out emailTemplateAlias, out emailTemplateID, out emailTemplateSCID, out targets);
                }



                // When both the id and the system class are known, a parent that is IEmailable
                // replaces Parameters with its own dictionary, built from the first target or from
                // the original parameters.
                if (emailTemplateID.HasValue && emailTemplateSCID.HasValue)
                {
                    var parent = SystemClass.App.GetParent(emailTemplateID.Value, emailTemplateSCID.Value);

                    if (parent is IEmailable)
                        Parameters = (parent as IEmailable).GetParentAsDictionary(emailTemplateID.Value, emailTemplateAlias, pd ?? Parameters);
                }

                // Text priority is Body, then the HTML body, then the plain-text body. When all
                // three are empty, no override text is passed to GetForPreview.
                if (!string.IsNullOrEmpty(Body))
                    template = Body;
                else if (!string.IsNullOrEmpty(EmailBodyHtml))
                    template = EmailBodyHtml;
                else if (!string.IsNullOrEmpty(EmailBodyPlainText))
                    template = EmailBodyPlainText;

                // Puts the metadata taken earlier back under 'MetaData' on whichever dictionary is
                // now current.
                if (o != null)
                    Parameters["MetaData"] = o;

                return GetForPreview(TemplateID, Parameters, template);
            }
            
            public static Template GetForPreview(Guid? TemplateID, ParameterDictionary Parameters, string OverrideText)
            {
                Template tpl = null;

                // A given id that is not found makes the method return null. With no id, it builds
                // a transient template with Guid.Empty and the override text.
                if (TemplateID.HasValue)
                    tpl = Get(TemplateID.Value);
                else
                    tpl = new Template() { TemplateText = OverrideText, TemplateID = Guid.Empty };

                if (tpl != null)
                {
                    // A non-empty override replaces the loaded text on this object, which this
                    // method does not save. The text is then replaced by its filled result.
                    if (!string.IsNullOrEmpty(OverrideText))
                        tpl.TemplateText = OverrideText;

                    tpl.TemplateText = DoServerSideTemplating(tpl, Parameters);
                }
                
                return tpl;
            }

            public static string GetText(Guid TemplateID)
            {
                // Returns the stored text without templating, or null for an unknown id.
                var tpl = App.Get(TemplateID);

                if (tpl != null)
                    return tpl.TemplateText;

                return null;
            }
        }
    }
}
