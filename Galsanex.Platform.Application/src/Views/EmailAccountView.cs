/*
 * Configures the admin screens for email accounts: the grid, the new and edit forms, a copy
 * action, a test-send flow, and variants of the grid and forms scoped to one email signature. The
 * test flow has a fixed order. TestOutgoing saves the record, then opens the TESTFORM window with
 * the account's id and title and a suggested recipient address. The form's PerformOutgoingTest
 * button then calls TestOutgoingConnection. The signature-scoped members start from the base Grid,
 * New, Edit and Delete configurations through RunAdjustment and change their commands, labels and
 * toolbar entries. The data properties near the end declare each field's validation, default value
 * and display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Item = Galsanex.Common.Admin.Views.ToolbarItemConfiguration;

namespace Galsanex.Platform.Application.Views {
    /// <summary>
    /// Defines the view model for the EmailAccount Crud::App.
    /// </summary>
    public class EmailAccountView : CrudViewBaseSimple<EmailAccount, EmailAccount.Full, EmailAccount.App, Data.tw_EmailAccount, System.Guid> {

        /// <summary>
        /// Holds the recipient for a test send. It is one of TESTFORM's data fields, and
        /// TestOutgoing fills it with the logged-in person's default address.
        /// </summary>
        [DataField, NiceName("Enter an email to send to")]
        public string TestEmailAddress { get; set; }

        /// <summary>
        /// Toolbar state that AdjustEditForm adds to the edit form. It needs a selected record,
        /// auto-selects the first one, and opens TESTFORM in a window.
        /// </summary>
        public StateConfiguration TestOutgoing {
            get {
                var config = new StateConfiguration {
                    Command = "TESTOUTGOING",
                    LayoutCommand = "TESTFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Window,
                    Label = LabelConfiguration.TextAndIcon("Test Outgoing Server", "tw-icon-edit"),
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // Runs the view's own Save method with the same parameters first, so the
                        // test uses the stored record including any pending edits. If validation
                        // fails, that result is returned and the test form never opens.
                        var result = this.Save.Method.Invoke(p) as ValidationResultCollection;
                        if (!result.WasSuccessful) return result;

                        // The id comes from the parameters just saved. Without it there is no
                        // account to load, so the method throws instead of returning data.
                        var emailAccountId = p.GetValueOr<Guid?>("EmailAccountID");
                        if (!emailAccountId.HasValue) throw new Exception("An empty Email Account ID was provided!");

                        // Suggests the current user's default address as the recipient. The value
                        // stays an empty string when nobody is logged in, and becomes null when
                        // the person has no address marked Default.
                        var person = Person.App.GetLoggedInPerson();
                        var email = "";
                        if (person != null) email = (EmailAddress.App.GetByParentID(person.PersonID)).Where(x => x.Default).Select(x => x.Email).FirstOrDefault();
                        var emailAccount = EmailAccount.App.Get(emailAccountId.Value);
                        // The property names of this object match TESTFORM's DataFields
                        // (EmailAccountID, EmailAccountTitle, TestEmailAddress), which lets the
                        // form bind them directly.
                        return new { TestEmailAddress = email, EmailAccountID = emailAccount.EmailAccountID, EmailAccountTitle = emailAccount.Title };
                    })
                };
                return config;
            }
        }

        /// <summary>
        /// Action for the "Send Test Email!" button inside TESTFORM. The button names this
        /// property. The action calls EmailAccount.App.TestOutgoingConnection and shows a waiting
        /// mask while the send runs.
        /// </summary>
        public ActionConfiguration PerformOutgoingTest {
            get {
                var config = new ActionConfiguration {
                    Command = "PERFORMOUTGOING",
                    Label = LabelConfiguration.TextOnly("Send Test Email!"),
                    Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "TestOutgoingConnection"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Mask = "Sending... Please Wait, this may take a moment!"
                };
                return config;
            }
        }

        /// <summary>
        /// Toolbar action that AdjustGridForm places right after Edit in the grid. It sends only
        /// EmailAccountID to EmailAccount.App.Copy, and only after the user answers Yes.
        /// </summary>
        public ActionConfiguration Copy {
            get {
                var config = new ActionConfiguration();
                config.Command = "COPY";
                // Set together with OperatingOnTypes so the framework treats EmailAccount data as
                // changed once the copy is made.
                config.CausesDataChange = true;
                config.Label = LabelConfiguration.TextOnly("Copy");
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.DataFields = new List<String>() { "EmailAccountID" };
                config.Confirmation = new ConfirmationConfiguration {
                    Title = "Copy Email Account",
                    Message = "Are you sure you want to make a copy of this Email Account?",
                    Type = ConfirmationType.YesNo
                };
                config.Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "Copy");
                config.OperatingOnTypes = new List<System.Type> { typeof(EmailAccount) };
                
                return config;
            }
        }


        /// <summary>
        /// Small window opened by TestOutgoing under the TESTFORM layout command. It shows the
        /// setup notice, the account, an editable recipient field and the send button.
        /// </summary>
        public LayoutConfiguration TestForm {
            get {
                var layout = new FormConfiguration() {
                    LayoutCommand = "TESTFORM",
                    Size = SizeConfiguration.Box(400, 150),
                    LabelWidth = 150,
                    IgnoreDirty = true, 
                    DataFields = new List<string> { "EmailAccountID", "EmailAccountTitle", "TestEmailAddress" },
                    TopToolbar = new List<Item> {
						Item.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("<span style='font-weight: bold; color: red'>Important message for users who use Google apps to serve their emails:</span> Google Apps recently changed the way it grants access to what is known as Dot Net applications as well as other applications. Dot Net applications are basically programs built using the Microsoft development tools. JalmeVo is partially built on these tools, so it is considered a Dot Net application.<br /><br />For some reason, Google has decided to require extra permissions from Dot Net applications and other software like Microsoft Outlook, Mozilla Thunderbird, Microsoft Windows 8.1 Phones and earlier, and iPhones before it allows these applications to use Google Apps accounts. Google has decided to change its security settings so that all these popular programs are now considered \"less secure\" by Google. As soon as we found out about this revamped permission requirement from Google we decided to investigate ways in which we can meet Google's demands so that our users won't be required to provide extra permissions. We are currently working on this. In the meantime, we discovered a way to allow you to use your Google Apps email account by granting the extra permissions Google requests. So, if you want to start using your email account as of now, do the following:<br /><br /><ol><li>First, make sure you are logged into the email&nbsp;account you are trying to set up, Go directly to Google&nbsp;and make sure you are logged in to the email account in question before you do anything further in JalmeVo; if you are trying to set up an email account for another person like a teacher or for an email account other than the one you are normally logged into, you will need to log in to that account in Google&nbsp;or ask the owner of the account to&nbsp;log in to their own Google account and follow the remaining steps below on their own.</li><li>Then, go to the following website and once you are there, <strong>look at the top right corner of the screen and make sure the account you are logged into is the account you are trying to set up in JalmeVo</strong>: <a href=\"https://www.google.com/settings/security/lesssecureapps\" target=\"_blank\">Click here to adjust your Google apps settings</a></li><li>Now, agree to Google's request for extra permissions (click 'Turn On').</li></ol><p>Examples:</p><ul><li><strong>Your main account:</strong> Suppose you are trying to set up the account \"office@myschool.com.\"&nbsp;If this is your regular account, this is easy. Go to gmail.com and check to see if the account you are currently logged into is office@myschool.com. If it is, then go to the link in step 2 above. Click the security settings as instructed above and you're done&nbsp;<span>you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></li><li><strong>Your alternate account:&nbsp;</strong>Suppose you are trying to set up the account \"summercamp@myschool.com.\" While this may be an account you sometimes use, it is not your default account. If you go to gmail.com you may notice that by default, you are&nbsp;not immediately logged into the&nbsp;summercamp@myschool.com&nbsp;account because that's not the account you most frequently use. Instead, let's say you are logged into your main account of office@myschool.com. You need to&nbsp;<strong>log off</strong> of your main account and then log back in as summercamp@myschool.com. Once you do that,&nbsp;<span>go to the link in step 2 above. Click the security settings as instructed above and you're done and&nbsp;<span>you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></span></li><li><span><strong>An account for another person such as a teacher or staff member:</strong>&nbsp;<span>Suppose you are trying to set up the account \"janetheteacher@myschool.com.\" You are not the owner of this account, it belongs to someone else. If you go to gmail.com (or wherever you normally check your email) you will not be logged in to their account but rather your own account. In order to resolve the issue described above, you must instruct the owner of the account to&nbsp;</span><span>go to the link in step 2 above. The owner of the account in questions must then click the security settings as instructed above. Once they confirm that they have done that, you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></span></li></ul><br /><br />"),
                        FieldConfiguration.Auto("EmailAccountID").WithTemplate("{{EmailAccountTitle}}"),
                        FieldConfiguration.Auto("TestEmailAddress"),
                        FieldConfiguration.Button("PerformOutgoingTest")
                    }

                };
                return layout;
            }
        }

		/// <summary>
		/// Takes Password out of the data fields the grid loads. The stored secret is then not part
		/// of grid rows even though GridColumns lists a Password column.
		/// </summary>
		public override List<string> AdjustGridDataFields(List<string> DataFields) {
			return DataFields.RemoveBy(item => item == "Password");
		}

        /// <summary>
        /// Columns for the grid. EmailAccountID has width 0, so it is carried for selection but not
        /// visibly shown.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns {
            get { return new List<GridColumnConfiguration> {
                GridColumnConfiguration.Simple("EmailAccountID", 0),
				GridColumnConfiguration.Simple("Title", 150),
				GridColumnConfiguration.Simple("DisplayName", 150),
				GridColumnConfiguration.Simple("FromEmailAddress", 150),
				GridColumnConfiguration.Simple("MaxRecipients", 50),
				GridColumnConfiguration.Simple("OutgoingMailServer", 150) }; }
        }

        /// <summary>
        /// Puts Copy right after the inherited Edit button. The match is on PropertyName, so
        /// renaming the Edit item would change where Copy lands.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {
            layout.TopToolbar.InsertAfter(item => item.PropertyName == "Edit", Item.Action("Copy"));
            return layout;
        }

        /// <summary>
        /// Enlarges the edit window to 600 by 500, adds the TestOutgoing button, drops Password
        /// from the loaded data fields, and renames the EmailView tab.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
            layout.Size = SizeConfiguration.Box(600, 500);
            layout.TopToolbar.AddTo(Item.Action("TestOutgoing"));
            // Removing Password here means the edit form does not load the saved value, even
            // though the form items still contain a Password field.
            layout.DataFields.Remove("Password");
			layout.Items.ChangeTabTitle(typeof(EmailView), "Sent Emails and Drafts");
            return layout;
        }
        /// <summary>
        /// Reuses the new-form items and appends a tab holding the Users subview (FOREMAILACCOUNT)
        /// and the modifiable tab. The getter builds a fresh list on each call, so the append does
        /// not pile up across calls.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems { 
            get {
                return OverrideNewFormItems.AddTo(new TabConfiguration {
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Users", typeof(UserJoinEmailAccountView), "FOREMAILACCOUNT"),
                        GetModifiableTab("EmailAccountID")
                    }
                });
            }
        }

        /// <summary>
        /// Layout shared by the new form, and by OverrideEditFormItems and EditFormFields. From top
        /// to bottom: the setup notice, the title, sender address beside display name, BCC beside
        /// max recipients, the signature picker, then a login fieldset and an SMTP fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems {
            get {
                // The first item is a long static HTML notice about granting mail access for
                // hosted accounts. A near-identical copy sits in TestForm, so edit both when the
                // wording changes.
                var result = new List<LayoutFieldConfiguration> {
					FieldConfiguration.TemplateField("<span style='font-weight: bold; color: red'>Important message for users who use Google apps to serve their emails:</span> Google Apps recently changed the way it grants access to what is known as Dot Net applications as well as other applications. Dot Net applications are basically programs built using the Microsoft development tools. JalmeVo is partially built on these tools, so it is considered a Dot Net application.<br /><br />For some reason, Google has decided to require extra permissions from Dot Net applications and other software like Microsoft Outlook, Mozilla Thunderbird, Microsoft Windows 8.1 Phones and earlier, and iPhones before it allows these applications to use Google Apps accounts. Google has decided to change its security settings so that all these popular programs are now considered \"less secure\" by Google. As soon as we found out about this revamped permission requirement from Google we decided to investigate ways in which we can meet Google's demands so that our users won't be required to provide extra permissions. We are currently working on this. In the meantime, we discovered a way to allow you to use your Google Apps email account by granting the extra permissions Google requests. So, if you want to start using your email account as of now, do the following:<br /><br /><ol><li>First, make sure you are logged into the email&nbsp;account you are trying to set up, Go directly to Google&nbsp;and make sure you are logged in to the email account in question before you do anything further in JalmeVo; if you are trying to set up an email account for another person like a teacher or for an email account other than the one you are normally logged into, you will need to log in to that account in Google&nbsp;or ask the owner of the account to&nbsp;log in to their own Google account and follow the remaining steps below on their own.</li><li>Then, go to the following website and once you are there, <strong>look at the top right corner of the screen and make sure the account you are logged into is the account you are trying to set up in JalmeVo</strong>: <a href=\"https://www.google.com/settings/security/lesssecureapps\" target=\"_blank\">Click here to adjust your Google apps settings</a></li><li>Now, agree to Google's request for extra permissions (click 'Turn On').</li></ol><p>Examples:</p><ul><li><strong>Your main account:</strong> Suppose you are trying to set up the account \"office@myschool.com.\"&nbsp;If this is your regular account, this is easy. Go to gmail.com and check to see if the account you are currently logged into is office@myschool.com. If it is, then go to the link in step 2 above. Click the security settings as instructed above and you're done&nbsp;<span>you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></li><li><strong>Your alternate account:&nbsp;</strong>Suppose you are trying to set up the account \"summercamp@myschool.com.\" While this may be an account you sometimes use, it is not your default account. If you go to gmail.com (or wherever you normally check your email) you may notice that by default, you are&nbsp;not immediately logged into the&nbsp;summercamp@myschool.com&nbsp;account because that's not the account you most frequently use. Instead, let's say you are logged into your main account of office@myschool.com. You need to&nbsp;<strong>log off</strong> of your main account and then log back in as summercamp@myschool.com. Once you do that,&nbsp;<span>go to the link in step 2 above. Click the security settings as instructed above and you're done and&nbsp;<span>you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></span></li><li><span><strong>An account for another person such as a teacher or staff member:</strong>&nbsp;<span>Suppose you are trying to set up the account \"janetheteacher@myschool.com.\" You are not the owner of this account, it belongs to someone else. If you go to gmail.com you will not be logged in to their account but rather your own account. In order to resolve the issue described above, you must instruct the owner of the account to&nbsp;</span><span>go to the link in step 2 above. The owner of the account in questions must then click the security settings as instructed above. Once they confirm that they have done that, you may proceed with any remaining steps for setting up the email account in JalmeVo.</span></span></li></ul><br /><br />"),
					FieldConfiguration.TextBox("Title").WithQuickTip("This is the internal title for this email account used to distinguish this account from other accounts through the administrative side of JalmeVo. The only people who can see this title are admins of the system and owners of the email account in question(e.g., if you set up an email account for a teacher, then the teacher will be able to see this title, too). This title is not visible by any email recipients. "),
					new Fast.Horizontal(new Fast.Fields.Horizontal {
						FieldConfiguration.TextBox("FromEmailAddress").WithEmptyText("email@domain.com").WithQuickTip("This is the email address that you will be sending from. Recipients will see this email address in their inbox when they receive an email from this account. For example, the inbox may read: 'Jon Smith (office@someschool.com)' or 'Admissions (office@someschool.com)' and so the 'From Email Address' in these examples would be 'office@someschool.com'."),
						FieldConfiguration.TextBox("DisplayName").WithEmptyText("Firstname Lastname").WithQuickTip("This is the label that recipients will see in their inbox when they receive an email from this account. For example, the inbox may read: 'Jon Smith (office@someschool.com)' or 'Admissions (office@someschool.com)' and so the display name in these examples would be 'Jon Smith' and 'Admissions' respectively.")
					}),
					new Fast.Horizontal(new Fast.Fields.Horizontal {
						FieldConfiguration.Auto("BccOnSend"),
						FieldConfiguration.Auto("MaxRecipients").WithQuickTip("If you try to send to too many users, you may get a spam violation. It is important to understand that <strong>JalmeVo does not manage or provide your email account</strong>, instead your email account is provided by some third party like Google or AuthSMTP (i.e., the provider you use <em>outside of JalmeVo</em> to check email for this account). That third party may have some rules about the number of emails you are allowed to send out at once and if you send more than that amount, your email account may be temporarily disabled. If you are unsure what that limit is, then to be safe put in a relatively low number (e.g., between 25 and 50) in this field to help you limit how many emails you send out from JalmeVo with this email account.")
					}),
					FieldConfiguration.Auto("EmailSignatureID"),
					new FieldSetConfiguration { LabelWidth = 70, Layout = FieldSetLayout.Anchor, Label = LabelConfiguration.TextOnly("Login Information"),
						Items = new List<LayoutFieldConfiguration> {
							new Fast.Horizontal(new Fast.Fields.Horizontal {
								FieldConfiguration.TextBoxInColumns("Username", "Email Account Login/Username <span style='font-size: 11px'>(Hint: usually an email address)</span>").WithQuickTip("Enter the username you use when you log in to this email account outside of JalmeVo. For example, if you are trying to set up the email account for the address 'jonsmith@gmail.com' which you would <strong>manage in Gmail/Google</strong>, then you need to supply whatever username you normally enter to access jonsmith@gmail.com <strong>directly in Gmail/Google</strong> itself. <br /><br /><strong>Hint:</strong> Most of the time, your username is just the email address itself (e.g., jonsmith@gmail.com)").WithEmptyText("someemail@somedomain.com"),
								FieldConfiguration.Password("Password", "Email Account Password").WithQuickTip("Enter the password you use when you log in to this email account outside of JalmeVo. For example, if you are trying to set up the email account for the address 'jonsmith@gmail.com' which is served by gmail, then you need to supply whatever password you normally enter to access jonsmith@gmail.com directly in gmail itself.")
							})
						}
					},
					new FieldSetConfiguration {
						LabelWidth = 50,
						Label = LabelConfiguration.TextOnly("Outgoing Mail Server (SMTP)"),
						Items = new List<LayoutFieldConfiguration> {
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
								FieldConfiguration.TextBoxInColumns("OutgoingMailServer", "Server Address").WithSize(SizeConfiguration.FlexValue(20)),
								FieldConfiguration.NumberField("OutgoingPort", "Port", new NumberFieldConfiguration { AllowDecimals = false, AllowNegatives = false, MinValue = 1, MaxValue = 32000 }).WithSize(SizeConfiguration.FlexValue(10)),
								FieldConfiguration.Auto("OutgoingUseSSL", "Use SSL?").WithSize(SizeConfiguration.FlexValue(10))
							})
						}
					}

				};
                // The incoming server fields (IncomingType, IncomingMailServer and related ones)
                // are not placed on this layout. New records still get their NewValue defaults,
                // shown on the properties below.
                return result;
            }
        }

        /// <summary>
        /// Replaces the whole top toolbar with Edit plus a Grid button labelled "All Accounts".
        /// Every other inherited toolbar item is dropped.
        /// </summary>
        public LayoutConfiguration ChangeForEmailSignatureForm (LayoutConfiguration layout) {
			layout.TopToolbar = new List<Item> { Item.Action("Edit"), Item.Action("Grid").WithLabel(LabelConfiguration.TextAndIcon("All Accounts", "tw-icon-grid")) };
			return layout;
		}

        /// <summary>
        /// Primary key. A new Guid is generated for each new record, and the field is hidden and
        /// disabled so users never type it.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid_NewGuid), IsRequired, NiceName("Email Account"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual System.Guid EmailAccountID { get; set; }

        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Optional, limited to 10 characters, and chosen from the email-server access type
        /// picklist. Unlike IncomingType, it has no non-empty default.
        /// </summary>
        [NiceName("Outgoing Type"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable, NewValue(""), EmailServerAccessTypePickList]
        public virtual string OutgoingType { get; set; }

        /// <summary>
        /// Defaults to the Gmail SMTP host. Together with SSL on and port 587 below, a new record
        /// starts out set for that provider.
        /// </summary>
        [IsRequired, NiceName("Outgoing Mail Server"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue("smtp.gmail.com")]
        public virtual string OutgoingMailServer { get; set; }

        [NiceName("Outgoing UseSSL"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean OutgoingUseSSL { get; set; }

        /// <summary>
        /// Nullable, so a port can be left unset. The new form still limits input to whole numbers
        /// from 1 to 32000.
        /// </summary>
        [NiceName("Outgoing Port"), Sortable, DataField, DoNotEncode, NewValue(587)]
        public virtual Nullable<Int32> OutgoingPort { get; set; }

        /// <summary>
        /// The incoming defaults are IMAP, imap.gmail.com, SSL on, and port 993.
        /// </summary>
        [IsRequired, NiceName("Incoming Type"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable, NewValue("IMAP"), EmailServerAccessTypePickList]
        public virtual string IncomingType { get; set; }

        [IsRequired, NiceName("Incoming Mail Server"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue("imap.gmail.com")]
        public virtual string IncomingMailServer { get; set; }

        [NiceName("Incoming UseSSL"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual Boolean IncomingUseSSL { get; set; }

        [NiceName("Incoming Port"), Sortable, DataField, DoNotEncode, NewValue(993)]
        public virtual Nullable<Int32> IncomingPort { get; set; }

        [IsRequired, NiceName("Username"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue("")]
        public virtual string Username { get; set; }

        /// <summary>
        /// Required, stored up to 255 characters, and shown through the masked Password field on
        /// the form.
        /// </summary>
        [IsRequired, NiceName("Password"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue("")]
        public virtual string Password { get; set; }

        /// <summary>
        /// Required, and checked by ValidEmailAddress, so a malformed sender address fails
        /// validation on save.
        /// </summary>
        [IsRequired, NiceName("From Email Address"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, NewValue(""), ValidEmailAddress]
        public virtual string FromEmailAddress { get; set; }

        [NiceName("Display Name"), Sortable, DataField, DoNotEncode, Searchable, IsRequired, StringLength(100), NewValue("")]
        public virtual string DisplayName { get; set; }

        /// <summary>
        /// Required, with a default of 25. The form's tip asks users to keep this low, for example
        /// 25 to 50, to stay under provider sending limits.
        /// </summary>
        [IsRequired, NiceName("Max Recipients"), Sortable, DataField, DoNotEncode, NewValue(25)]
        public virtual Int32 MaxRecipients { get; set; }

        /// <summary>
        /// The long NiceName second argument is the help text shown for the BCC field. The field is
        /// optional and defaults to empty.
        /// </summary>
        [NiceName("BCC", "Provide an email address where you want to receive a copy of any email sent from this account (Note: feel free to use the same email address as you are using for this account. For example, if you are sending from info@yourschool.org and want to receive a copy at that address, enter info@yourschool.org address here.)"), Sortable, DataField, DoNotEncode, Searchable, StringLength(255), NewValue("")]
        public virtual string BccOnSend { get; set; }

        /// <summary>
        /// Created and Modified default to the current UTC time on new records, and are disabled
        /// for editing.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.DateTime_UTCNow), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.DateTime_UTCNow), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Optional link to an EmailSignature. The foreign key fills EmailSignatureTitle from the
        /// signature's Title, and the picklist allows choosing one signature.
        /// </summary>
        [NiceName("Email Signature"), Sortable, DataField(), DoNotEncode, ForeignKey(typeof(EmailSignature), nameof(EmailSignature.Title), nameof(EmailSignatureTitle), "Email Signature"), PicklistField(PicklistName = typeof(EmailSignature.EmailSignaturePickList), Mode = PicklistMode.Individual)]
        public virtual Nullable<Guid> EmailSignatureID { get; set; }

        /// <summary>
        /// Not persisted through the foreign key's own column. It is loaded so the signature name
        /// can be shown, and EditFormAdditionalDataFields asks for it explicitly.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Email Signature")]
        public string EmailSignatureTitle { get; set; }

        #region pick action configurations
        /// <summary>
        /// Grid state used when accounts are listed under one email signature. It starts from the
        /// adjusted base Grid and switches to GetByEmailSignatureID for loading.
        /// </summary>
        public virtual StateConfiguration ForEmailSignature {
            get {
                var config = this.RunAdjustment(this.Grid);
                config.Command = "FOREMAILSIGNATURE";
                config.LayoutCommand = "FOREMAILSIGNATUREFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "GetByEmailSignatureID");
                // Ties this grid to the parent's EmailSignatureID, so the rows and new records
                // follow the selected signature.
                config.OperatingOnTypeMatchPropertyName = "EmailSignatureID";
                return config;
            }
        }

        /// <summary>
        /// Grid form for the signature-scoped list. It starts from the adjusted base GridForm, then
        /// rewires the grid's context menu and the toolbar to the ForEmailSignature commands.
        /// </summary>
        public virtual LayoutConfiguration ForEmailSignatureForm {
            get {
                var layout = this.RunAdjustment(this.GridForm);
				layout.LayoutCommand = "FOREMAILSIGNATUREFORM";
				layout.Items.ChangeBy(item => item is GridConfiguration, item => {
					var grid = item as GridConfiguration;
                    // Every row shares the same parent signature, so its title column would repeat
                    // one value.
                    grid.ColumnSetup.RemoveBy("EmailSignatureTitle");
                    // Delete becomes "Remove" and runs DeleteForEmailSignature, so the row is
                    // handled through the signature-scoped delete.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = "DeleteForEmailSignature";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForEmailSignature";
                    // Adds an "Edit " entry that opens the signature-scoped editor. It has its own
                    // PropertyName, so the next ChangeBy on "Edit" leaves it alone and only
                    // retitles the original entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForEmailSignature", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });

				// Toolbar New and Delete are renamed to their signature-scoped versions, in the
				// same way as the context menu above.
				layout.TopToolbar.ChangePropertyName("New", "NewForEmailSignature");
				// Applies the default sort only when the inherited layout has none, so an existing
				// InitialSort is kept.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForEmailSignature");
				layout.Label = LabelConfiguration.TextOnly("Email Accounts");
                // BottomToolbar can be null, so it is checked before the Tree entry is removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
            }
        }

        /// <summary>
        /// Template text used as the header of NewForEmailSignatureForm. {{#with
        /// __view}}{{Title}}{{/with}} reads the Title from the __view context.
        /// </summary>
        [TemplateField]
        public String NewForEmailSignatureTemplate {
            get {
                return "<div class='tw-info-header'>Add Email Account to Email Signature <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// New-record state for the signature-scoped grid. It keeps the base New behaviour and
        /// shows only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForEmailSignature {
            get {
                var config = this.RunAdjustment(this.New);
                config.Command = "NEWFOREMAILSIGNATURE";
                config.LayoutCommand = "NEWFOREMAILSIGNATUREFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// New form reached from a signature. The signature picker is removed, the header template
        /// goes on top, and the EmailAccountID field is wrapped in a fieldset labelled for finding
        /// or creating an account.
        /// </summary>
        public virtual LayoutConfiguration NewForEmailSignatureForm {
            get {
                var layout = this.RunAdjustment(this.NewForm);
                var newValues = new ParameterMap("EmailAccountTitle", "EmailAccountTitle");
                layout.LayoutCommand = "NEWFOREMAILSIGNATUREFORM";
                // The signature comes from the parent record through
                // OperatingOnTypeMatchPropertyName, so the user is not asked to pick it.
                layout.Items.RemoveBy(nameof(EmailSignatureID));
                layout.Label.Text = "Add Email Account to Email Signature";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEmailSignatureTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(EmailAccountID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Email Account or create a new one..."), Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto(nameof(EmailAccountID)).WithSize(SizeConfiguration.Anchor95) } });
                // Replaces "save and continue" with "save and new" and binds Enter to it, so
                // several accounts can be added to one signature in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the signature-scoped grid. The grid's double-click and its "Edit "
        /// context entry both point to it.
        /// </summary>
        public virtual StateConfiguration EditForEmailSignature {
            get {
                var config = this.RunAdjustment(this.Edit);
                config.Command = "EDITFOREMAILSIGNATURE";
                config.LayoutCommand = "EDITFOREMAILSIGNATUREFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        public virtual LayoutConfiguration EditForEmailSignatureForm {
            get {
                var layout = this.RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFOREMAILSIGNATUREFORM";
                // As in the new form, the signature picker is removed because the parent signature
                // is fixed.
                layout.Items.RemoveBy(nameof(EmailSignatureID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Base Delete with its own command and the label "Remove". The grid's context menu and
        /// toolbar both point to it.
        /// </summary>
        public virtual ActionConfiguration DeleteForEmailSignature {
            get {
                var config = this.RunAdjustment(this.Delete);
                config.Command = "DELETEFOREMAILSIGNATURE";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion
        #region crud configuration
        /// <summary>
        /// Full column set for the grid. EmailAccountID has width 0 to keep the key without showing
        /// it, and the SSL columns are 126 wide against 120 for the rest.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns {
            get {
                var fastColumns = new FastColumnList();
                fastColumns.Add(nameof(Title), 240);
                fastColumns.Add(nameof(EmailAccountID), 0);
                fastColumns.Add(nameof(FromEmailAddress), 120);
                fastColumns.Add(nameof(Username), 120);
                fastColumns.Add(nameof(Password), 120);
                fastColumns.Add(nameof(OutgoingType), 120);
                fastColumns.Add(nameof(OutgoingMailServer), 120);
                fastColumns.Add(nameof(OutgoingUseSSL), 126);
                fastColumns.Add(nameof(OutgoingPort), 120);
                fastColumns.Add(nameof(IncomingType), 120);
                fastColumns.Add(nameof(IncomingMailServer), 120);
                fastColumns.Add(nameof(IncomingUseSSL), 126);
                fastColumns.Add(nameof(IncomingPort), 120);
                return fastColumns;
            }
        }

        public override string GridLabelText {
            get {
                return "Email Accounts";
            }
        }

        /// <summary>
        /// Without any other sort, the grid lists accounts by Title A to Z.
        /// </summary>
        public override SortBy GridInitialSort {
            get {
                var sort = new SortBy(){ PropertyName = "Title", Direction = SortDirection.Ascending };
                return sort;
            }
        }

        /// <summary>
        /// {{Title}} is replaced with the record's title in the edit window's caption.
        /// </summary>
        public override string EditFormTitle {
            get {
                return "Edit Email Account: {{Title}}";
            }
        }

		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				// OverrideNewFormItems in this class always returns a list, so the fallback to
				// AdjustNewFormItems is only reached if a subclass returns null.
				var items = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Adds a tab, 400 high, with the account's users, its emails and the modifiable
				// tab. AdjustEditForm renames the tab keyed on EmailView to "Sent Emails and
				// Drafts".
				items.Add(new TabConfiguration {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration> {
						SubviewConfiguration.SimpleAsFit("Belongs to Users", typeof(UserJoinEmailAccountView), "FOREMAILACCOUNT"),
						SubviewConfiguration.SimpleAsFit("Emails", typeof(EmailView), "FOREMAILACCOUNT"),
						GetModifiableTab(nameof(EmailAccountID))
					}
				});
				return items;
			}
		}
        /// <summary>
        /// Extends the new form's extra fields with the audit fields and the signature title,
        /// skipping any already present. For example, ["EmailAccountID"] becomes [EmailAccountID,
        /// Created, CreatedBy, Modified, ModifiedBy, EmailSignatureTitle].
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                String[] val = NewFormAdditionalDataFields;
                var valList = val.ToList();
                if (!valList.Contains(nameof(Created))) valList.Add(nameof(Created));
                if (!valList.Contains(nameof(CreatedBy))) valList.Add(nameof(CreatedBy));
                if (!valList.Contains(nameof(Modified))) valList.Add(nameof(Modified));
                if (!valList.Contains(nameof(ModifiedBy))) valList.Add(nameof(ModifiedBy));
                if (!valList.Contains(nameof(EmailSignatureTitle))) valList.Add(nameof(EmailSignatureTitle));
                val = valList.ToArray();
                return val;
            }
        }

        public override string NewFormTitle {
            get {
                return "Add Email Account";
            }
        }
        /// <summary>
        /// Plain field list with every editable data field in declaration order. EditFormFields
        /// uses it only through the AdjustNewFormItems fallback.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get { return new List<LayoutFieldConfiguration> {
                FieldConfiguration.Auto("Title"),
                FieldConfiguration.Auto("OutgoingType"),
                FieldConfiguration.Auto("OutgoingMailServer"),
                FieldConfiguration.Auto("OutgoingUseSSL"),
                FieldConfiguration.Auto("OutgoingPort"),
                FieldConfiguration.Auto("IncomingType"),
                FieldConfiguration.Auto("IncomingMailServer"),
                FieldConfiguration.Auto("IncomingUseSSL"),
                FieldConfiguration.Auto("IncomingPort"),
                FieldConfiguration.Auto("Username"),
                FieldConfiguration.Auto("Password"),
                FieldConfiguration.Auto("FromEmailAddress"),
                FieldConfiguration.Auto("DisplayName"),
                FieldConfiguration.Auto("MaxRecipients"),
				FieldConfiguration.Auto("BccOnSend"),
                FieldConfiguration.Auto("EmailSignatureID")
            }; }
        }

        /// <summary>
        /// Loads the key with the new form even though the form does not show it, so saves carry
        /// the generated Guid.
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                return new String[] { nameof(EmailAccountID) };
            }
        }
        #endregion

    }
}
