/*
 * Manages one-time signup codes that link a person record to a login user that does not exist yet,
 * from sending a code to redeeming it. App.GenerateCodesAndSendFor creates a code for each person
 * who has a usable address. It builds a templated HTML mail whose link carries the code's ID, then
 * saves the code and sends the mail inside one transaction. Before signup, GetUnused rejects codes
 * that are redeemed or expired. CreateWithID then checks the input, creates the membership user
 * and the platform User row, and stamps RedeemedOn and UserID on the code. Before any of this,
 * GetCandidates and its guardian and student variants sort person IDs for the sending form.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Linq;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Platform;
using Galsanex.Common;
using Data = Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Common.Excel;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[CascadingDelete]
	public partial class PersonUserCode : GalsanexPlatformObject<PersonUserCode,Galsanex.Platform.Application.Data.tw_PersonUserCode>
	{
		#region Properties

		/// <summary>
		/// Set to a new Guid on creation. The mailed signup link carries this same ID as its id
		/// value, and CreateWithID and GetUnused look the code up by it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Person User Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden()]
		[Disabled()]
		public Guid PersonUserCodeID {get;set;}

		[PicklistField(PicklistName=typeof(Person.PersonPickList),Mode=PicklistMode.ReferenceField)]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid PersonID {get;set;}

		/// <summary>
		/// Stays empty until the code is redeemed, when CreateWithID fills in the new user's ID.
		/// GetUnused treats a redeemed code as taken only when this is also set.
		/// </summary>
		[PicklistField(PicklistName=typeof(User.UserPickList),Mode=PicklistMode.ReferenceField)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? UserID {get;set;}

		/// <summary>
		/// Holds the text from GenerateUserCode. The signup flow here looks codes up by
		/// PersonUserCodeID, not by this text, while the pick list uses it as the item title.
		/// </summary>
		[IsRequired]
		[NiceName("User Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public string UserCode {get;set;}

		/// <summary>
		/// Null means the code is unused. CreateWithID sets it to UtcNow when the code is redeemed
		/// and refuses any code where it already has a value.
		/// </summary>
		[NiceName("Redeemed On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? RedeemedOn {get;set;}

		/// <summary>
		/// Compared against DateTime.UtcNow, so it has to hold UTC. GenerateCodesAndSendFor sets it
		/// to the current time plus the configured number of months.
		/// </summary>
		[IsRequired]
		[NiceName("Expiration")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime Expiration {get;set;}

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public DateTime Created {get;set;}

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy {get;set;}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.LocalDateAndTimeLongSeconds)]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public DateTime Modified {get;set;}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy {get;set;}

		#endregion

		#region Constructors
		
		public PersonUserCode() : base() {}

		public PersonUserCode(Data.tw_PersonUserCode obj) : base(obj) {}

		#endregion

		#region Methods
		
		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours.
			return new Data.PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000};
		}

		protected static Data.PlatformDataContext NewDataContext
		{
			get {
				// Each read builds a fresh context from a throwaway instance's connection string.
				// The caller owns that context and has to dispose it.
				return new PersonUserCode().GetDataContext() as Data.PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			return 9;
		}

		public override string SecurableName
		{
			get {return "PersonUserCode";}
		}
		
		#endregion

		public partial class App : GalsanexCrudApplicationLogic <PersonUserCode, Data.tw_PersonUserCode, PersonUserCode.Full, Guid, App>
		{
			/// <summary>
			/// Appended after IntroText when the intro has no {{SignupLink}} marker of its own, so
			/// every mail still carries the link.
			/// </summary>
			private const string _EMAIL_TEXT = 
			@"Link to signup: {{SignupLink}}<br/><br/>";

			public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// The caller's modifier is changed in place, so a reused modifier keeps this
				// filter. GetByPersonID does the same with PersonID.
				modifier.AddColumnFilter(new ColumnFilter("UserID", "System.Guid", UserID.ToString()));

				return Search(modifier);
			}

			public static PersonUserCode NewWithUserID(Guid UserID)
			{
				// Only UserID is preset here; the other fields take whatever defaults New applies.
				PersonUserCode newPersonUserCode = New(new ParameterDictionary().AddTo("UserID", UserID));
				
				return newPersonUserCode;
			}
			
			public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

				return Search(modifier);
			}

			public static PersonUserCode NewWithPersonID(Guid PersonID)
			{
				PersonUserCode newPersonUserCode = New(new ParameterDictionary().AddTo("PersonID", PersonID));
				
				return newPersonUserCode;
			}

			/// <summary>
			/// Redeems the signup code by creating a user associated with the person,
			/// then signs the user in and sends the signup alerts.
			/// </summary>
			/// <param name="PersonUserCodeID"></param>
			/// <param name="Username"></param>
			/// <param name="Password"></param>
			/// <param name="Password2"></param>
			/// <param name="ProviderName"></param>
			/// <returns></returns>
			public static ValidationResultCollection CreateWithID(Guid PersonUserCodeID, string Username, string Password, string Password2, string ProviderName)
			{
				string username_error = "";

				var results = ValidationResultCollection.Success;

				// The code update and the User row created below run in one read-committed scope.
				// They are committed only when denyScope.Complete runs after full success, so any
				// earlier return or failure rolls them back.
				using (TransactionScope denyScope = TransactionHelper.NewReadCommitted()) {

					if (string.IsNullOrEmpty(Username))
						results += ValidationResult.InvalidField("Username", "Username is required.");

					if (string.IsNullOrEmpty(Password))
						results += ValidationResult.InvalidField("Password", "Password is required.");

					if (string.IsNullOrEmpty(Password2))
						results += ValidationResult.InvalidField("Password2", "Please re-enter your password a second time.");

					// Stops early when a field is missing, so an empty password never reaches the
					// comparison or the membership calls below.
					if (!results.WasSuccessful)
						return results;

					var pusc = Get(PersonUserCodeID);

					if (pusc == null)
					{
						results.AddResult("", "This usercode does not exist.");
						return results;
					}

					// Expired and already-redeemed codes add an error but do not return. The
					// person lookup still runs, and the WasSuccessful check further down then
					// skips creating the user.
					if (pusc.Expiration < DateTime.UtcNow)
					{
						results.AddResult("", "This user signup ID has expired.");
					}

					if (pusc.RedeemedOn.HasValue)
					{
						results.AddResult("", "The user signup ID has already been redeemed and cannot be used again.");
					}

					// Step 1. Get the person record.
					var person = Person.App.Get(pusc.PersonID);

					if (person == null)
					{
						results.AddResult("", "Could not find the person record tied to this signup code.");
						return results;
					}


					// Get the firstname/lastname/emailaddress from the person record.
					string firstname = person.Firstname;
					string lastname = person.Lastname;
					string emailaddress = "";

					// Takes the address flagged Default, or the first listed address when none is
					// flagged.
					var email_addrs = EmailAddress.App.GetByParentID(person.PersonID, null);
					if (email_addrs != null && email_addrs.Count > 0)
					{
						var emailaddr = email_addrs.Where(x => x.Default).FirstOrDefault();
						if (emailaddr != null)
							emailaddress = emailaddr.Email;
						else
							emailaddress = email_addrs.First().Email;
					}

					if (Password != Password2)
					{
						results += new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Critical,
							Message = "The passwords entered do not match!",
							PropertyCode = "Password",
						};
					}

					if (results.WasSuccessful)
					{
						MembershipCreateStatus status = MembershipCreateStatus.Success;

						// Check username
						// only allow certain characters
						if (!String.IsNullOrEmpty(Username))
						{
							var other_valid = new List<char> { '-', '.', '_', '@' };

							// Collects every character that is not a letter, a digit or one of - .
							// _ @, joined by spaces. For "a+b#c" the result is "+ #", and the
							// error shows those two characters.
							var invalid = string.Join(" ", Username.Where(c => !Char.IsLetter(c) && !Char.IsDigit(c) && !other_valid.Contains(c)));
							if (!string.IsNullOrEmpty(invalid))
							{
								username_error = string.Format("Not allowed in JalmeVo Usernames: <code>{0}</code>.", invalid);

								results.AddResult("",
										 username_error +
										 " Usernames may only contain alphanumeric characters or <code>- . @ _</code>");
							}
						}

						if (results.WasSuccessful)
						{
							// Create user in ASP.NET DB.
							MembershipUser up_user = Membership.CreateUser(Username, Password, Email.App.CreateDummyEmailAddress(), null, null, true, out status);

							if (status != MembershipCreateStatus.Success)
							{
								string msg = Enum.GetName(typeof(MembershipCreateStatus), status);

								// For InvalidPassword the message is replaced only when length is
								// the cause. With a minimum of 8 and a 5-character password it
								// reads "at least 8 characters long, but it's only 5"; any other
								// cause keeps the enum name.
								if (status == MembershipCreateStatus.InvalidPassword)
								{
									// Get the .NET password requirements.
									if (Password.Length < Membership.MinRequiredPasswordLength)
										msg = String.Format("Password must be at least {0} characters long, but it's only {1} characters long.", Membership.MinRequiredPasswordLength, Password.Length);
								}

								results += new ValidationResult
								{
									ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Critical,
									Message = "Could not create a user: " + msg,
								};

								return results;
							}

							// If it was successful, let's then save everything else.


							// Now create the TW_USER record to map everything else.
							// First search to see if a user with this ASP.NET guid already exists.
							// It is possible that a user row exists in the ASP.NET db but not in the default db.
							Guid newUserID = (Guid)up_user.ProviderUserKey;
							// ProviderUserKey is cast to Guid, so the membership provider has to
							// key users by Guid. The platform User row reuses that key as its
							// UserID.
							var pl_user = User.App.Get(newUserID);

							// If a User row with this key already exists, it is reused as is and
							// its PersonID is left unchanged.
							if (pl_user == null)
							{
								pl_user = User.App.New();
								pl_user.UserID = newUserID;
								pl_user.Active = true;
								pl_user.UserName = Username;
								pl_user.PersonID = person.PersonID;

								results += User.App.Update(pl_user);
							}

							if (results.WasSuccessful)
							{
								pusc.RedeemedOn = DateTime.UtcNow;
								pusc.UserID = pl_user.UserID;
								results += Update(pusc);
							}
						}


						if (results.WasSuccessful)
						{
							// The scope commits before the auth cookie is set. The false argument
							// makes the cookie non-persistent, so it lasts only for the browser
							// session.
							denyScope.Complete();

							////////////////////////
							// Login the user
							FormsAuthentication.SetAuthCookie(Username, false);
						}

					}
				
				}

				if (results.WasSuccessful)
				{
					// Runs after the scope has been disposed, so alerts go out only for a
					// redemption that succeeded and was committed.
					UserSignupAlert.SendAlerts(Username, ProviderName);
				}

				return results;
			}

			/// <summary>
			/// Returns null for an unknown ID instead of throwing. It throws
			/// UserSignupAlreadyRedeemedException, with the membership user name when one is found,
			/// only when both RedeemedOn and UserID are set. It throws UserSignupExpiredException
			/// once Expiration has passed in UTC.
			/// </summary>
			public static PersonUserCode GetUnused(Guid PersonUserCodeID)
			{
				var pusc = Get(PersonUserCodeID);
				if (pusc != null)
				{
					/// See if it's redeemed already.
					if (pusc.RedeemedOn.HasValue)
					{
						if (pusc.UserID.HasValue)
						{
							var user = pusc.UserID.HasValue ? Membership.GetUser(pusc.UserID) : null;
							throw new UserSignupAlreadyRedeemedException(user == null ? null : user.UserName);
						}
					}

					if (pusc.Expiration < DateTime.UtcNow)
					{
						throw new UserSignupExpiredException();
					}
				}

				return pusc;
			}

			public static ValidationResultCollection GenerateCodesAndSendFor(List<Guid> PersonIDs, Guid EmailAccountID, string Subject, string IntroText, bool PreviewOnly, bool UseLeadsRedirect)
			{
				// A six-argument call binds to this overload rather than the one with optional
				// parameters. It forwards with OverrideEmail set to null, so each person's default
				// address is used, and PreviewOnly becomes simulate.
				return GenerateCodesAndSendFor(PersonIDs, EmailAccountID, Subject, IntroText, PreviewOnly, UseLeadsRedirect, null);
			}

			/// <summary>
			/// Generates a user logon code from a new reference number.
			/// </summary>
			/// <returns></returns>
			public static string GenerateUserCode()
			{
				// The result comes straight from GenerateReferenceNumber; nothing here checks it
				// against existing codes.
				return TicketOffice.GenerateReferenceNumber();
			}

			/// <summary>
			/// A typed class whose members have the same names as the anonymous object that
			/// GetCandidates returns.
			/// </summary>
			public class Candidates
			{
				public List<Candidate> GenerateFor { get; set; }

				public List<Candidate> HasNoEmail { get; set; }

				public List<Candidate> AlreadyHas { get; set; }

				public int HitCount { get; set; }
			}

			/// <summary>
			/// One person entry, holding the name fields, the user name and the default-address
			/// title.
			/// </summary>
			public class Candidate
			{
				public Guid PersonID { get; set; }
				public string UserName { get; set; }
				public string Firstname { get; set; }
				public string Lastname { get; set; }
				public string DefaultEmailAddressTitle { get; set; }
			}

			/// <summary>
			/// Gives each person a new signup code, good for the configured number of months, and
			/// e-mails them IntroText, its markers filled, with the signup link from EmailAccountID (to OverrideEmail
			/// when given, else the person's default address; persons with neither are skipped).
			/// With simulate nothing is saved or sent and Data holds the List&lt;Email.Full&gt;.
			/// </summary>
			public static ValidationResultCollection GenerateCodesAndSendFor(List<Guid> PersonIDs, Guid EmailAccountID, string Subject, string IntroText, bool simulate = false, bool UseLeadsRedirect = false, string OverrideEmail = null)
			{
				var vrc = ValidationResultCollection.Success;
				var account = EmailAccount.App.Get(EmailAccountID);
				// A missing account stops the call before any code is created.
				if (account == null)
					return ValidationResultCollection.CreateException("The email account indicated does not exist!");
				var emails = new List<Email.Full>();
				// The Person class ID, passed with PersonID so that each mail is tied to its
				// person record.
				int person_scid = new Person().GetSystemClassId();
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					foreach (var PersonID in PersonIDs)
					{
						var person = Person.App.GetFull(PersonID);
						// An OverrideEmail sends every mail to that one address, and it also lets
						// through persons who have no record or no default address. Without an
						// override, those persons are skipped silently.
						var to = OverrideEmail ?? (person != null ? person.DefaultEmailAddressTitle : null);
						if (string.IsNullOrEmpty(to)) continue;

						var code = NewWithPersonID(PersonID);
						code.UserCode = GenerateUserCode();
						// With the setting at 3, a code created now expires three months later in
						// UTC.
						code.Expiration = DateTime.UtcNow.AddMonths(ClientSettings.SignupInvitationExpirationInMonths.GetValue());
						// With base URL U, the link is "U?id=<PersonUserCodeID>", plus
						// "&isLeads=true" when UseLeadsRedirect is set. The ID is the code's ID,
						// which is already assigned before the code is saved.
						var link = string.Format("{0}?id={1}{2}", ClientSettings.SignupWithCodeUrl.GetValue(), code.PersonUserCodeID, UseLeadsRedirect ? "&isLeads=true" : "");

						// The form's Available Email Markers, each the person's own value; the signup link
						// follows an intro that does not place it.
						var values = new Full { EmailAddress = to };
						if (person != null)
						{
							// Phone numbers come from the export row. When the export search
							// returns nothing, the plain person object is used instead.
							var export = Person.App.SearchExport(new List<Guid> { PersonID }, null, null, null, null).PagedData.FirstOrDefault() ?? person;
							var mails = EmailAddress.App.GetByParentID(PersonID).PagedData ?? new List<EmailAddress.Full>();
							values.Firstname = person.Firstname;
							values.Lastname = person.Lastname;
							values.Address = person.DefaultAddressTitle;
							values.HomePhoneNumber = export.HomePhoneNumber;
							values.WorkPhoneNumber = export.WorkPhoneNumber;
							values.CellPhoneNumber = export.CellPhoneNumber;
							// The work and home addresses are the first whose type title contains
							// "Work" or "Home" (the match is case-sensitive), or null when none
							// matches.
							values.WorkEmailAddress = mails.Where(x => (x.EmailTypeTitle ?? "").Contains("Work")).Select(x => x.Email).FirstOrDefault();
							values.HomeEmailAddress = mails.Where(x => (x.EmailTypeTitle ?? "").Contains("Home")).Select(x => x.Email).FirstOrDefault();
						}
						Func<string, string> anchor = url => string.Format("<a href=\"{0}\">{0}</a>", url);
						// The markers are the values object's properties plus three links. Each
						// link uses its URL as both the href and the visible text.
						var markers = new ParameterDictionary(values).AddTo("SignupLink", anchor(link))
							.AddTo("PortalLink", anchor(ClientSettings.PortalUrl.GetValue())).AddTo("AdminLink", anchor(ClientSettings.AdminUrl.GetValue()));

						var email = new Email.Full(Email.App.GetSimpleEmail(to, account.FromEmailAddress, PersonID, person_scid));
						email.EmailAccountID = EmailAccountID;
						email.Subject = Subject;
						email.IsHtml = true;
						// An intro that already contains {{SignupLink}} is used on its own.
						// Otherwise _EMAIL_TEXT is appended, and a null IntroText produces only
						// that link line.
						email.Body = Galsanex.Common.Lib.Helpers.TextHelper.PerformSimpleTemplating((IntroText ?? "").Contains("{{SignupLink}}") ? IntroText : IntroText + _EMAIL_TEXT, markers);
						emails.Add(email);
						// In simulate mode the mail is built and collected, but the code is never
						// saved and nothing is sent.
						if (simulate) continue;

						vrc += Update(code);
						if (vrc.WasSuccessful)
							vrc += EmailAccount.App.SendEmailFrom(account, email, true, false);
						// The first failure returns before Complete, so the scope rolls back codes
						// saved earlier in this call. On that path Data is never set.
						if (!vrc.WasSuccessful) return vrc;
					}
					// Only a real run commits. A simulated run leaves the scope uncompleted, so
					// nothing is stored.
					if (!simulate) ts.Complete();
				}
				// Data holds every mail that was built, so a preview can display them.
				vrc.Data = emails;
				return vrc;
			}

			/// <summary>
			/// Sorts the persons for the send-signup-link form: those already tied to a user
			/// (AlreadyHas, with the user name), those without a default email (HasNoEmail) and the
			/// rest (GenerateFor); HitCount is how many will be mailed.
			/// </summary>
			public static object GetCandidates(List<Guid> PersonIDs)
			{
				var generateFor = new List<Person.Full>();
				var hasNoEmail = new List<Person.Full>();
				var alreadyHas = new List<object>();
				// Duplicate IDs are handled once and unknown persons are dropped. The user check
				// comes first, so a person who has a user but no e-mail lands in AlreadyHas.
				foreach (var personID in PersonIDs.Distinct())
				{
					var person = Person.App.GetFull(personID);
					if (person == null) continue;
					var users = User.App.GetByPersonID(personID).PagedData;
					// Only the first linked user's name is reported.
					var user = users == null ? null : users.FirstOrDefault();
					if (user != null)
						alreadyHas.Add(new { person.PersonID, person.Firstname, person.Lastname, user.UserName });
					else if (string.IsNullOrEmpty(person.DefaultEmailAddressTitle))
						hasNoEmail.Add(person);
					else
						generateFor.Add(person);
				}
				// HitCount equals the number of GenerateFor entries, which is how many codes would
				// be sent when no override address is used.
				return new { GenerateFor = generateFor, AlreadyHas = alreadyHas, HasNoEmail = hasNoEmail, HitCount = generateFor.Count };
			}

			/// <summary>The candidates among the active guardians of the leads' students.</summary>
			public static object GetGuardianCandidatesForLeads(List<Guid> LeadIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					// Leads without a StudentID are left out. This query does not run until
					// GuardiansOf lists it, while ctx is still open.
					var students = ctx.tw_Leads.Where(l => LeadIDs.Contains(l.LeadID) && l.StudentID != null).Select(l => l.tw_Student.PersonID);
					return GetCandidates(GuardiansOf(ctx, students));
				}
			}

			/// <summary>The candidates among the active guardians of the enrolled students.</summary>
			public static object GetGuardianCandidatesForEnrollments(List<Guid> EnrollmentIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					return GetCandidates(GuardiansOf(ctx, StudentsOf(ctx, EnrollmentIDs)));
				}
			}

			/// <summary>The candidates among the enrolled students themselves.</summary>
			public static object GetStudentCandidatesForEnrollments(List<Guid> EnrollmentIDs)
			{
				using (var ctx = new PlatformDataContext(Data.Connection.GetConnectionString()))
				{
					// Distinct only trims this list; GetCandidates removes duplicates again.
					return GetCandidates(StudentsOf(ctx, EnrollmentIDs).Distinct().ToList());
				}
			}

			static IQueryable<Guid> StudentsOf(PlatformDataContext ctx, List<Guid> EnrollmentIDs)
			{
				// Returns a deferred query, which has to be enumerated before ctx is disposed.
				return ctx.tw_Enrollments.Where(e => EnrollmentIDs.Contains(e.EnrollmentID)).Select(e => e.tw_Admission.tw_Student.PersonID);
			}

			static List<Guid> GuardiansOf(PlatformDataContext ctx, IQueryable<Guid> StudentPersonIDs)
			{
				// The student IDs are turned into a list first, so the guardian query can pass
				// them to Contains as a plain list. Only active guardians count, and each guardian
				// appears once even when tied to several students.
				var students = StudentPersonIDs.ToList();
				return ctx.tw_Guardians.Where(g => g.Active && students.Contains(g.GuardianOfPersonID)).Select(g => g.PersonID).Distinct().ToList();
			}
		}


		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Any object that is not a PersonUserCode passes through with Success; codes are
			/// checked inside their own read-committed scope.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var results = ValidationResultCollection.Success;

				var pusc = to_delete as PersonUserCode;

				if (pusc == null)
					return results;

				using (TransactionScope denyScope = TransactionHelper.NewReadCommitted()) {
					var s = "";
					if (!string.IsNullOrEmpty(s) && results.WasSuccessful)
						results.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult()
						{
							ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm
							,
							Message = "Are you sure you want to delete this record?<br/><br/>" + s
						});

					if (results.WasSuccessful)
						denyScope.Complete();

					return results;
				}
			}
		}

		[XmlType("PersonUserCodeFull", Namespace = "https://www.vendor.example/schemas/PersonUserCodeFull")]
		public class Full : PersonUserCode, IExtend<PersonUserCode, Full>
		{
			public Full() : base() { }

			/// <summary>
			/// Fills the new instance from obj through ApplicationCommon.Apply; the array
			/// constructor passes several sources at once.
			/// </summary>
			public Full(Object obj) : base()
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}

			public Full(Object[] args) : base()
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField]
			[NiceName("User")]
			public string UserTitle { get; set; }

			[DataField]
			[NiceName("Person")]
			public string PersonTitle { get; set; }


			/// <summary>
			/// EmailAddress through HomeEmailAddress are not data fields. GenerateCodesAndSendFor
			/// fills them as the marker values for the mail template.
			/// </summary>
			public string EmailAddress { get; set; }

			public string Firstname { get; set; }

			public string Lastname { get; set; }

			public string Address { get; set; }

			public string HomePhoneNumber { get; set; }

			public string WorkPhoneNumber { get; set; }

			public string CellPhoneNumber { get; set; }

			public string WorkEmailAddress { get; set; }

			public string HomeEmailAddress { get; set; }
		}

		public class PersonUserCodePickList : PickList
		{
			public override List<PickListItem> GetItems (object key)
			{
				List<PickListItem> items = new List<PickListItem> ();

				///
				/// Create a default query modifier object.
				/// By default, we'll sort by the following:
				/// UserCode
				///
				QueryModifier modifier =
					QueryModifier.EnsureDefaultSorting (null, "UserCode");

				PagedResult<PersonUserCode.Full> pagedResult = null;

				bool hitDatabase = true;

				// A key that is not a ParameterDictionary counts as no filter, so every code is
				// listed, sorted by UserCode.
				var parameters = key as ParameterDictionary ?? new ParameterDictionary ();

				//
				// the parameters will be a Dictionary (such as a ParameterDictionary).
				// For example key could look like this: key = new System.Collections.Generic.Dictionary<string, string>() { {keycol, keyval} }
				// To access simply do:
				// object val = ((Dictionary<string, object>)key)[keycol];
				//
				if (parameters != null && parameters.ContainsKey ("PersonUserCodeID")) {
					var val = parameters ["PersonUserCodeID"];
					if (val != null)
						modifier.AddSearch ("PersonUserCodeID", val.ToString ());
				}

								
				if (hitDatabase)
					pagedResult = PersonUserCode.App.Search (modifier);

				// An empty result yields a single "None to display" item instead of an empty list.
				if (pagedResult == null || pagedResult.TotalRecords == 0) {
				return new List<PickListItem>() {
					new PickListItem("None to display")
				};
				}
				else {
					
				//
				// Looping through each item in our paged response...
				//
				foreach (var obj in pagedResult) {
					// Each item shows UserCode as its title and uses PersonUserCodeID as its key.
					items.Add (new PickListItem (
						Convert.ToString(obj.UserCode)			// item.Title
						, Convert.ToString(obj.PersonUserCodeID)	// item.Key
						));
				}
				}
				
				return items;
			}

			public override Type OperatingOnType {
				get {
					return typeof(PersonUserCode);
				}
				
				// The setter ignores assignments, so the type always stays PersonUserCode.
				set {}
			}

			public override Type FinderType {
				get {
					return typeof(Galsanex.Platform.Application.Views.PersonUserCodeView);
				}
			}
		}
	}
}
