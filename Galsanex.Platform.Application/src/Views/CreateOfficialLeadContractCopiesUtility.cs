/*
 * Builds an admin utility screen that turns completed "unofficial" lead contract forms into
 * official report documents. The main form gathers a contract form, a completed-date range and a
 * liability checkbox, with the range prefilled to the last year. Changes to those fields drive a
 * sub view that lists matching lead contracts. Each selected contract can then be rendered through
 * the multi-part forms report and written to documents. The sub view shows no rows until the
 * checkbox is ticked and every filter has a value, so the listing and the action only run after
 * the user has accepted the instructions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;

namespace Galsanex.Platform.Application.Views
{
    public class CreateOfficialLeadContractCopiesUtility : ViewConfiguration
    {
        #region Design Fields

        /// <summary>
        /// Gate for the sub view: until this is true, LeadContractsSubView returns null and no
        /// contracts are listed.
        /// </summary>
        [DataField]
        [NiceName("I verify that I have read the instructions and understand the risks of creating 'Official Copies' from the 'Unofficial' forms below.")]
        public bool LiabilityAgreement { get; set; }

        [DataField]
        [Searchable]
        [Sortable]
        [NiceName("Lead")]
        public string LeadTitle { get; set; }

        [DataField]
        [Sortable]
        [Galsanex.Common.Lib.Application.ManagedDate]
        public string CompletedOn { get; set; }


        [NiceName("Date Of Contract")]
        [Sortable]
        [DataField]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.LocalDateWithTime)]
        public virtual string DateOfContract { get; set; }

        [DataField]
        [NiceName("Responsible Person")]
        public string ResponsiblePersonName { get; set; }

        /// <summary>
        /// Required picklist of contract forms; its value becomes a column filter in the sub view,
        /// and an empty Guid is treated as unset.
        /// </summary>
        [DataField]
        [Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Lead Contract Form")]
        [PicklistField(PicklistName = typeof(MultiPartFormsForContractsPickList), Mode = PicklistMode.Search)]
        public Guid MultiPartFormID { get; set; }
        
        [DataField]
        [NiceName("Lead Contract Form")]
        public string MultiPartFormTitle { get; set; }

        /// <summary>
        /// Kept as a managed date string rather than a DateTime, and passed unchanged with
        /// FilterEndDate to LeadContract.App.GetAllWithDateRange.
        /// </summary>
        [DataField]
        [NiceName("Completed Date Range Begin")]
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Lib.Application.ManagedDate]
        public string FilterBeginDate { get; set; }

        [DataField]
        [Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Completed Date Range End")]
        [Galsanex.Common.Lib.Application.ManagedDate]
        public string FilterEndDate { get; set; }


        /// <summary>
        /// Read by CreateOfficialCopiesAction to pick which contract to render.
        /// </summary>
        [DataField]
        [Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Lead Contract")]
        public Guid LeadContractID { get; set; }
        #endregion

        #region Design Buttons
        /// <summary>
        /// Entry state that opens CreateOfficialCopiesForm with the date filters prefilled.
        /// </summary>
        public StateConfiguration CreateOfficialCopies
        {
            get
            {
                return new StateConfiguration
                {
                    Command="CreateOfficialCopies",
                    LayoutCommand = "CreateOfficialCopiesForm",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Subtracting a year and then adding one day gives a range of one year of
                        // days that includes today and excludes the same calendar day a year ago.
                        var begin = DateTime.Now.Date.AddYears(-1).AddDays(1).ToProperString();
                        var end = DateTime.Now.Date.ToProperString();

                        return new { FilterBeginDate = begin, FilterEndDate = end };
                    })
                };
            }
        }

        /// <summary>
        /// Supplies the grid rows for LeadContractsSubViewForm, using the parent form's current
        /// values as parameters.
        /// </summary>
        public StateConfiguration LeadContractsSubView
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "LeadContractsSubView",
                    LayoutCommand = "LeadContractsSubViewForm",
                    OperatingOnTypes = new List<Type>(new Type[]{typeof(LeadContract) }),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Each guard returns null instead of an empty list, so the grid has
                        // nothing to show until the checkbox, both dates and the form are all
                        // filled in.
                        bool agreement = p.GetValueOr("LiabilityAgreement", false);
                        if (!agreement)
                            return null;

                        string finalBegin = p.GetValueOr<string>("FilterBeginDate", null);
                        if (String.IsNullOrEmpty(finalBegin))
                            return null;

                        string finalEnd = p.GetValueOr<string>("FilterEndDate", null);
                        if (String.IsNullOrEmpty(finalEnd))
                            return null;

                        // The grid's own query modifiers, such as search and sort, are reused, and
                        // the form filter is added to them so that all apply in the one range
                        // query.
                        var modifiers = p.GetQueryModifiers();
                        var mpfguid = p.GetValueOr<Guid?>("MultiPartFormID", null);
                        if (!mpfguid.HasValue || mpfguid.Value == new Guid())
                            return null;

                        modifiers.AddColumnFilter(new ColumnFilter("MultiPartFormID", "System.Guid", mpfguid.Value.ToString()));

                        // ToList runs the query once before the per-contract document lookups
                        // below.
                        var contracts = LeadContract.App.GetAllWithDateRange(finalBegin, finalEnd, modifiers).ToList();

                        var continueWith = new List<LeadContract.Full>();

                        // Makes one document lookup per contract, keeping only contracts whose
                        // MultiPartFormInstanceID resolves to a non-empty document ID. A contract
                        // with no document, or with an empty Guid, is dropped from the grid.
                        foreach (var contract in contracts)
                        {
                            var fileid = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(contract.MultiPartFormInstanceID);
                            if (fileid.HasValue && fileid.Value != new Guid())
                            {
                                continueWith.Add(contract);
                            }
                        }

                        return continueWith;

                    })
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Needs at least one selected row, asks for confirmation, and is flagged as changing data
        /// so the view can refresh afterwards.
        /// </summary>
        public ActionConfiguration CreateOfficialCopiesAction
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "CreateOfficialCopiesAction",
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Confirmation = new ConfirmationConfiguration { Title = "Create Official Copies?", Message = "Are you sure you want to create official copies of the selected unofficial forms?" },
                    OperatingOnTypes = new List<Type>(new Type[] { typeof(LeadContract) }),
                    Label = LabelConfiguration.TextAndIcon("Create Official Copies", "tw-icon-save"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Only the single LeadContractID value is read from the parameters. A
                        // missing or empty ID skips all work and returns null.
                        var contractid = p.GetValueOr<Guid?>("LeadContractID", null);

                        if (contractid.HasValue && contractid.Value != new Guid())
                        {
                            var contract = LeadContract.App.GetFull(contractid.Value);

                            var lead = Lead.App.GetFull(contract.LeadID);


                            // Setup hidden params
                            var hidden = new Dictionary<string, string>();
                            hidden["LeadID"] = contract.LeadID.ToString();
                            hidden["LeadContractID"] = contract.LeadContractID.ToString();
                            hidden["MultiPartFormID"]=contract.MultiPartFormID.ToString();
                            hidden["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID.ToString();

                            var parms = new ParameterDictionary();

                            // The report type is given both here and as the first argument to
                            // SetupAndPrepareReportForRun. MultiPartFormInstanceID selects which
                            // filled-in form the report draws.
                            parms["ReportType"] = typeof(MultiPartFormsReport).GetFullName();

                            parms["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID;

                            // Format index 5 is the fixed "Enrollment Contract" label, placed
                            // before the date (3) and time (4). For lead Ann Lee with super term
                            // Fall, this gives "Ann Lee Fall Enrollment Contract - <date> <time>".
                            var displayname = string.Format("{0} {1} {2} {5} - {3} {4}", lead.Firstname, lead.Lastname, lead.SuperTermTitle, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), "Enrollment Contract");
                            // Uses the same values with fewer separators, so the example becomes
                            // "AnnLeeFallEnrollment Contract-<date>_<time>". The spaces are
                            // stripped below.
                            var filename = string.Format("{0}{1}{2}{5}-{3}_{4}", lead.Firstname, lead.Lastname, lead.SuperTermTitle, DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), "Enrollment Contract");

                            // All spaces are removed, giving
                            // "AnnLeeFallEnrollmentContract-<date>_<time>", before
                            // FileHelper.MakeValidFileName runs. The date and time text follows
                            // the current culture.
                            filename = FileHelper.MakeValidFileName(filename.Replace(" ", string.Empty));

                            var report = DevExpressReportHelper.SetupAndPrepareReportForRun(typeof(MultiPartFormsReport).GetFullName(), parms);

                            // When report setup yields null, nothing is written and the method
                            // falls through to return null.
                            if (report != null)
                            {
                                // The metadata type is set before CreateDocument builds the pages,
                                // and the document is then stored under the "LEADREPORT" category.
                                report.DocumentMetaDataReportType = "LEADCONTRACTREPORT";
                                report.CreateDocument();
                                return DevExpressReportHelper.WriteReportToDocuments(report, "LEADREPORT", displayname, filename.ToString(), hidden);
                            }
                        }



                        return null;
                    })
                };
            }
        }

        #endregion

        #region Design Information
        /// <summary>
        /// HTML shown at the top of CreateOfficialCopiesForm through a template field. The asterisk
        /// note refers to the required fields that gate the sub view.
        /// </summary>
        [TemplateField]
        public string Instructions { get { return "<h2>Instructions</h2> <i class='icon-warning'></i> (1) Before proceeding and creating 'Official' copies below, it is important to understand that if an admin at your school has made any changes to the questions on the form AFTER it was sent to users (e.g., parents), then those changes will appear on any 'Official' copies of the form you create. This may mean that answers on the 'Official' forms you create may differ from those provided by users.<br />(2) 'Official' copies can be created only for forms that have been completed by users.<br />(3) Once you create an 'Official' copy of a form, it cannot be overridden unless you send the form back to the user to have them resubmit it.<br /><em>Please proceed with caution</em>.<br /><br /><span style='color: red'>*</span>Forms will appear after all required items below are completed<br /><br />"; } }
        #endregion

        #region Layoutss
        /// <summary>
        /// Main layout. The sub view's data awareness is set to fire on a change to any of
        /// LiabilityAgreement, the two filter dates or MultiPartFormID, which re-runs
        /// LeadContractsSubView with the new values. Masking is added to the sub view.
        /// </summary>
        public LayoutConfiguration CreateOfficialCopiesForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "CreateOfficialCopiesForm",
                    DataFields = new List<string> { "LiabilityAgreement", "MultiPartFormID", "FilterBeginDate", "FilterEndDate", "LeadContractID" },
                    Label = LabelConfiguration.TextOnly("Create Official Contract Copies Utility"),
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
                    CssClass = "tw-create-official-copies-utility-view-wrapper",
                    Items = new List<LayoutFieldConfiguration> { 
                        FieldConfiguration.TemplateField(Instructions),
                        FieldConfiguration.Auto("MultiPartFormID"), 
            
                        new FH(new FFH { 
                            FieldConfiguration.Auto("FilterBeginDate"), 
                            FieldConfiguration.Auto("FilterEndDate") 
                        }),

                        FieldConfiguration.TemplateField("<div><span style='font-size: 14px; font-weight: bold;'>Verification Required<span style='color: red; font-size: 11px; position: relative; top: -3px;'>*</span></span><br /></div>"),

        

                        FieldConfiguration.Auto("LiabilityAgreement"), 

                        SubviewConfiguration.Simple("Lead Contracts Without Official Copies", typeof(CreateOfficialLeadContractCopiesUtility), "LeadContractsSubView").WithPropertyName("Summary").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LiabilityAgreement,FilterBeginDate,FilterEndDate,MultiPartFormID", Type= DataAwareChangeTypeEnum.Any }).WithMasking()
                    }

                };
            }
        }
        #endregion

        #region Separate (Subview)s

        /// <summary>
        /// Grid layout for the rows returned by LeadContractsSubView. Its toolbar hosts the create
        /// action, which runs on the rows selected here.
        /// </summary>
        public LayoutConfiguration LeadContractsSubViewForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "LeadContractsSubViewForm",
                    DataFields = new List<string> { "LeadTitle", "DateOfContract", "CompletedOn", "ProgressMode", "ResponsiblePersonName", "MultiPartFormTitle", "LeadContractID" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("CreateOfficialCopiesAction"), ToolbarItemConfiguration.Search },
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass = "tw-create-official-copies-subview-wrapper",

                    Items = new List<LayoutFieldConfiguration> { 
                        new GridConfiguration { ColumnSetup = new List<GridColumnConfiguration> { 
                            GridColumnConfiguration.Simple("LeadTitle", 100), 
                            GridColumnConfiguration.Simple("DateOfContract", 80), 
                            GridColumnConfiguration.Simple("CompletedOn", 80), 
                            GridColumnConfiguration.Simple("ResponsiblePersonName", 100),  
                            GridColumnConfiguration.Simple("MultiPartFormTitle", 120)
                        } } 
                    }

                };
            }
        }

        #endregion
    }
}
