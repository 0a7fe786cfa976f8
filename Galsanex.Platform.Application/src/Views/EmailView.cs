/*
 * Configures the administration screens for email records: which fields exist, how grids and forms
 * lay them out, and which actions (send, save as draft, delete draft, preview) call into
 * Email.App. Grids, forms, toolbars and buttons refer to the state, layout, action and link
 * properties of this class by name strings, so renaming one of these properties breaks every
 * string that points at it. Context variants for a template, an email account, a generic parent
 * and specific parent kinds each start from a base grid, form or action. Each variant then changes
 * its command, layout command, data method and toolbar entries. Nested classes supply a join view,
 * a finder that attaches a new email to a chosen parent, and a model that carries bulk-send
 * counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Newtonsoft.Json.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Email view built on the simple CRUD base with Guid keys. Each [DataField] property names a
    /// value carried between the form and the record. The StateConfiguration, LayoutConfiguration,
    /// ActionConfiguration and ViewLinkConfiguration properties are found by name from toolbar
    /// items, grid double-click settings and form buttons in this class, so their property names
    /// act as identifiers.
    /// </summary>
    public class EmailView : CrudViewBaseSimple<
        Email,
             Email.Full,
        Email.App,
        tw_Email,
        Guid>
    {
        /// <summary>The Email records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Email.App), "GetByParentSystemClassID"));

        #region ChangeFor Session Calendar
        /// <summary>
        /// Display-only title of the parent record. It appears as a 200-wide grid column and in the
        /// edit form's extra data fields, and ForParentForm strips it from both columns and data
        /// fields.
        /// </summary>
        [DataField]
        [Searchable]
        [Sortable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Filled through the ForeignKey on ParentSystemClassID, which names this property as the
        /// target for the SystemClass Title.
        /// </summary>
        [DataField]
        [Searchable]
        [Sortable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Editor view type for the row's parent, resolved from ParentSystemClassID on every read.
        /// EditParentDynamic reads it by name to choose which view to open. The empty setter lets
        /// binding write to the property without effect, so the value always follows the parent
        /// class id.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            // TraitHelper receives a nullable id here, so a row without a ParentSystemClassID
            // still reaches it as null rather than failing at the cast.
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

        /// <summary>
        /// Command that EditParentDynamic sends to the parent's editor; it is fixed at EDIT and has
        /// no setter.
        /// </summary>
        [DataField]
        public string EditParentCommand { get { return "EDIT"; } }

        /// <summary>
        /// Name of the parameter under which the parent's id must be passed to the parent's editor,
        /// taken as the first primary key name of the parent's record type. Example: if the class
        /// resolves to a type whose PrimaryKeyNames is [A, B], the getter returns A, and
        /// EditParentDynamic then passes ParentID under the name A.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // With no parent class id, an unresolved type, a failed cast or an empty key list,
                // every branch falls through to the final return null.
                int? systemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemClassID != null)
                {
                    var type = SystemClass.App.GetType((int)systemClassID);
                    if (type != null)
                    {
                        // An instance is built only to read PrimaryKeyNames.
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // type, and the as-cast yields null for a type that does not implement
                        // IGalsanexLinqObject.
                        var tlo = Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (tlo != null)
                        {
                            var pkNames = tlo.PrimaryKeyNames;
                            // Only the first key name is used, so for a type with a composite key
                            // the remaining key names are not passed to the editor.
                            if (pkNames != null && pkNames.Length > 0) return pkNames[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// State that opens the parent record's own editor from an email row. It starts from
        /// base.Edit and overrides how the target is chosen. The view comes from the row's
        /// EditorViewType, the command comes from EditParentCommand, and ParentID is passed under
        /// the name held in MapParentIDToOnEdit. ForTemplateForm and ForEmailAccountForm point grid
        /// double-clicks here, and ChangeForEmailForm renames a toolbar item to this property.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = base.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                // The map pairs the row's ParentID with the property whose value is the target
                // parameter name, so the name is resolved per row from MapParentIDToOnEdit.
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        #endregion



        #region CRUD
        #region Object
        #region Primitives
        /// <summary>
        /// Primary key. A new Guid is generated for new records, and the field is hidden and
        /// disabled so the form never edits it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuidValue)]
        [DoNotEncode]
        [Sortable]
        [DataField]
        [NiceName("Email")]
        [IsRequired]
        [Hidden]
        [Disabled]
        public virtual Guid EmailID { get; set; }

        /// <summary>
        /// Id of the parent record; together with ParentSystemClassID it selects which record of
        /// which class the email belongs to. EditFormFields removes it from editing, while
        /// ParentFinderView and SaveParentFinderNew set it in code.
        /// </summary>
        [DoNotEncode]
        [Sortable]
        [DataField]
        [NiceName("Item Title")]
        [IsRequired]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// Class of the parent record, chosen from a strict system-class picklist. Its foreign key
        /// writes the class title into ParentSystemClassTitle, and both EditorViewType and
        /// MapParentIDToOnEdit derive their values from it.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Sortable]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Strict)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [NiceName("Item Type")]
        [IsRequired]
        public virtual int ParentSystemClassID { get; set; }

        /// <summary>
        /// Optional link to a communication log. AdjustNewFormItems removes it from the new form
        /// and, through that form, from the edit form as well.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Sortable]
        [NiceName("Communication Log")]
        public virtual Guid? CommunicationLogID { get; set; }

        /// <summary>
        /// Optional template, chosen from a free-mode picklist with EmailsTemplateView as finder.
        /// Its foreign key writes the template title into TemplateTitle, and ForTemplate filters
        /// the email list by this id.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Sortable]
        [PicklistField(PicklistName = typeof(EmailsTemplatePickList), Mode = PicklistMode.Free, FinderType = typeof(EmailsTemplateView))]
        [ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
        [NiceName("Template")]
        public virtual Guid? TemplateID { get; set; }

        [Sortable]
        [Searchable]
        [DataField]
        [NiceName("Template")]
        public string TemplateTitle { get; set; }

        /// <summary>
        /// Optional sending account, chosen from a free-mode picklist. Its foreign key fills
        /// EmailAccountTitle, and ForEmailAccount filters the email list by this id.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [Sortable]
        [PicklistField(PicklistName = typeof(EmailAccount.EmailAccountPickList), Mode = PicklistMode.Free)]
        [ForeignKey(typeof(EmailAccount), "Title", "EmailAccountTitle", "EmailAccount")]
        [NiceName("Email Account")]
        public virtual Guid? EmailAccountID { get; set; }

        [Sortable]
        [Searchable]
        [DataField]
        [NiceName("Email Account")]
        public string EmailAccountTitle { get; set; }

        /// <summary>
        /// Null until the email is sent. DeleteDraft refuses to delete once this field holds a
        /// value, the default grid sorts on it descending, and SentInformation formats it through
        /// the date helper.
        /// </summary>
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Sent On")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
        public virtual DateTime? SentOn { get; set; }

        [DataField]
        [Sortable]
        [DoNotEncode]
        [NiceName("Last Retry On")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
        public virtual DateTime? LastRetryOn { get; set; }

        /// <summary>
        /// Required, at most 100 characters, and starts as an empty string on new records.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [IsRequired]
        [StringLength(100)]
        [NewValue("")]
        [NiceName("Subject")]
        public virtual string Subject { get; set; }

        /// <summary>
        /// Required sender address, at most 255 characters; SentInformation shows it in the sent
        /// summary.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [IsRequired]
        [StringLength(255)]
        [NewValue("")]
        [NiceName("From Email Address")]
        public virtual string FromEmailAddress { get; set; }

        /// <summary>
        /// Required multi-line field. It is searchable but not sortable, and ToTemplate and
        /// SentInformation show it inside their templates.
        /// </summary>
        [DataField]
        [Searchable]
        [NewValue("")]
        [IsRequired]
        [IsTextArea]
        [NiceName("To Email Addresses")]
        public virtual string ToEmailAddresses { get; set; }

        /// <summary>
        /// CC and BCC are optional multi-line text that starts empty; they appear in the new form
        /// and in the wide grid column set.
        /// </summary>
        [DataField]
        [Searchable]
        [DoNotEncode]
        [NewValue("")]
        [IsTextArea]
        [NiceName("CC")]
        public virtual string CC { get; set; }

        [DataField]
        [Searchable]
        [DoNotEncode]
        [NewValue("")]
        [IsTextArea]
        [NiceName("BCC")]
        public virtual string BCC { get; set; }

        /// <summary>
        /// Defaults to false on new records and displays as Yes or No.
        /// </summary>
        [DataField]
        [Sortable]
        [DoNotEncode]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Is Html")]
        public virtual bool IsHtml { get; set; }

        /// <summary>
        /// Required. The draft form edits it with a full HTML editor, and EmailBodyHtml and
        /// EmailBodyPlainText both read it back.
        /// </summary>
        [DataField]
        [Searchable]
        [IsRequired]
        [DoNotEncode]
        [NewValue("")]
        [IsTextArea]
        [NiceName("Body")]
        public virtual string Body { get; set; }

        /// <summary>
        /// Created and Modified take the current time on new records and are disabled on the form.
        /// EditFormAdditionalDataFields adds both audit pairs, so they still travel with the edit
        /// form.
        /// </summary>
        [DataField]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTimeIfHasTime)]
        [Disabled]
        [NiceName("Created")]
        public virtual DateTime Created { get; set; }

        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created By")]
        public virtual Guid? CreatedBy { get; set; }

        [DataField]
        [Sortable]
        [DoNotEncode]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTimeIfHasTime)]
        [Disabled]
        [NiceName("Modified")]
        public virtual DateTime Modified { get; set; }

        [DataField]
        [Sortable]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified By")]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region JoinedObjectPropertiesForDisplayOnly
        /// <summary>
        /// The label and help text present this field as a CC that applies to the first recipient's
        /// copy only. The draft form places it beside Subject, and AdjustEditFormDataFields adds it
        /// to the edit data.
        /// </summary>
        [DataField]
        [NiceName("CC (note: only on <strong>first email</strong> recipient)", "CC the email address(es) you enter below on the <strong>first email</strong> that goes out. What this means is that if there are multiple recipients you have selected to receive this email, then the CC address(es) you enter in the field below will be CC'd on the email sent to the first recipient only.<br /><br />For example, suppose you have selected Mary, Sue, and Bob to receive this email. Now, let's say you enter someone@mail.example as the CC. This means someone@mail.example will be CC'd on the email Mary receives only.<br /><br />This is done because JalmeVo sends <em>individualized</em> emails to each recipient you select rather than a <em>single</em> group email to all of them. For instance, say you select 50 people, then JalmeVo sends 50 emails out, one for each person you selected (personalized for each of them with their first name, last name, etc.) rather than one single generic email to all of them. JalmeVo must limit the CC to the first email recipient only, otherwise the CC'd email address(es) would receive 50 copies of the email.<br /><br /><em>Note: You may enter multiple CC email addresses below by separating them with a comma.</em>")]
        public string ExtraBcc { get; set; }

        /// <summary>
        /// Extra key/value data carried with the edit form; AdjustEditFormDataFields adds it to the
        /// edit form's data.
        /// </summary>
        [DataField]
        public ParameterDictionary MetaDatas { get; set; }

        /// <summary>
        /// Drives which of the two edit fieldsets is shown: true shows the compose area and false
        /// shows the sent summary. The general grid also filters on it through the
        /// EmailIsDraftPickList toolbar item, and its Yes text is red markup.
        /// </summary>
        [DataField]
        [Sortable]
        [BoolDisplay("<span style=\"Color:Red\">Yes</span>", "No", "Unknown")]
        [NiceName("Is Draft?")]
        public bool IsDraft { get; set; }

        /// <summary>
        /// Always reads Html. The setter discards incoming values, so a posted form cannot change
        /// it, and the picklist allows neither new entries nor a blank choice.
        /// </summary>
        [DataField]
        [Required]
        [NiceName("Type of Email")]
        [PicklistField(PicklistName = typeof(TypeOfEmailPickList), AllowNew = false, AllowBlank = false)]
        public string EmailType { get { return "Html"; } set { /* do nothing for readonly into service */ } }

        /// <summary>
        /// Both body properties read the same Body value from the transform object, so the HTML
        /// entry and the plain-text entry always show identical text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string EmailBodyHtml { get { return GetFromTransformObject<string>("Body"); } }

        [DataField]
        [DoNotEncode]
        [IsTextArea(20)]
        public string EmailBodyPlainText { get { return GetFromTransformObject<string>("Body"); } }

        /// <summary>
        /// Recipient bookkeeping for a send: Targets holds the recipient entries, Misses and
        /// TargetString are rendered by MissInformation and TargetInformation, and the two counts
        /// hold integer tallies.
        /// </summary>
        [DataField]
        public List<ParameterDictionary> Targets { get; set; }

        [DataField]
        [DoNotEncode]
        public string Misses { get; set; }

        [DataField]
        [DoNotEncode]
        public string TargetString { get; set; }

        [DataField]
        public int MissCount { get; set; }

        [DataField]
        public int HitCount { get; set; }

        /// <summary>
        /// Up to three uploaded attachments. The form labels them as used only on an immediate send
        /// and ignored by Save as Draft.
        /// </summary>
        [DataField]
        [NiceName("Attach File #1")]
        public HttpPostedFile File1 { get; set; }

        [DataField]
        [NiceName("Attach File #2")]
        public HttpPostedFile File2 { get; set; }

        [DataField]
        [NiceName("Attach File #3")]
        public HttpPostedFile File3 { get; set; }
        #endregion

        #endregion


        #region Grid
        /// <summary>
        /// Grid rows come from Email.App.GetList, which is invoked by name, so renaming that method
        /// breaks this binding without any build error.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Email.App), "GetList");
            }
        }
        /// <summary>
        /// Nine fields are requested for each grid row. OverrideGridColumns shows six of them,
        /// while EmailID, ParentID and ParentSystemClassID travel with the row without a column.
        /// </summary>
        public override List<string> OverrideGridDataFields
        {
            get
            {
                return new List<string>
                {
                    "EmailID",
                    "ParentID",
                    "ParentSystemClassID",
                    "Subject",
                    "FromEmailAddress",
                    "ToEmailAddresses",
                    "SentOn",
                    "IsDraft",
                    "Created"
                };
            }
        }
        /// <summary>
        /// Initial grid order is newest sent first. GridInitialSort further down separately names
        /// ParentSystemClassID in ascending order.
        /// </summary>
        public override string GridInitialSortProperty { get { return "SentOn"; } }
        public override Galsanex.Common.Lib.Linq.SortDirection GridInitialSortDirection { get { return Galsanex.Common.Lib.Linq.SortDirection.Descending; } }
        /// <summary>
        /// Visible columns with their widths, in display order; each name must also appear in
        /// OverrideGridDataFields for its column to have data.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>()
                {
                    GridColumnConfiguration.Simple("IsDraft", 100),
                    GridColumnConfiguration.Simple("SentOn", 120),
                    GridColumnConfiguration.Simple("ToEmailAddresses", 200),
                    GridColumnConfiguration.Simple("Subject", 200),
                    GridColumnConfiguration.Simple("FromEmailAddress", 150),
                    GridColumnConfiguration.Simple("Created", 120)
                };
            }
        }
        /// <summary>
        /// InsertAfter matches on the item type, so the status filter lands right after the label
        /// item. The picklist binds to IsDraft as a Boolean with width 120.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration grid)
        {
            // Insert an IsDraft picklist after so we can filter
            grid.TopToolbar.InsertAfter(i => i.Type == ToolbarItemType.Label, ToolbarItemConfiguration.Picklist(typeof(EmailIsDraftPickList), "IsDraft", PrimitiveType.Boolean, "By Email Status", 120, false));
            // By default we don't want a "MyEMails/New" since it should be editable in a place where you know what to do
            grid.TopToolbar.RemoveBy(item => item.PropertyName == "New");
            // By default, we want a Send Now option, even on these general grids
            grid.TopToolbar.Add(ToolbarItemConfiguration.Action("SendDraftEmail"));
            return grid;
        }

        /// <summary>
        /// Full column set with widths. The zero-width entries carry ids and the three
        /// EditParentDynamic inputs (EditorViewType, MapParentIDToOnEdit and EditParentCommand)
        /// with each row without giving them visible width. ForTemplateForm, ForEmailAccountForm
        /// and ForParentForm remove columns by these names.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {
                    { "EmailID", 0 },
                    { "ParentID", 0 },
                    { "ParentTitle", 200 },
                    { "EditorViewType", 0 },
                    { "MapParentIDToOnEdit", 0 },
                    { "EditParentCommand", 0 },
                    { "ParentSystemClassID", 0 },
                    { "ParentSystemClassTitle", 100 },
                    { "CommunicationLogID", 120 },
                    { "TemplateTitle", 120 },
                    { "TemplateID", 0 },
                    { "EmailAccountTitle", 120 },
                    { "EmailAccountID", 0 },
                    { "SentOn", 120 },
                    { "LastRetryOn", 120 },
                    { "FromEmailAddress", 120 },
                    { "ToEmailAddresses", 120 },
                    { "CC", 120 },
                    { "BCC", 120 },
                    { "Subject", 120 },
                    { "Body", 120 },
                    { "IsHtml", 54 }
                };
            }
        }
        public override string GridLabelText { get { return "Emails"; } }
        /// <summary>
        /// Sort by parent class in ascending order, kept separate from the GridInitialSortProperty
        /// and GridInitialSortDirection pair above.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "ParentSystemClassID", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }
        /// <summary>
        /// New is removed here as well as in AdjustGridForm, so neither route to the general grid
        /// toolbar offers a New item.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }
        #endregion

        #region Forms
        #region New
        public override string NewFormTitle { get { return "Add Email"; } }
        /// <summary>
        /// Fourteen fields in form order. EmailID is not among them and is sent through
        /// NewFormAdditionalDataFields instead, and AdjustNewFormItems later removes
        /// CommunicationLogID.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("CommunicationLogID"),
                    FieldConfiguration.Auto("TemplateID"),
                    FieldConfiguration.Auto("EmailAccountID"),
                    FieldConfiguration.Auto("SentOn"),
                    FieldConfiguration.Auto("LastRetryOn"),
                    FieldConfiguration.Auto("Subject"),
                    FieldConfiguration.Auto("FromEmailAddress"),
                    FieldConfiguration.Auto("ToEmailAddresses"),
                    FieldConfiguration.Auto("CC"),
                    FieldConfiguration.Auto("BCC"),
                    FieldConfiguration.Auto("IsHtml"),
                    FieldConfiguration.Auto("Body")
                };
            }
        }
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "EmailID" }; } }
        #endregion

        #region Edit
        public override string EditFormTitle { get { return "Edit Email"; } }
        /// <summary>
        /// Reuses the new form's items: OverrideNewFormItems when set, otherwise NewFormFields
        /// passed through AdjustNewFormItems. The parent fields are then removed so the parent
        /// cannot be changed here, and a modifiable fieldset keyed by EmailID is appended. Example
        /// with this class's lists: 14 fields, minus CommunicationLogID gives 13, minus the two
        /// parent fields gives 11, plus the fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("EmailID"));
                return fields;
            }
        }
        /// <summary>
        /// Starts from NewFormAdditionalDataFields (EmailID) and appends ten audit, parent and
        /// title names. A name already in the list is not appended again. With the current lists
        /// the result holds 11 names, with EmailID first.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields.ToList();
                foreach (var name in new[] { "Created", "CreatedBy", "Modified", "ModifiedBy", "ParentID", "ParentSystemClassID", "ParentTitle", "ParentSystemClassTitle", "TemplateTitle", "EmailAccountTitle" })
                {
                    if (!fields.Contains(name)) fields.Add(name);
                }
                return fields.ToArray();
            }
        }

        /// <summary>
        /// Appends the draft compose inputs to whatever list the base supplied. These are IsDraft
        /// for the fieldset switch, the body variants, EmailType, account, sender, recipients, the
        /// three attachments and ExtraBcc. Each AddTo call returns the list for the next call in
        /// the chain.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("IsDraft")
                .AddTo("Body")
                .AddTo("EmailType")
                .AddTo("EmailBodyHtml")
                .AddTo("EmailBodyPlainText")
                .AddTo("MetaDatas")
                .AddTo("EmailAccountID")
                .AddTo("SentOn")
                .AddTo("ToEmailAddresses")
                .AddTo("FromEmailAddress")
                .AddTo("File1")
                .AddTo("File2")
                .AddTo("File3")
                .AddTo("ExtraBcc");
        }

        // Will make a MORE layout object with full customization for the purpose
        public override LayoutConfiguration EditForm
        {
            get
            {
                // Starts from the base edit form, enlarges it to 1000 by 1200, and replaces the
                // whole top toolbar with a single Close item. Sending and saving are done through
                // the buttons inside the draft fieldset.
                var form = base.EditForm;
                form.Size = SizeConfiguration.Box(1000, 1200);
                form.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
                return form;
            }
        }

        /// <summary>
        /// Two fieldsets share the edit form and are switched by IsDraft through DataAwareness. The
        /// first, for IsDraft true, is the compose area; the second, for IsDraft false, is a
        /// read-only summary built from template fields. Both use IfExists. The button names
        /// Preview, SendEmail and SaveDraft refer to properties of this class.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                List<LayoutFieldConfiguration> a = new List<LayoutFieldConfiguration>();
                a.Add(new FieldSetConfiguration
                {
                    LabelWidth = 100,
                    Label = LabelConfiguration.TextOnly("Unsent Draft Email"),
                    CssClass = "tw-sent-emails-and-drafts-view tw-unsent-preview",
                    DataAwareness = new DataAwareChangeConfiguration
                    {
                        PropertyName = "IsDraft",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.IfExists
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("ToTemplate"),
                        FieldConfiguration.Auto("EmailAccountID"),
                        new Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Auto("Subject"),
                            FieldConfiguration.Auto("ExtraBcc"),
                        }),
                        FieldConfiguration.HtmlEditor("Body", "Email Body", HtmlEditorModeEnum.Full),
                        ContainerConfiguration.Fieldset("Attach Files (ONLY for immediate send, ignored on Save as Draft)", new FieldSetConfiguration
                        {
                            Collapsed=true,
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.FileUpload("File1"),
                                FieldConfiguration.FileUpload("File2"),
                                FieldConfiguration.FileUpload("File3")
                            }
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Button("Preview", LabelConfiguration.TextAndIcon("Preview First Email", "tw-icon-viewlatest")),
                            FieldConfiguration.Button("SendEmail"),
                            FieldConfiguration.Button("SaveDraft")
                        }).WithCssClass("tw-unsent-preview-buttons-row")
                    }
                });
                // The sent summary mixes named template properties (SentInformation and
                // BodyTemplate) with one inline template string for the subject line.
                a.Add(new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Email has been sent"),
                    CssClass = "tw-sent-emails-and-drafts-view tw-sent-preview",
                    DataAwareness = new DataAwareChangeConfiguration
                    {
                        PropertyName = "IsDraft",
                        Value = false,
                        Type = DataAwareChangeTypeEnum.IfExists
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("SentInformation").WithCssClass("tw-sent-preview-info"),
                        FieldConfiguration.TemplateField("<b>Subject:</b> {{Subject}}").WithCssClass("tw-sent-preview-subject"),
                        FieldConfiguration.TemplateField("BodyTemplate").WithCssClass("tw-sent-preview-body")
                    }
                });
                return a;
            }
        }

        #region EditFormTemplate
        /// <summary>
        /// Template strings use {{Name}} placeholders filled from the record's data fields; this
        /// one shows the recipients above the compose fields.
        /// </summary>
        [TemplateField]
        public string ToTemplate
        {
            get
            {
                return "<div style=\"height: 40px\">Send Email To:  <span style=\"font-size:1.2em\">{{ToEmailAddresses}}</span></div>";
            }
        }
        /// <summary>
        /// {{date SentOn "..."}} passes SentOn through a date helper with the quoted format, so a
        /// draft whose SentOn is null has no date to show.
        /// </summary>
        [TemplateField]
        public string SentInformation { get { return "Sent on <b>{{date SentOn \"m/d/y @ h:i:sa\"}}</b> to <b>{{ToEmailAddresses}}</b> from <b>{{FromEmailAddress}}</b>."; } }
        /// <summary>
        /// Renders Body unchanged inside the sent summary's body area.
        /// </summary>
        [TemplateField]
        public string BodyTemplate { get { return "{{Body}}"; } }
        /// <summary>
        /// Both show the bulk-send bookkeeping strings Misses and TargetString as one-line
        /// messages.
        /// </summary>
        [TemplateField]
        public string MissInformation { get { return "Unable to send to: {{Misses}}"; } }
        [TemplateField]
        public string TargetInformation { get { return "Sending to: {{TargetString}}"; } }

        #endregion

        /// <summary>
        /// Opens TemplateView in a window with the EMAILPREVIEW command. A selection is required,
        /// and the first row is selected automatically.
        /// </summary>
        public ViewLinkConfiguration Preview
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(TemplateView),
                    Command = "EMAILPREVIEW",
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }


        /// <summary>
        /// Removes CommunicationLogID from the new form. EditFormFields builds on this result, so
        /// the field is absent from the edit form too.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.RemoveBy("CommunicationLogID");
        }
        #endregion
        #endregion
        #endregion

        #region Imitations
        #region EmailView.BulkEmail
        /// <summary>
        /// Email subtype that adds recipient counters and lists for bulk sending. Its members match
        /// the view's data fields of the same names.
        /// </summary>
        public class BulkEmail : Email
        {
            public int MissCount { get; set; }
            public string Misses { get; set; }
            public List<ParameterDictionary> Targets { get; set; }
            public int HitCount { get; set; }
            public string TargetString { get; set; }
            public Guid? EmailAccountID { get; set; }
        }
        #endregion
        #endregion

        #region EmailView.NiceView
        /// <summary>
        /// Join view over Email built on the open-join CRUD base, with itself as the last type
        /// argument. The overrides below fix its main and join views to EmailView and point its
        /// create and update delegates at Email.App.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Email, Email.Full, Email.App, tw_Email, Guid, Email, Email.Composite, Guid, NiceView>
        {
            #region NiceView Views
            /// <summary>
            /// Adds Email to the operating-on types of whatever base.Grid returns.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(Email));
                    return state;
                }
            }
            /// <summary>
            /// Uses OverrideGridMethodConfiguration when it is set. Otherwise it binds by
            /// reflection the SearchComposites overload that takes (Guid, QueryModifier). GetMethod
            /// with an explicit parameter-type array selects only that exact overload and returns
            /// null if none exists.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    return OverrideGridMethodConfiguration
                        ??
                        MethodConfiguration.MethodInvoke(typeof(Email.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }
            #endregion

            /// <summary>
            /// Each of these overrides returns a fixed value, and its empty setter makes any
            /// assignment have no effect.
            /// </summary>
            public override Type MainViewType { get { return typeof(EmailView); } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override Type JoinConcernViewType { get { return typeof(EmailView); } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            /// <summary>
            /// Names EmailTitle, the data field declared below, as the title shown for a joined
            /// email.
            /// </summary>
            public override string JoinConcernTitlePropertyName { get { return "EmailTitle"; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide an Email!"; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override string QuickSaveMask { get { return "Saving Email"; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override string AddLinkText { get { return "[+] Add Email..."; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            /// <summary>
            /// Creation and update go straight to Email.App for both plain emails and composites;
            /// the Func signatures fix the argument order those methods must accept.
            /// </summary>
            public override Func<Guid, int, Email> MethodForNewJoinObject { get { return Email.App.New; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override Func<Email, ValidationResultCollection> MethodForUpdateJoinObject { get { return Email.App.Update; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override Func<Guid, int, string, Email.Composite> MethodForNewComposite { get { return Email.App.NewComposite; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }
            public override Func<Email.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return Email.App.UpdateComposite; } set { /* do ntohing as it will never change for reflection default reasons for this class */ } }

            /// <summary>
            /// Title property named by JoinConcernTitlePropertyName.
            /// </summary>
            [DataField]
            public string EmailTitle { get; set; }

            #region CRUD
            #region Object
            #region Primitives
            /// <summary>
            /// The join view declares its own copies of the email columns with the same attributes
            /// as EmailView, except that the ParentID and ParentSystemClassID fields are left out.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuidValue)]
            [DoNotEncode]
            [Sortable]
            [DataField]
            [NiceName("Email")]
            [IsRequired]
            [Hidden]
            [Disabled]
            public virtual Guid EmailID { get; set; }

            [DataField]
            [DoNotEncode]
            [Sortable]
            [NiceName("Communication Log")]
            public virtual Guid? CommunicationLogID { get; set; }

            [DataField]
            [DoNotEncode]
            [Sortable]
            [PicklistField(PicklistName = typeof(EmailsTemplatePickList), Mode = PicklistMode.Free, FinderType = typeof(EmailsTemplateView))]
            [ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
            [NiceName("Template")]
            public virtual Guid? TemplateID { get; set; }

            [DataField]
            [DoNotEncode]
            [Sortable]
            [PicklistField(PicklistName = typeof(EmailAccount.EmailAccountPickList), Mode = PicklistMode.Free)]
            [ForeignKey(typeof(EmailAccount), "Title", "EmailAccountTitle", "EmailAccount")]
            [NiceName("Email Account")]
            public virtual Guid? EmailAccountID { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Sent On")]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
            public virtual DateTime? SentOn { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [NiceName("Last Retry On")]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Default)]
            public virtual DateTime? LastRetryOn { get; set; }

            [DataField]
            [Sortable]
            [Searchable]
            [DoNotEncode]
            [IsRequired]
            [StringLength(100)]
            [NewValue("")]
            [NiceName("Subject")]
            public virtual string Subject { get; set; }

            [DataField]
            [Sortable]
            [Searchable]
            [DoNotEncode]
            [IsRequired]
            [StringLength(255)]
            [NewValue("")]
            [NiceName("From Email Address")]
            public virtual string FromEmailAddress { get; set; }

            [DataField]
            [Searchable]
            [NewValue("")]
            [IsRequired]
            [IsTextArea]
            [NiceName("To Email Addresses")]
            public virtual string ToEmailAddresses { get; set; }

            [DataField]
            [Searchable]
            [DoNotEncode]
            [NewValue("")]
            [IsTextArea]
            [NiceName("CC")]
            public virtual string CC { get; set; }

            [DataField]
            [Searchable]
            [DoNotEncode]
            [NewValue("")]
            [IsTextArea]
            [NiceName("BCC")]
            public virtual string BCC { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [NewValue(false)]
            [BoolDisplay("Yes", "No", "unknown")]
            [NiceName("Is Html")]
            public virtual bool IsHtml { get; set; }

            [DataField]
            [Searchable]
            [IsRequired]
            [DoNotEncode]
            [NewValue("")]
            [IsTextArea]
            [NiceName("Body")]
            public virtual string Body { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTimeIfHasTime)]
            [Disabled]
            [NiceName("Created")]
            public virtual DateTime Created { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [NiceName("Created By")]
            public virtual Guid? CreatedBy { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [IsRequired]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.FullWithTimeIfHasTime)]
            [Disabled]
            [NiceName("Modified")]
            public virtual DateTime Modified { get; set; }

            [DataField]
            [Sortable]
            [DoNotEncode]
            [Disabled]
            [NiceName("Modified By")]
            public virtual Guid? ModifiedBy { get; set; }
            #endregion

            #region JoinedObjectPropertiesForDisplayOnly
            /// <summary>
            /// Display titles from joined records; here the parent labels read Type of Parent and
            /// Parent.
            /// </summary>
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Template")]
            public string TemplateTitle { get; set; }

            [DataField]
            [NiceName("Email Account")]
            public string EmailAccountTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// These four carry no DataField attribute, unlike the display fields above.
            /// AttachFiles holds System.Net.Mail attachment objects.
            /// </summary>
            public ParameterDictionary MetaDatas { get; set; }

            public bool IsDraft { get; set; }

            public string EmailType { get; set; }

            public List<System.Net.Mail.Attachment> AttachFiles { get; set; }
            #endregion

            #endregion

            #endregion
        }
        #endregion
        #region ParentFinderView
        /// <summary>
        /// Finder derived from the generic ParentFinderView for Email. OnSelect turns the chosen
        /// parent into a saved email record.
        /// </summary>
        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<Email, Email>
        {
            /// <summary>
            /// Builds a new one-element list holding Email on every read, so a caller that changes
            /// the list does not affect later reads.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var operatingOn = new List<Type>();
                    operatingOn.Add(typeof(Email));
                    return operatingOn;
                }
            }

            /// <summary>
            /// Builds a new Email from the request parameters, sets the parent fields from the
            /// selection, and takes EmailID from the PrimaryKeyID parameter, falling back to
            /// Guid.Empty when it is absent. It then saves through Update and returns its
            /// validation results. The parent arguments overwrite whatever New placed in those two
            /// fields.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var newEmail = GalsanexCrudApplicationLogicBase<Email, tw_Email, Email.Full, Email.App>.New(Parameters);
                newEmail.ParentID = ParentID;
                newEmail.ParentSystemClassID = ParentSystemClassID;
                newEmail.EmailID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return GalsanexCrudApplicationLogic<Email, tw_Email, Email.Full, Guid, Email.App>.Update(newEmail);
            }

            /// <summary>
            /// Picklist-based creation that targets the Email type.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType { get { return typeof(Email); } }
            }
        }
        #endregion

        #region ChangeFor Methods
        /// <summary>
        /// Replaces the state's operating-on types with Email followed by each type that
        /// TraitHelper reports for Email. A null report leaves Email as the only type.
        /// </summary>
        public StateConfiguration ChangeForEmail(StateConfiguration state)
        {
            var operatingOn = new List<Type>();
            operatingOn.Add(typeof(Email));
            List<Type> inherited = TraitHelper.GetOperatingOnTypesFor<Email>();
            if (inherited != null) foreach (var inheritType in inherited) operatingOn.AddTo(inheritType);
            state.OperatingOnTypes = operatingOn;
            return state;
        }
        /// <summary>
        /// Puts the ParentFinder link first, removes New, and renames the EditForEmailForm toolbar
        /// item to EditParentDynamic so that clicking it opens the parent's own editor.
        /// </summary>
        public LayoutConfiguration ChangeForEmailForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForEmailForm", "EditParentDynamic");
            return layout;
        }

        /// <summary>
        /// Swaps in this view's grid data method, Email.App.GetList unless a subclass overrides
        /// GridMethodConfiguration.
        /// </summary>
        public StateConfiguration ChangeForParent(StateConfiguration state)
        {
            state.Method = GridMethodConfiguration;
            return state;
        }
        /// <summary>
        /// Precondition: layout must be a FormConfiguration. For any other type the as-cast gives
        /// null and the next line throws. The NewForParent and EditForParent items are removed from
        /// the toolbar.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            var form = layout as FormConfiguration;
            form.TopToolbar = form.TopToolbar.RemoveBy("NewForParent").RemoveBy("EditForParent").Cleanup();
            return form;
        }

        /// <summary>
        /// Opens a NEW form in a window for the view named by the ViewName property. When that
        /// window returns, SaveParentFinderNew runs with all returned parameters ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>(new string[] { "*" }) })
                };
            }
        }
        /// <summary>
        /// Action run when the ParentFinderNew window returns; it is marked as causing a data
        /// change so the calling view can refresh.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((p) => {

                        // Figure out what kinda parent has been chosen by the user
                        var ParentSystemClassID = p.GetValueOr<int?>("SystemClassID") ?? p.GetValueOr<int?>("SystemClassId");
                        // The class id is accepted under either SystemClassID or SystemClassId,
                        // and the record id comes from PrimaryKeyID.
                        var ParentID = p.GetValueOr<Guid?>("PrimaryKeyID");

                        // If either id is missing, the lambda returns success without creating
                        // anything, so an incomplete return saves nothing and reports no error.
                        if (ParentSystemClassID == null) { return ValidationResult.Successful; }
                        if (ParentID == null) { return ValidationResult.Successful; }

                        // New(p) builds the email from all returned parameters. The parent ids
                        // then overwrite those fields before Update saves the email and returns
                        // its validation results.
                        var newParentCandidateEmail = GalsanexCrudApplicationLogicBase<Email, tw_Email, Email.Full, Email.App>.New(p);
                        newParentCandidateEmail.ParentID = (Guid)ParentID;
                        newParentCandidateEmail.ParentSystemClassID = (int)ParentSystemClassID;

                        return GalsanexCrudApplicationLogic<Email, tw_Email, Email.Full, Guid, Email.App>.Update(newParentCandidateEmail);
                    })
                };
            }
        }
        /// <summary>
        /// Opens ParentFinderView with FIND in a window and passes the current EmailID under the
        /// name ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("EmailID", "ParentID")
                };
            }
        }
        #endregion

        #region FOR State changes
        #region ForTemplate
        /// <summary>
        /// Grid state limited to the emails of one template. Rows come from
        /// Email.App.GetByTemplateID, and OperatingOnTypeMatchPropertyName ties the context to
        /// TemplateID. LayoutCommand FORTEMPLATEFORM pairs this state with ForTemplateForm.
        /// </summary>
        public virtual StateConfiguration ForTemplate
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORTEMPLATE";
                state.LayoutCommand = "FORTEMPLATEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByTemplateID");
                state.OperatingOnTypeMatchPropertyName = "TemplateID";
                return state;
            }
        }

        /// <summary>
        /// Adapts the grid form to one template. The grid loses its TemplateTitle column, its
        /// Delete context item becomes DeleteForTemplate titled Remove, and a double-click opens
        /// the parent's editor through EditParentDynamic. The toolbar Delete is renamed the same
        /// way, so both routes use the scoped delete.
        /// </summary>
        public virtual LayoutConfiguration ForTemplateForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORTEMPLATEFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("TemplateTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTemplate";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // AdjustGridSort runs only when no initial sort is set, which leaves any existing
                // sort untouched.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");
                form.Label = LabelConfiguration.TextOnly("Emails");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                // Focus is computed after all item changes, so it reflects the final layout.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        #region NewForTemplate
        /// <summary>
        /// Header text. {{#with __view}}{{Title}}{{/with}} switches the template context to __view
        /// and prints its Title.
        /// </summary>
        [TemplateField]
        public string NewForTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Email to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New state under its own command. Its LayoutCommand pairs it with NewForTemplateForm, and
        /// it gets an icon-only add label.
        /// </summary>
        public virtual StateConfiguration NewForTemplate
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORTEMPLATE";
                state.LayoutCommand = "NEWFORTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form scoped to a template. TemplateID is removed, the header template is inserted at
        /// position 0, and any EmailID item is replaced by an anchored fieldset holding that field
        /// at 95 percent width.
        /// </summary>
        public virtual LayoutConfiguration NewForTemplateForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORTEMPLATEFORM";
                layout.Items.RemoveBy("TemplateID");
                layout.Label.Text = "Add Email to Template";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "EmailID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Email or create a new one..."),
                        Layout = FieldSetLayout.Anchored,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("EmailID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // SetEnter names SaveNewAndNew, the item produced by the rename just above, so
                // pressing Enter saves and opens another new form.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region EditForTemplate
        /// <summary>
        /// Edit state under its own command; its LayoutCommand pairs it with EditForTemplateForm.
        /// </summary>
        public virtual StateConfiguration EditForTemplate
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORTEMPLATE";
                state.LayoutCommand = "EDITFORTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form with TemplateID removed; focus is then marked on the first remaining field.
        /// </summary>
        public virtual LayoutConfiguration EditForTemplateForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORTEMPLATEFORM";
                form.Items.RemoveBy("TemplateID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion

        #region DeleteForTemplate
        /// <summary>
        /// Standard delete action under the separate command DELETEFORTEMPLATE with the label
        /// Remove. ForTemplateForm routes both the context menu and the toolbar to it.
        /// </summary>
        public virtual ActionConfiguration DeleteForTemplate
        {
            get
            {
                var state = RunAdjustment(Delete);
                state.Command = "DELETEFORTEMPLATE";
                state.Label.Text = "Remove";
                return state;
            }
        }
        #endregion
        #endregion

        #region ForEmailAccount
        /// <summary>
        /// Same pattern as ForTemplate, keyed by EmailAccountID. Rows come from
        /// Email.App.GetByEmailAccountID, and the LayoutCommand pairs this state with
        /// ForEmailAccountForm.
        /// </summary>
        public virtual StateConfiguration ForEmailAccount
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FOREMAILACCOUNT";
                state.LayoutCommand = "FOREMAILACCOUNTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByEmailAccountID");
                state.OperatingOnTypeMatchPropertyName = "EmailAccountID";
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForTemplateForm. It removes the EmailAccountTitle column, routes context-menu
        /// and toolbar deletes to DeleteForEmailAccount, and opens the parent's editor on
        /// double-click.
        /// </summary>
        public virtual LayoutConfiguration ForEmailAccountForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FOREMAILACCOUNTFORM";
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("EmailAccountTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForEmailAccount";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditParentDynamic";
                    return grid;
                });
                // AdjustGridSort runs only when no initial sort has been set.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForEmailAccount");
                form.Label = LabelConfiguration.TextOnly("Emails");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        #region NewForEmailAccount
        /// <summary>
        /// Header naming the account through the __view context, in the same way as
        /// NewForTemplateTemplate.
        /// </summary>
        [TemplateField]
        public string NewForEmailAccountTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Email to Email Account <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New state under its own command, paired with NewForEmailAccountForm.
        /// </summary>
        public virtual StateConfiguration NewForEmailAccount
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFOREMAILACCOUNT";
                state.LayoutCommand = "NEWFOREMAILACCOUNTFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form scoped to an email account. EmailAccountID is removed, a header is inserted
        /// first, and any EmailID item is wrapped in an anchored fieldset. Enter is bound to
        /// SaveNewAndNew after the rename.
        /// </summary>
        public virtual LayoutConfiguration NewForEmailAccountForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFOREMAILACCOUNTFORM";
                layout.Items.RemoveBy("EmailAccountID");
                layout.Label.Text = "Add Email to Email Account";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEmailAccountTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "EmailID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Email or create a new one..."),
                        Layout = FieldSetLayout.Anchored,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("EmailID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region EditForEmailAccount
        /// <summary>
        /// Edit state under its own command, paired with EditForEmailAccountForm.
        /// </summary>
        public virtual StateConfiguration EditForEmailAccount
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOREMAILACCOUNT";
                state.LayoutCommand = "EDITFOREMAILACCOUNTFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form with EmailAccountID removed and focus marked on the first remaining field.
        /// </summary>
        public virtual LayoutConfiguration EditForEmailAccountForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOREMAILACCOUNTFORM";
                form.Items.RemoveBy("EmailAccountID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion

        #region DeleteForEmailAccount
        /// <summary>
        /// Delete action under DELETEFOREMAILACCOUNT with the label Remove, targeted by
        /// ForEmailAccountForm.
        /// </summary>
        public virtual ActionConfiguration DeleteForEmailAccount
        {
            get
            {
                var state = RunAdjustment(Delete);
                state.Command = "DELETEFOREMAILACCOUNT";
                state.Label.Text = "Remove";
                return state;
            }
        }
        #endregion
        #endregion

        #region ForParent
        /// <summary>
        /// Grid state for the emails of one parent, loaded by Email.App.GetByParentID. It takes
        /// Grid directly rather than through RunAdjustment. ForDonorProfile, ForDonation and
        /// ForCourse start from this state and swap the data method.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByParentID");
                return state;
            }
        }

        /// <summary>
        /// Grid form for a parent's emails. Parent columns and data fields are dropped, and
        /// double-click and a new context item open the email itself through EditEmail. The
        /// existing Edit context item keeps its name but is retitled as a relationship edit. The
        /// toolbar gains NewForParent and EditEmail, renames Edit and Delete to their ForParent
        /// forms, and loses EditParentDynamic.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var layout = GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    grid.DoubleClickPropertyName = "EditEmail";
                    // EditEmail is inserted right after the Edit item, and the ChangeBy below
                    // still matches only the item named Edit.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditEmail", Title = "Edit Email" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Email";
                        return x;
                    });
                    return grid;
                });
                // Unlike the template and account forms, the sort is adjusted here without first
                // checking InitialSort.
                AdjustGridSort(layout);
                // The three names are also removed from the form's data fields, not just from the
                // grid columns.
                var ps = layout.DataFields;
                ps.Remove("ParentID");
                ps.Remove("ParentTitle");
                ps.Remove("ParentSystemClassTitle");
                // EditEmail is inserted before the Edit item while that item still carries the
                // name Edit. The next line renames it to EditForParent, after which this predicate
                // would find nothing.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditEmail"));
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
                layout.Label = LabelConfiguration.TextOnly("Emails");
                // The toolbar is replaced by the list that CleanupToolbarList returns, after all
                // inserts, renames and removals.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                return layout;
            }
        }

        #region NewForParent
        /// <summary>
        /// New state under its own command, paired with NewForParentForm.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form without the parent fields, which come from context. Any EmailID item is wrapped
        /// in an anchored fieldset, and focus is set on EmailID by name.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = NewForm;
                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "EmailID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Email or create a new one..."),
                        Layout = FieldSetLayout.Anchored,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("EmailID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                layout.FocusPropertyName = "EmailID";
                return layout;
            }
        }
        #endregion
        #region EditForParent
        /// <summary>
        /// Edit state paired with EditForParentForm, using the same icon-only edit-relation label
        /// that EditButtonLabel returns.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly(icon: "tw-icon-edit-relation");
                return state;
            }
        }
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly(icon: "tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Edit form with both parent fields removed and focus marked on the first remaining field.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var form = EditForm;
                form.LayoutCommand = "EDITFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// Opens EmailView with EDIT in a window for the selected row. ForParentForm uses it for
        /// double-clicks, for the context item and for a toolbar button.
        /// </summary>
        public virtual ViewLinkConfiguration EditEmail
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(EmailView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Email", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens EmailView with NEW in a window; IgnoreParameters "*" keeps the current parameters
        /// from being passed along.
        /// </summary>
        public virtual ViewLinkConfiguration NewEmail
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(EmailView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Email", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>(new string[] { "*" })
                };
            }
        }
        #endregion
        #region DeleteForParent
        /// <summary>
        /// Delete action under DELETEFORPARENT with its label text set to null.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var state = Delete;
                state.Command = "DELETEFORPARENT";
                state.Label.Text = null;
                return state;
            }
        }
        #endregion
        #endregion




        /// <summary>
        /// Reuses ForParent with GetByDonorProfileID as the data method. It keeps the FORPARENTFORM
        /// layout command.
        /// </summary>
        public StateConfiguration ForDonorProfile
        {
            get
            {
                var state = RunAdjustment(ForParent);
                state.Command = "FORDONORPROFILE";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByDonorProfileID");
                return state;
            }
        }

        /// <summary>
        /// Reuses ForParent with GetByDonationID as the data method, also keeping FORPARENTFORM.
        /// </summary>
        public StateConfiguration ForDonation
        {
            get
            {
                var state = RunAdjustment(ForParent);
                state.Command = "FORDONATION";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByDonationID");
                return state;
            }
        }
        /// <summary>
        /// Reuses ForParent with GetByCourseID as the data method, and switches its layout command
        /// to FORCOURSEFORM so that it pairs with ForCourseForm.
        /// </summary>
        public StateConfiguration ForCourse
        {
            get
            {
                var state = RunAdjustment(ForParent);
                state.Command = "FORCOURSE";
                state.LayoutCommand = "FORCOURSEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "GetByCourseID");
                return state;
            }
        }
        /// <summary>
        /// Course state for the portal: SecureWith is cleared, and the command and layout command
        /// pair it with ForCourseForPortalForm.
        /// </summary>
        public StateConfiguration ForCourseForPortal
        {
            get
            {
                var state = RunAdjustment(ForCourse);
                state.SecureWith = null;
                state.Command = "FORCOURSEFORPORTAL";
                state.LayoutCommand = "FORCOURSEFORPORTALFORM";
                return state;
            }
        }
        /// <summary>
        /// Course form in which the EditEmail toolbar button, added by ForParentForm, is renamed to
        /// EditForPortal.
        /// </summary>
        public LayoutConfiguration ForCourseForPortalForm
        {
            get
            {
                var layout = RunAdjustment(ForCourseForm);
                layout.LayoutCommand = "FORCOURSEFORPORTALFORM";
                layout.TopToolbar.ChangePropertyName("EditEmail", "EditForPortal");
                return layout;
            }
        }
        /// <summary>
        /// Edit state with SecureWith cleared and a text label, paired with EditForPortalForm.
        /// </summary>
        public StateConfiguration EditForPortal
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit", text: "Edit");
                state.SecureWith = null;
                state.Command = "EDITFORPORTAL";
                state.LayoutCommand = "EDITFORPORTALFORM";
                return state;
            }
        }

        /// <summary>
        /// Edit form under the portal's layout command, otherwise unchanged from EditForm.
        /// </summary>
        public LayoutConfiguration EditForPortalForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPORTALFORM";
                return layout;
            }
        }

        /// <summary>
        /// Starts from ForParentForm's toolbar. NewForParent and EditForParent are removed and
        /// DeleteForParent becomes DeleteDraft, so the toolbar delete goes through DeleteDraft's
        /// sent check.
        /// </summary>
        public LayoutConfiguration ForCourseForm
        {
            get
            {
                var layout = RunAdjustment(ForParentForm);
                layout.LayoutCommand = "FORCOURSEFORM";
                layout.TopToolbar.RemoveBy("NewForParent");
                layout.TopToolbar.ChangePropertyName("DeleteForParent", "DeleteDraft");
                layout.TopToolbar.RemoveBy("EditForParent");
                return layout;
            }
        }
        #region Draft buttons
        /// <summary>
        /// Standard delete wrapped in checks: an id is required, and emails that have been sent are
        /// refused.
        /// </summary>
        public ActionConfiguration DeleteDraft
        {
            get
            {
                var state = RunAdjustment(Delete);
                state.Command = "DELETEDRAFT";
                state.Label = LabelConfiguration.TextAndIcon("Delete Draft", "tw-icon-delete");
                // The original method is captured before state.Method is replaced. The lambda
                // calls this captured copy, whereas reading state.Method inside the lambda would
                // call the wrapper itself.
                var method = state.Method;
                state.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    var PrimaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID");
                    // Missing id throws instead of returning a validation result.
                    if (PrimaryKeyID == null) throw new Exception("A PrimaryKeyID was not provided to DeleteDraft!");
                    var email = GalsanexCrudApplicationLogic<Email, tw_Email, Email.Full, Guid, Email.App>.Get((Guid)PrimaryKeyID);
                    // Only unsent emails, those with a null SentOn, reach the real delete; a sent
                    // email throws with a message.
                    if (email.SentOn != null) { throw new Exception("Emails that have already been sent cannot be deleted!"); }
                    return method.Invoke(p);
                });
                return state;
            }
        }
        #endregion

        #region Send Draft Email
        /// <summary>
        /// Button in the draft fieldset. After OK in the confirmation dialog, Email.App.SendDraft
        /// runs under a mask, the dirty flag is reset and the window closes. The first row is
        /// selected automatically.
        /// </summary>
        public ActionConfiguration SendEmail
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SENDEMAIL",
                    Close = true,
                    ResetDirty = true,
                    Label = LabelConfiguration.TextAndIcon("Send Now", "tw-icon-sendnewemail"),
                    Confirmation = new ConfirmationConfiguration { Title = "Send the email?", Message = "Are you sure you want to send this email immediately?", Type = ConfirmationType.OkCancel },
                    CausesDataChange = true,
                    Mask = "Sending, please wait...",
                    OperatingOnTypes = new List<Type> { typeof(Email) },
                    Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "SendDraft"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }
        /// <summary>
        /// Grid toolbar action added by AdjustGridForm. It allows several selected rows and calls
        /// SendDraftWithConfirm, with no confirmation dialog configured at this level.
        /// </summary>
        public ActionConfiguration SendDraftEmail
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SENDRAFTEMAIL",
                    Label = LabelConfiguration.TextAndIcon("Send Draft Now", "tw-icon-sendnow"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "SendDraftWithConfirm"),
                    OperatingOnTypes = new List<Type> { typeof(Email) },
                    CausesDataChange = true,
                    Mask = "Sending emails..."
                };
            }
        }
        #endregion
        #region Save Draft
        /// <summary>
        /// Button in the draft fieldset that calls Email.App.SaveDraft, resets the dirty flag and
        /// closes the window. The first row is selected automatically, as with SendEmail.
        /// </summary>
        public ActionConfiguration SaveDraft
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVEDRAFT",
                    Label = LabelConfiguration.TextAndIcon("Save as Draft", "tw-icon-save"),
                    Mask = "Saving Draft...",
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Email.App), "SaveDraft"),
                    OperatingOnTypes = new List<Type> { typeof(Email) },
                    CausesDataChange = true,
                    Close = true
                };
            }
        }
        #endregion

        #endregion

    }
}
