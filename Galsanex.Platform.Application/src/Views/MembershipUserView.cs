/*
 * Builds an admin view over ASP.NET Membership users: a paged, searchable grid, an edit form and a
 * new-user form, plus actions that lock, unlock, reset a password, save and create users. Each
 * state, action and layout is a property that builds a new configuration object on every get.
 * States reach their layouts through matching LayoutCommand strings (GRIDFORM, EDITFORM, NEWFORM),
 * and toolbars and buttons name actions by property name. Every action reads its input from the
 * parameter dictionary p and finds the user by parsing the ProviderUserKey string as a Guid. Save
 * and SaveNew also read the Roles value the forms bind to a UsersInRolesView subview, and errors
 * accumulate into a ValidationResultCollection with +=.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// A view to edit and activate membership users.
	/// </summary>
	public class MembershipUserView : ViewConfiguration
	{
		#region Data Fields
		/// <summary>
		/// Carries the membership provider's user key as a string; Edit, Save, Lockout, Unlock and
		/// ResetPassword all parse it back into a Guid to look the user up.
		/// </summary>
		[DataField]
		[NiceName("User ID")]
		public string ProviderUserKey { get; set; }

		/// <summary>
		/// Password and PasswordConfirm are only listed in NewForm's DataFields; SaveNew compares
		/// them before calling CreateUser.
		/// </summary>
		[DataField]
		[NiceName("Password")]
		public string Password { get; set; }

		[DataField]
		[NiceName("Confirm Password")]
		public string PasswordConfirm { get; set; }

		[DataField]
		[NiceName("User Name")]
		[Searchable]
		public string UserName { get; set; }

		[DataField]
		[NiceName("Last Activity Date")]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LocalTime)]
		public DateTime LastActivityDate { get; set; }

		/// <summary>
		/// Derived flag: true when the user is locked out by the provider or is not approved. It is
		/// the value the grid shows and the edit form's Unlock and Lockout buttons react to.
		/// </summary>
		[DataField]
		[NiceName("Locked Out?")]
		[BoolDisplay("<span style=\"color:Red;font-weight:bold\">Yes</span>", "No", "No")]
		public bool LockedOut
		{
			get
			{
				// Both values come from GetFromTransformObject under the MembershipUser property
				// names rather than from fields of this class.
				bool lockedout = GetFromTransformObject<bool>("IsLockedOut");
				bool active = GetFromTransformObject<bool>("IsApproved");

				// For example, IsLockedOut false with IsApproved false gives true, so a user
				// disabled by the Lockout action shows as locked even though the provider lock is
				// not set.
				return lockedout || !active;
			}
			set
			{
				// .. for linq to sql support.
			}
		}
		#endregion

		#region States

		/// <summary>
		/// Grid listing state: fetches users one page at a time from the provider, or all users
		/// when a search is active so the search can run in memory.
		/// </summary>
		public StateConfiguration Grid
		{
			get
			{
				return new StateConfiguration
				       {
					       Command = "GRID",
					       LayoutCommand = "GRIDFORM",
					       OperatingOnTypes = new List<Type> { typeof ( MembershipUser )},
					       Mask = "Loading...",
								 SecureWith = new ViewSecurity( typeof(User), "VIEW"),
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       var qm = p.GetQueryModifiers();
								       // With no modifiers supplied, a default QueryModifier is
								       // used so the Paging and Searches reads below still have an
								       // object to work on.
								       qm = qm ?? new QueryModifier();

								       double take = qm.Paging.Limit;
								       double skip = qm.Paging.Start;
								       // Converts the row offset into the zero-based page index
								       // that Membership.GetAllUsers expects, e.g. Start 40 and
								       // Limit 20 give page 2.
								       var pageIdx = ( int ) Math.Floor( skip / take );

								       int totalRecords = 0;
								       // Set only on the search path, where paging and the total
								       // count have to be computed here instead of by the
								       // provider.
								       bool useLinq2Objects = false;
								       MembershipUserCollection result = null;

								       var searches = qm.Searches;
								       if ( searches != null && searches.Count > 0 )
								       {
									       // The paged overload cannot filter, so every user is
									       // loaded and filtering, counting and paging happen
									       // afterwards in memory.
									       result = Membership.GetAllUsers();
									       useLinq2Objects = true;
								       }
								       else
								       {
									       // The provider returns only this page and reports the
									       // full user count through totalRecords.
									       result = Membership.GetAllUsers( pageIdx, ( int ) take, out totalRecords );
								       }

								       if ( result != null )
								       {
									       var r = new PagedResult<MembershipUser>();
									       r.TotalRecords = totalRecords;
									       r.PagedData = new List<MembershipUser>();
									       // MembershipUserCollection is copied into a List so the
									       // rows can be filtered and paged with LINQ.
									       foreach ( MembershipUser i in result )
										       r.PagedData.Add( i );

									       if ( useLinq2Objects )
									       {
										       // The flag is set before ApplySearch so the search
										       // is applied to in-memory objects rather than a
										       // database query.
										       qm.ForLinq2Objects = true;
										       r.PagedData = qm.ApplySearch( r.PagedData.AsQueryable() ).ToList();
										       // The total is taken after filtering and before
										       // paging, so the pager counts only matching users,
										       // e.g. 7 matches out of 500 users gives 7.
										       r.TotalRecords = r.PagedData.Count;

										       // Paging comes last: with Start 0 and Limit 20, the
										       // first 20 matches are kept.
										       r.PagedData = r.PagedData.AsQueryable().Skip( ( int ) skip ).Take( ( int ) take ).ToList();
									       }

									       return r;
								       }

								       // Reached only when GetAllUsers returned null; a success
								       // result with no rows is returned instead of a PagedResult.
								       return ValidationResultCollection.Success;
							       } )
				       };
			}
		}


		/// <summary>
		/// Edit state: loads the selected MembershipUser that EDITFORM displays.
		/// </summary>
		public StateConfiguration Edit
		{
			get
			{
				return new StateConfiguration
				       {
					       Command = "EDIT",
					       LayoutCommand = "EDITFORM",
					       Selection = SelectionConfiguration.RequiredAndEnableOn(),
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       Label = LabelConfiguration.TextAndIcon( "", "tw-icon-edit" ),
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       // The current memberships user ..
								       string key = p.GetValueOr<string>( "ProviderUserKey", null );
								       // A missing key stops the state with an exception instead
								       // of a validation result.
								       if ( string.IsNullOrEmpty( key ) )
									       throw new Exception(
										       "The ProviderUserKey for this user was empty!  I cannot continue!" );

								       // The Guid constructor throws FormatException when the key
								       // is not in a Guid format.
								       var guid = new Guid( key );

								       // Membership.GetUser returns null when no user has this
								       // key, and that null is returned to the form as is.
								       var mu = Membership.GetUser( guid );
								       return mu;
							       } )
				       };
			}
		}


		/// <summary>
		/// New state: seeds NEWFORM with a freshly generated key and empty name and password
		/// fields.
		/// </summary>
		public StateConfiguration New
		{
			get
			{
				return new StateConfiguration
				       {
					       Command = "NEW",
					       LayoutCommand = "NEWFORM",
						    SecureWith = new ViewSecurity( typeof(User), "ADD"),
					       Label = LabelConfiguration.TextAndIcon( "", "tw-icon-addnew" ),
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       return new
								              {
									              ProviderUserKey = Guid.NewGuid().ToString(),
									              UserName = "",
									              Password = "",
									              PasswordConfirm = ""
								              };
							       } )
				       };
			}
		}


		/// <summary>
		/// Disables a user by clearing IsApproved instead of setting the provider's lockout, which
		/// LockedOut then reports as true.
		/// </summary>
		public ActionConfiguration Lockout
		{
			get
			{
				return new ActionConfiguration
				       {
					       Command = "LOCKOUT",
					       Label = LabelConfiguration.TextAndIcon( "Lockout", "tw-icon-activate" ),
					       OperatingOnTypes = new List<Type> { typeof ( MembershipUser )},
					       CausesDataChange = true,
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       Refresh = true,
					       Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       // Starts as success; the catch block below can add an
								       // exception entry, while the success path only sets the
								       // message.
								       ValidationResultCollection result = ValidationResultCollection.Success;

								       string key = p.GetValueOr<string>( "ProviderUserKey", null );
								       if ( string.IsNullOrEmpty( key ) )
									       throw new Exception( "The ProviderUserKey was not provided to Unlock!" );

								       // A malformed key throws here, outside the try, so it is
								       // not turned into a validation message.
								       var guid = new Guid( key );
								       MembershipUser mu = Membership.GetUser( guid );

								       // If GetUser found nothing, mu is null and the resulting
								       // exception is caught here and reported as a message.
								       try
								       {
									       mu.IsApproved = false;
									       // UpdateUser is needed to write the changed IsApproved
									       // flag back to the provider; setting the property alone
									       // only changes the object.
									       Membership.UpdateUser( mu );
									       result.Message = "The user was locked out!";
								       }
								       catch ( Exception ex )
								       {
									       result += ValidationResult.Exception( "Unable to unlock the user because :<br/>" + ex.Message );
								       }

								       return result;
							       } )
				       };
			}
		}


		/// <summary>
		/// Reverses both ways a user can appear locked: it clears the provider lockout and
		/// re-approves the account.
		/// </summary>
		public ActionConfiguration Unlock
		{
			get
			{
				return new ActionConfiguration
				       {
					       Command = "UNLOCK",
					       Label = LabelConfiguration.TextAndIcon( "Unlock Account", "tw-icon-activate" ),
					       OperatingOnTypes = new List<Type> { typeof ( MembershipUser )},
					       CausesDataChange = true,
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       Refresh = true,
					       Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       ValidationResultCollection result = ValidationResultCollection.Success;

								       string key = p.GetValueOr<string>( "ProviderUserKey", null );
								       if ( string.IsNullOrEmpty( key ) )
									       throw new Exception( "The ProviderUserKey was not provided to Unlock!" );

								       var guid = new Guid( key );
								       MembershipUser mu = Membership.GetUser( guid );

								       try
								       {
									       // UnlockUser clears the provider lockout through the
									       // provider itself; the approval change on the next line
									       // still needs UpdateUser to be stored.
									       mu.UnlockUser();
									       mu.IsApproved = true;
									       Membership.UpdateUser( mu );
									       result.Message = "The user was unlocked.";
								       }
								       catch ( Exception ex )
								       {
									       result += ValidationResult.Exception( "Unable to unlock the user because :<br/>" + ex.Message );
								       }

								       return result;
							       } )
				       };
			}
		}


		/// <summary>
		/// Asks for confirmation first, then has the provider generate a new password and shows it
		/// in the result message.
		/// </summary>
		public ActionConfiguration ResetPassword
		{
			get
			{
				return new ActionConfiguration
				       {
					       Command = "RESETPASSWORD",
					       Label = LabelConfiguration.TextAndIcon( "Reset Password", "tw-icon-activate" ),
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       Confirmation =
						       new ConfirmationConfiguration
						       {
							       Title = "Reset Password?",
							       Message = "Are you sure you want to reset this user's password?"
						       },
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       ValidationResultCollection result = ValidationResultCollection.Success;

								       string key = p.GetValueOr<string>( "ProviderUserKey", null );
								       if ( string.IsNullOrEmpty( key ) )
									       throw new Exception( "The ProviderUserKey was not provided to ResetPassword!" );

								       var guid = new Guid( key );
								       MembershipUser mu = Membership.GetUser( guid );

								       try
								       {
									       // MembershipUser.ResetPassword returns the generated
									       // password; a provider error or a null user is caught
									       // below and reported instead.
									       string newPass = mu.ResetPassword();
									       result.Message = "The password was reset.  The new password is:  <span style=\"font-size: 16px; font-weight: bold\">" +
									                        newPass + "</span>";
								       }
								       catch ( Exception ex )
								       {
									       result += ValidationResult.Exception( "Unable to reset password because:<br/>" + ex.Message );
								       }

								       return result;
							       } )
				       };
			}
		}


		/// <summary>
		/// Saves the edited user, then brings its role memberships in line with the Roles rows
		/// posted from the edit form.
		/// </summary>
		public ActionConfiguration Save
		{
			get
			{
				return new ActionConfiguration
				       {
					       Command = "SAVE",
					       CausesDataChange = true,
					       Label = LabelConfiguration.TextAndIcon( "Save and Close", "tw-icon-save" ),
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					       Mask = "Saving...",
					       Close = true,
					       ResetDirty = true,
					       OperatingOnTypes = new List<Type> { typeof ( MembershipUser )},
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       ValidationResultCollection result = ValidationResultCollection.Success;

								       string key = p.GetValueOr<string>( "ProviderUserKey", null );
								       if ( string.IsNullOrEmpty( key ) )
									       throw new Exception( "The ProviderUserKey for this user was empty!  I cannot continue!" );

								       var guid = new Guid( key );

								       // A key with no matching user skips the update and the role
								       // step without adding an error.
								       MembershipUser mu = Membership.GetUser( guid );
								       if ( mu != null )
								       {
									       try
									       {
										       // The user object is written back exactly as it was
										       // loaded; no form values are copied onto it first.
										       Membership.UpdateUser( mu );
									       }
									       catch ( Exception ex )
									       {
										       // Provider messages about an invalid password are
										       // replaced with one that states
										       // Membership.MinRequiredPasswordLength, e.g. "at
										       // least 7 characters long" when that setting is 7.
										       String msg = ex.GetActualException().Message ?? "";
										       if ( msg.ToLower().Contains( "password supplied is invalid" ) )
											       msg = string.Format( "The password was invalid.  It must be at least {0} characters long.", Membership.MinRequiredPasswordLength );

										       result += ValidationResult.Exception( "Unable to update the user because:<br/>" + msg );
									       }
								       }

								       // Roles change only after a successful update, so a failed
								       // save leaves memberships untouched.
								       if ( result.WasSuccessful && mu != null )
								       {
									       // Figure out the roles?

									       var roles = Roles.GetRolesForUser( mu.UserName ) ?? new string[0];
									       // Each element is cast by the foreach to a
									       // Dictionary<string, object> with InRole and RoleName
									       // entries; a null or empty list leaves all roles
									       // unchanged.
									       var rolesToBeInList = p.GetValueOr<object[]>( "Roles", null );
									       if ( rolesToBeInList != null && rolesToBeInList.Length > 0 )
									       {
										       foreach ( Dictionary<string, object> roleToBeIn_ in rolesToBeInList )
										       {
											       var roleToBeIn = new ParameterDictionary( roleToBeIn_ );
											       var inRole = roleToBeIn.GetValueOr<bool>( "InRole", false );
											       var roleName = roleToBeIn.GetValueOr<string>( "RoleName", null );
											       if ( string.IsNullOrEmpty( roleName ) )
												       continue;

											       // Only differences are applied: for a user in Admin,
											       // a row {Admin, true} does nothing and {Admin,
											       // false} removes them. Roles not listed are never
											       // touched.
											       if ( inRole )
											       {
												       if ( !roles.Contains( roleName ) )
												       {
													       try
													       {
														       Roles.AddUserToRole( mu.UserName, roleName );
													       }
													       catch ( Exception ex )
													       {
														       // Each role failure is added to the result and the
														       // loop goes on, so other roles are still processed.
														       result += ValidationResult.Exception( "Unable to add user to role " + roleName + " because:<br/>" + ex.Message );
													       }
												       }
											       }
											       else
											       {
												       if ( roles.Contains( roleName ) )
												       {
													       try
													       {
														       Roles.RemoveUserFromRole( mu.UserName, roleName );
													       }
													       catch ( Exception ex )
													       {
														       result += ValidationResult.Exception( "Unable to remove user from role " + roleName + " because:<br/>" + ex.Message );
													       }
												       }
											       }
										       }
									       }
								       }

								       return result;
							       } )
				       };
			}
		}


		/// <summary>
		/// Reuses SaveNew's logic but keeps the dialog open and switches to EDIT after success.
		/// </summary>
		public ActionConfiguration SaveNewAndContinue
		{
			get
			{
				// Each get of SaveNew builds a new object, so the changes below do not affect the
				// SaveNew action itself.
				var action = SaveNew;
				action.Label = LabelConfiguration.TextAndIcon( "Save and Continue", "tw-icon-save" );
				action.Command = "SAVENEWANDCONTINUE";
				action.OnSuccessChangeToCommand = "EDIT";
				action.Close = false;
				return action;
			}
		}


		/// <summary>
		/// Validates the new-user fields, creates the user, then adds it to every role row marked
		/// InRole.
		/// </summary>
		public ActionConfiguration SaveNew
		{
			get
			{
				return new ActionConfiguration
				       {
					       Command = "SAVENEW",
						    SecureWith = new ViewSecurity( typeof(User), "EDIT"),
					       CausesDataChange = true,
					       Mask = "Saving...",
					       Label = LabelConfiguration.TextAndIcon( "Save and Close", "tw-icon-save" ),
					       Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					       Close = true,
					       ResetDirty = true,
					       OperatingOnTypes = new List<Type> { typeof ( MembershipUser )},	
					       Method =
						       MethodConfiguration.LambdaMethod(
							       p =>
							       {
								       ValidationResultCollection result = ValidationResultCollection.Success;

								       string u = p.GetValueOr<string>( "UserName", null );
								       string pa = p.GetValueOr<string>( "Password", null );
								       string pc = p.GetValueOr<string>( "PasswordConfirm", null );

								       // All field checks run, so several errors can be returned
								       // together. Both passwords empty gives two "provide" errors
								       // but no mismatch error, since the two values are equal.
								       if ( string.IsNullOrEmpty( u ) )
									       result += ValidationResult.InvalidField( "UserName", "Please provide a user name." );

								       if ( string.IsNullOrEmpty( pa ) )
									       result += ValidationResult.InvalidField( "Password", "Please provide a password." );

								       if ( string.IsNullOrEmpty( pc ) )
									       result += ValidationResult.InvalidField( "PasswordConfirm", "Please confirm the password." );

								       if ( pa != pc )
									       result += ValidationResult.InvalidField( "PasswordConfirm", "The password confirmation does not match the password!" );

								       // CreateUser is attempted only when no field error was
								       // recorded above.
								       if ( result.WasSuccessful )
								       {
									       try
									       {
										       // The email argument comes from
										       // Email.App.CreateDummyEmailAddress rather than from
										       // the form; the returned user object is not used.
										       MembershipUser mu = Membership.CreateUser( u, pa, Email.App.CreateDummyEmailAddress() );
									       }
									       catch ( Exception ex )
									       {
										       String msg = ex.GetActualException().Message ?? "";
										       if ( msg.ToLower().Contains( "password supplied is invalid" ) )
											       msg = string.Format( "The password was invalid.  It must be at least {0} characters long.", Membership.MinRequiredPasswordLength );

										       result += ValidationResult.Exception( "Unable to create the user because:<br/>" + msg );
									       }
								       }

								       // Roles are assigned only if creation succeeded, so a
								       // failed create never leaves role entries for a missing
								       // user.
								       if ( result.WasSuccessful )
								       {
									       // Figure out the roles?
										 
									       var rolesToBeInList = p.GetValueOr<object[]>( "Roles", null );
									       if ( rolesToBeInList != null && rolesToBeInList.Length > 0 )
									       {
										       foreach ( Dictionary<string, object> roleToBeIn_ in rolesToBeInList )
										       {
											       var roleToBeIn = new ParameterDictionary( roleToBeIn_ );
											       var inRole = roleToBeIn.GetValueOr<bool>( "InRole", false );
											       var roleName = roleToBeIn.GetValueOr<string>( "RoleName", null );
											       // A new user starts with no roles, so rows with
											       // InRole false are skipped rather than removed, as
											       // are rows without a name.
											       if ( !inRole || string.IsNullOrEmpty( roleName ) )
												       continue;

											       try
											       {
												       // Uses the submitted user name because the created
												       // MembershipUser was not kept.
												       Roles.AddUserToRole( u, roleName );
											       }
											       catch ( Exception ex )
											       {
												       result += ValidationResult.Exception( "Unable to add user to role " + roleName + " because:<br/>" + ex.Message );
											       }
										       }
									       }
								       }

								       return result;
							       } )
				       };
			}
		}


		public ActionConfiguration Close
		{
			get { return ActionLibrary.Close( "Close", "Cancel" ); }
		}
		#endregion

		#region Layouts
		/// <summary>
		/// Grid layout bound to the GRID state: lists users sorted by name and refreshes when data
		/// changes.
		/// </summary>
		public LayoutConfiguration GridForm
		{
			get
			{
				return new FormConfiguration
				       {
					       LayoutCommand = "GRIDFORM",
					       Label = LabelConfiguration.TextOnly( "Membership Users" ),
					       ListenForDataChanges = true,
					       InitialSort = new SortBy {PropertyName = "UserName", Direction = SortDirection.Ascending},
					       DataFields = new List<string> { "ProviderUserKey", "UserName", "LastActivityDate", "LockedOut" },
					       TopToolbar =
						       new List<ToolbarItemConfiguration>
						       {
							       ToolbarItemConfiguration.Action( "New" ),
							       ToolbarItemConfiguration.Action( "Edit" ),
							       ToolbarItemConfiguration.Search
						       },
					       Items =
						       new List<LayoutFieldConfiguration>
						       {
							       new GridConfiguration
							       {
								       // Double-clicking a row runs the Edit state for that row.
								       DoubleClickPropertyName = "Edit",
								       ColumnSetup =
									       new FastColumnList
									       {
										       {"UserName", 200},
										       {"LastActivityDate", 120},
										       {"LockedOut", 60}
									       }
							       }
						       },
					       BottomToolbar = new List<ToolbarItemConfiguration> {PagingConfiguration.DefaultOn}
				       };
			}
		}


		/// <summary>
		/// Edit dialog: a collapsible password-reset section, the lock or unlock button that fits
		/// the user's LockedOut value, and a roles subview whose rows Save reads as "Roles".
		/// </summary>
		public LayoutConfiguration EditForm
		{
			get
			{
				return new FormConfiguration
				       {
					       LayoutCommand = "EDITFORM",
					       Size = SizeConfiguration.Box( 600, 800 ),
					       Label = LabelConfiguration.TextOnly( "Edit Membership User" ),
					       DataFields = new List<string> { "ProviderUserKey", "UserName", "LockedOut" },
					       TopToolbar =
						       new List<ToolbarItemConfiguration> {ToolbarItemConfiguration.Action( "Save" ), ToolbarItemConfiguration.Action( "Close" )},
					       Items =
						       new List<LayoutFieldConfiguration>
						       {
							       FieldConfiguration.Auto( "UserName" ),
							       ContainerConfiguration.Fieldset(
								       "Change Password",
								       new FieldSetConfiguration
								       {
									       Collapsed = true,
									       Collapsible = true,
									       Items = new List<LayoutFieldConfiguration> {FieldConfiguration.Button( "ResetPassword" )}
								       } ).WithCssClass( "tw-edit-membership-user-change-password" ),

							       ContainerConfiguration.Horizontal( SizeConfiguration.AnchorValue( 100 ),
							                                          new List<LayoutFieldConfiguration>
							                                          {
								                                          FieldConfiguration.Button( "Unlock" ).WithDataAwareness(
									                                          new DataAwareChangeConfiguration
									                                          {
										                                          PropertyName = "LockedOut",
										                                          Value = false,
										                                          Type = DataAwareChangeTypeEnum.Hide
									                                          } ),

								                                          FieldConfiguration.Button( "Lockout" ).WithDataAwareness(
									                                          new DataAwareChangeConfiguration
									                                          {
										                                          PropertyName = "LockedOut",
										                                          Value = false,
										                                          Type = DataAwareChangeTypeEnum.Show
									                                          } )
							                                          }
								       ).WithLabelWidth( 60 )
								        .WithCssClass( "tw-edit-membership-user-lockout" ),

							       SubviewConfiguration.Simple( "Roles", typeof ( UsersInRolesView ), "GRIDFORUSER" )
							        .WithPropertyName( "Roles" )
							        .WithCssClass( "tw-edit-membership-user-roles" )
						       }
				       };
			}
		}


		/// <summary>
		/// New-user dialog: Enter runs SaveNew and Escape closes, with the roles subview posting
		/// "Roles" for SaveNew to assign.
		/// </summary>
		public LayoutConfiguration NewForm
		{
			get
			{
				return new FormConfiguration
				       {
					       LayoutCommand = "NEWFORM",
					       Size = SizeConfiguration.Box( 600, 800 ),
					       Label = LabelConfiguration.TextOnly( "Add a New Membership User" ),
					       DataFields = new List<string> { "ProviderUserKey", "UserName", "Password", "PasswordConfirm" },
					       FocusPropertyName = "UserName",
					       TopToolbar =
						       new List<ToolbarItemConfiguration>
						       {
							       ToolbarItemConfiguration.Action( "SaveNew" ).WithENTER(),
							       ToolbarItemConfiguration.Action( "Close" ).WithESC()
						       },
					       Items =
						       new List<LayoutFieldConfiguration>
						       {
							       FieldConfiguration.Auto( "UserName" ),
							       FieldConfiguration.Password( "Password" ),
							       FieldConfiguration.Password( "PasswordConfirm" ),
							       SubviewConfiguration.Simple( "Add to Roles", typeof ( UsersInRolesView ), "GRIDFORUSER" )
							        .WithPropertyName( "Roles" )
						       }
				       };
			}
		}
		#endregion
	}
}
