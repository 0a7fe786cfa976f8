/*
 * Defines the admin view for reference requests: the attributed properties describe the record's
 * fields, and the configuration members build its grids, forms and actions. The lead-scoped
 * members (ForLead, NewForLead, EditForLead, DeleteForLead and their forms) each start from a base
 * configuration passed through RunAdjustment, then rename the command and layout command and
 * remove or rename lead-specific items. The Download action runs in two steps: its method copies
 * the stored document's file name into the parameters, and GetDownloadData then reads the first
 * DocumentID from the result list to fetch the file bytes. SaveAndEmail reuses the save-and-close
 * action but stays open and moves to the send-email view. The Change* methods each take a state or
 * layout, overwrite parts of it and return the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generic arguments tie the view to the ReferenceRequest record, its Full and App types, the
    /// tw_ReferenceRequest table type and Guid keys, matching ReferenceRequestID below.
    /// </summary>
    public class ReferenceRequestView : CrudViewBaseSimple<ReferenceRequest, ReferenceRequest.Full, ReferenceRequest.App, tw_ReferenceRequest, Guid>
    {
        /// <summary>
        /// Status, SentDate and ReferenceRequestTemplateTitle are carried as display data;
        /// ChangeForLeadForm adds all three to its data fields and grid columns.
        /// </summary>
        [DataField]
        public String Status { get; set; }
        /// <summary>
        /// SentDate is nullable, so a request that has not been emailed yet can hold no send time.
        /// </summary>
        [DataField]
        [ManagedDateTime]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NiceName("Email Sent On")]
        public DateTime? SentDate { get; set; }
        [DataField]
        [NiceName("Template")]
        public String ReferenceRequestTemplateTitle { get; set; }
        public ActionConfiguration ResendEmail
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "ResendEmail",
                    Label = LabelConfiguration.TextAndIcon("Re-Send Email", "tw-icon-sendnewemail"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            return ValidationResultCollection.Success;
                        })
                };
            }
        }
        /// <summary>
        /// The action requires a selected row and auto-selects the first one, so a document id is
        /// normally available in the parameters.
        /// </summary>
        public ActionConfiguration Download
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DOWNLOAD",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // A missing or null DocumentID gives null here, and the lookup is
                            // skipped; the parameters are then returned without a Filename.
                            Guid? reportGuid = p.GetValueOr<Guid?>("DocumentID", null);
                            if (reportGuid.HasValue)
                            {
                                Document document = Document.App.Get(reportGuid.Value);
                                if (document != null)
                                {
                                    // The file name stored here fills the "{{Filename}}" template
                                    // in DownloadFilename below.
                                    p["Filename"] = document.Filename;
                                }
                            }
                            return p;
                        }),
                    Mask = "Downloading",
                    GetDownloadData = result =>
                        {
                            // The "as" cast yields null when List is not a ParameterDictionary
                            // sequence, and the null-conditional calls then carry that null
                            // through to documentId.
                            IEnumerable<ParameterDictionary> list = result.List as IEnumerable<ParameterDictionary>;
                            ParameterDictionary first = list?.FirstOrDefault();
                            Guid? documentId = first?.GetValueOr<Guid?>("DocumentID",null);
                            // For example, an empty list makes FirstOrDefault return null,
                            // documentId stays null and no file data is returned.
                            if (!documentId.HasValue)
                            {
                                return null;
                            }
                            return Document.App.GetFileDataFor(documentId.Value);
                        },
                    DownloadMimeType = null,
                    IsFileDownload = true,
                    DownloadFilename = "{{Filename}}"
                };
            }
        }
        public ActionConfiguration SaveAndEmail
        {
            get
            {
                // Starts from the save-and-close action and overwrites the command, follow-up
                // target, close flag and label.
                ActionConfiguration config = SaveNewAndClose;
                config.Command = "SaveAndEmail";
                // On success the UI switches to the MAIN command of the send-email view named on
                // the next line, instead of closing.
                config.OnSuccessChangeToCommand = "MAIN";
                config.OnSuccessChangeToViewName = typeof(ReferenceRequestSendEmailView).GetFullName();
                // Close is false so the form stays open for the follow-up switch to the send-email
                // view.
                config.Close = false;
                config.Label = LabelConfiguration.TextAndIcon("Save and Email", "tw-icon-sendnewemail-alternate");
                return config;
            }
        }
        /// <summary>
        /// Opens the send-email view in a separate window; it needs a selection but allows several
        /// rows, and MetaDataGroupID is left out of the parameters passed to it.
        /// </summary>
        public ViewLinkConfiguration ReferenceRequestSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "MAIN",
                    ViewName = typeof(ReferenceRequestSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "MetaDataGroupID" },
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }
        /// <summary>
        /// Replaces the edit form's whole item list, after adding extra data fields that are
        /// carried with the record but not laid out as inputs.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // ShowTextEntry and ShowDocumentEntry are the properties the data-aware text area and
            // Download button below check for the value true.
            layout.DataFields.Add("ShowTextEntry");
            layout.DataFields.Add("ShowDocumentEntry");
            // MetaDatas must be a data field because the metadata subview below binds to that
            // property name.
            layout.DataFields.Add("MetaDataGroupID");
            layout.DataFields.Add("MetaDatas");
            layout.DataFields.Add("SignupLink");
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("ReferenceRequestTemplateID"),
                FieldConfiguration.Auto("EmailAddress"),
                FieldConfiguration.TemplateField("LeadTitle: {{LeadTitle}}"),
                new FH(new FFH
                {
                    FieldConfiguration.TextArea("TextEntry").WithDataAwareness(new DataAwareChangeConfiguration() {PropertyName = "ShowTextEntry", Value=true, Type = DataAwareChangeTypeEnum.Block}),
                    FieldConfiguration.Button("Download").WithDataAwareness(new DataAwareChangeConfiguration() {Value = true, PropertyName="ShowDocumentEntry", Type = DataAwareChangeTypeEnum.Block})
                }),
                new FH(new FFH
                { 
                    FieldConfiguration.Auto("Firstname"),
                    FieldConfiguration.Auto("Lastname")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("Institution"),
                    FieldConfiguration.Auto("Position")
                }),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("Relation"),
                    FieldConfiguration.Auto("YearsKnown")
                }),
                new FH(new FFH
                { 
                    FieldConfiguration.Auto("FirstAccessedDateTime"),
                    FieldConfiguration.Auto("ExpirationDateTime")
                }),
                FieldConfiguration.TemplateField("{{SignupLink}}"),
                ContainerConfiguration.Fieldset("Additional Information", new FieldSetConfiguration()
                {
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY")
                            .WithMap(new string[]{"ReferenceRequestID","ParentID"})
                            .WithPropertyName("MetaDatas")
                            .WithSize(SizeConfiguration.AnchorValue(99))
                    }
                })
            };
            return layout;
        }
        /// <summary>
        /// Replaces the loading method with GetByLeadID and opens the list in a separate window.
        /// </summary>
        public StateConfiguration ChangeForLead(StateConfiguration state)
        {
            // Loads the list through ReferenceRequest.App.GetByLeadID, the same method the ForLead
            // state uses.
            state.Method = MethodConfiguration.MethodInvoke(typeof(ReferenceRequest.App), nameof(ReferenceRequest.App.GetByLeadID));
            state.Label = LabelConfiguration.TextAndIcon("Reference Requests", "tw-icon-checklist");
            state.Launch = LaunchConfiguration.Window;

            return state;
        }
        /// <summary>
        /// Builds a compact grid for a lead's requests, with a toolbar action named after the
        /// ReferenceRequestSendEmailView member.
        /// </summary>
        public LayoutConfiguration ChangeForLeadForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("ReferenceRequestID");
            layout.DataFields.Add("ReferenceRequestTemplateID");
            layout.DataFields.Add("EmailAddress");
            layout.DataFields.Add("Status");
            layout.DataFields.Add("SentDate");
            layout.DataFields.Add("ExpirationDateTime");
            layout.DataFields.Add("ReferenceRequestTemplateTitle");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(ReferenceRequestSendEmailView)));
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                new GridConfiguration()
                {
                    ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GridColumnConfiguration.Simple("ReferenceRequestID", 0),
                        GridColumnConfiguration.Simple("ReferenceRequestTemplateID", 0),
                        GridColumnConfiguration.Simple("EmailAddress", 150),
                        GridColumnConfiguration.Simple("ReferenceRequestTemplateTitle", 100),
                        GridColumnConfiguration.Simple("Status", 100),
                        GridColumnConfiguration.Simple("SentDate", 100),
                        GridColumnConfiguration.Simple("ExpirationDateTime", 100),
                    },
                    DoubleClickPropertyName = "Edit"
                }
            };
            return layout;
        }
        public StateConfiguration ChangeNewForLead(StateConfiguration state)
        {
            // The loader is replaced by a lambda that builds a new record and presets its required
            // expiration.
            state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var item = ReferenceRequest.App.New();
                    // Expiry is one calendar month from the local time now; for example, a record
                    // created on 31 January gets the last day of February, because AddMonths
                    // clamps to the month's end.
                    item.ExpirationDateTime = DateTime.Now.AddMonths(1);
                    return item;
                });
            return state;
        }
        public LayoutConfiguration ChangeNewForLeadForm(LayoutConfiguration layout)
        {
            // SaveAndEmail is placed at index 2 of the top toolbar, so the toolbar must already
            // hold at least two items.
            layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action(nameof(SaveAndEmail)));
            // The new-for-lead form shows only the template, email address and expiration; the
            // other fields keep their new values.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto(nameof(ReferenceRequestTemplateID)),
                new FH(new FFH
                {
                    FieldConfiguration.Auto("EmailAddress"),
                    FieldConfiguration.Auto("ExpirationDateTime"),
                }),
            };
            return layout;
        }

        /// <summary>
        /// ReferenceRequestID is the primary key: hidden, disabled and filled with the next value
        /// on new records.
        /// </summary>
        [PicklistField(Mode = PicklistMode.Linked, PicklistName = typeof(ReferenceRequestTemplate.ReferenceRequestTemplatePickList))]
        [ForeignKey(typeof(ReferenceRequestTemplate), nameof(ReferenceRequestTemplate.Title), nameof(ReferenceRequestTitle), "Reference Request")]
        [PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NextValue)]
        [IsRequired]
        [NiceName("Reference Request")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Hidden]
        [Disabled]
        public virtual Guid ReferenceRequestID { get; set; }
        /// <summary>
        /// ReferenceRequestTitle is the display property named in the ForeignKey attribute on
        /// ReferenceRequestID, and is the default grid sort column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Reference Request")]
        public String ReferenceRequestTitle { get; set; }
        [PicklistField(Mode = PicklistMode.Linked, PicklistName = typeof(ReferenceRequestTemplate.ReferenceRequestTemplatePickList))]
        [IsRequired]
        [NiceName("Reference Request Template")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid ReferenceRequestTemplateID { get; set; }
        /// <summary>
        /// EmailAddress is required, limited to 250 characters and starts as an empty string.
        /// </summary>
        [IsRequired]
        [NiceName("Email Address")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(250)]
        [NewValue("")]
        public virtual String EmailAddress { get; set; }
        /// <summary>
        /// The ForeignKey attribute pairs LeadID with the lead's DateOfLead and names LeadTitle as
        /// the display property.
        /// </summary>
        [PicklistField(Mode = PicklistMode.Linked, PicklistName = typeof(Lead.LeadPickList))]
        [ForeignKey(typeof(Lead), nameof(Lead.DateOfLead), nameof(LeadTitle), "Lead")]
        [IsRequired]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid LeadID { get; set; }
        /// <summary>
        /// LeadTitle is added to the edit form's extra data fields and removed from the lead-scoped
        /// grid's columns.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead")]
        public String LeadTitle { get; set; }
        /// <summary>
        /// TextEntry is the text area shown in the edit form when ShowTextEntry is true.
        /// </summary>
        [NiceName("Text Entry")]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual String TextEntry { get; set; }
        /// <summary>
        /// DocumentID is nullable; when it has no value the Download action finds no file to
        /// return.
        /// </summary>
        [NiceName("Document")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        public virtual Guid? DocumentID { get; set; }
        [NiceName("Firstname")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Firstname { get; set; }
        [NiceName("Lastname")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Lastname { get; set; }
        [NiceName("Institution")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Institution { get; set; }
        [NiceName("Position")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Position { get; set; }
        /// <summary>
        /// FirstAccessedDateTime is nullable, so a request not yet opened holds no value.
        /// </summary>
        [NiceName("First Accessed Date Time")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
        public virtual DateTime? FirstAccessedDateTime { get; set; }
        /// <summary>
        /// ExpirationDateTime is required and non-nullable; ChangeNewForLead presets it one month
        /// ahead.
        /// </summary>
        [IsRequired]
        [NiceName("Expiration")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
        public virtual DateTime ExpirationDateTime { get; set; }
        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled for
        /// editing.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// CreatedBy and ModifiedBy are nullable user ids and, like the timestamps, are added to
        /// the edit form's extra data fields.
        /// </summary>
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
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        public virtual StateConfiguration ForLead
        {
            get
            {
                // Starts from the adjusted base grid state, then swaps the command, layout and
                // loader for the lead-scoped list.
                StateConfiguration config = RunAdjustment(Grid);
                config.Command = "FORLEAD";
                config.LayoutCommand = "FORLEADFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(ReferenceRequest.App), nameof(ReferenceRequest.App.GetByLeadID));
                // LeadID is the property this state uses to match the type it operates on.
                config.OperatingOnTypeMatchPropertyName = "LeadID";
                return config;
            }
        }
        public virtual LayoutConfiguration ForLeadForm
        {
            get
            {
                LayoutConfiguration config = RunAdjustment(GridForm);
                config.LayoutCommand = "FORLEADFORM";
                // Changes only items that are grid configurations and returns each one after
                // editing its columns and context menu.
                config.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                GridConfiguration grid = a as GridConfiguration;
                // The lead column is dropped because every row in this grid belongs to the same
                // lead.
                grid.ColumnSetup.RemoveBy("LeadTitle");
                // The Delete menu entry is renamed to DeleteForLead and labelled Remove, matching
                // the DeleteForLead action.
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForLead";
                    x.Title = "Remove";
                    return x;
                });
                grid.DoubleClickPropertyName = "EditForLead";
                // A new EditForLead entry is inserted after the existing Edit entry; the later
                // title change on Edit does not reach it because its PropertyName differs.
                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                {
                    PropertyName = "EditForLead",
                    Title = "Edit "
                });
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Title = "Edit Relationship to ";
                    return x;
                });
                return grid;
                });
                // The toolbar's New and Delete buttons are pointed at the lead-scoped members.
                config.TopToolbar.ChangePropertyName("New", nameof(NewForLead));
                // The default grid sort is applied only when the base layout did not already set
                // an initial sort.
                if (config.InitialSort == null)
                {
                    AdjustGridSort(config);
                }
                config.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForLead));
                config.Label = LabelConfiguration.TextOnly("Reference Requests");
                // BottomToolbar can be null, so it is checked before the Tree item is removed.
                if (config.BottomToolbar != null)
                {
                    config.BottomToolbar.RemoveBy("Tree");
                }
                // Focus goes to the first focusable field found in the final item list, after all
                // changes above.
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }
        [TemplateField]
        public string NewForLeadTemplate
        {
            get
            {
                // Handlebars-style markup reads DateOfLead from the __view context to name the
                // lead in the header.
                return "<div class='tw-info-header'>Add Reference Request to Lead <b>{{#with __view}}{{DateOfLead}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForLead
        {
            get
            {
                StateConfiguration config = RunAdjustment(New);
                config.Command = "NEWFORLEAD";
                config.LayoutCommand = "NEWFORLEADFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }
        public virtual LayoutConfiguration NewForLeadForm
        {
            get
            {
                // Builds the add form from the adjusted base new form, then drops the lead field
                // and adds a header.
                LayoutConfiguration config = RunAdjustment(NewForm);
                var parameters = new ParameterMap("Title", nameof(ReferenceRequestTitle));
                config.LayoutCommand = "NEWFORLEADFORM";
                config.Items.RemoveBy(nameof(LeadID));
                config.Label.Text = "Add Reference Request to Lead";
                // The header template is inserted at the top of the form, before the
                // ReferenceRequestID fieldset built next.
                config.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadTemplate)));
                // The ReferenceRequestID field is swapped for a labelled fieldset that wraps the
                // same field at 95 percent width.
                config.Items.ReplaceBy(x => x.PropertyName == nameof(ReferenceRequestID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Reference Request or create a new one..."),
                    Layout = FieldSetLayout.OnTop,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(ReferenceRequestID)).WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // The save-and-continue button is renamed to SaveNewAndNew, which also becomes the
                // Enter key action.
                config.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                config.TopToolbar.SetEnter("SaveNewAndNew");
                config.FocusPropertyName = FirstFocusableField(config.Items);
                return config;
            }
        }
        public virtual StateConfiguration EditForLead
        {
            get
            {
                StateConfiguration config = RunAdjustment(Edit);
                config.Command = "EDITFORLEAD";
                config.LayoutCommand = "EDITFORLEADFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }
        public virtual LayoutConfiguration EditForLeadForm
        {
            get
            {
                // Starts from the adjusted base edit form and removes the lead field before
                // marking the first focus field.
                LayoutConfiguration config = RunAdjustment(EditForm);
                config.LayoutCommand = "EDITFORLEADFORM";
                config.Items.RemoveBy(nameof(LeadID));
                MarkFirstFocusField(config.Items);
                return config;
            }
        }
        public virtual ActionConfiguration DeleteForLead
        {
            get
            {
                // Starts from the adjusted base Delete action; setting Label.Text assumes that
                // action already has a label.
                ActionConfiguration config = RunAdjustment(Delete);
                config.Command = "DELETEFORLEAD";
                config.Label.Text = "Remove";
                return config;
            }
        }
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Key columns get width 0; only the template title is shown, at width 120.
                var columns = new FastColumnList();
                columns.Add(nameof(ReferenceRequestID), 0);
                columns.Add(nameof(ReferenceRequestTemplateTitle), 120);
                columns.Add(nameof(ReferenceRequestTemplateID), 0);
                return columns;
            }
        }
        public override String GridLabelText
        {
            get { return "Reference Requests"; }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = nameof(ReferenceRequestTitle),
                    Direction = SortDirection.Ascending
                };
            }
        }
        public override String EditFormTitle
        {
            get { return "Edit Reference Request"; }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the override list when one is set, otherwise from the
                // adjusted new-form fields, and then gains the modifiable fieldset for
                // ReferenceRequestID.
                List<LayoutFieldConfiguration> list = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                list.Add(GetModifiableFieldset(nameof(ReferenceRequestID)));
                return list;
            }
        }
        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit or title field is appended only when missing, so the list holds no
                // duplicates; with the new form's single extra field this yields seven names,
                // starting with ReferenceRequestID.
                var list = NewFormAdditionalDataFields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(ReferenceRequestTitle))) list.Add(nameof(ReferenceRequestTitle));
                if (!list.Contains(nameof(LeadTitle))) list.Add(nameof(LeadTitle));
                return list.ToArray();
            }
        }
        public override String NewFormTitle
        {
            get { return "Add Reference Request"; }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // These eleven fields are the base for the new form and, through EditFormFields,
                // the edit form.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(ReferenceRequestTemplateID)),
                    FieldConfiguration.Auto(nameof(EmailAddress)),
                    FieldConfiguration.Auto(nameof(LeadID)),
                    FieldConfiguration.Auto(nameof(TextEntry)),
                    FieldConfiguration.Auto(nameof(DocumentID)),
                    FieldConfiguration.Auto(nameof(Firstname)),
                    FieldConfiguration.Auto(nameof(Lastname)),
                    FieldConfiguration.Auto(nameof(Institution)),
                    FieldConfiguration.Auto(nameof(Position)),
                    FieldConfiguration.Auto(nameof(FirstAccessedDateTime)),
                    FieldConfiguration.Auto(nameof(ExpirationDateTime))

                };
            }
        }
        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                // The primary key is carried as data on new forms without being laid out as an
                // input.
                return new String[] { nameof(ReferenceRequestID) };
            }
        }
    }
}
