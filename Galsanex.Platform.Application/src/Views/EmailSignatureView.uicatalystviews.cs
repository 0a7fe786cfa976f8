/*
 * Sets up the admin and user screens for email signature records: the grid, the admin new and edit
 * forms, and a separate set of "ForUser" states and forms where a signature's owner edits the HTML
 * and attaches a document link. Each state supplies the data through its Method and names the
 * layout that renders it, and the actions (Save, SaveForUser, Copy) write changes back through
 * EmailSignature.App. On the user form, the user either uploads a new document through the
 * UploadDocument view link or picks one of their public documents. A reaction then fills in the
 * file name and public link, and UploadedTemplate renders them. EditForUserForm is built from
 * NewForUserForm, and EditFormFields starts from the new-form fields, so edits to the new forms
 * carry over to the edit forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Linq = Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views {

	/// <summary>
	/// The type arguments bind the view to the EmailSignature entity, its Full and App types, the
	/// tw_EmailSignature data row and a Guid key.
	/// </summary>
	public class EmailSignatureView : CrudViewBaseSimple<EmailSignature,EmailSignature.Full,EmailSignature.App , Galsanex.Platform.Application.Data.tw_EmailSignature,Guid> {

		 /// <summary>
		 /// These strings serve as both the label and the stored value of the FileChoice radio
		 /// items, and they are also the values the fieldsets' visibility rules compare against.
		 /// Changing one changes all of these together.
		 /// </summary>
		 public const string UPLOAD_NEW = "Upload a new file";

        public const string EXISTING_FILES = "Existing files"; 

        public const string ATTACHMENTS = "Send file(s) as attachment";

		#region Custom Fields
		/// <summary>
		/// This field is not part of the designer data model. The New state method reads it from
		/// the parameters, and AdjustNewForm adds it to the admin new form as a list picklist with
		/// the new-record finder turned off.
		/// </summary>
		[DataField]
        [NiceName("Initial Email Account to attach Signature (Add more by editing Signature after creation/Save and Continue)")]
		[PicklistField(PicklistName = typeof(EmailAccount.EmailAccountPickList), Mode = PicklistMode.List, DisableNewFinder = true)]
        public Guid EmailAccountID { get; set; }
		#endregion

		#region Custom States

		 /// <summary>
		 /// Returns an empty message. Its layout, NoAccessForm, shows only fixed text and a Close
		 /// button.
		 /// </summary>
		 public StateConfiguration NoAccess { get {
			return new StateConfiguration {
				Command = "NoAccess",
				LayoutCommand = "NoAccessForm",
				Method = MethodConfiguration.LambdaMethod((p) => {
		return new { Message = "" };
				})
			};
		} }
		/// <summary>
		/// Reuses the New state's method, so the user form gets the same defaults: owner set to the
		/// logged-in user, a title built from their user name, and Uploaded set to false.
		/// </summary>
		public StateConfiguration NewForUser { get {
			return new StateConfiguration {
				Command = "NewForUser",
				LayoutCommand = "NewForUserForm",
				Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"),
				Method = this.New.Method
			};
		} }
		public StateConfiguration EditForUser { get {
			return new StateConfiguration {
				Command = "EditForUser",
				LayoutCommand = "EditForUserForm",
				Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
				Method = MethodConfiguration.LambdaMethod((p) => {

				// A missing key gives null, and the state throws instead of loading an empty
				// record.
				var recordID = p.GetValueOr<Guid?>("EmailSignatureID", null);
		
                if (recordID == null) throw new Exception("Unable to find Email Signature Record");

		 var entity = EmailSignature.App.GetFull(recordID.Value);
		    // Setting Uploaded to false makes the form show the Upload button rather than the
		    // uploaded-file template, even when the record already has a link.
		    entity.Uploaded = false;
			return entity;

				})
			};

		} }

		/// <summary>
		/// Requires a selection. It calls the method named Copy on EmailSignature.App and is marked
		/// as changing EmailSignature data.
		/// </summary>
		public ActionConfiguration Copy { get {
			return new ActionConfiguration {
				Command = "Copy",
				Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy"),
				Selection = SelectionConfiguration.RequiredAndEnableOn(),
				Method = MethodConfiguration.MethodInvoke(typeof(EmailSignature.App), "Copy"),
				CausesDataChange = true,
				OperatingOnTypes = new List<Type> { typeof(EmailSignature) }
			};
		} }

		public override ActionConfiguration Save {
		
		get {
			// Starts from the base Save action and has the saved key and HTML applied back to the
			// form when the action returns.
			var ret = base.Save;
			ret.ApplyParametersOnReturn = new List<string>{"EmailSignatureID" , "SignatureHTML"} ;
			return ret;
		} }

		 /// <summary>
		 /// Closes the form and resets the dirty flag after saving. Like Save, it applies the key
		 /// and HTML back to the form on return.
		 /// </summary>
		 public ActionConfiguration SaveForUser { get {
			return new ActionConfiguration {
				Command = "SaveForUser",
				Label = LabelConfiguration.TextAndIcon("Save and Back", "tw-icon-saveandclose"),
				Close = true, 
				ApplyParametersOnReturn = new List<string>{"EmailSignatureID","SignatureHTML"} ,
				Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				ResetDirty = true,
				Method = MethodConfiguration.LambdaMethod((p) => {

                    var recordID = p.GetValueOr<Guid?>("EmailSignatureID", null);
                    if (recordID == null) throw new Exception("Unable to find Signature Record");

                    // The title is adjusted only when the client sent one and no record with this
                    // key exists yet, which means on the first save of a new record. An empty
                    // Title falls back to "Email Signature" before being passed on together with
                    // the key.
                    if (p.ContainsKey("Title")) {

                        if (EmailSignature.App.Get(recordID.Value) == null) {

                            p["Title"] = EmailSignature.App.GetSafeAccountTitle(p.GetValueOr<string>("Title", "Email Signature"), p.GetValueOr<Guid?>("EmailSignatureID", null));

                        }

                    }

			        // Every incoming parameter goes to Update, and the result is returned to the
			        // client.
			        return EmailSignature.App.Update(recordID.Value, p);

				})
			};

		} }

		#endregion

		#region Custom Layouts

		public LayoutConfiguration NoAccessForm { get {
			return new FormConfiguration {
				LayoutCommand = "NoAccessForm",
				TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
				Items = new List<LayoutFieldConfiguration> {
					FieldConfiguration.TemplateField("<h4>You are not the owner of this signature, so you cannot edit it. Speak with your database administrator for changes.</h4>")
				}
			};
		} }

		/// <summary>
		/// Two fieldsets are shown or hidden by FileChoice: the upload area for UPLOAD_NEW and the
		/// user's public-document grid for EXISTING_FILES. Inside the upload area, Uploaded decides
		/// whether the Upload button or the rendered template appears.
		/// </summary>
		public LayoutConfiguration NewForUserForm { get {
			return new FormConfiguration {
				LayoutCommand = "NewForUserForm",
				DataFields = new List<string> { "EmailAccountID", "EmailSignatureID", "Title", "OwnerUserID", "SignatureHTML", "Active", "UploadedTemplate", "FileChoice", "Upload1", "Upload1Link", "Upload1FileName", "Uploaded", "UploadedTemplate", "DocumentID", "UploadDocumentID", "UploadDocument", "HasEmailAccounts" },
				TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("SaveForUser"), ToolbarItemConfiguration.Action("Close") },
				Label = LabelConfiguration.TextOnly("New Email Signature"),
				Items = new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("SignatureHTML"),
					new RadioGroupConfiguration {
						Items = new List<PickListItem> { new PickListItem(UPLOAD_NEW, UPLOAD_NEW), new PickListItem(EXISTING_FILES, EXISTING_FILES) },
						PropertyName = "FileChoice"
					},
					new FieldSetConfiguration {
						Label = LabelConfiguration.EmptyLabel(),
						Collapsed = false,
						Collapsible = false,
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "FileChoice", Type = DataAwareChangeTypeEnum.Show, Value = UPLOAD_NEW },
						Items = new List<LayoutFieldConfiguration> {
							FieldConfiguration.Button("UploadDocument").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Uploaded", Type = DataAwareChangeTypeEnum.Show, Value = false }),
							FieldConfiguration.TemplateField("UploadedTemplate").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Uploaded", Type = DataAwareChangeTypeEnum.Show, Value = true })
						}
					},
					new FieldSetConfiguration {
						Label = LabelConfiguration.EmptyLabel(),
						Collapsed = false,
						Collapsible = false,
						DataAwareness = new DataAwareChangeConfiguration { PropertyName = "FileChoice", Type = DataAwareChangeTypeEnum.Show, Value = EXISTING_FILES },
						Items = new List<LayoutFieldConfiguration> {
							SubviewConfiguration.SimpleAsFit("", typeof(DocumentView), "PUBLICOWNERGRID").WithMap(new string[] { "UserID", "OwnerUserID" })
						}
					}
				},
				Reactions = new List<ReactionConfiguration> {
					new ReactionConfiguration {
						// Runs when UploadDocument or Uploaded changes, and refreshes
						// UploadedTemplate so it shows the new link.
						Trigger = new ReactionTriggerConfiguration(new string[] { "UploadDocument", "Uploaded" }),
						TemplateRefreshes = new List<string> { "UploadedTemplate" },
						ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Upload1ReactionMethodEmailViewBase", (p) => {
							// When a document ID was returned, the method reads that document and
							// builds its public link from the PublicCode and the extension with
							// dots removed, for example ".pdf" becomes "pdf". Setting Uploaded to
							// true switches the fieldset from the button to the template.
							var documentID = p.GetValueOr<Guid?>("UploadDocumentID", null);
							if (documentID.HasValue) {
								var document = Document.App.Get(documentID.Value);
								return new {
									Upload1FileName = document.Title,
									Upload1Link = Document.App.GetLinkForPublicFile(document.PublicCode, "", document.Extension.Replace(".", string.Empty)),
									Uploaded = true
								};
							}
							// With no document ID, the parameters are returned unchanged.
							return p;
						})
					}
				}
			};
		} }

		public LayoutConfiguration EditForUserForm { get {
			// Each call to the NewForUserForm getter builds a new FormConfiguration, so changing
			// the command and label here leaves the new form untouched.
			var layout = NewForUserForm;
			layout.LayoutCommand = "EditForUserForm";
			layout.Label = LabelConfiguration.TextOnly("Edit Email Signature");
			return layout;
		} }

		/// <summary>
		/// Opens DocumentView in a window with the PUBLICOWNERNEW command. When it returns, it
		/// hands back the link, the file name and the Uploaded flag that the reaction and template
		/// use.
		/// </summary>
		public ViewLinkConfiguration UploadDocument { get {
			return new ViewLinkConfiguration {
				Command = "PUBLICOWNERNEW",
				Label = LabelConfiguration.TextAndIcon("Upload", "tw-icon-cloudupload"),
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				ViewName = typeof(DocumentView),
				SecureWith = null,
				ApplyParametersOnReturn = new List<string> { "Upload1Link", "Uploaded", "Upload1FileName", "UploadDocument" }
			};
		} }

		[TemplateField]
		public string UploadedTemplate { get {
			// The {{Upload1Link}} and {{Upload1FileName}} placeholders are filled from the form
			// data that the reaction sets. The link appears both as an anchor and as plain text
			// the user can copy.
			return "\r\n<span>View <a href=\"{{Upload1Link}}\" target=\"_blank\">{{Upload1FileName}}</a>.</span>\r\n<p>Below is a link you can copy and paste into your email.</p><p>\r\n   </p><div style=\"border: 1px solid; padding: 20px;\">\r\n   <span>View <a href=\"{{Upload1Link}}\" target=\"_blank\">{{Upload1FileName}}</a>.</span>\r\n   </div>\r\n   <p>For your record, your full link is: </p>\r\n   <div style=\"border: 1px solid; padding: 20px;\">{{Upload1Link}}</div>\r\n\r\n";
		} }

		#endregion

        /// <summary>
        /// Adds the Copy action to the grid's toolbar; the action requires a selection.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));
            return layout;
        }

        /// <summary>
        /// Loads OwnerUserTitle into the grid data so that the OverrideGridColumns column has a
        /// value.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields) {

            DataFields.Add("OwnerUserTitle");
            return DataFields;

        }
        /// <summary>
        /// Differs from GridColumns by showing OwnerUserTitle and giving OwnerUserID a width of 0.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns { get {
			return new FastColumnList {  
				{nameof(EmailSignature.Title), 240},
				{nameof(EmailSignature.EmailSignatureID), 0},
				{nameof(EmailSignature.SignatureHTML), 120},
				{nameof(OwnerUserTitle), 120},
                { nameof(EmailSignature.OwnerUserID), 0 },
				{nameof(EmailSignature.Active), 54}
			};
		} }
		
       /// <summary>
       /// The label is cleared. The documents subview is added as the first item of the first tab
       /// container; with no tab container, only the label changes.
       /// </summary>
       public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
		   
			layout.Label = LabelConfiguration.TextOnly("");
		var tabs = layout.Items.GetFirstTabs();
		if (tabs != null) {
			//Documents
		    tabs.Items.InsertAt(0, SubviewConfiguration.SimpleAsFit("My Public Documents", typeof(DocumentView), "PUBLICOWNERGRID"));
         }
			
			return layout;
		 }

		#region Section: Layout

		public override StateConfiguration New { get {
			var ret = base.New;
			ret.Method = MethodConfiguration.LambdaMethod(p => {
				// Starts from a fresh entity from App.New, wrapped in the Full type so the account
				// and upload fields can be set.
				var e = new EmailSignature.Full(EmailSignature.App.New());

			    e.EmailAccountID = p.GetValueOr<Guid?>("EmailAccountID", null);
				
				// An account ID that does not resolve throws, with the ID and the parameters
				// serialized as JSON in the message, instead of creating a signature linked to a
				// missing account.
				if (e.EmailAccountID != null) {
				    var ti = EmailAccount.App.Get(e.EmailAccountID.Value);

					if (ti != null) {
					e.EmailAccountTitle = ti?.Title;
					} else {
						throw new SystemException(string.Format("Orphaned Email Account ID. {0}, Parameter Dictionary: {1}", e.EmailAccountID, p.ToJSON()));
					}

				}
     			  // With no logged-in user, the owner and title keep the values App.New gave them.
     			  // For a user named admin, the title becomes "admin Email Signature".
     			  var LoggedInUser = User.App.GetLoggedIn();
                  if (LoggedInUser != null) {
                    e.OwnerUserID = LoggedInUser.UserID;
                    e.Title = string.Format("{0} Email Signature", LoggedInUser.UserName);
                  }
                e.Uploaded = false;
			    return e;
		    });
			return ret;
		} }

		/// <summary>
		/// The admin new form also loads the account ID and title, drops the Active field, and adds
		/// the account picklist at the end.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout) {
			layout.Label = LabelConfiguration.TextOnly("Add Email Signature (Admin)");
			
			    layout.DataFields.Add("EmailAccountID");
			 
			    layout.DataFields.Add("EmailAccountTitle");
		    
		layout.Items.RemoveBy("Active");
		layout.Items.Add(FieldConfiguration.Auto("EmailAccountID"));

			return layout;
		}

		#endregion

		#region Designer Data Model Properties

		/// <summary>
		/// The key is a new Guid generated on creation, and it stays hidden and read-only.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Email Signature")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid EmailSignatureID { get; set; }

		/// <summary>
		/// Required and searchable, up to 150 characters.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(150)]
		[NewValue("")]
		public virtual string Title { get; set; }

		[IsRequired]
		[NiceName("SignatureHTML")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsHtmlEditor]
		[NewValue("")]
		public virtual string SignatureHTML { get; set; }

		/// <summary>
		/// The ForeignKey attribute links this to User, shows UserName, and pairs it with the
		/// OwnerUserTitle display column.
		/// </summary>
		[NiceName("Owner User", "Who is allowed to make changes to this signature after creation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.List)]
		[ForeignKey(typeof(User), "UserName", "OwnerUserTitle", "Owner User")]
		public virtual Guid? OwnerUserID { get; set; }

		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Owner User")]
		public string OwnerUserTitle { get; set; }

		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }

		/// <summary>
		/// Created, CreatedBy, Modified and ModifiedBy are read-only audit fields. The two
		/// timestamps default to the current time when a record is created.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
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
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#region Layout Standard State

		/// <summary>
		/// The standard grid columns. OwnerUserID is shown at width 120 here instead of the owner's
		/// title.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get {
			return new FastColumnList {  
				{nameof(EmailSignature.Title), 240},
				{nameof(EmailSignature.EmailSignatureID), 0},
				{nameof(EmailSignature.SignatureHTML), 120},
				{nameof(EmailSignature.OwnerUserID), 120},
				{nameof(EmailSignature.Active), 54}
			};
		} }


		public override string GridLabelText { get { return "Email Signatures"; } }
		/// <summary>
		/// The grid opens sorted by Title, A to Z.
		/// </summary>
		public override Linq.SortBy GridInitialSort { get {
			return new Linq.SortBy { PropertyName = nameof(EmailSignature.Title), Direction = Linq.SortDirection.Ascending };
		} }



		public override List<ToolbarItemConfiguration> GridTopToolbar() {
			var ret = base.GridTopToolbar();
// Inserts the Active Status picklist filter directly after the grid's Search item.
ret.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(EmailSignature.Active), PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"));
return ret;
		}


			public override string EditFormTitle { get { return "Edit Email Signature: {{Title}}"; } }
		 public override List<LayoutFieldConfiguration> EditFormFields { get {
			// Uses the override new-form items when they are set, and otherwise the adjusted
			// NewFormFields. A tab is then appended with the linked email accounts and a
			// modifiable tab keyed by EmailSignatureID.
			var ret = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
			
			ret.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> { 
				SubviewConfiguration.SimpleAsFit("Email Accounts", typeof(EmailAccountView), "FOREMAILSIGNATURE"),
				
				GetModifiableTab(nameof(EmailSignature.EmailSignatureID))
			} 
     } );

			return ret;
		} }

		/// <summary>
		/// Starts from the new form's extra fields, which hold only the key, and adds the audit
		/// columns and OwnerUserTitle so they load for display.
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get {
			var ret = this.NewFormAdditionalDataFields;
			//Add anything that gets loaded up that might only be displayed.
var changes = ret.ToList();
// Each Contains check stops a field from being added twice if the new-form list already includes
// it.
if (!changes.Contains(nameof(tw_EmailSignature.Created))) changes.Add(nameof(tw_EmailSignature.Created));
if (!changes.Contains(nameof(tw_EmailSignature.CreatedBy))) changes.Add(nameof(tw_EmailSignature.CreatedBy));
if (!changes.Contains(nameof(tw_EmailSignature.Modified))) changes.Add(nameof(tw_EmailSignature.Modified));
if (!changes.Contains(nameof(tw_EmailSignature.ModifiedBy))) changes.Add(nameof(tw_EmailSignature.ModifiedBy));
if (!changes.Contains(nameof(OwnerUserTitle))) changes.Add(nameof(OwnerUserTitle));
ret = changes.ToArray();

			return ret;
		} }

	
		public override string NewFormTitle { get { return "Add Email Signature"; } }
		public override List<LayoutFieldConfiguration> NewFormFields { get {
			return new List<LayoutFieldConfiguration> {
				FieldConfiguration.Auto(nameof(EmailSignature.Title)),
				FieldConfiguration.Auto(nameof(EmailSignature.SignatureHTML)),
				FieldConfiguration.Auto(nameof(EmailSignature.OwnerUserID)),
				FieldConfiguration.Auto(nameof(EmailSignature.Active))
		 	};
		} }

		/// <summary>
		/// Only the key is loaded beyond the visible fields, so saves can identify the record.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get {
			return new string[]{nameof(EmailSignature.EmailSignatureID)};
		} }

		#endregion

	}

}
