/*
 * Sets up how donations are listed and edited in the admin UI. It defines report links, the
 * default grid query, sort and columns, and the toolbar, row data fields and paging that
 * AdjustGridForm puts on a grid layout. The ChangeFor methods change a layout or state in place
 * and return the same object, reshaping the grid when it sits on another record's page. The
 * properties at the end are the bound fields of a donation row: editable keys with picklist setup,
 * the title fields their foreign keys fill, and read-only values computed from the row's
 * ParentSystemClassID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels;

namespace Galsanex.Platform.Application.Views
{
    #region Class: DonationView



    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
    {

        #region Links
        /// <summary>
        /// Each read builds a new link that launches the named report type. The property name
        /// doubles as the action id, so the toolbar in AdjustGridForm can list it with nameof and
        /// the two stay in step if the property is renamed.
        /// </summary>
        public ViewLinkConfiguration DonorProfilePerHouseholdMailingLabelsReport => Reporting.ReportActionLibrary.LaunchReportAllowAll(nameof(DonorProfilePerHouseholdMailingLabelsReport), typeof(DonorProfilePerHouseholdFromDonationsMailingLabelsReport), "Per Household - Mailing Labels", "tw-icon-household-mailing-labels", null);
        public ViewLinkConfiguration DonationThankYouPerDonorMailingLabels => Reporting.ReportActionLibrary.LaunchReportAllowAll(nameof(DonationThankYouPerDonorMailingLabels), typeof(DonationThankYouPerDonorMailingLabelsReport), "Per Donor - Mailing Labels", "tw-icon-mailing-labels", null);
        public ViewLinkConfiguration DonationThankYouPerDonorProfileMailingLabels => Reporting.ReportActionLibrary.LaunchReportAllowAll(nameof(DonationThankYouPerDonorProfileMailingLabels), typeof(DonationThankYouPerDonorProfileMailingLabelsReport), "Per Donor Profile - Mailing Labels", "tw-icon-mailing-labels", null);

        #endregion

        #region Grid Defaults

        /// <summary>
        /// The grid pulls its rows by invoking Donation.App's SearchFull method by name, so
        /// renaming that method breaks the grid at run time rather than at compile time.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(Donation.App), "SearchFull"); } }
        /// <summary>
        /// Together with GridInitialSortProperty, the grid first opens sorted by DonatedOn with the
        /// newest donations on top.
        /// </summary>
        public override SortDirection GridInitialSortDirection { get { return SortDirection.DESC; } }
        public override string GridInitialSortProperty { get { return "DonatedOn"; } }
        /// <summary>
        /// Columns appear in list order. The number is the column width, and the entries given only
        /// a name take whatever Simple uses by default. ParentTitle is passed "Donated By" as its
        /// third argument, and GiftMatchingImageSrc is passed the text "null".
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>
                {
                    GridColumnConfiguration.Simple("DonationID"),
                    GridColumnConfiguration.Simple("SearchName"),
                    GridColumnConfiguration.Simple("DonatedOn", 110),
                    GridColumnConfiguration.Simple("TypeDescription", 140),
                    GridColumnConfiguration.Simple("GiftMatchingImageSrc", 52, "null"),
                    GridColumnConfiguration.Simple("Amount", 90),
                    GridColumnConfiguration.Simple("ParentTitle", 180, "Donated By"),
                    GridColumnConfiguration.Simple("DonorProfileTitle", 180),
                    GridColumnConfiguration.Simple("PercentComplete", 80),
                    GridColumnConfiguration.Simple("AmountDue", 140),
                    GridColumnConfiguration.Simple("Overdue", 140),
                    GridColumnConfiguration.Simple("DonationCampaignTitle", 150),
                    GridColumnConfiguration.Simple("DonationAppealTitle", 150),
                    GridColumnConfiguration.Simple("FundTitle", 150)
                };
            }
        }

        #endregion

        #region Grid For User
        /// <summary>
        /// Builds on GridForm, changes its command to GRIDFORUSER and marks it user aware. Setting
        /// TopToolbar to null drops every toolbar item GridForm carried, including any admin
        /// actions.
        /// </summary>
        public LayoutConfiguration GridForUser
        {
            get
            {
                var layout = this.GridForm;
                layout.LayoutCommand = "GRIDFORUSER";
                layout.IsUserAware = true;
                layout.TopToolbar = null;
                return layout;
            }
        }
        #endregion

        #region Adjust Grid Form
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // GetFirstGrid can return null when the layout holds no grid, so the double-click
            // setting is skipped then. Otherwise, double-clicking a row runs EditDonationForAdmin.
            var grid = layout.Items.GetFirstGrid();
            if (grid != null) 
                grid.DoubleClickPropertyName = "EditDonationForAdmin";

            // This replaces the whole top toolbar, so nothing the incoming layout had survives.
            // Each picklist filters on the property named in its second argument with the given
            // value type. The Other Actions group holds ExportDonations, which the donor and
            // donor-profile adapters below swap for a scoped export action.
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("NewDonationForAdmin"),
                ToolbarItemConfiguration.Action("EditDonationForAdmin"),
                ToolbarItemConfiguration.Action("CheckSubscriptions"),
                ToolbarItemConfiguration.Action("Delete"),

                ToolbarItemConfiguration.Picklist(typeof(DonationTypeFilterPickList), "DonationFilterType", PrimitiveType.String, "By Donation Type"),
                ToolbarItemConfiguration.Picklist(typeof(DonationAppealsNoANYPickList), "DonationAppealID", PrimitiveType.Guid, "By Appeal", 100, true, false, false, true),
                ToolbarItemConfiguration.Picklist(typeof(DonationFundsNoANYPickList), "FundID", PrimitiveType.Guid, "By Fund", 100, true, false, false, true),
                ToolbarItemConfiguration.Picklist(typeof(DonationCampaignsNoANYPickList), "DonationCampaignID", PrimitiveType.Guid, "By Campaign", 100, true, false, false, true),
                ToolbarItemConfiguration.Picklist(typeof(DonationPaidInFullPickList), "PaidInFull", PrimitiveType.Boolean, "By Paid Status", 100, true, true, false, true),
                ToolbarItemConfiguration.Picklist(typeof(GiftMatchingFilterPickList), "GiftMatchingFilter", PrimitiveType.String, "By Gift Matching Status"),
                ToolbarItemConfiguration.Picklist(typeof(AnonymousDonationsPickList), "AnonymousFilter", PrimitiveType.String, "By Anonymous"),
                
                ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), new[] { nameof(DonorProfilePerHouseholdMailingLabelsReport), nameof(DonorSendEmailView) }),
                ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"), nameof(ExportDonations)),
                ToolbarItemConfiguration.Filters(typeof(Donation)),
                ToolbarItemConfiguration.Search,
            };
            // A help button is added only when a feature id is registered for this view's GRIDFORM
            // layout. Its FeatureID parameter tells ViewHelp which entry to show.
            var featureId = Feature.App.GetFeatureIDForViewLayout(typeof(DonationView), "GRIDFORM");
            if (featureId != null)
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", featureId)));

            // Data fields are sent with each row even when they are not shown as columns. Gift
            // matching flags, donation type and subtype, and DonorProfileID travel alongside the
            // visible values.
            layout.DataFields.Add("DonorProfileID");
            layout.DataFields.Add("AmountDue");
            layout.DataFields.Add("Overdue");
            layout.DataFields.Add("PercentComplete");
            layout.DataFields.Add("DonationSubType");
            layout.DataFields.Add("DonationType");
            layout.DataFields.Add("GiftMatchingImageSrc");
            layout.DataFields.Add("UseMatchingGiftDonationID");
            layout.DataFields.Add("IsGiftMatchingComplete");
            layout.DataFields.Add("IsGiftMatchWaiting");
            layout.DataFields.Add("IsOtherGiftMatch");
            
            // Paging is the only bottom toolbar item. The page size is read from the
            // RecordsPerPageDonationsTable client setting on every call, so a changed setting
            // applies the next time a layout is adjusted.
            layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageDonationsTable.GetValue()) };
            return layout;
        }
        #endregion

        #region Changes For Child Donation Pages
        /// <summary>
        /// On a recurring template's page, the toolbar shrinks to the edit action. ChangeBy visits
        /// every grid item, not just the first; the predicate ensures the "as" cast never yields
        /// null, and the same grid is returned after its double-click action is set.
        /// </summary>
        public LayoutConfiguration ChangeForDonationRecurTemplateForm(LayoutConfiguration layout)
        {
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("EditDonationForAdmin")
            };

            layout.Items.ChangeBy(a => a is GridConfiguration, a => { var b = a as GridConfiguration; b.DoubleClickPropertyName = "EditDonationForAdmin"; return b; });
            return layout;
        }
        /// <summary>
        /// On a donor profile page, rows come from GetByDonorProfileWithMatches instead of the
        /// grid's default SearchFull method.
        /// </summary>
        public StateConfiguration ChangeForDonorProfile(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetByDonorProfileWithMatches");
            return state;
        }
        /// <summary>
        /// Drops the profile-scoped delete button. In every grouped-actions menu, ExportDonations
        /// is replaced by ExportDonationsForProfile while the other entries keep their order. The
        /// fund, campaign and appeal columns are removed from the first grid only.
        /// </summary>
        public LayoutConfiguration ChangeForDonorProfileForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("DeleteForDonorProfile");
            foreach (var tool in layout.TopToolbar)
            {
                if (tool.Type == ToolbarItemType.GroupedActions)
                {
                    tool.GroupedActionPropertyNames = tool.GroupedActionPropertyNames.Select(x => x == "ExportDonations" ? "ExportDonationsForProfile" : x).ToList();
                }
            }

            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.DoubleClickPropertyName = "EditDonationForAdmin";
                grid.ColumnSetup.RemoveBy("FundTitle");
                grid.ColumnSetup.RemoveBy("DonationCampaignTitle");
                grid.ColumnSetup.RemoveBy("DonationAppealTitle");
            }

            return layout;
        }
        /// <summary>
        /// Works like the donor profile adapter but for a donor page: it removes DeleteForParent,
        /// switches export to ExportDonationsForDonor, and also clears the grid's context menu.
        /// </summary>
        public LayoutConfiguration ChangeForDonorForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("DeleteForParent");
            foreach (var tool in layout.TopToolbar)
            {
                if (tool.Type == ToolbarItemType.GroupedActions)
                {
                    tool.GroupedActionPropertyNames = tool.GroupedActionPropertyNames.Select(x => x == "ExportDonations" ? "ExportDonationsForDonor" : x).ToList();
                }
            }

            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ContextMenu = null;
                grid.DoubleClickPropertyName = "EditDonationForAdmin";
                grid.ColumnSetup.RemoveBy("FundTitle");
                grid.ColumnSetup.RemoveBy("DonationCampaignTitle");
                grid.ColumnSetup.RemoveBy("DonationAppealTitle");
            }
            return layout;
        }
        /// <summary>
        /// The thank-you, address, parent, email and phone adapters each strip the New button for
        /// their context, so donations cannot be created from those pages.
        /// </summary>
        public LayoutConfiguration ChangeForThankYouForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForThankYou");
            return layout;
        }
        /// <summary>
        /// The generic New item is removed here too, as well as NewForAddress.
        /// </summary>
        public LayoutConfiguration ChangeForAddressForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForAddress");
            layout.TopToolbar.RemoveBy("New");
            
            return layout;
        }
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForParent");
            return layout;
        }
        public LayoutConfiguration ChangeForEmailAddressForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForEmailAddress");
            return layout;
        }
        public LayoutConfiguration ChangeForPhoneNumberForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForPhoneNumber");
            return layout;
        }


        /// <summary>
        /// The campaign, appeal and fund adapters repoint the toolbar item bound to DeleteForX at
        /// RemoveForX. Each also sets the first grid's double-click to the admin edit action.
        /// </summary>
        public LayoutConfiguration ChangeForDonationCampaignForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
                grid.DoubleClickPropertyName = "EditDonationForAdmin";
            layout.TopToolbar.ChangePropertyName("DeleteForDonationCampaign", "RemoveForDonationCampaign");
            return layout;
        }
        public LayoutConfiguration ChangeForDonationAppealForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
                grid.DoubleClickPropertyName = "EditDonationForAdmin";
            layout.TopToolbar.ChangePropertyName("DeleteForDonationAppeal", "RemoveForDonationAppeal");
            return layout;
        }
        public LayoutConfiguration ChangeForFundForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
                grid.DoubleClickPropertyName = "EditDonationForAdmin";
            layout.TopToolbar.ChangePropertyName("DeleteForFund", "RemoveForFund");
            return layout;
        }
        #endregion
        #region Extra Properties

        /// <summary>
        /// Computed from a freshly created Donation on each read. The empty setter throws away
        /// anything bound back from the client.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get { return new Donation().GetSystemClassId(); }
            set { }
        }

        /// <summary>
        /// Filled per row and shown as the "Donated By" column. It also serves as the display text
        /// of the ParentID picklist through JITDisplayPropertyName.
        /// </summary>
        [DataField]
        [Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Named as the display field by the ForeignKey on ParentSystemClassID.
        /// </summary>
        [DataField]
        [Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Looks up ParentSystemClassID on the row being transformed and asks TraitHelper for the
        /// matching editor view type. Writes are ignored.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get { return TraitHelper.GetEditorViewType(base.GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }
        /// <summary>
        /// A constant, the same for every row, sent alongside EditorViewType and
        /// MapParentIDToOnEdit.
        /// </summary>
        [DataField]
        public string EditParentCommand { get { return "EDIT"; } }

        /// <summary>
        /// Resolves the row's parent class id to a type and creates a new instance of it on every
        /// read, so the cost is paid once per row sent.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var systemClassTypeId = base.GetFromTransformObject<Int32?>("ParentSystemClassID");
                if (systemClassTypeId.HasValue)
                {
                    var type = Galsanex.Platform.Application.SystemClass.App.GetType(systemClassTypeId.Value);
                    if (type != null)
                    {
                        var temp = Activator.CreateInstance(type);
                        var galsanexLinqObject = temp as IGalsanexLinqObject;
                        if (galsanexLinqObject != null)
                        {
                            var primaryKey = galsanexLinqObject.PrimaryKeyNames;
                            // The parent type is instantiated only to read its key names, so it
                            // needs a public parameterless constructor, or
                            // Activator.CreateInstance throws. The first key name is returned.
                            // Null comes back when ParentSystemClassID is empty, the class id
                            // resolves to no type, the type is not an IGalsanexLinqObject, or it
                            // declares no keys.
                            if (primaryKey.Length > 0)
                                return primaryKey[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Hidden, disabled primary key that gets a new Guid when a donation is created.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Donation"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid DonationID { get; set; }

        /// <summary>
        /// Optional template whose title is copied into DonationTemplateTitle by the foreign key.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.Editable)]
        [ForeignKey(typeof(DonationTemplate), "Title", "DonationTemplateTitle", "Donation Template")]
        [NiceName("Donation Template"), Sortable, DataField, DoNotEncode]
        public virtual Guid? DonationTemplateID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Donation Template")]
        public string DonationTemplateTitle { get; set; }


        /// <summary>
        /// Required, at most 50 characters, defaulting to "Gift", chosen from the static
        /// DonationTypeNoRecurPickList.
        /// </summary>
        [IsRequired, NiceName("Type"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, PicklistField(PicklistName = typeof(DonationTypeNoRecurPickList), Mode = PicklistMode.Static), NewValue("Gift")]
        public virtual string DonationType { get; set; }

        /// <summary>
        /// The donor picklist is served on demand, and its option set depends on
        /// ParentSystemClassID. Picking through the finder's edit view maps that view's PersonID
        /// into ParentID using FinderEditMapJSON. Creating through QuickPersonView titles the new
        /// entry from its first and last name.
        /// </summary>
        [IsRequired, NiceName("Donor"), Sortable, DataField, DoNotEncode, PicklistField(PicklistName = typeof(DonationParentPickList), Mode = PicklistMode.JITService, JITDisplayPropertyName = "ParentTitle", AllowNew = false, DynamicPropertyName = "ParentSystemClassID", FinderEditType = typeof(PersonView.NiceView), FinderEditReturnPropertyName = "PersonID", FinderEditMapJSON = "{ \"ParentID\": \"PersonID\" }", FinderNewType = typeof(QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", EmptyText = "Start typing a name then select a name from list", Tooltip = "List of Donor Names")]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Defaults to 10 and sets which kind of record ParentID points at. EditorViewType and
        /// MapParentIDToOnEdit both read it.
        /// </summary>
        [IsRequired, NiceName("Type of Donor"), Sortable, DataField, DoNotEncode, PicklistField(PicklistName = typeof(CanDonatePickList), Mode = PicklistMode.Static, DisableFinder = true), NewValue(10), ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        public virtual Int32 ParentSystemClassID { get; set; }

        /// <summary>
        /// Required, with options that depend on the chosen ParentID. Picker results are titled by
        /// CalculatedGivingName, which the foreign key also copies into DonorProfileTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), Mode = PicklistMode.Editable, DynamicPropertyName = "ParentID", FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
        [NiceName("Donor Profile"), Sortable, DataField, DoNotEncode, ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "DonorProfile"), IsRequired]
        public virtual Guid DonorProfileID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Donor Profile")]
        public string DonorProfileTitle { get; set; }

        /// <summary>
        /// Campaign, fund and appeal are all optional with the finder turned off. Their titles fill
        /// grid columns that the donor and donor-profile adapters remove.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Editable, DisableFinder = true)]
        [ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "DonationCampaign")]
        [NiceName("Donation Campaign"), Sortable, DataField, DoNotEncode]
        public virtual Guid? DonationCampaignID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Donation Campaign")]
        public string DonationCampaignTitle { get; set; }

        [PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Editable, DisableFinder = true)]
        [ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
        [NiceName("Fund"), Sortable, DataField, DoNotEncode]
        public virtual Guid? FundID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Fund")]
        public string FundTitle { get; set; }

        [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.Editable, DisableFinder = true)]
        [ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "DonationAppeal")]
        [NiceName("Donation Appeal"), Sortable, DataField, DoNotEncode]
        public virtual Guid? DonationAppealID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Donation Appeal")]
        public string DonationAppealTitle { get; set; }

        /// <summary>
        /// Type-ahead is off and the options are served on demand. The foreign key names no source
        /// column, only the SolicitorPersonTitle field it fills.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.JITService, JITDisplayPropertyName = "SolicitorPersonTitle")]
        [NiceName("Solicitor Person"), Sortable, DataField, DoNotEncode]
        [ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
        public virtual Guid? SolicitorPersonID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Solicitor Person")]
        public string SolicitorPersonTitle { get; set; }




        /// <summary>
        /// Stored as a string even though it holds a date, defaulting to now and shown date only.
        /// It is also the grid's initial sort property.
        /// </summary>
        [IsRequired, NiceName("Donated On"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DATE), ManagedDate, Searchable]
        public virtual string DonatedOn { get; set; }

        /// <summary>
        /// Shown in grids through the money template and required on save.
        /// </summary>
        [IsRequired, NiceName("Amount"), Sortable, DataField, DoNotEncode, TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// Optional free text of up to 1000 characters that starts as an empty string on new
        /// donations.
        /// </summary>
        [NiceName("Note"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, NewValue("")]
        public virtual string Note { get; set; }


        #endregion

    }
    #endregion
}
