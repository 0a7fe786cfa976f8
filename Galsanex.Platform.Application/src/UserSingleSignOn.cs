/*
 * Links platform users to external sign-on accounts, each identified by a provider name plus a
 * provider ID. App does the lookups and writes. GetForLogin finds the linked User. Login then
 * stamps the membership login dates and issues the forms-auth cookie. GetOrCreate and Attach tie a
 * provider account to an existing user and copy provider-supplied names onto the Person as
 * metadata. SignupWithID creates a new account from a PersonUserCode with a generated username and
 * password, records the link, and logs in. The Detach methods remove the signed-in user's link for
 * one provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Security;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.Security;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Delete requests for this entity go through the nested CascadingDelete class.
	/// </summary>
	[UserSingleSignOn.CascadingDelete]
	public class UserSingleSignOn : GalsanexPlatformObject<UserSingleSignOn, tw_UserSingleSignOn>
	{

		#region properties


		/// <summary>
		/// New records get a fresh Guid as their key.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("User Single Sign On")]

		[Sortable]
		[DataField]
		[DoNotEncode]

		[Hidden]
		[Disabled]
		public Guid UserSingleSignOnID { get; set; }


		[PicklistField(PicklistName = typeof(User.UserPickList),
			 Mode = PicklistMode.SearchAndView)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[IsRequired]
		[NiceName("User")]
		[Sortable]
		[DataField]
		[DoNotEncode]

		public Guid UserID { get; set; }

		/// <summary>
		/// ProviderName together with ProviderID identifies an external account. Every lookup in
		/// App matches both exactly.
		/// </summary>
		[IsRequired]
		[NiceName("Provider Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]

		public string ProviderName { get; set; }

		[IsRequired]
		[NiceName("Provider")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(1000)]
		[NewValue("")]

		public string ProviderID { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		#endregion

		#region constructors
		public UserSingleSignOn()
		{

		}

		public UserSingleSignOn(tw_UserSingleSignOn obj)
			: base(obj)
		{

		}
		#endregion

		#region DataContext functions
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// LINQ to SQL counts CommandTimeout in seconds, so 36000 allows queries up to 10
			// hours.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };

		}

		/// <summary>
		/// Each access builds a new context, so callers wrap it in using to dispose it.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new UserSingleSignOn().GetDataContext() as PlatformDataContext;
			}
		}

		public override int GetSystemClassId()
		{
			throw new Exception("The type UserSingleSignOn does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "UserSingleSignOn"; }
		}

		#endregion

		#region nested static classes


		public class App : GalsanexCrudApplicationLogic<UserSingleSignOn, tw_UserSingleSignOn, Full, Guid, App>
		{
			#region standard crud


			/// <summary>
			/// Adds the UserID filter to the caller's modifier, changing that object, and then
			/// searches with it.
			/// </summary>
			public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();

				modifier.AddColumnFilter(new ColumnFilter("UserID", "System.Guid", UserID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			/// Presets UserID on a new entity. Nothing is saved until App.Update is called.
			/// </summary>
			public static UserSingleSignOn NewWithUserID(Guid UserID)
			{
				UserSingleSignOn output = UserSingleSignOn.App.New(new ParameterDictionary().AddTo("UserID", UserID));

				return output;

			}

			#endregion


			/// <summary>
			/// The account is found by provider name and Id alone. Firstname, Lastname and Email
			/// only fill the error message, and an empty Email drops the parenthesized part.
			/// </summary>
			public static ValidationResultCollection Login(String ProviderName, String Id, String Firstname, String Lastname, String Email)
			{

				User user = GetForLogin(ProviderName, Id, Firstname, Lastname, Email);
				if(user == null)
				{
					throw new Exception(String.Format(
						 "A user was not found tied to the account {0} {1}{2}!",
													Firstname,
													Lastname,
													(String.IsNullOrEmpty(Email) ? "" : String.Format(" ({0})", Email))
													));
				}


				MembershipUser membership = Membership.GetUser(user.UserID);
				if(membership != null)
				{
					// Any exception from setting the dates is swallowed, so UpdateUser and the
					// auth cookie still run.
					try
					{
						membership.LastLoginDate = DateTime.UtcNow;
						membership.LastActivityDate = DateTime.UtcNow;
					}
					catch
					{
					}

					Membership.UpdateUser(membership);
					// Passing false makes the auth cookie a session cookie, not a persistent one.
					FormsAuthentication.SetAuthCookie(membership.UserName, false);
				}
				else
					throw new Exception("Could not find your membership user!");

				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Refuses a provider account already linked to any user. Otherwise GetOrCreate adds
			/// the link to UserID.
			/// </summary>
			public static User Attach(Guid UserID, String ProviderName, String ProviderId)
			{
				User existingAccountWithProvider = GetForLogin(ProviderName, ProviderId, null, null, null);
				if(existingAccountWithProvider == null)
				{
					return GetOrCreate(ProviderName, ProviderId, null, null, UserID);
				}
				else
				{
					throw new Exception(String.Format("Unable to attach the account:  The {0} Account is already tied to a user in our system.", ProviderName));
				}
			}


			/// <summary>
			/// Returns the user of the first matching link, or null when no link matches. The name
			/// and email arguments are not used in the lookup.
			/// </summary>
			public static User GetForLogin(String ProviderName, String Id, String Firstname, String Lastname, String Email)
			{
				using(PlatformDataContext ctx = NewDataContext)
				{
					tw_UserSingleSignOn sso = ctx.tw_UserSingleSignOns.Where(x => x.ProviderName == ProviderName && x.ProviderID == Id).FirstOrDefault();
					if(sso != null)
					{
						return User.App.Get(sso.UserID);
					}
					else
					{

						return null;
					}

				}
			}


			/// <summary>
			/// Gets the user tied to the provider account, or ties the provider account to the given user.
			/// </summary>
			/// <param name="ProviderName">Name of the provider.</param>
			/// <param name="Id">The identifier from the provider.</param>
			/// <param name="Firstname">The firstname of the user as supplied by the provider.</param>
			/// <param name="Lastname">The lastname of the user as supplied by the provider.</param>
			/// <param name="UserID">The user to tie the provider account to.</param>
			public static User GetOrCreate(String ProviderName, String Id, String Firstname, String Lastname, Guid? UserID)
			{

				// An existing link returns its user even when UserID names someone else. Without a
				// link, UserID is required.
				using(PlatformDataContext ctx = NewDataContext)
				{
					tw_UserSingleSignOn sso = ctx.tw_UserSingleSignOns.Where(x => x.ProviderName == ProviderName && x.ProviderID == Id).FirstOrDefault();
					if(sso == null)
					{
						User user = null;
						if(UserID == null)
						{
							throw new Exception("SSO Can no longer be used when UserID is null, and it is.  UserSingleSignOn.App.GetOrCreate");
						}
						else
						{
							//user exists,  attach SSO to User/Person
							user = User.App.Get(UserID.Value);
							Guid personid = user.PersonID;

							Person person = Person.App.Get(user.PersonID);
							if(person != null)
							{
								// And possibly some info...

								if(!String.IsNullOrEmpty(Firstname))
									MetaDataValue.App.QuickAddTextValue(
										 person.PersonID, person.GetSystemClassId(),
										 String.Format("{0}_FirstName", ProviderName), Firstname);

								if(!String.IsNullOrEmpty(Lastname))
									MetaDataValue.App.QuickAddTextValue(
										 person.PersonID, person.GetSystemClassId(),
										 String.Format("{0}_LastName", ProviderName), Lastname);
							}
						}

						// The new link is saved through App.Update, separately from ctx, which is
						// used only for the lookup.
						UserSingleSignOn NewSSO = NewWithUserID(user.UserID);
						NewSSO.ProviderName = ProviderName;
						NewSSO.ProviderID = Id;

						UserSingleSignOn.App.Update(NewSSO);

						return user;
					} // Ok, so we found this user, they HAVE an SSO record. 
					else
					{
						User user = User.App.Get(sso.UserID);
						return user;
					}
				}


			} // GetOrCreate

			/// <summary>
			/// Throws if the provider account is already linked. Otherwise it records provider
			/// details on the code's Person, creates the account, links it and logs in.
			/// </summary>
			public static ValidationResultCollection SignupWithID(Guid PersonUserCodeID, String ProviderName, String Id, String Firstname, String Lastname, String Email)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;
				UserSingleSignOn sso = Get(ProviderName, Id);
				if(sso != null)
				{
					throw new Exception(String.Format("The {0} account {1} is already tied to a user in our system!", ProviderName,Email ));
				}

				// Create and sign in as a User.
				// First, lets add some info to the person.
				PersonUserCode pc = PersonUserCode.App.Get(PersonUserCodeID);
				// The Person comes from the PersonUserCode and receives the provider-prefixed
				// metadata.
				Person.Full person = Person.App.GetFull(pc.PersonID);
				if(!String.IsNullOrEmpty(Firstname))
					MetaDataValue.App.QuickAddTextValue(
						  person.PersonID, person.GetSystemClassId(),
						  String.Format("{0}_FirstName", ProviderName), Firstname);

				if(!String.IsNullOrEmpty(Lastname))
					MetaDataValue.App.QuickAddTextValue(
						  person.PersonID, person.GetSystemClassId(),
						  String.Format("{0}_LastName", ProviderName), Lastname);

				if(!String.IsNullOrEmpty(Email))
					MetaDataValue.App.QuickAddTextValue(
						  person.PersonID, person.GetSystemClassId(),
						  String.Format("{0}_Email", ProviderName), Email);

				// OK, now, with the person's info added, we can create our user account.
				String useFirstname = String.IsNullOrEmpty(Firstname) ? person.Firstname : Firstname;
				// Falls back to the names already on the Person when the provider supplied none.
				String useLastname = String.IsNullOrEmpty(Lastname) ? person.Lastname : Lastname;
				String username = CreateUsername(useFirstname, useLastname);
				// A generated reference number serves as both password and confirmation. The user
				// signs in through the provider, not with this password.
				String usePassword = Galsanex.Common.Lib.Tickets.TicketOffice.GenerateReferenceNumber();
				vrc += PersonUserCode.App.CreateWithID(PersonUserCodeID, username, usePassword, usePassword, ProviderName);
				// The link and login happen only if account creation succeeded. Otherwise the
				// failing results are returned.
				if(vrc.WasSuccessful)
				{
					//assign SSO ID to user
					MembershipUser user = Membership.GetUser(username);
					// The membership ProviderUserKey is converted through its string form into the
					// Guid used as the new link's UserID.
					UserSingleSignOn NewSSO = NewWithUserID(new Guid(Convert.ToString(user.ProviderUserKey)));
					NewSSO.ProviderName = ProviderName;
					NewSSO.ProviderID = Id;

					UserSingleSignOn.App.Update(NewSSO);

					//then log in
					String Email2 = person.DefaultEmailAddressTitle ?? Email;
					// Login finds the user by provider name and Id only. Email2, which prefers the
					// Person's default address, appears only in its error message.
					Login(ProviderName, Id, useFirstname, useLastname, Email2//People seem to not use the same emails, or choose it when sign in and forget most.  This could be modified to only use the email when sharing name with another person.
						);
				}

				return vrc;
			}

			/// <summary>
			/// Example: "Anne Marie" and "O'Hara" give "Anne_Marie_OHara". If that is taken, it
			/// tries "Anne_Marie_OHara1", then "Anne_Marie_OHara2", and so on until Membership
			/// finds no user.
			/// </summary>
			private static String CreateUsername(String Firstname, String Lastname)
			{
				// So, try firstname_lastname, check to see if it already exists, if so, append a counter.
				String baseUser = String.Format("{0}_{1}", Firstname, Lastname).Replace(" ", "_").Replace("/", "_").Replace("\\", "_");
				// Removes every character that is not a letter, digit, dot, hyphen, underscore or
				// @, after spaces and slashes have become underscores.
				baseUser = System.Text.RegularExpressions.Regex.Replace(baseUser, @"[^0-9a-zA-Z.\-_@]+", "");
				String proposedUsername = baseUser;
				Boolean found = false;
				Int32 count = 0;
				do
				{
					// count is incremented before the check, so the first suffix tried is 1, and
					// later names append count to baseUser rather than to the previous attempt.
					count++;
					MembershipUser user = Membership.GetUser(proposedUsername);
					if(user != null)
						proposedUsername = String.Format("{0}{1}", baseUser, count);
					else
						found = true;

				} while(found == false);
				return proposedUsername;
			}

			/// <summary>
			/// Returns the first link matching both values as an entity, or null.
			/// </summary>
			public static UserSingleSignOn Get(String ProviderName, String ProviderID)
			{

				using(PlatformDataContext ctx = NewDataContext)
				{
					return ctx.tw_UserSingleSignOns.Where(x => x.ProviderName == ProviderName && x.ProviderID == ProviderID)
						.Select(x => new UserSingleSignOn(x))
						.FirstOrDefault();
				}
			}

			/// <summary>
			/// Does nothing without a signed-in user and deletes only the first matching Facebook
			/// row. The result is always Success.
			/// </summary>
			public static ValidationResultCollection DetachFacebook()
			{
				ValidationResultCollection output = ValidationResultCollection.Success;

				if(PermissionHelper.CurrentUserID != null)
				{
					Guid gCurrentUserId = PermissionHelper.CurrentUserID.Value;
					using(PlatformDataContext ctx = NewDataContext)
					{
						tw_UserSingleSignOn avoidance = ctx.tw_UserSingleSignOns
						   .Where(x => x.ProviderName == "Facebook" && x.UserID == gCurrentUserId)
						   .FirstOrDefault();
						if(avoidance != null)
						{
							ctx.tw_UserSingleSignOns.DeleteOnSubmit(avoidance);
							ctx.SubmitChanges();
						}
					}
				}



				return output;
			}

			/// <summary>
			/// Same as DetachFacebook, but for rows whose provider name is "Google".
			/// </summary>
			public static ValidationResultCollection DetachGoogle()
			{
				ValidationResultCollection output = ValidationResultCollection.Success;

				if(PermissionHelper.CurrentUserID != null)
				{
					Guid gCurrentUserId = PermissionHelper.CurrentUserID.Value;
					using(PlatformDataContext ctx = NewDataContext)
					{
						tw_UserSingleSignOn avoidance = ctx.tw_UserSingleSignOns
						   .Where(x => x.ProviderName == "Google" && x.UserID == gCurrentUserId)
						   .FirstOrDefault();
						if(avoidance != null)
						{
							ctx.tw_UserSingleSignOns.DeleteOnSubmit(avoidance);
							ctx.SubmitChanges();
						}
					}
				}



				return output;
			}




		}
		#endregion

		#region nested FILTERS
		public class SystemFilters
		{
		}
		#endregion

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Ask if deletes are sanctioned when certain things happen
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, DataContext ctx)
			{
				ValidationResultCollection output = ValidationResultCollection.Success;

				UserSingleSignOn _to_delete = to_delete as UserSingleSignOn;

				#region cascades

				if(_to_delete == null)
				{
					return output;
				}
				else
				{
					using(TransactionScope ts = TransactionHelper.NewReadCommitted())
					{
						#region delete judgement

						String deleteMessage = "";
						if(!String.IsNullOrEmpty(deleteMessage) && output.WasSuccessful)
							output.AddResult(new ValidationResult()
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.JavascriptConfirm,
								Message = "Are you sure you want to delete this record?<br/><br/>" + deleteMessage
							});
						#endregion


						if(output.WasSuccessful)
							ts.Complete();

						return output;
					} // using ts
				} // if theres an object to delete
				#endregion


			} // OnBeforeDelete()
		}

		#region nested full class
		[XmlType("UserSingleSignOnFull", Namespace = "https://www.jalmevo.com/schemas/UserSingleSignOnFull")]

		public class Full : UserSingleSignOn, IExtend<UserSingleSignOn, Full>
		{
			#region extend functions
			public Full()
				: base()
			{

			}

			/// <summary>
			/// ApplicationCommon.Apply populates this instance from the given object.
			/// </summary>
			public Full(Object obj)
				: base()
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(Object[] args)
				: base()
			{
				ApplicationCommon.Apply(this, args);
			}
			#endregion

			#region specific properties
			[DataField]
			[NiceName("User")]
			public String UserTitle { get; set; }
			#endregion



		}
		#endregion nested full class

		#region pick list

		public class UserSingleSignOnPickList : PickList
		{
			/// <summary>
			/// key may be a ParameterDictionary holding UserSingleSignOnID to narrow the search.
			/// Results are sorted by ProviderName and shown as provider-name text with the ID as
			/// value. An empty search yields a single "None to display" item with a null value.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				List<PickListItem> output = new List<PickListItem>();
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "ProviderName");

				PagedResult<Full> items = null;
				Boolean should_get = true;

				ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();


				if(pd != null && pd.ContainsKey("UserSingleSignOnID"))
				{
					object x = pd["UserSingleSignOnID"];
					if(x != null)
						modifier.AddSearch("UserSingleSignOnID", x.ToString());

				}

				if(should_get)
					items = UserSingleSignOn.App.Search(modifier);

				if(items == null || items.TotalRecords == 0)
				{
					return new List<PickListItem>()
			{
				new PickListItem("None to display", null)
			};
				}

				foreach(UserSingleSignOn.Full i in items)
				{
					output.Add(new PickListItem(Convert.ToString(i.ProviderName), Convert.ToString(i.UserSingleSignOnID)));

				}


				return output;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(UserSingleSignOn);
				}
				// Assignments are ignored, so OperatingOnType always reports UserSingleSignOn.
				set
				{
				}
			}

			public override Type FinderType
			{
				get { return typeof(UserSingleSignOnView); }
			}

		}
		#endregion
	}

}
