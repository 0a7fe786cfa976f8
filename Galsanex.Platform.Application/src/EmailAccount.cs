using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using System.Net.Mail;
using System.Net;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("EmailAccountID",
            "Title",
            "FromEmailAddress",
            "IsPublic",
            "Username",
            "Password",
			"OutgoingType", 
			"OutgoingMailServer",
			"OutgoingUseSSL",
			"OutgoingPort",
			"IncomingType",
			"IncomingMailServer",
			"IncomingUseSSL",
			"IncomingPort")]
    [EmailAccount.CascadingDelete]
    public class EmailAccount : GalsanexPlatformObject<EmailAccount, tw_EmailAccount>, IFilterable {
        #region Base Properties

        [PrimaryKey]
		[NewValue(NewValue.SpecialValue.CurrentGuid)]
		[IsRequired]
		[NiceName("Email Account")]
        [Sortable]
        [DataField]
		[DoNotEncode]
        [Hidden]
		[Disabled]
        public Guid EmailAccountID { get; set; }

		[IsRequired]
		[NiceName("Title")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
        public string Title { get; set; }

		[NiceName("Outgoing Type")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(10)]
		[Searchable]
		[NewValue("")]
		[EmailServerAccessTypePickList]
        public string OutgoingType { get; set; }

		[IsRequired]
		[NiceName("Outgoing Mail Server")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("smtp.gmail.com")]
        public string OutgoingMailServer { get; set; }

		[NiceName("Outgoing UseSSL")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
        public bool OutgoingUseSSL { get; set; }

		/// <summary>
		/// A null value makes CreateOutgoingServer use port 25.
		/// </summary>
		[NiceName("Outgoing Port")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[NewValue(587)]
        public int? OutgoingPort { get; set; }

		[IsRequired]
		[NiceName("Incoming Type")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(10)]
		[Searchable]
		[NewValue("IMAP")]
		[EmailServerAccessTypePickList]
        public string IncomingType { get; set; }

		[IsRequired]
		[NiceName("Incoming Mail Server")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("imap.gmail.com")]
        public string IncomingMailServer { get; set; }

		[NiceName("Incoming UseSSL")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
        public bool IncomingUseSSL { get; set; }

		[NiceName("Incoming Port")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[NewValue(993)]
        public int? IncomingPort { get; set; }

		[IsRequired]
		[NiceName("Username")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("")]
        public string Username { get; set; }

		/// <summary>
		/// Once saved through Update this holds the SimpleAES text, and the length limit applies to
		/// that text.
		/// </summary>
		[IsRequired]
		[NiceName("Password")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NewValue("")]
        public string Password { get; set; }

		[IsRequired]
		[NiceName("From Email Address")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[StringLength(255)]
		[ValidEmailAddress]
		[Searchable]
		[NewValue("")]
        public string FromEmailAddress { get; set; }

		[NiceName("Display Name")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Searchable]
		[IsRequired]
		[StringLength(100)]
		[NewValue("")]
        public string DisplayName { get; set; }

		[IsRequired]
		[NiceName("Max Recipients")]
        [Sortable]
        [DataField]
		[NewValue(25)]
		[DoNotEncode]
        public int MaxRecipients { get; set; }

		/// <summary>
		/// A comma separated list, and every address in it gets a copy when NewMessage builds a
		/// message.
		/// </summary>
		[NiceName("BCC", "Provide an email address where you want to receive a copy of any email sent from this account (Note: feel free to use the same email address as you are using for this account. For example, if you are sending from info@yourschool.org and want to receive a copy at that address, enter info@yourschool.org address here.)")]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
        public string BccOnSend { get; set; }

		[IsRequired]
		[NiceName( "Created" )]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDatetime)]
	    [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime Created { get; set; }

		[NiceName( "Created By" )]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName( "Modified" )]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDatetime)]
	    [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        public DateTime Modified { get; set; }

		[NiceName( "Modified By" )]
        [Sortable]
        [DataField]
		[DoNotEncode]
		[Disabled]
        public Guid? ModifiedBy { get; set; }

		[NiceName("Email Signature")]   
        [Sortable]
        [DataField]
		[ForeignKey(typeof(EmailSignature), "Title", "EmailSignatureTitle", "Email Signature")]
		[DoNotEncode]
		[PicklistField(PicklistName=typeof(EmailSignature.EmailSignaturePickList), Mode = PicklistMode.List)]
		public Guid? EmailSignatureID { get; set; }


        #endregion //Base Properties

        #region Mirrored Properties

        #endregion //Mirrored Properties

        #region Constructors

		public EmailAccount()
            : base() {
        }

		public EmailAccount(tw_EmailAccount obj)
            : base(obj) {
        }

		public override DataContext GetDataContext() {
			// 36000 seconds is ten hours, and it applies to every command run through this
			// context.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

		/// <summary>
		/// Each read builds a new context, so every caller must dispose the one it gets, as the
		/// using blocks here do.
		/// </summary>
		protected static PlatformDataContext NewDataContext { 
			get {
				return new EmailAccount().GetDataContext() as PlatformDataContext; 
			} 
		} 
 
        /// <summary>
        /// Counts the records that match the given filter or condition ID, with its own context
        /// disposed before returning.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID) { 
            QueryModifier modifier = new QueryModifier(); 
            modifier.FilterID = FilterIDOrFilterConditionID; 

			using (var ctx = NewDataContext) { 
             
				var query = App.search_query(ctx, modifier); 
				var results = query.Apply(ctx, modifier); 

				int count = results.Count(); 
                return count; 
            } 
        } 

        #endregion //Constructors

		#region Methods

		public override int GetSystemClassId() {
			// This always throws, so anything that asks an EmailAccount for its system class id
			// fails.
			throw new Exception("The type EmailAccount does not have its SystemClassId set!");
		}

	    public override string SecurableName
	    {
	        get { return "EmailAccount"; }
	    }

		public class App : GalsanexCrudApplicationLogic<EmailAccount, tw_EmailAccount, Full, Guid, App> {
			/// <summary>
			/// Get a list of Email Accounts that a User ID is NOT linked to.
			/// </summary>
			/// <param name="UserID">The ID of the User to exclude</param>
			/// <param name="modifier">Any additional query modifier.</param>
			/// <returns></returns>
			public static PagedResult<Full> GetNotInUser(Guid UserID, QueryModifier modifier = null) {
				using (var ctx = NewDataContext) {
					var table = UserJoinEmailAccount.App.table(ctx);
					var query = search_query(ctx, modifier);
					// The user's account IDs form a subquery, so LINQ to SQL sends one statement
					// that excludes them.
					query = query.Where(a => !table.Where(b => b.UserID == UserID).Select(b => b.EmailAccountID).Contains(a.EmailAccountID));
					// Apply has to run the query before the using block disposes the context.
					return query.Apply(ctx, modifier);
				}
			}

			public static PagedResult<EmailAccount.Full> GetByEmailSignatureID(Guid EmailSignatureID, QueryModifier modifier = null)
			{
			    modifier = modifier ?? new QueryModifier();
				// The filter is added to the caller's modifier object itself, so reusing that
				// modifier carries the signature filter into later searches.
				modifier.AddColumnFilter(new ColumnFilter("EmailSignatureID", "System.Guid", EmailSignatureID.ToString()));
				return Search(modifier);
			}

			public static EmailAccount NewWithEmailSignatureID(Guid EmailSignatureID)
			{
				EmailAccount model = App.New(new ParameterDictionary().AddTo("EmailSignatureID", EmailSignatureID));
				return model;
			}
			
			/// <summary>
			/// Simpler interface in which the end-user does not have to worry about encryption of the password.
			/// It to check if Changes contains a password and if so, it will encrypt it for them.  
			/// </summary>
			/// <param name="PrimaryKeyID"></param>
			/// <param name="Changes"></param>
			/// <returns></returns>
			public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes) {
				// Callers pass the plain password. An empty or missing entry is removed so the
				// stored password survives an edit that leaves the field blank. Anything else is
				// encrypted before the base Update stores it. A null Changes skips both steps.
				var passwordRawEntry = Changes?.GetValueOr<string>("Password");
				if (string.IsNullOrEmpty(passwordRawEntry) && Changes != null && Changes.ContainsKey("Password"))
					Changes.Remove("Password"); //abscond with the value.  Don't save empty password.  

				if (!string.IsNullOrEmpty(passwordRawEntry)) {
					Changes["Password"] = new SimpleAES().EncryptToString(passwordRawEntry);
				}

				// Calls the base implementation by its full name because this static hides it with
				// new; calling App.Update here would resolve to this method and recurse.
				var dependencyResult = GalsanexCrudApplicationLogic<EmailAccount, tw_EmailAccount, Full, Guid, App>.Update(PrimaryKeyID, Changes);
				return dependencyResult; 
			}
			
			/// <summary>
			/// This method can be called by clients to set passwords for EmailAccounts that they can change.
			/// There are no other side effects (unlike Update, which is more complex. 
			/// Note that we use this because the normal Edit operation does not work with the type of control we have for readonly entry.
			/// </summary>
			/// <param name="EmailAccountID"></param>
			/// <param name="NewPassword"></param>
			/// <returns></returns>
			public ValidationResultCollection SetPasswordFromMyAccount(Guid EmailAccountID, string NewPassword) {
				var results = ValidationResultCollection.Success; 
				
				//Technically, we are checking for the proper Permission rights here.  Only use has the right to edit a given email account.  
				//Also, but setting UpdatePassword to true and ideally overriding the [AllowEmailPasswordChangeFromMyAccount], there are only the right user's that can set it.  
				bool userCanChangeMyOwn = CurrentUserCanChangePasswordOn(EmailAccountID); 
				// Without the change right, nothing is updated.
				if (!userCanChangeMyOwn) return results; 

				var changes = new ParameterDictionary();
				// The plain value is passed on because Update encrypts it. An empty NewPassword
				// leaves the stored password unchanged.
				changes["Password"] = NewPassword; 
				results += EmailAccount.App.Update(EmailAccountID, changes); 
				return results; 
			}

            /// <summary>
            /// Simple function to send a test email from my own email account.
            /// There are no other side effects (unlike Update, which is more complex. 
            /// </summary>
            /// <param name="EmailAccountID"></param>
            /// <returns></returns>
            public static ValidationResultCollection SendTestEmailFromMyAccount(Guid EmailAccountID)
            {
                var results = ValidationResultCollection.Success;

                //Technically, we are checking for the proper Permission rights here.  Only use has the right to edit a given email account.  
                //Also, but setting UpdatePassword to true and ideally overriding the [AllowEmailPasswordChangeFromMyAccount], there are only the right user's that can set it.  
                bool userCanChangeMyOwn = CurrentUserCanChangePasswordOn(EmailAccountID);
                // The password-change right also gates test sends.
                if (!userCanChangeMyOwn) return results;

                var account = EmailAccount.App.Get(EmailAccountID);
                // The test goes to the account's own FromEmailAddress, plus any BccOnSend
                // addresses that NewMessage adds.
                results += TestOutgoingConnection(EmailAccountID, account.FromEmailAddress);
                return results;
            }

            /// <summary>
            /// Set when a user can edit a password for this email account.
            /// This checks if the EmailAccount's security has the CreatePermission to allow the user to edit it.  
            /// </summary>
            /// <param name="EmailAccountID"></param>
            /// <returns></returns>
            public static bool CurrentUserCanChangePasswordOn(Guid EmailAccountID)
            {
                var results = ValidationResultCollection.Success;

				// No logged-in user and an unknown account both mean no right.
				if (PermissionHelper.CurrentUserID == null) return false; 
				var target = EmailAccount.App.Get(EmailAccountID); 
				if (target == null) return false; 

				bool canChange = false; 
				// The result is true only when the account appears among the current user's joins
				// that allow a password change.
				var items = UserJoinEmailAccount.App.GetCanChangePasswordForCurrentUser(); 
				foreach (var item in items) {
					if (item.EmailAccountID == EmailAccountID) {
						canChange = true; 
						break; 
					}
				}
                return canChange;
            }
			
			/// <summary>
			/// Returns the ID of the default Email Account for the currently logged-in User, if there is one. 
			/// </summary>
			/// <returns></returns>
			public static Guid? GetDefaultEmailAccountForCurrentUser() {
				// The result is null when nobody is logged in or the user has no default join.
				var id = PermissionHelper.CurrentUserID; 
				if (id != null) {
					var item = UserJoinEmailAccount.App.GetDefaultForUser(id.Value);
					if (item != null) return item.EmailAccountID;
				}
				return null;
			}
            
			public static ValidationResultCollection Copy(Guid EmailAccountID) {
                // An empty Guid is rejected before any lookup.
                ValidateParameter.EnsureGuidIsNotEmpty<EmailAccount>(EmailAccountID, "EmailAccountID", "Copy");
				var account = App.Get(EmailAccountID);
				if (account != null) {
					EmailAccount copy = new EmailAccount(); 
					copy.CopyProperties(account);
					// The copy carries the decrypted password when it is handed to Update.
					copy.Password = new SimpleAES().DecryptString(account.Password); //become decrypt.
					copy.EmailAccountID = Guid.NewGuid();
					// A title of "Office" becomes "Office - Copy". The fresh ID and UTC timestamps
					// make this a new record rather than an edit.
					copy.Title += " - Copy";
					copy.Created = DateTime.UtcNow;
					copy.Modified = DateTime.UtcNow;
					return App.Update(copy);
				}
				else return ValidationResultCollection.CreateException("The email account provided to Copy does not exist."); 
			}

			/// <summary>
			/// Create the full email address with display name, etc. used in the TestOutgoingConnection method.
			/// </summary>
			/// <param name="account"></param>
			/// <returns></returns>
			public static string CreateFullEmailAddress(EmailAccount account) {
				// A DisplayName of "Office" gives "Office <from-address>". An empty DisplayName
				// gives the bare address.
				return string.IsNullOrEmpty(account.DisplayName) ? account.FromEmailAddress : string.Format("{0} <{1}>", account.DisplayName, account.FromEmailAddress); 
			}

			/// <summary>
			/// Test the outgoing connection to the email server by sending a test email to the requested email address.  
			/// </summary>
			/// <param name="EmailAccountID"></param>
			/// <param name="TestEmailAddress"></param>
			/// <returns></returns>
			public static ValidationResultCollection TestOutgoingConnection(Guid EmailAccountID, string TestEmailAddress) {
                // Both checks run before the lookup, so an empty ID or address never reaches a
                // server.
                ValidateParameter.EnsureGuidIsNotEmpty<EmailAccount>(EmailAccountID, "EmailAccountID", "TestOutgoingConnection");
				ValidateParameter.EnsureStringExists<EmailAccount>(TestEmailAddress, "TestEmailAddress", "TestOutgoingConnection");

				var account = App.Get(EmailAccountID);
				if (account != null) {
					// Any failure, such as a refused login or an unreachable host, comes back as
					// an exception result carrying the exception's message instead of being
					// thrown.
					try {
						var server = CreateOutgoingServer(account); 
						var message = NewMessage(account, TestEmailAddress); 
						message.Body = "Test email from the "+ RebrandingConfig.SystemName +" system.";
						message.Subject = "Test Email from " + RebrandingConfig.SystemName;
						server.Send(message); 
						var results = ValidationResultCollection.Success; 
						results.Message = "The email was sent successfully!";
						return results;
					} catch (Exception ex) {
						return ValidationResultCollection.CreateException("The test email failed because: " + ex.Message);
					}
				}
				else return ValidationResultCollection.CreateException("The email account provided does not exist."); 
			}

			/// <summary>
			/// Send an email from a given email account and save it to the system as sent.  
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <param name="IsAutomated"></param>
			/// <param name="IsDistribution"></param>
			public static ValidationResultCollection SendEmailFrom(EmailAccount account, Email.Full email, bool IsAutomated, bool IsDistribution) {
				// This overload passes DoBccOnSend false, so the account's BccOnSend copies are
				// cleared and no extra BCC is added.
				return SendEmailFrom(account, email, false, null, IsAutomated, IsDistribution); 
			}

			/// <summary>
			/// If we aren't able to send an email from a user's own account, we should retry using the support Email account, but adjust the display fields, so that it appears as if from the user's outgoing account. 
			/// The support account is used for all automated emails (reporting, End-User generated, etc.).  
			/// There is a quota applied on each district's email account and these are limited.  
			/// If the quota is exceeded, outgoing emails from each district would start to fail, which we never want.  
			/// Instead, if we fail to send from their district email, we can simply send it from the support account.  
			/// We are going to send from that account using the Outgoing Type of SMTP.  
			/// The success or failure of this message is not of vital import to anyone.  More important is that we will still log the attempt
			/// against the sending client's account to see where the error was and convey the information to internal Client Services staff. 
			/// Only automated emails are retried.
			/// </summary>
			/// <param name="Account"></param>
			/// <param name="Failed"></param>
			/// <param name="ToAddresses"></param>
			/// <param name="ErrorMessage"></param>
			/// <param name="IsAutomated"></param>
			/// <param name="IsDistribution"></param>
			/// <returns></returns>
			public static ValidationResultCollection RetryUsingJalmeVoAccount(EmailAccount Account, MailMessage Failed, string ToAddresses, string ErrorMessage, bool IsAutomated, bool IsDistribution) {
				ValidationResultCollection results = ValidationResultCollection.Success;

				//Mass-mailings from districts are deemed too important to retry as Support.  The error would be sent by email if successful, so there is no additional notice needed. 
				//The user will get the error message alert on-screen when sending the message.  
				if (!IsAutomated) {

					// Manual sends are not resent through support. The user sees the original
					// error on screen.
					results.AddResult("", "Not Retrying as it is not an automated email"); 

					return results;
				}

				// The original name and address are kept here because the account fields are
				// overwritten next and the notices below quote them.
				string oldDisplayName = Account.DisplayName, oldFromAddress = Account.FromEmailAddress;

				// The passed account is changed in place to the support server and login, so the
				// caller's object no longer holds its own settings afterwards. OutgoingUseSSL is
				// kept from the failed account.
				Account.OutgoingMailServer = Emailing.EmailConfig.Server;
				Account.OutgoingPort = Emailing.EmailConfig.Port;
				Account.Username = Emailing.EmailConfig.Username;
				Account.Password = Emailing.EmailConfig.Password;
				Account.DisplayName = "JalmeVo Support";
				Account.EmailAccountID = Guid.Empty;
				Account.FromEmailAddress = "support@support.example";

				MailMessage retry = App.NewMessage(Account, ToAddresses);
				retry.Subject = Failed.Subject; 
				retry.IsBodyHtml = Failed.IsBodyHtml;

				//Attachments 
				foreach (Attachment a in Failed.Attachments) {
					// The same Attachment objects as in the failed message are added again.
					retry.Attachments.Add(a);
				}

				//Recipients 
				foreach (MailAddress bcc in Failed.Bcc) {
					retry.Bcc.Add(bcc); 
				}

				foreach (MailAddress address in Failed.CC) {
					retry.CC.Add(address); 
				}

				// For distribution mail the recipients themselves see the error notice above the
				// original body. Other mail keeps its body, and the warning goes to support in a
				// separate alert.
				if (IsDistribution) //Note: no need to warn about our own admin-related emails.
					retry.Body = string.Format("An error occured sending this email from the specified Outgoing Account {0}. Error: {1}. Please address this issue. <br/>{2}", oldDisplayName, ErrorMessage, Failed.Body);
				else 
					retry.Body = Failed.Body; 

				try {

					SmtpClient client = CreateOutgoingServer(Account);
					client.Send(retry);

					//Give yourself a notice of the issue.
					if (!IsDistribution) {
						// The alert is sent only after the retry went through. It goes to support
						// and to the failing From address, on the same client.
						MailMessage alertToSelf = App.NewMessage(Account, string.Format("support@support.example,{0}", oldFromAddress)); 
						alertToSelf.Subject = string.Format("Email Account Configuration Error {0}", ClientSettingBase<String, Galsanex.Platform.Application.ClientSettings.JalmeVoClientDomain>.GetValue());
						alertToSelf.Body = string.Format("Sending from Email Account {0} failed with the following error: {1}", oldFromAddress, ErrorMessage);
						client.Send(alertToSelf);
					}
				}
				catch (Exception ex) {
					// An exception from either the retry or the alert is added to the results, so
					// an alert failure is reported even when the retry was delivered.
					results.Add(ex); 
				}

				return results; 
			}

			/// <summary>
			/// Send an email from a given email account and save it to the system as sent.
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <returns></returns>
			public static ValidationResultCollection SendEmailFrom(EmailAccount account, Email.Full email, bool DoBccOnSend, string ExtraBcc, bool IsAutomated, bool IsDistribution) {

				// A null email is a caller error and throws rather than returning a result.
				if (email == null) throw new Exception("The email provided to SendEmailFrom is null!  This cannot be."); 
 
				// Double quotes in the recipient list become apostrophes before MailMessage parses
				// it.
				if (!string.IsNullOrEmpty(email.ToEmailAddresses)) email.ToEmailAddresses = email.ToEmailAddresses.Replace("\"", "'").Trim();

				// When a testing override address is configured, the message goes only to that
				// address through the support server, with "[TESTING] - " in front of the subject.
				// The passed account and email objects are changed in place.
				var emailOverride = Galsanex.Platform.Application.Emailing.EmailConfig.EmailOverride();
				if (!String.IsNullOrEmpty(emailOverride)) {
					email.ToEmailAddresses = emailOverride;
					account.OutgoingMailServer = Emailing.EmailConfig.Server;
					account.OutgoingPort = Emailing.EmailConfig.Port;
					account.Username = Emailing.EmailConfig.Username;
					account.Password = Emailing.EmailConfig.Password;
					account.DisplayName = "JalmeVo Support";
					account.EmailAccountID = Guid.Empty;
					account.FromEmailAddress = Emailing.EmailConfig.From;
					email.Subject = "[TESTING] - " + email.Subject; 
				}

				//Create the email message to send 
				MailMessage message = App.NewMessage(account, email.ToEmailAddresses); 
				// Without DoBccOnSend the account's BccOnSend copies are dropped. ExtraBcc is used
				// only when DoBccOnSend is set, as a comma separated list in which empty pieces
				// are skipped.
				if (!DoBccOnSend) message.Bcc.Clear();
				else if (!string.IsNullOrEmpty(ExtraBcc)) {
					var bccAddresses = ExtraBcc.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var address in bccAddresses) {
						message.Bcc.Add(new MailAddress(address));
					}
				}

				// This runs after the BCC step so the override address stays the only recipient,
				// whatever was added above.
				if (!String.IsNullOrEmpty(emailOverride)) {
					message.CC.Clear(); 
					message.Bcc.Clear();
				}

				// Body and subject are read after the override, so the "[TESTING] - " prefix goes
				// out with the message.
				message.Body		= email.Body; 
				message.IsBodyHtml	= email.IsHtml; 
				message.Subject		= email.Subject;

				if (email.AttachFiles != null) {
					foreach (Attachment attachment in email.AttachFiles) {
						message.Attachments.Add(attachment);
					}
				}

				ValidationResultCollection results = ValidationResultCollection.Success; 

				//Add the Sent Metadata to the email and save it to the system. 
				email.FromEmailAddress = CreateFullEmailAddress(account); 
				// Under the override the saved email is linked to no account, since the account ID
				// was set to Guid.Empty.
				if (!String.IsNullOrEmpty(emailOverride)) {
					email.EmailAccountID = null;
				} else {
					email.EmailAccountID = account.EmailAccountID;
				}

				try {
					//Attempt to send and save the email.  If we can't then save it to the system as a Draft so it can be resent later.  
					SmtpClient server = CreateOutgoingServer(account); 
					server.Send(message); 

					//Add the log of the email to the system.  Set the Sent date. 
					email.SentOn = DateTime.UtcNow; 

					//Add a listing of the attached documents on a new line.
					//If we move the attachments to another system (such as the DMS), we need to copy this code to accomodate that functionality. 
					//For now, we are storing attachments in the email, so no worries.  
					if (email.AttachFiles != null && email.AttachFiles.Count > 0) {
						// The attachment list is appended only to the saved copy, after the
						// message was sent with its body, so recipients never see it. Files
						// "a.pdf" and "b.docx" add the label and then "a.pdf, b.docx".
						var attachmentLabel = "<hr/><strong>Attached Documents</strong>:\n"; 
						var attachedDocuments = string.Join(", ", email.AttachFiles.Select(x => x.Name).ToArray());
						email.Body += "\n\n\n" + attachmentLabel +  attachedDocuments;
					}
				}
				catch (Exception ex) {
					var ErrorMessage = ex.Message;

                    // Only automated mail is actually resent through support. The retry also
                    // rewrites the account object to the support settings.
                    results = RetryUsingJalmeVoAccount(account, message, email.ToEmailAddresses, ErrorMessage, IsAutomated, IsDistribution); 
					// When the retry succeeds, the email is saved with SentOn unset and IsDraft as
					// it was.
					if (!results.WasSuccessful) {
						// A configuration error is rethrown instead of being saved as a draft.
						if (ex.InnerException is Emailing.EmailConfigException) throw ex; 

						//Provide additional assistance to users who probably have not enabled access for gmail
						var ext = ex as System.Net.Mail.SmtpException;
						// Any SmtpException replaces the message with the login help text,
						// whatever its cause.
						if (ext != null) {
                            ErrorMessage = @"The email server did not accept the login.  This is usually due to one of two things:<br/>
                                        <ul>
                                            <li>You have changed your email account password, but not updated it in "+RebrandingConfig.SystemName+@"</li>
                                            <li>You are using Gmail.com and have not turned on Access for Less Secure Apps</li>
                                        </ul>
                                        <p>
                                            <a target=""_blank"" href=""https://help.example/email-troubleshooting.html"">Click here to visit our Email troubleshooting page</a>
                                        </p>
                                        ";
						}

						results.Message = ErrorMessage;
						// The retry time is stamped and the email is kept as a draft so it can be
						// resent later.
						email.LastRetryOn = DateTime.UtcNow; //Reset the Last Retry on Date.
						results += ValidationResultCollection.CreateException(string.Format("Unable to send email:<br/>{0}", ErrorMessage));
						//There was an issue sending the email, so mark it as a draft. 
						//For now, it will not even go into your Sent Items folder.  Do it manually if desired.
						email.IsDraft = true; 
					}
				}

				// The email is saved whether or not sending worked. The success message is set
				// only when both the send and the save results are clean.
				results += Email.App.SaveWithMetaData(email);
				if (results.WasSuccessful)
					results.Message = "The email was sent successfully!";
				return results;
			}



			/// <summary>
			/// Send an email from a given email account and save it to the system as sent.  
			/// Creates Informational Join Records to join the provided list of informational parents to the email. 
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <param name="InformationalParents">List of informational parent records (which must have parent IDs and parent system class IDs to make Informational Joins.</param>
			/// <returns></returns>
			public static ValidationResultCollection SendEmailFrom(EmailAccount account, Email.Full email, List<ParameterDictionary> InformationalParents) {
				return SendEmailFrom(account, email, InformationalParents, false, null);
			}

			/// <summary>
			/// Send an email from a given email account and save it to the system as sent.  
			/// Creates Informational Join Records to join the provided list of informational parents to the email. 
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <param name="InformationalParents">List of informational parent records (which must have parent IDs and parent system class IDs to make Informational Joins.</param>
			/// <returns></returns>
			public static ValidationResultCollection SendEmailFrom(EmailAccount account, Email.Full email, List<ParameterDictionary> InformationalParents, bool DoBccOnSend, string ExtraBcc) {
				// These overloads never mark mail as automated or as distribution, so a failed
				// send here is not resent through support.
				var results =  SendEmailFrom(account, email, DoBccOnSend, ExtraBcc, false, false);
				// Joins are made only after a successful send, which has also saved the email and
				// given it an ID. The else branch also runs on success when InformationalParents
				// is null, so any warnings then get the recipient list appended.
				if (results.WasSuccessful && InformationalParents != null) {
					var joinResults = AttachInformationalJoinsToEmail(account, email, InformationalParents); 
					if (!joinResults.WasSuccessful) results.Message = "The email was sent but some informational joins could not be saved.";
				}
				else {
					//Add the recipient email to the error message.  (Normally left off by other similar methods...)
					foreach (var item in results.ExceptionsWarningsAndFatals)
						item.Message += " (" + email.ToEmailAddresses + ")"; 
				}
				return results;
			}

			/// <summary>
			/// Save an email from a given email account as a Draft without sending it.  
			/// Does not attach any informational parents to the email. 
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <returns></returns>
			public static ValidationResultCollection SaveDraftFor(EmailAccount account, Email.Full email) {

				// A null email throws here as well.
				if (email == null) throw new Exception("The email provided to SendEmailFrom is null!  This cannot be.");
				var results = ValidationResultCollection.Success;

				//Never send a draft with last retry or date populated. 
				email.SentOn = null; 
				// Both dates are cleared so the saved record reads as never sent.
				email.LastRetryOn = null; 

				//Add the Sent Metadata to the email and save it to the system. 
				email.FromEmailAddress = account.FromEmailAddress;
				// Drafts store the bare FromEmailAddress, not the display form that a sent email
				// gets.
				email.EmailAccountID = account.EmailAccountID;

				//This is a draft.  Save it. 
				results += Email.App.SaveWithMetaData(email);

				return results;
			}
			
			/// <summary>
			/// Send an email managed by the End User for certain purposes (such as desire to send an invitation, etc.).  
			/// Note that this method does not create an informational join. 
            /// Note that the 'IsAutomated' flag determines whether a FallbackRetryEmailAccount will be used if review to send it fails!
			/// </summary>
			/// <param name="ParentID"></param>
			/// <param name="ParentSystemClassID"></param>
			/// <param name="to_email"></param>
			/// <param name="subject"></param>
			/// <param name="body"></param>
			/// <returns></returns>
			public static ValidationResultCollection SendEndUserManagedEmail(Guid ParentID, int ParentSystemClassID, string to_email, string subject, string body, bool IsAutomated, bool IsDistribution, bool is_development_email = false) {

				// An empty recipient means there is nothing to do, and Success is returned. An
				// empty subject or body is an error.
				if (String.IsNullOrEmpty(to_email))
					return ValidationResultCollection.Success;
				else if (String.IsNullOrEmpty(subject))
					return ValidationResultCollection.CreateException("Please provide a subject to SendEndUserManagedEmail!");
				else if (String.IsNullOrEmpty(body))
					return ValidationResultCollection.CreateException("Please provide an email body to SendEndUserManagedEmail!");

				//Instantiate an email account that will be used to send the email to the user. 
				EmailAccount account = null;

				// The donation account replaces the notification account only for development
				// emails, and only when that setting has a value.
				var accountID = ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID>.GetValue();
				//Override in the case of Donation-related notifications.  The setting does not have to be configured unless we want to send a different email (like for Donations).  
				if (is_development_email && ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.EndUserDonationNotificationEmailAccountID>.GetValue().HasValue)
					accountID = ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.EndUserDonationNotificationEmailAccountID>.GetValue();

				if (accountID.HasValue)
					account = EmailAccount.App.Get(accountID.Value);

				// A missing setting or a deleted account throws instead of returning a result.
				if (account == null)
					throw new Exception("The email account specified as the End User Notification Email Account does not exist!  Please set a new one in Client Settings.");
	
				Email.Full email = new Email.Full(Email.App.NewWithEmailAccountID(account.EmailAccountID));
				email.ParentID = ParentID;
				email.ParentSystemClassID = ParentSystemClassID;
				email.Subject = subject;
				email.Body = body;
				email.IsHtml = true;
				email.IsDraft = false;
				email.ToEmailAddresses = to_email;

				//This is always replaced when sending, but might as well keep it clean.
				string fullAddress = account.FromEmailAddress;
				if (!string.IsNullOrEmpty(account.DisplayName))
					fullAddress = string.Format("{0} <{1}>", account.DisplayName, account.FromEmailAddress);
				email.FromEmailAddress = fullAddress;

				// This goes through the overload with DoBccOnSend false, so the account's
				// BccOnSend is not copied.
				return App.SendEmailFrom(account, email, IsAutomated, IsDistribution); 
			}

            /// <summary>
            /// Send a general purpose email for end-user operations (uses settings configured in ClientSettings).
            /// Unlike the dedicated method, 'SendEndUserManagedEmail', this does NOT save the email to the Email Manager.
            /// </summary>
            /// <param name="to_email"></param>
            /// <param name="subject"></param>
            /// <param name="body"></param>
            /// <param name="is_html"></param>
            /// <param name="DescribeForSystemLog">Describe what the end user did to result in the emial being sent.  This will be entered into the SystemLog.</param>
			/// <param name="IsAutomated"></param>
			/// <param name="IsDistribution"></param>
            /// <returns></returns>
			public static ValidationResultCollection SendEndUserEmail(string to_email, string subject, string body, bool is_html, string DescribeForSystemLog, bool IsAutomated, bool IsDistribution)
            {
				// Unlike SendEndUserManagedEmail, an empty recipient is an error here.
				if (string.IsNullOrEmpty(to_email))
					return ValidationResultCollection.CreateException("Please provide a to-email to SendEndUserEmail!");
                else if (string.IsNullOrEmpty(subject))
                    return ValidationResultCollection.CreateException("Please provide a subject to SendEndUserEmail!");
                else if (string.IsNullOrEmpty(body))
                    return ValidationResultCollection.CreateException("Please provide an email body to SendEndUserEmail!");

                //Instantiate an email account that will be used to send the email to the user. 
                EmailAccount account = null;

                var accountID = ClientSettingBase<Guid?, Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID>.GetValue();

                if (accountID.HasValue)
                    account = EmailAccount.App.Get(accountID.Value);

                if (account == null)
                    throw new Exception("The email account specified as the End User Notification Email Account does not exist!  Please set a new one in Client Settings.");
            
				string fullAddress = account.FromEmailAddress;
				if (!string.IsNullOrEmpty(account.DisplayName))
					fullAddress = string.Format("{0} <{1}>", account.DisplayName, account.FromEmailAddress);

				//Attempt to send the email.  This will send a retry command if there is a failure (if necessary). 
				//Check if we need to override this email (for the purposes of QA only, provided that the TestingOverrideEmailTo Setting is populated with a valid email address).
				var emailOverride = Galsanex.Platform.Application.Emailing.EmailConfig.EmailOverride();
				// This is the same testing override as in SendEmailFrom. The account object is
				// changed in place, and the From becomes the bare support address.
				if (!String.IsNullOrEmpty(emailOverride)) {
					//Email Override Active. Set configuration properties to that of the support account. 
					to_email = emailOverride;
					account.OutgoingMailServer = Emailing.EmailConfig.Server;
					account.OutgoingPort = Emailing.EmailConfig.Port;
					account.Username = Emailing.EmailConfig.Username;
					account.Password = Emailing.EmailConfig.Password;
					account.DisplayName = "JalmeVo Support";
					account.EmailAccountID = Guid.Empty;
					account.FromEmailAddress = Emailing.EmailConfig.From;
					fullAddress = Emailing.EmailConfig.From;
					subject = "[TESTING] - " + subject;
				}
				// The message is built directly rather than through NewMessage, so the account's
				// BccOnSend is never added.
				MailMessage message = new MailMessage(fullAddress, to_email);
				message.Subject = subject;
				message.IsBodyHtml = is_html;
				message.Body = body;

				try {
					//Send the message. No need to save it to the Email Manager (which is there for tracking user-generated emails).
					SmtpClient client = CreateOutgoingServer(account);
					client.Send(message);
				}
				catch (Exception ex) {
					// A failure is handed to the support retry, which resends only automated mail.
					// Nothing is saved to the Email Manager either way.
					var ErrorMessage = ex.Message;
					//For now, do not save the email if it has failed. 
					var results = RetryUsingJalmeVoAccount(account, message, to_email, ErrorMessage, IsAutomated, IsDistribution);
				}

				//Log the Email was sent, NOT that the account.
				SystemLog.App.Quick(DescribeForSystemLog, null);

				return ValidationResultCollection.Success;
            }

			/// <summary>
			/// Save an email from a given email account as a Draft without sending it.  
			/// Note: Joins informational parents in draft emails has not yet been implemented.  The effort was going to be too costly for the one request to do so.   We capture the email but not the joins.  
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <param name="InformationalParents"></param>
			/// <returns></returns>
			public static ValidationResultCollection SaveDraftFor(EmailAccount account, Email.Full email, List<ParameterDictionary> InformationalParents) {
				// Joins are attached only after the draft saved, so the email has its ID.
				var results =  SaveDraftFor(account, email);
				if (results.WasSuccessful && InformationalParents != null) {
					var joinResults = AttachInformationalJoinsToEmail(account, email, InformationalParents);
					if (!joinResults.WasSuccessful) results.Message = "The email was saved but some informational joins could not be saved.";
				}
				return results;
			}

			/// <summary>
			/// Create informational joins between the provided email and the list of informational parents (left objects). 
			/// </summary>
			/// <param name="account"></param>
			/// <param name="email"></param>
			/// <param name="InformationalParents"></param>
			/// <returns></returns>
			private static ValidationResultCollection AttachInformationalJoinsToEmail(EmailAccount account, Email.Full email, List<ParameterDictionary> InformationalParents) {
				ValidationResultCollection results = ValidationResultCollection.Success;
				if (email != null && InformationalParents != null) {
					// Existing joins are loaded once before the loop. A parent counts as already
					// joined when its ID matches a join's LeftObjectID, whatever its class.
					var existingJoins = InformationalJoin.App.GetListForRightObject(email.EmailID);
					foreach (var item in InformationalParents) {
						Guid? ParentID = item.GetValueOr<Guid?>("ParentID", null); 
						int ParentSystemClassID = item.GetValueOr<int>("ParentSystemClassID", 0);
						// Entries without a ParentID, or with a class ID of 0, are skipped without
						// a result.
						if (ParentID != null && ParentSystemClassID != 0) {
							//Check if this join already exists :-)
							bool joinExists = false;
							foreach (var join in existingJoins) {
								if (join.LeftObjectID == ParentID) {
									joinExists = true;
									break; 
								}
							}

							if (!joinExists) {
								//Create an Informational join between the ParentID and the email. 
								var join = InformationalJoin.App.New();
								join.LeftObjectID = ParentID.Value;
								join.LeftSystemClassID = ParentSystemClassID;
								join.RightObjectID = email.EmailID;
								// The right side of the join is the email's own system class id.
								join.RightSystemClassID = email.GetSystemClassId();
								join.Note = "Email";
								results += InformationalJoin.App.Update(join);
							}
						}				
					}
				}
				return results; 
			}

			private static NetworkCredential CreateCredentials(EmailAccount account) {
				if (account == null) throw new Exception("Cannot create credentials for a null Email Account!"); 
				// When decryption throws, the stored value is used as it is, so a password kept in
				// plain text still authenticates while an encrypted one is decrypted first.
				var PasswordDecrypted = account.Password;
				//Don't run the decryption if it is probable/possible that the current Password is not yet encoded (converted in the next version).
				try {
					PasswordDecrypted = new SimpleAES().DecryptString(account.Password);
				}
				catch { }
				return new NetworkCredential {
					UserName = account.Username,
					Password = PasswordDecrypted
				};
			}

			/// <summary>
			/// A null OutgoingPort falls back to 25. New accounts start at 587 with SSL on.
			/// </summary>
			public static SmtpClient CreateOutgoingServer(EmailAccount account) {
				var server = new SmtpClient {
					Credentials = CreateCredentials(account),
					Host		= account.OutgoingMailServer,
					Port		= account.OutgoingPort ?? 25,
					EnableSsl	= account.OutgoingUseSSL
				};
				return server; 
			}

			private static SmtpClient CreateIncomingServer(EmailAccount account) {
				if (account == null) throw new Exception("Unable to create an incoming server for a null Email Account!");
				var server = new SmtpClient {
					Credentials = CreateCredentials(account),
					Host = account.IncomingMailServer,
					Port = account.IncomingPort ?? 25,
					EnableSsl = account.IncomingUseSSL
				};
				return server; 
			}

			private static MailMessage NewMessage(EmailAccount account, string to) {
				if (account == null) throw new Exception("Unable to create a new message for a null Email Account!");
				string fullAddress = account.FromEmailAddress;
				if (!string.IsNullOrEmpty(account.DisplayName))
					fullAddress = string.Format("{0} <{1}>", account.DisplayName, account.FromEmailAddress);

				// MailMessage reads "to" as a comma separated list and throws when it is null or
				// empty.
				MailMessage message = new MailMessage(fullAddress, to);

				// BccOnSend is comma separated and each piece is trimmed, so "one, two" gives two
				// BCC copies.
				if (!string.IsNullOrEmpty(account.BccOnSend)) {
					var addresses = account.BccOnSend.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var a in addresses) {
						message.Bcc.Add(a.Trim()); 
					}
				}

				return message; 
			}

		}

		#endregion //Methods

		#region Support Models

		public class SystemFilters {
			public SystemFilters() {
			}

		}


		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
			


            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var v = ValidationResultCollection.Success;
                var eml = to_delete as EmailAccount;

                // Anything that is not an EmailAccount is let through unchanged.
                if (eml == null)
                    return v;

                // Disposing the scope without Complete rolls it back, so join deletes made under
                // Confirmed are undone when the delete is refused below.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string confirm = "";

					//Handle Confirmations
					int count = 0;  

					//UserJoinEmailAccount
					var j1 = UserJoinEmailAccount.App.GetByEmailAccountID(eml.EmailAccountID, null);
					if (j1 != null && j1.TotalRecords > 0) {
						// A confirmed delete removes the user joins. An unconfirmed one only
						// counts them for the prompt.
						if (Confirmed) {
							foreach (var rec in j1) v += UserJoinEmailAccount.App.Delete(rec.UserJoinEmailAccountID, true); 
						}
						else {
							count = j1.TotalRecords.GetValueOrDefault();
							if (count > 0)
								confirm += string.Format("<b>{0}</b> User Join Email Accounts will also be deleted.<br/>", count);
						}
					}

					//Email 
					var l1 = Email.App.GetByEmailAccountID(eml.EmailAccountID, null); 
					// Emails that use the account block the delete whether or not it is confirmed.
					// The user joins above are handled first.
					if (l1 != null && l1.TotalRecords > 0) {
						v += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Emails are using this Email Accounts for Email Account", l1.TotalRecords));
					}

					// The prompt is added only when nothing blocks the delete.
					if (!string.IsNullOrEmpty(confirm) && v.WasSuccessful)
						v.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							Message = "Are you sure you want to delete this record?<br/><br/>" + confirm
						});


					if (v.WasSuccessful)
                        ts.Complete();

                    return v;
                }
            }

        }


        [XmlTypeAttribute("EmailAccountFull", Namespace = XmlSchemaPath.SchemaNamespace + "EmailAccountFull")]
		public class Full : EmailAccount, IExtend<EmailAccount, EmailAccount.Full> {
			public Full() {
			}

			public Full(object obj) {
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args) {
				ApplicationCommon.Apply(this, args);
			}

			#region Mirrored Properties

				/// <summary>
				/// The ForeignKey attribute on EmailSignatureID names this field for the
				/// signature's Title.
				/// </summary>
				[DataField]
				[NiceName( "Email Signature" )]
				public string EmailSignatureTitle { get; set; }			

			#endregion

		}

        #region PickLists

        public class EmailAccountPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
				Guid? CurrentUser = PermissionHelper.CurrentUserID;
				// With no logged-in user the result is null rather than an empty list.
				if (CurrentUser == null) return null; 
                var items = new List<PickListItem>();

				//If the CurrentUser is a system Admin, Show ALL Email Accounts to them. 
                if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    // Admins see every account, with titles in italics and no read-only marks.
                    var results = App.Search(null);
                    if (results != null && results.Count > 0)
                    {
                        foreach (var item in results.OrderBy(x => x.Title))
                            items.Add(new PickListItem("<em>" + item.Title + "</em>", item.EmailAccountID.ToString()));
                    }
                }
                else
                {
				//Only Return Valid Accounts (not readonly in any way)
                    var results = UserJoinEmailAccount.App.GetByUserID(CurrentUser.Value, null);
                    if (results != null && results.Count > 0)
                    {
                        // Other users see only the accounts joined to them, with read-only ones
                        // marked.
                        foreach (var item in results.OrderBy(x => x.EmailAccountTitle))
                            items.Add(new PickListItem(item.EmailAccountTitle + (item.ReadOnly ? " (Read Only)" : ""), item.EmailAccountID.ToString()));
                    }
                }

				if (items.Count == 0) {
					// The placeholder has a null value, so the list is never empty for a logged-in
					// user but then offers no account ID.
					items.Add(new PickListItem("Sorry, but your User is not tied to any non-Readonly Email Accounts so you cannot send emails.", null)); 
				}

                return items;
            }


            public override List<Type> OperatingOnTypes
            {
                get
                {
                    List<Type> types = new List<Type>();
                    types.Add(typeof(EmailAccount));
                    types.Add(typeof(UserJoinEmailAccount));
                    return types;
                }
                set
                {
                    base.OperatingOnTypes = value;
                }
            }

            public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
            {
                config.Mode = PicklistMode.List;
                return config;
            }

            public override Type FinderType
            {
                get
                {
                    return null;
                }
            }
        }

        #endregion


        #endregion //Support Models

    }
}
