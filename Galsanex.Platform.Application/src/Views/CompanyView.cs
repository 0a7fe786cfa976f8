/*
 * Configures the company screens of a CRUD view: a sortable, searchable grid with extra columns,
 * toolbar actions and a context menu, a new-company form, an edit form with a tab of
 * related-record subviews, and a quick-view window rendered from an HTML template. Each getter
 * builds a fresh configuration object every time it is read, so callers may change the result
 * freely. Toolbar groups and the context menu refer to action properties by name strings such as
 * "QuickView", "QuickNew", "ExportCompanies" and "MassTag", so renaming any of those properties
 * means updating the matching strings. The edit form starts from the new-form layout and appends
 * one tab. SystemMetaDataGroupID and SystemClassID are computed on every read and ignore writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Data = Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.Companies;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The last type argument, Guid, matches the type of CompanyID, the property marked
    /// [PrimaryKey].
    /// </summary>
    public class CompanyView : CrudViewBaseSimple<Company, Company.Full, Company.App, Data.tw_Company, Guid>
    {
        /// <summary>
        /// This property and the two that follow back the Address, Email and Phone grid columns
        /// that AdjustGridColumns appends. Nothing in this class assigns them.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        public string DefaultAddressTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        public string DefaultPhoneNumberTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        public string DefaultEmailAddressTitle { get; set; }

        /// <summary>
        /// Every read returns the current client setting, and the empty setter discards any
        /// assigned value. The new and edit forms add this field to their data so that the
        /// custom-data subview can map it to MetaDataGroupID.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID { get { return ClientSettings.CompanySystemMetaDataGroupID.GetValue(); } set { } }
        /// <summary>
        /// The LayoutCommand "QUICKVIEWFORM" must equal form.LayoutCommand in QuickViewForm,
        /// because that shared string links this state to its layout. The record is loaded through
        /// Company.App.GetFull and shown in a window. A selected row is required before the state
        /// is enabled.
        /// </summary>
        public StateConfiguration QuickView
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "QUICKVIEW";
                state.LayoutCommand = "QUICKVIEWFORM";
                state.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
                state.Method = MethodConfiguration.MethodInvoke(typeof(Company.App), "GetFull");
                state.Launch = LaunchConfiguration.Window;
                state.Selection = SelectionConfiguration.RequiredAndEnableOn();
                
                return state;
            }
        }
        /// <summary>
        /// DataFields must include every top-level name the QuickViewTemplate markup reads. That
        /// means CompanyID for the #exists guard, Title, and the Addresses, PhoneNumbers, Tags and
        /// EmailAddresses collections it loops over.
        /// </summary>
        public LayoutConfiguration QuickViewForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "QUICKVIEWFORM";
                form.Label = LabelConfiguration.TextOnly("Company Quick View");
                form.DataFields = new List<string>() { "CompanyID", "Title", "DoNotSolicit", "Addresses", "PhoneNumbers", "Tags", "EmailAddresses" };
                form.ListenForDataChanges = true;
                form.Size = SizeConfiguration.Box(600,800);
                form.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close").WithESC() };
                // The only item is the template field named "QuickViewTemplate", which resolves to
                // the [TemplateField] property of that name.
                form.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("QuickViewTemplate") };
                return form;
            }
        }
        /// <summary>
        /// The first argument repeats this property's name. CompanyID is given as the key field.
        /// Two separate CompanyStandardQuery instances are created: one inside the datasource list
        /// and one as the final argument.
        /// </summary>
        public ViewLinkConfiguration ExportCompanies
        {
            get
            {
                return ExportMapView.CreateFor("ExportCompanies", "CompanyID", LabelConfiguration.TextAndIcon("Export Companies", "tw-icon-export"), "CompanyExport",
                     new List<IGalsanexDatasource>() { new CompanyStandardQuery() },
                     new CompanyStandardQuery());
            }
        }
        
        /// <summary>
        /// The Company system class id is passed to MassTagView as ParentSystemClassID.
        /// CanAcceptSelectAll lets the action run on a grid select-all as well as on picked rows.
        /// </summary>
        public ViewLinkConfiguration MassTag
        {
            get
            {
                ViewLinkConfiguration link = new ViewLinkConfiguration();
                link.ViewName = typeof(MassTagView);
                link.Command = "MASSTAG";
                link.LayoutCommand = "MASSTAGFORM";
                link.Parameters = new ParameterDictionary("ParentSystemClassID", new Company().GetSystemClassId());
                link.Label = LabelConfiguration.TextAndIcon("Mass Tag", "tw-icon-mass-tag");
                link.CanAcceptSelectAll = true;
                return link;
            }
        }
        /// <summary>
        /// AdjustGridForm renames the grid's "New" toolbar item to this property, so the standard
        /// new button opens QuickCompanyView's NEW command in a window instead.
        /// </summary>
        public ViewLinkConfiguration QuickNew
        {
            get
            {
                ViewLinkConfiguration link = new ViewLinkConfiguration();
                link.ViewName = typeof(QuickCompanyView);
                link.Command = "NEW";
                link.Label = LabelConfiguration.TextAndIcon("Quick Add Company", "tw-icon-quick-add");
                link.Launch = LaunchConfiguration.Window;
                return link;
            }
        }
        /// <summary>
        /// Reached from the "Communicate" toolbar group; the report is launched through the
        /// "AllowAll" variant of the report action helper, with null as its last argument.
        /// </summary>
        public ViewLinkConfiguration CompanyMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("CompanyMailingLabelsReport", typeof(CompanyMailingLabelsReport), "Mailing Labels", "tw-icon-mailing-labels", null);
            }
        }
        /// <summary>
        /// It needs at least one selected row, and the "WithMulti" selection also enables it when
        /// several rows are selected. It opens CompanySendEmailView's MAIN command in a window.
        /// </summary>
        public ViewLinkConfiguration CompanySendEmailView
        {
            get
            {
                ViewLinkConfiguration link = new ViewLinkConfiguration();
                link.Command = "MAIN";
                link.ViewName = typeof(CompanySendEmailView);
                link.Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail");
                link.Launch = LaunchConfiguration.Window;
                link.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                return link;
            }
        }

        /// <summary>
        /// The markup uses a mustache-style syntax. The outer #exists CompanyID block renders
        /// nothing until a record is loaded. Each #each list has a matching #empty block that
        /// prints a "None to display" fallback. A DoNotPublish flag on an email, address or phone
        /// appends a grey "Do Not Publish" note. Double quotes are doubled because this is a C#
        /// verbatim string.
        /// </summary>
        [TemplateField]
        public string QuickViewTemplate
        {
            get
            {
                return @"
						{{#exists CompanyID}}
                            <div class='tw-quickview-wrapper'>
							    <h1>{{Title}}</h1>
                                <div class='tw-quickview-table-wrapper'>

									<table class='tw-quickview-table'>
                                        <tr>
										    <td class='tw-quickview-table-cell'>
											<h3>Email Addresses</h3>
											{{#each EmailAddresses}}
												<div>
												{{Email}} ({{EmailTypeTitle}}){{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}
												</div>
											{{/each}}
											{{#empty EmailAddresses}}
												None to display.
											{{/empty}}
										    </td>

									       <td class='tw-quickview-table-cell'>
											<h3>Addresses</h3>
											{{#each Addresses}}
												<div style=""margin-bottom: 5px"">
												{{Address1}}{{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}<br/>
												{{City}}, {{Region}} {{PostalCode}} {{CountryCode}} ({{AddressTypeTitle}})
												</div>
											{{/each}}
											{{#empty Addresses}}
												None to display.
											{{/empty}}
										    </td>
                                        </tr>

                                        <tr>
										    <td class='tw-quickview-table-cell'>
											<h3>Phone Numbers</h3>
											{{#each PhoneNumbers}}
												<div>
												{{Number}} ({{PhoneNumberTypeTitle}}){{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}
												</div>
											{{/each}}
											{{#empty PhoneNumbers}}
												None to display
											{{/empty}}
										    </td>

										    <td class='tw-quickview-table-cell'>
											<h3>Tags</h3>
											{{#each Tags}}
												<div>
												{{Name}}
												</div>
											{{/each}}
											{{#empty Tags}}
												None to display
											{{/empty}}
										    </td>
                                        </tr>
									</table>

								</div>

                            </div>		
					{{/exists}}
					";
            }
        }
        /// <summary>
        /// The three default-contact columns are appended after whatever columns the caller passes
        /// in, each given as name, width and header. For example, "DefaultAddressTitle" gets width
        /// 240 and the header "Address".
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
           return Columns
                .AddTo(GridColumnConfiguration.Simple("DefaultAddressTitle",240,"Address"))
                .AddTo(GridColumnConfiguration.Simple("DefaultEmailAddressTitle",160,"Email"))
                .AddTo(GridColumnConfiguration.Simple("DefaultPhoneNumberTitle",120,"Phone"))
           ;
        }
        /// <summary>
        /// The order of steps matters. QuickView is inserted right after the existing "Edit" button
        /// before "New" is renamed. The two grouped menus are then appended at the end, so they
        /// follow every base button.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            List<ToolbarItemConfiguration> toolbar = layout.TopToolbar;
            toolbar.InsertAfter(item => item.PropertyName == "Edit", ToolbarItemConfiguration.Action("QuickView"));

            toolbar.ChangePropertyName("New", "QuickNew");

            toolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), new string[] { "CompanyMailingLabelsReport", "CompanySendEmailView" }));
            toolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-mark-complete"), new string[] { "ExportCompanies", "MassTag" }));
          
            // The grid's context menu gets its own Quick View entry, using the same property name
            // as the toolbar action. GetFirstGrid is assumed to find a grid in the layout.
            GridConfiguration grid = layout.Items.GetFirstGrid();
            grid.ContextMenu.Add(new ContextMenuConfiguration
            {
                PropertyName = "QuickView",
                Title = "Quick View"
            });

            layout.Label = LabelConfiguration.TextOnly("Companies");
            // This replaces any existing bottom toolbar with a single paging control. Its page
            // size is read from client settings each time the layout is adjusted.
            layout.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageCompaniesTable.GetValue()) };
            
            return layout;
        }
        /// <summary>
        /// Each insert goes at Count - 1, so it lands just before the last tab item, which is
        /// GetModifiableTab in EditFormFields. Trace with 10 items [A..I, M]: inserting at 9 gives
        /// [.., ImportLog, M], then inserting at 10 gives [.., ImportLog, Contacts, M]. The tab
        /// must already hold at least one item, or the index becomes -1.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {   
            TabConfiguration tab = Fields.GetFirstTabs();
            tab.Items.InsertAt(tab.Items.Count - 1, SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("CompanyID", "OurID"));
            tab.Items.InsertAt(tab.Items.Count - 1, SubviewConfiguration.SimpleAsFit("Contacts", typeof(ContactView), "FORPARENT").WithMap("CompanyID", "ParentID"));
            return Fields;
        }
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // This label repeats the EditFormTitle text; {{Title}} is filled from the loaded
            // record.
            layout.Label = LabelConfiguration.TextOnly("Edit Company: {{Title}}");
            // SystemMetaDataGroupID is added so the edit layout carries the value that the
            // custom-data subview maps to MetaDataGroupID.
            layout.DataFields.Add("SystemMetaDataGroupID");
            return layout;
        }
        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            // "MetaDatas" is the property name given to the custom-data subview in
            // OverrideNewFormItems, so its values travel with the new record.
            return DataFields.AddTo("SystemMetaDataGroupID").AddTo("MetaDatas");
        }
        /// <summary>
        /// The getter always returns a new, non-null list. Because of that, the ?? fallback in
        /// EditFormFields always uses these items and never reaches AdjustNewFormItems.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get { 
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>();
                items.Add(
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { 
                        FieldConfiguration.Auto("Title"), 
                        FieldConfiguration.Auto("Website")
                    })
                );
                items.Add(FieldConfiguration.Auto("DoNotSolicit"));
                // The subview receives the new record's CompanyID as ParentID and the configured
                // SystemMetaDataGroupID as MetaDataGroupID. Its data awareness watches
                // SystemMetaDataGroupID and compares it against the literal string "null".
                items.Add(SubviewConfiguration.Simple("Custom Company Data", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY")
                    .WithMap("CompanyID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID")
                    .WithPropertyName("MetaDatas")
                    .WithSize(SizeConfiguration.AnchorValue(99))
                    .WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "SystemMetaDataGroupID",
                        Value = "null",
                        Type = DataAwareChangeTypeEnum.None
                    }));
                return items; 
            }
        }

        /// <summary>
        /// A new Company is created on every read to obtain its class id, and the setter ignores
        /// writes. The edit-form subviews map this value to ParentSystemClassID.
        /// </summary>
        [DataField]
        public int SystemClassID { get { return new Company().GetSystemClassId(); } set { } }

        #region DataItem Mapping
        
        /// <summary>
        /// New records receive a generated id through STANDARD_NEW_ID. The field is hidden and
        /// disabled in forms, and GridColumns still lists it with width 0.
        /// </summary>
        [PrimaryKey]
        [NewValue(Data.tw_NewValueSpecialValues.STANDARD_NEW_ID)]
        [IsRequired]
        [NiceName("Company")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid CompanyID { get; set; }

        /// <summary>
        /// Company Name is required and limited to 100 characters. It is also the initial grid sort
        /// key and the first column.
        /// </summary>
        [IsRequired]
        [NiceName("Company Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        public virtual string Title { get; set; }

        [NiceName("Website")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        public virtual string Website { get; set; }

        /// <summary>
        /// New companies start with DoNotSolicit set to true, shown as "Yes".
        /// </summary>
        [NiceName("Do Not Solicit")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool DoNotSolicit { get; set; }

        /// <summary>
        /// Created and Modified are stamped with STANDARD_NOW on new records and disabled in forms.
        /// The edit form loads them as additional data fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ISO)]
        [NewValue(Data.tw_NewValueSpecialValues.STANDARD_NOW)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ISO)]
        [NewValue(Data.tw_NewValueSpecialValues.STANDARD_NOW)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region Grid Configuration
        /// <summary>
        /// The CompanyID column has width 0, so the key stays in grid data without taking up
        /// visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList list = new FastColumnList();
                list.Add("Title", 240);
                list.Add("CompanyID", 0);
                list.Add("Website", 120);
                return list;
            }
        }
        #endregion

        #region CRUD Configuration
        public override string GridLabelText
        {
            get
            {
                return "Companies";
            }
        }
        /// <summary>
        /// The grid opens sorted by company name, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending
                };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Company: {{Title}}";
            }
        }
        
        /// <summary>
        /// The edit form begins with the same items as the new form. Since OverrideNewFormItems
        /// builds a fresh list on every read, appending the tab does not change the new form. Every
        /// subview maps CompanyID to ParentID and SystemClassID to ParentSystemClassID, so child
        /// rows are scoped by both id and record type. Donations uses the FORDONOR command instead
        /// of FORPARENT.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {

            List<LayoutFieldConfiguration> layoutItems = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
            
            layoutItems.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Addresses", typeof(AddressJoinView), "FORPARENT").WithMap("CompanyID","ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Phone Numbers", typeof(PhoneNumberJoinView), "FORPARENT").WithMap("CompanyID","ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Email Addresses", typeof(EmailAddressView), "FORPARENT").WithMap("CompanyID","ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap("CompanyID","ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap("CompanyID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONOR").WithMap("CompanyID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Recurring Gifts", typeof(DonationRecurTemplateView), "FORPARENT").WithMap("CompanyID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Member of Donor Profiles", typeof(DonorProfileJoinView), "FORPARENT").WithMap("CompanyID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Custom Form Fields",typeof(MetaDataValueView),"FORPARENT").WithMap("CompanyID","ParentID", "SystemClassID", "ParentSystemClassID"),
                GetModifiableTab("CompanyID")
                    }
                });
            return layoutItems; }
        }
        
        /// <summary>
        /// This copies the new-form fields and appends each audit field only if it is absent, which
        /// avoids duplicates. With the fields defined here, the result is CompanyID, ParentView,
        /// SystemClassID, Created, CreatedBy, Modified, ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get { var coreFields = this.NewFormAdditionalDataFields;
                List<string> fields = coreFields.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                coreFields = fields.ToArray();
                return coreFields; }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Company";
            }
        }
        /// <summary>
        /// These are the same three fields that OverrideNewFormItems lays out, there with Title and
        /// Website side by side in one row.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Website"),
                    FieldConfiguration.Auto("DoNotSolicit")
                };
            }
        }
        /// <summary>
        /// SystemClassID is included so the computed class id is sent along with new records.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get 
            { 
                return new string[] { "CompanyID","ParentView","SystemClassID" }; 
            }
        }

        #endregion

    }
}
