/*
 * Resolves the current web user and what they may do, using ASP.NET Membership and Roles.
 * CurrentUser is the hub: it caches the user in HttpContext.Items per request and, when a SESSION
 * value maps to a cache entry, swaps in another user while keeping the signed-in one under a
 * second Items key; the ID, name and AttachCurrentUser members read those two entries. Roles are
 * cached per request, the full user list across requests in HttpContext.Cache, and permission
 * checks go to an IPermissionProvider built lazily from an AppSettings type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Data.Linq;
using System.Configuration;
using System.Reflection;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Common.Lib
{
	/// <summary>
	/// Helps determine rights to information so we know what to show or now to show to people who are logged in
	/// </summary>
	/// <remarks></remarks>
	public static class PermissionHelper
	{
		
		/// <summary>
		/// Application cache key for the list of all membership users built by GetCachedUsers.
		/// </summary>
		private const string _cached_user_list_key = "MembershipUser.GetCachedUser";
		public static bool LoggedIn
		{
			get
			{
				if (HttpContext.Current == null)
					return false;

				return HttpContext.Current.User.Identity.IsAuthenticated;
			}
		}

		public static bool PageIsPortal
		{
			get
			{
                // Needs a current request; true when the path or the referrer path contains portal
                // or admissions in any case, e.g. a referrer of /Admissions/Apply.aspx.
                string real_uri = HttpContext.Current.Request.Url.AbsolutePath;
                // A missing referrer counts as an empty path, so only the request path is tested.
                string real_ref = HttpContext.Current.Request.UrlReferrer == null ? string.Empty : HttpContext.Current.Request.UrlReferrer.AbsolutePath;

                if (real_uri.ToLower().Contains("portal") || real_ref.ToLower().Contains("portal") || real_uri.ToLower().Contains("admissions") || real_ref.ToLower().Contains("admissions"))
                    return true;
                else
                    return false;

            }
		}

		public static MembershipUser GetUser()
		{
			return CurrentUser;
		}

        /// <summary>
        /// True when any cached role is exactly Galsanex Administrator or starts with jalmevo in
        /// any case.
        /// </summary>
        public static bool HasAdminAccess()
        {
            string[] roles = CurrentUserRoles;
            return (roles != null && roles.Where(x => x == "Galsanex Administrator" || x.ToLower().StartsWith("jalmevo")).Count() > 0);
        }

        /// <summary>
        /// Same test for a named user, asking Roles directly without the per-request cache.
        /// </summary>
        public static bool HasAdminAccess(string Username)
        {
            string[] roles = Roles.GetRolesForUser(Username);
            return (roles != null && roles.Where(x => x == "Galsanex Administrator" || x.ToLower().StartsWith("jalmevo")).Count() > 0);
        }

        /// <summary>
        /// Static, so one provider instance is shared by every request once PermissionProvider has
        /// created it.
        /// </summary>
        private static Galsanex.Common.Lib.Security.IPermissionProvider _permission_provider = null;
        private const string _permission_provider_key = "Galsanex.Common.Lib.Security.PermissionProviderType";

        public static bool UserHasPermission(string permissionable_name, string permission_code)
        {
            IPermissionProvider provider = PermissionProvider;

            if (provider != null)
            {
                return provider.UserHasPermission(permissionable_name, permission_code);
            }

            // With no provider configured every permission check is denied.
            return false;
        }

        public static bool UserHasObjectPermission(Guid objectid, string permissioncode)
        {
            IPermissionProvider provider = PermissionProvider;

            if (provider != null)
            {
                return provider.UserHasObjectPermission(objectid, permissioncode);
            }

            return false;
        }

		/// <summary>
		/// Gets whether the logged in user is a Galsanex Admin.  This information is
		/// saved in Role in the membership database.
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
        public static bool CurrentUserIsGalsanexAdmin()
        {
            // Null roles become empty; the match is exact and case-sensitive.
            string[] _roles = CurrentUserRoles ?? new string[] { };
            return _roles.Contains("Galsanex Administrator");
        }

        public static bool CurrentUserIsJalmeVoAdmin()
        {
            if (CurrentUser != null)
            {
                string username = CurrentUser.UserName.ToLower();
                // Compares the lowercased name of CurrentUser, which is the impersonated user when
                // a SESSION swap is active, against a fixed list; the payment runner list below is
                // the same minus one name.
                if (username == "alexw" || username == "support@vendor.example" || username == "jalmevo" || username == "jordanreyes")
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CurrentUserIsJalmeVoPaymentRunner()
        {
            if (CurrentUser != null)
            {
                string username = CurrentUser.UserName.ToLower();
                if (username == "alexw" || username == "jalmevo" || username == "jordanreyes")
                {
                    return true;
                }
            }

            return false;
        }

        public static bool CurrentHasAdminAccess()
        {
            string[] _roles = CurrentUserRoles ?? new string[] { };
            // Unlike HasAdminAccess this accepts jalmevo anywhere in a role name, so a role like
            // Staff-JalmeVo qualifies here but not there.
            return (_roles.Where(x => x.ToLower().IndexOf("jalmevo") >= 0).Count() > 0 || CurrentUserIsGalsanexAdmin());
        }
        
        public static List<MembershipUser> GetCachedUsers()
        {
            List<MembershipUser> temp_impersonating_list = null;

            // Outside a request there is no cache, so null is returned.
            if (HttpContext.Current == null)
                return temp_impersonating_list;

            // The first caller loads every membership user and stores the list; later callers get
            // that same list instance until DumpUserCache removes it or the cache evicts it.
            if (HttpContext.Current.Cache[_cached_user_list_key] == null)
            {
                temp_impersonating_list = new List<MembershipUser>();
                foreach(MembershipUser temp_impersonating in Membership.GetAllUsers())
                {
                    temp_impersonating_list.Add(temp_impersonating);
                }

                HttpContext.Current.Cache[_cached_user_list_key] = temp_impersonating_list;
            }
            else
                temp_impersonating_list = (List<MembershipUser>)HttpContext.Current.Cache[_cached_user_list_key];

            return temp_impersonating_list;
        }

        public static void DumpUserCache()
        {
            // The next GetCachedUsers call reloads all users from Membership.
            HttpContext.Current.Cache.Remove(_cached_user_list_key);
        }

        public static MembershipUser GetCachedUser(string ProviderUserKey)
        {
            if (string.IsNullOrEmpty(ProviderUserKey)) return null;
            
            List<MembershipUser> temp_impersonating_list = GetCachedUsers();
            
            // A key that is not GUID text throws FormatException here.
            Guid test = new Guid(ProviderUserKey);
            // A nonempty cached list with no matching user yields null; only a missing or empty
            // list falls back to a direct Membership lookup.
            if (temp_impersonating_list != null && temp_impersonating_list.Count > 0)
            {
                var moo = from x in temp_impersonating_list.AsQueryable()
                          where (Guid)x.ProviderUserKey == test
                          select x;

                return moo.FirstOrDefault();
            }
            else
                return Membership.GetUser(test);
        }

        private static IPermissionProvider PermissionProvider
        {
            get
            {
                // Creation is retried on every call while no provider exists, so a missing
                // AppSettings key just yields null each time.
                if (_permission_provider == null)
                {
                    string ppt = ConfigurationManager.AppSettings[_permission_provider_key];
                    if (!string.IsNullOrEmpty(ppt))
                    {
                        // Type.GetType needs an assembly-qualified name for types outside this
                        // assembly and the core library.
                        Type pptype = Type.GetType(ppt);
                        
                        if( pptype == null )
                            throw new Exception("A PermissionProviderType was provided (" + ppt + ") but the Type is unknown in this project.  AppSettings key: " + _permission_provider_key);

                        // Activator needs a public parameterless constructor; an instance that
                        // does not implement IPermissionProvider becomes null and triggers the
                        // next exception.
                        _permission_provider = Activator.CreateInstance(pptype, null) as IPermissionProvider;

                        if (_permission_provider == null)
                            throw new Exception("A PermissionProviderType was provided (" + ppt + ") but the Type is NOT an IPermissionProvider.  AppSettings key: " + _permission_provider_key);
                    }
                }

                return _permission_provider;
            }
        }

        /// <summary>
        /// Takes a variable and if existing, adds necessary information to
        /// it, to the base object.
        /// Usage within an Object:
        /// PermissionHelper.AttachCurrentUser(this, includes_primary_key_updates)
        /// </summary>
        /// <param name="thing"></param>
        /// <param name="is_new">is this an ORM object that we are saving the first time?  Then we add create fields</param>
		public static void AttachCurrentUser(object thing, bool is_new)
		{
            if (thing == null) return;

            MembershipUser user = CurrentUser;
			if (user != null)
			{
				// Stamps the signed-in user's ID, not the impersonated one, so these fields record
				// who actually made the change.
				Guid? userid = ActualCurrentUserID;
                PropertyInfo modby = thing.GetType().GetProperty("ModifiedBy");
                // Only a property named ModifiedBy of type Guid or Guid? is set; any other shape
                // is left alone without error.
                if (modby != null && (modby.PropertyType == typeof(Guid) || modby.PropertyType == typeof(Guid?)))
                    modby.SetValue(thing, userid, null);

				if (is_new)
				{
                    PropertyInfo crtby = thing.GetType().GetProperty("CreatedBy");
                    if (crtby != null && (crtby.PropertyType == typeof(Guid) || crtby.PropertyType == typeof(Guid?)))
                        crtby.SetValue(thing, userid, null);
				}
				
			}

		}

        public static Guid? CurrentUserID
		{
			get
			{
				try
				{
					MembershipUser user = CurrentUser;

					if (user != null)
					{
						// ProviderUserKey must be a Guid; a failing cast or lookup is caught below
						// and yields null.
						Guid usrid = (Guid)user.ProviderUserKey;
						return usrid;
					}
				}
				catch (Exception ex)
				{
					string msg = ex.Message;
				}

				return null;
			}
		}
        
        /// <summary>
        /// Get's the current username.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string CurrentUserName
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    // Returns the effective user's name, which under a SESSION swap is the
                    // impersonated user.
                    if (HttpContext.Current.User != null && HttpContext.Current.User.Identity.IsAuthenticated)
                    {
                        MembershipUser user = CurrentUser;
                        if (user != null)
                            return user.UserName;
                    }
                }
                return null;
            }
        }
        
        public static string ActualCurrentUserName
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    if (HttpContext.Current.User != null && HttpContext.Current.User.Identity.IsAuthenticated)
                    {
                        // Reading CurrentUser first is what fills the ActualCurrentUser Items
                        // entry that the next lines check.
                        MembershipUser user = CurrentUser;
                        if (user == null)
                            return null;

                        // That entry exists only when a SESSION swap ran; otherwise the effective
                        // and signed-in users are the same.
                        MembershipUser user_actual = HttpContext.Current.Items[_current_user_key_actual] as MembershipUser;
                        if (user_actual != null)
                            return user_actual.UserName;
                        else
                            return user.UserName;
                    }
                }
                return null;
            }
        }


        public static string CurrentUserIPAddress
        {
            get
            {
                if (HttpContext.Current != null)
                {
                    return HttpContext.Current.Request.UserHostAddress;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the UserID of the _actual_ logged in user, which can be different than the CurrentUserID
        /// if the user is being impersonated.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public static Guid? ActualCurrentUserID
        {
            get
            {
                // Same order as ActualCurrentUserName: CurrentUser must run first to populate the
                // Items entry, and a null current user, including a rejected SESSION swap, yields
                // null.
                MembershipUser my_current_user = CurrentUser;
                if (my_current_user == null)
                    return null;
                
                MembershipUser actual_current_user = (HttpContext.Current == null ? null : HttpContext.Current.Items[_current_user_key_actual] as MembershipUser);
                if (actual_current_user != null)
                    return ((Guid)actual_current_user.ProviderUserKey);
                else
                    return ((Guid)my_current_user.ProviderUserKey);
            }
        }

        /// <summary>
        /// Items key for the effective user, which may be the impersonated one.
        /// </summary>
        private const string _current_user_key = "CurrentUser";
        /// <summary>
        /// Items key for the signed-in user, set only during a SESSION swap.
        /// </summary>
        private const string _current_user_key_actual = "ActualCurrentUser";
        
        /// <summary>
        /// Lazy initializing for current user within the context of the current request.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public static MembershipUser CurrentUser
        {
            get
            {
				// Outside a request nothing is cached; false keeps Membership from updating the
				// user's last-activity time.
				if( HttpContext.Current == null )
					return Membership.GetUser(false);
                
                // The HttpRequest indexer looks in the query string, form, cookies and server
                // variables for SESSION.
                string sessionkey = HttpContext.Current.Request["SESSION"];

                if (!string.IsNullOrEmpty(sessionkey))
                {
                    string val = HttpContext.Current.Cache[sessionkey] as string;

                    if (!string.IsNullOrEmpty(val))
                    {
                        // The cached value is a real-user key and a session-user key joined by ||;
                        // e.g. A||B while B is signed in makes A the current user and B the actual
                        // one.
                        string[] vals = val.Split(new string[] { "||" }, StringSplitOptions.None);

                        Guid realuserkey = new Guid(vals[0]);
                        Guid sessionuserkey = new Guid(vals[1]);

                        // make sure current user equals session user
                        // if they do done.
                        // if not, return nothing.

                        MembershipUser current_user = Membership.GetUser(false);

                        //If the current user doesn't exist throw our key away -- the user has logged out
                        if (current_user == null)
                            return null;

                        // If the signed-in user is not the session user, e.g. C for A||B, null is
                        // returned and nothing is stored in Items for this call.
                        if ((Guid)current_user.ProviderUserKey != sessionuserkey)
                            return null;
                        // get the real user and set it in context
                        MembershipUser real_user = Membership.GetUser(realuserkey);
                        // hidden user
                        HttpContext.Current.Items[_current_user_key] = real_user; // hides this!
                        // Runs on every read while SESSION is present, so Membership is queried
                        // again each time and the Items entries are overwritten.
                        HttpContext.Current.Items[_current_user_key_actual] = Membership.GetUser(false);
                    }

                }

                // if we don't have session here, set it
                if (HttpContext.Current.Items[_current_user_key] == null)
                    HttpContext.Current.Items[_current_user_key] = Membership.GetUser(false);
                
                return (MembershipUser)HttpContext.Current.Items[_current_user_key];
			}
		}


        /// <summary>
        /// Current User's roles
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public static string[] CurrentUserRoles
        {
            get
            {
                // Parameterless GetRolesForUser uses the signed-in identity, so roles belong to
                // the actual user even while CurrentUser is an impersonated one.
                if (HttpContext.Current == null)
                    return Roles.GetRolesForUser();

                // Cached once per request in Items.
                if (HttpContext.Current.Items[_current_user_roles_key] == null)
                    HttpContext.Current.Items[_current_user_roles_key] = Roles.GetRolesForUser();

                return (string[]) HttpContext.Current.Items[_current_user_roles_key];
            }
        }



		private const string _current_user_roles_key = "CurrentUserRoles";


	}
}
