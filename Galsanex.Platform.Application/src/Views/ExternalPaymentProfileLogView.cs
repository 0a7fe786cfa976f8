/*
 * Configures the admin screens for external payment profile log records: list, add and edit
 * layouts, resolve dialogs, and a view of failed profiles on unpaid invoices. Property getters
 * build fresh configuration objects, and other entries refer to them by name: a state's
 * LayoutCommand names a form, and toolbar items, double-click handlers and context menus name
 * actions or view links. The "ForExternalPaymentProfile" family starts from the base Grid, New,
 * Edit and Delete configurations through RunAdjustment and renames their commands. The resolve
 * forms send the log ID and Resolved flag to DoResolve, which passes them to
 * ExternalPaymentProfileLog.App.Resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;



namespace Galsanex.Platform.Application.Views
{
    public class ExternalPaymentProfileLogView : CrudViewBaseSimple<ExternalPaymentProfileLog, ExternalPaymentProfileLog.Full, ExternalPaymentProfileLog.App, tw_ExternalPaymentProfileLog, Guid>
    {

        #region Properties / Customizations


        /// <summary>
        /// Not stored on the log record itself: it only carries the confirmation checkbox value
        /// from the resolve forms to DoResolve, where a missing value counts as false.
        /// </summary>
        [DataField]
        public bool Resolved { get; set; }
        #endregion


        #region Special States
        /// <summary>
        /// Opens ResolveGeneralForm through its LayoutCommand, with the selected record loaded by
        /// ExternalPaymentProfileLog.App.GetFull. It differs from ResolveInsufficientFunds only in
        /// command, form and label.
        /// </summary>
        public StateConfiguration ResolveGeneral
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ResolveGeneral",
                    LayoutCommand = "ResolveGeneralForm",
                    Label = LabelConfiguration.TextAndIcon("Resolve", "tw-icon-first"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfileLog.App), "GetFull")
                };
            }
        }
        /// <summary>
        /// Same loading path as ResolveGeneral, but it opens the form whose checkbox confirms that
        /// funds were added rather than that a general error was handled.
        /// </summary>
        public StateConfiguration ResolveInsufficientFunds
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ResolveInsufficientFunds",
                    LayoutCommand = "ResolveInsufficientFundsForm",
                    Label = LabelConfiguration.TextAndIcon("Resolve Insufficient Funds", "tw-icon-attachresource"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfileLog.App), "GetFull")
                };
            }
        }
        /// <summary>
        /// Unlike the resolve states, this one runs on ExternalPaymentProfile records and fills
        /// ErrorsOnOutstandingInvoicesForm from App.GetErrorProfilesWithOutstandingInvoices instead
        /// of loading a single log.
        /// </summary>
        public StateConfiguration ErrorsOnOutstandingInvoices
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ErrorsOnOutstandingInvoices",
                    LayoutCommand = "ErrorsOnOutstandingInvoicesForm",
                    Label = LabelConfiguration.TextAndIcon("Errors", "tw-icon-soccer-ball-o"),
                    OperatingOnTypes = new List<Type>() { typeof(ExternalPaymentProfile) },
                    Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfileLog.App), "GetErrorProfilesWithOutstandingInvoices")
                };
            }
        }
        #endregion


        #region Actions

        /// <summary>
        /// Reached from both resolve forms' toolbars as "DoResolve". It needs a selection,
        /// auto-selecting the first row, and after it runs the form closes, its dirty state is
        /// reset and a data change is flagged.
        /// </summary>
        public ActionConfiguration DoResolve
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "Resolve",
                    Label = LabelConfiguration.TextAndIcon("Resolve", "tw-icon-saveandclose"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExternalPaymentProfile) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // The ID comes from the form's data fields. A nullable default lets a
                            // missing ID be told apart from a real Guid instead of turning into
                            // Guid.Empty.
                            var id = p.GetValueOr<Guid?>("ExternalPaymentProfileLogID", null);
                            // Stops before App.Resolve is called when no log ID was posted, so no
                            // record is resolved by default.
                            if (!id.HasValue) throw new System.Exception("Unable to find log record");
                            // An unchecked or missing "Resolved" value is passed as false, so only
                            // an explicit confirmation is sent as true.
                            return ExternalPaymentProfileLog.App.Resolve(id.Value, p.GetValueOr<bool>("Resolved", false));
                        })
                };
            }
        }

        #endregion


        #region Forms

        /// <summary>
        /// Its two data fields are exactly the two names the DoResolve lambda reads, so the posted
        /// form gives that action the log ID and the checkbox value.
        /// </summary>
        public LayoutConfiguration ResolveGeneralForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ResolveGeneralForm",
                    DataFields = new List<string>() {
                        "ExternalPaymentProfileLogID", "Resolved"
                    },
                    Label = LabelConfiguration.TextOnly("Resolve Payment Profile"),
                    TopToolbar = new List<ToolbarItemConfiguration>() { 
                        ToolbarItemConfiguration.Action("DoResolve"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.CheckBox("Resolved", "I confirm that I have addressed the error with this Payment Profile"),
                    }
                };
            }
        }
        /// <summary>
        /// Same data fields and toolbar as ResolveGeneralForm, but only the checkbox wording
        /// differs, and it sets no Label of its own.
        /// </summary>
        public LayoutConfiguration ResolveInsufficientFundsForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ResolveInsufficientFundsForm",
                    DataFields = new List<string>() {
                        "ExternalPaymentProfileLogID", "Resolved"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>() { 
                        ToolbarItemConfiguration.Action("DoResolve"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.CheckBox("Resolved", "I confirm that I have added funds to this account"),
                    }
                };
            }
        }


        /// <summary>
        /// Opens the selected row in ExternalPaymentProfileView with its "EDIT" command.
        /// ErrorsOnOutstandingInvoicesForm uses this name for both a toolbar button and a row
        /// double-click.
        /// </summary>
        public ViewLinkConfiguration EditPaymentProfile
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "EDIT",
                    ViewName = typeof(ExternalPaymentProfileView),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Payment Profile", "tw-icon-edit"),
                };
            }
        }

        /// <summary>
        /// Same pattern as EditPaymentProfile, but it opens InvoiceView for the selected row.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "EDIT",
                    ViewName = typeof(InvoiceView),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-quick-view"),
                };
            }
        }

        /// <summary>
        /// Lists failed payment profiles attached to unpaid invoices. The data fields load more
        /// values than the grid shows: InvoiceNumber has no column, and both IDs are loaded with
        /// width-0 columns.
        /// </summary>
        public LayoutConfiguration ErrorsOnOutstandingInvoicesForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "ErrorsOnOutstandingInvoicesForm",
                    Label = LabelConfiguration.TextOnly("Payment Profile Errors Attached to Outstanding Invoices"),
                    DataFields = new List<string>()
                    {
                        "Status",
                        "LogDateTime",
                        "Error",
                        "DoNotReport",
                        "Notes",
                        "ExternalPaymentProfileLogID",
                        "InvoiceNumber",
                        "ExternalPaymentProfileID",
                        "ExternalPaymentProfileTitle",
                        "PaymentPlanTitle",
                        "PersonTitle"
                    },
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("EditPaymentProfile"),
                        ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIcon("Edit Log", "tw-icon-edit-relation"))
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration() {
                           
                            // The two ID columns have width 0 so the row still carries the values
                            // the view links and edit action need, while the visible columns start
                            // at the profile title.
                            ColumnSetup = new List<GridColumnConfiguration>() {
                                GridColumnConfiguration.Simple("ExternalPaymentProfileLogID", 0),
                                GridColumnConfiguration.Simple("ExternalPaymentProfileID", 0),
                                GridColumnConfiguration.Simple("ExternalPaymentProfileTitle", 100),
                                GridColumnConfiguration.Simple("PersonTitle", 100),
                                GridColumnConfiguration.Simple("PaymentPlanTitle", 100),
                                GridColumnConfiguration.Simple("Status", 100),
                                GridColumnConfiguration.Simple("LogDateTime", 100),
                                GridColumnConfiguration.Simple("Error", 20),
                                GridColumnConfiguration.Simple("DoNotReport", 20),
                                GridColumnConfiguration.Simple("Notes", 100),
                            },
                            DoubleClickPropertyName = "EditPaymentProfile"
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Unlike EditPaymentProfile, this link opens ExternalPaymentProfileView with its
        /// "EditForPortal" command under the label "Replace".
        /// </summary>
        public ViewLinkConfiguration ResolveExpired
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "EditForPortal",
                    ViewName = typeof(ExternalPaymentProfileView),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Replace", "tw-icon-refresh"),
                };
            }
        }
        #endregion


        #region Override Base Properties

        /// <summary>
        /// Replaces the inherited grid toolbar with a single Close button rather than adding to it,
        /// so the standard New, Edit and Delete buttons are not kept. It also sets the grid to show
        /// the newest log entries first.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {

            
            layout.TopToolbar = new List<ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.Action("Close"),
            };

            layout.InitialSort = new SortBy
            {
                PropertyName = "LogDateTime",
                Direction = SortDirection.DESC
            };


            return layout;
        }

        /// <summary>
        /// Removes the profile picker from the edit layout, so an existing log cannot be moved to
        /// another payment profile from this form.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) 
        {

            layout.Items.RemoveBy("ExternalPaymentProfileID");
            return layout;
        }

        /// <summary>
        /// Removes the item from the list passed in and returns that same list. NewFormFields
        /// builds a new list on each read, so other readers are not affected, and EditFormFields
        /// also goes through this method, so the edit form lacks TransactionDetailID as well.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {

            Fields.RemoveBy("TransactionDetailID");
            return Fields;
        }

        /// <summary>
        /// Sets the toolbar to the three profile-scoped actions defined below, replacing whatever
        /// toolbar the layout had before.
        /// </summary>
        public LayoutConfiguration ChangeForExternalPaymentProfileForm(LayoutConfiguration layout)
        {
            layout.TopToolbar = new List<ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.Action("NewForExternalPaymentProfile"),
                ToolbarItemConfiguration.Action("EditForExternalPaymentProfile"),
                ToolbarItemConfiguration.Action("DeleteForExternalPaymentProfile")
            };
            return layout;
        }


        #endregion




        #region Original Properties

        /// <summary>
        /// The key gets a new Guid for each new record. It is hidden and disabled so it is never
        /// typed in, yet it is still sent with the form data.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("External Payment Profile Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExternalPaymentProfileLogID { get; set; }

        /// <summary>
        /// The foreign key is declared against ExternalPaymentProfile with "PaymentProfileID" as
        /// the key and ExternalPaymentProfileTitle as the display property. The picklist offers
        /// autocomplete lookup.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [IsRequired]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Display text for the linked profile, named as the display property by the foreign key
        /// above. It is not required and not virtual, unlike the stored columns around it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("External Payment Profile")]
        public string ExternalPaymentProfileTitle { get; set; }


        /// <summary>
        /// Required, yet a new record starts with an empty string, so the user has to pick a value
        /// from ExternalPaymentProfileLogTypePickList. The value is limited to 100 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfileLogTypePickList), Mode = PicklistMode.AutoComplete)]
        public virtual string Status { get; set; }

        /// <summary>
        /// New log entries default to being errors (true). Yes or No is shown instead of the raw
        /// boolean.
        /// </summary>
        [IsRequired]
        [NiceName("Error")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool Error { get; set; }

        /// <summary>
        /// Optional link to a transaction detail. The add and edit forms do not show it because
        /// AdjustNewFormItems removes it, but it is still a grid column.
        /// </summary>
        [NiceName("Transaction Detail")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? TransactionDetailID { get; set; }

        /// <summary>
        /// Stored as the UTC time the record was created and shown in local time. The grid form
        /// sorts by this value, newest first.
        /// </summary>
        [IsRequired]
        [NiceName("Log Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalDateTime)]
        [ManagedDateTime]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public virtual DateTime LogDateTime { get; set; }

        /// <summary>
        /// Defaults to false, so new log entries are reported unless this is set.
        /// </summary>
        [IsRequired]
        [NiceName("Do Not Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool DoNotReport { get; set; }

        /// <summary>
        /// Free text of up to 600 characters that starts empty and can be searched.
        /// </summary>
        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(600)]
        [NewValue("")]
        public virtual string Notes { get; set; }

        /// <summary>
        /// Disabled on forms. It defaults to Now rather than the UtcNow used by LogDateTime, and it
        /// reaches the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable user ID that is disabled on forms and has no default value.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts with the same Now default as Created and is likewise read-only on forms.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Counterpart of CreatedBy for the last change and also disabled.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region Derived Properties


        #region views of ExternalPaymentProfile
        /// <summary>
        /// Clones the base grid state and gives it its own command names. Records are loaded by
        /// App.GetByExternalPaymentProfileID and matched on ExternalPaymentProfileID, so the list
        /// shows only the logs of one payment profile.
        /// </summary>
        public virtual StateConfiguration ForExternalPaymentProfile
        {
            get
            {
                var s = RunAdjustment(Grid);
                s.Command = "FOREXTERNALPAYMENTPROFILE";
                s.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfileLog.App), "GetByExternalPaymentProfileID");
                s.OperatingOnTypeMatchPropertyName = "ExternalPaymentProfileID";
                return s;
            }
        }
        public virtual LayoutConfiguration ForExternalPaymentProfileForm
        {
            get
            {

                // Starts from the adjusted grid form and rewires it so that edit, new and delete
                // open the profile-scoped states instead of the generic ones.
                var f = RunAdjustment(GridForm);
                f.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";
                f.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var gc = a as GridConfiguration;
                    gc.ColumnSetup.RemoveBy("ExternalPaymentProfileTitle");  //because you are working on the external payment profile we don't need to see which payment profile we are working with

                    // The context-menu Delete entry is repointed to the profile-scoped delete and
                    // given the title "Remove", matching the label set in
                    // DeleteForExternalPaymentProfile.
                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForExternalPaymentProfile";
                        x.Title = "Remove";
                        return x;
                    });

                    // Double-click now opens EditForExternalPaymentProfile instead of the base
                    // edit.
                    gc.DoubleClickPropertyName = "EditForExternalPaymentProfile";

                    // The new entry goes right after the existing "Edit" entry. Its name is
                    // "EditForExternalPaymentProfile", so the rename of "Edit" below does not
                    // touch it.
                    gc.ContextMenu.InsertAfter(
                        x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration()
                        {
                            PropertyName = "EditForExternalPaymentProfile",
                            Title = "Edit "
                        });

                    // After the insert, the original "Edit" entry is kept but retitled, so the
                    // menu shows two separate edit options.
                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return gc;

                });

                // The New button is repointed so that records added from this list use
                // NewForExternalPaymentProfile.
                f.TopToolbar.ChangePropertyName("New", "NewForExternalPaymentProfile");

                // A sort is added only if none came through from the grid form, so an existing
                // InitialSort is kept.
                if (f.InitialSort == null) AdjustGridSort(f);

                f.TopToolbar.ChangePropertyName("Delete", "DeleteForExternalPaymentProfile");
                f.Label = LabelConfiguration.TextOnly("External Payment Profile Logs");
                // BottomToolbar can be null, so it is checked before any "Tree" item is removed.
                if (f.BottomToolbar != null) f.BottomToolbar.RemoveBy("Tree");

                // The focus is recalculated after the item changes above, because those changes
                // may have altered which field comes first.
                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }
        /// <summary>
        /// Header text for the profile-scoped add form. The Handlebars-style block reads
        /// PaymentProfileID from the "__view" context, and NewForExternalPaymentProfileForm inserts
        /// it at the top.
        /// </summary>
        [TemplateField]
        public string NewForExternalPaymentProfileTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add External Payment Profile Log to External Payment Profile <b>{{#with __view}}{{PaymentProfileID}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Clones the base New state under profile-scoped commands, with an icon and no text.
        /// </summary>
        public virtual StateConfiguration NewForExternalPaymentProfile
        {
            get
            {

                var s = RunAdjustment(New);
                s.Command = "NEWFOREXTERNALPAYMENTPROFILE";
                s.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
            }
        }

        public virtual LayoutConfiguration NewForExternalPaymentProfileForm
        {
            get
            {

                // Builds the add form used from within a single profile's log list.
                var f = RunAdjustment(NewForm);
                var findBy = new ParameterMap("ExternalPaymentProfileLogTitle", "ExternalPaymentProfileLogTitle");  //override to persist the title of the ExternalPaymentProfileLog

                f.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";

                // The profile ID comes from the surrounding profile context, so it is not offered
                // as an input here.
                f.Items.RemoveBy("ExternalPaymentProfileID"); //remove readonly field

                f.Label.Text = "Add External Payment Profile Log to External Payment Profile";
                // Position 0 puts the header template above every other field.
                f.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExternalPaymentProfileTemplate"));

                // The log ID field is wrapped in a labelled fieldset set to 95% anchor width, in
                // the same position it held before.
                f.Items.ReplaceBy(x => x.PropertyName == "ExternalPaymentProfileLogID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing External Payment Profile Log or create a new one..."),
                        Layout = FieldSetLayout.FormLayout,
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("ExternalPaymentProfileLogID").WithSize(SizeConfiguration.Anchor95),
                        }
                    });



                // Replaces the "save and continue" button with "save and new" and binds the Enter
                // key to it, so several logs can be added one after another.
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                f.TopToolbar.SetEnter("SaveNewAndNew");
                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }

        public virtual StateConfiguration EditForExternalPaymentProfile
        {
            get
            {
                // Clones the base Edit state under profile-scoped commands, with only an edit icon
                // as its label.
                var s = RunAdjustment(Edit);
                s.Command = "EDITFOREXTERNALPAYMENTPROFILE";
                s.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return s;
            }
        }
        public virtual LayoutConfiguration EditForExternalPaymentProfileForm
        {
            get
            {

                // Same as the base edit form except for the command name and the missing profile
                // picker. MarkFirstFocusField runs after the removal, so focus does not land on a
                // field that is gone.
                var f = RunAdjustment(EditForm);
                f.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";
                f.Items.RemoveBy("ExternalPaymentProfileID"); //remove readonly field
                MarkFirstFocusField(f.Items);
                return f;
            }
        }

        public virtual ActionConfiguration DeleteForExternalPaymentProfile
        {
            get
            {
                // Reuses the base Delete action but gives it its own command, and its label text
                // becomes "Remove" to match the context menu.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFOREXTERNALPAYMENTPROFILE";
                a.Label.Text = "Remove";
                return a;
            }
        }
        #endregion

        /// <summary>
        /// Width 0 keeps both ID columns in each row's data without visible space. The other values
        /// are pixel widths.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList() {
                    {"ExternalPaymentProfileLogID", 0},
                    {"ExternalPaymentProfileTitle",120},
                    {"ExternalPaymentProfileID",0},
                    {"Status",120},
                    {"Error",45},
                    {"TransactionDetailID",120},
                    {"LogDateTime",120},
                    {"DoNotReport",99},
                    {"Notes",120}
                };
            }
        }

        public override string GridLabelText
        {
            get { return "External Payment Profile Logs"; }
        }

        /// <summary>
        /// The default grid sort is by profile title ascending. AdjustGridForm sets its own sort on
        /// the grid form separately.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "ExternalPaymentProfileTitle",
                    Direction = SortDirection.ASC
                };
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit External Payment Profile Log"; }
        }

        /// <summary>
        /// Reuses the add-form fields, or OverrideNewFormItems when that is set, and then adds a
        /// modifiable fieldset built around the log ID. The add and edit forms therefore share one
        /// field list.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset("ExternalPaymentProfileLogID"));
                return fields;

            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // A copy of the new-form data fields, extended with audit and display fields. With
                // the current NewFormAdditionalDataFields the result is
                // ["ExternalPaymentProfileLogID", "Created", "CreatedBy", "Modified",
                // "ModifiedBy", "ExternalPaymentProfileTitle"].
                var ds = NewFormAdditionalDataFields.ToList();
                // Each name is added only if it is missing, so no name appears twice if
                // NewFormAdditionalDataFields already contains it.
                if (!ds.Contains("Created")) ds.Add("Created");
                if (!ds.Contains("CreatedBy")) ds.Add("CreatedBy");
                if (!ds.Contains("Modified")) ds.Add("Modified");
                if (!ds.Contains("ModifiedBy")) ds.Add("ModifiedBy");
                if (!ds.Contains("ExternalPaymentProfileTitle")) ds.Add("ExternalPaymentProfileTitle");

                var x = ds.ToArray();
                return x;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add External Payment Profile Log"; }
        }

        /// <summary>
        /// A new list is built on each read, so callers such as EditFormFields can change it
        /// without affecting one another. TransactionDetailID is listed here but removed by
        /// AdjustNewFormItems.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() {
                    { FieldConfiguration.Auto("ExternalPaymentProfileID") },
                    { FieldConfiguration.Auto("Status") },
                    { FieldConfiguration.Auto("Error") },
                    { FieldConfiguration.Auto("TransactionDetailID") },
                    { FieldConfiguration.Auto("LogDateTime") },
                    { FieldConfiguration.Auto("DoNotReport") },
                    { FieldConfiguration.Auto("Notes") },
                };
            }
        }

        /// <summary>
        /// The log ID is sent with the form data even though no visible field shows it, and
        /// EditFormAdditionalDataFields builds on this list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "ExternalPaymentProfileLogID" };
            }
        }

        #endregion
    }
}
