/*
 * Supplies option lists for email screens: every email account, sent and draft filter values,
 * server access protocols, the accounts the current user may send from, and the kinds of email
 * body. Every GetItems here ignores its key. The account lists query EmailAccount or
 * UserJoinEmailAccount, and the rest return fixed items whose values are the constants declared
 * beside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public class AllEmailAccountsPickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> outValue = new List<PickListItem>();
			
			// Search is called with a null argument. A null result leaves the list empty;
			// otherwise the accounts are sorted by Title in memory.
			PagedResult<EmailAccount.Full> emailAddresses = EmailAccount.App.Search(null);
			if (emailAddresses != null)
			{
				foreach (EmailAccount.Full ea in emailAddresses.OrderBy(x => x.Title))
					outValue.Add(new PickListItem(ea.Title, ea.EmailAccountID.ToString()));
			}

			return outValue;
		}

		public override Type OperatingOnType
		{
			get
			{
				return typeof(EmailAccount);
			}
			set
			{
				base.OperatingOnType = value;
			}
		}
	}

	public class EmailIsDraftPickList : PickList
	{
		/// <summary>
		/// ALL is null, so picking All stores no value. SENT and DRAFTS are the text forms of false
		/// and true.
		/// </summary>
		public const string ALL = null;
		public const string SENT = "false";
		public const string DRAFTS = "true";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> items = new List<PickListItem>();
			items.Add(new PickListItem("All", ALL));
			items.Add(new PickListItem("Sent", SENT));
			items.Add(new PickListItem("Drafts", DRAFTS));
			return items;
		}
	}

	public class EmailServerAccessTypePickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			return new List<PickListItem>
			{
				new PickListItem("POP","POP"),
				new PickListItem("IMAP","IMAP")
			};
		}
	}

	public class SendFromEmailAccountPickList : PickList
	{
		/// <summary>
		/// Returns null when there is no current user ID. Admins see every account, with its title
		/// wrapped in &lt;em&gt;. Other users see only their linked accounts that are not marked
		/// ReadOnly. If nothing qualifies, a single message item with a null value is returned
		/// instead of an empty list.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			var currentPersonId = PermissionHelper.CurrentUserID;

			if (currentPersonId == null)
				return null;

			var allItems = new List<PickListItem>();

			if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
			{
				var emailAddresses = EmailAccount.App.Search(null);
				if (emailAddresses != null && emailAddresses.Count > 0)
				{
					foreach (EmailAccount.Full ea in emailAddresses.OrderBy(x => x.Title))
						allItems.Add(new PickListItem("<em>" + ea.Title + "</em>", ea.EmailAccountID.ToString()));
				}
			}

			else
			{
				var userEmails = UserJoinEmailAccount.App.GetByUserID(currentPersonId.Value, null);
				if (userEmails != null && userEmails.Count > 0)
				{
					foreach (UserJoinEmailAccount.Full ea in userEmails.OrderBy(x => x.EmailAccountTitle))
						if (!ea.ReadOnly)
							allItems.Add(new PickListItem(ea.EmailAccountTitle, ea.EmailAccountID.ToString()));
				}
			}
			if (allItems.Count == 0)
			{
				allItems.Add(new PickListItem("Sorry, but your User is not tied to any Email Accounts.", null));
			}
			return allItems;
		}
		public override List<Type> OperatingOnTypes
		{
			get
			{
				List<Type> outValue = new List<Type>();
				outValue.Add(typeof(EmailAccount));
				outValue.Add(typeof(UserJoinEmailAccount));
				return outValue;
			}
			set
			{
				base.OperatingOnTypes = value;
			}
		}

		/// <summary>
		/// Forces a drop-down that does not use a finder, which agrees with the null FinderType
		/// below.
		/// </summary>
		public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
		{
			config.Mode = PicklistMode.DropDown;
			config.DontUseFinder = true;
			return config;
		}
		// no finder for this one.
		public override Type FinderType { get { return null; } }

	}


	public class TypeOfEmailPickList : PickList
	{
		public const string FROMTEMPLATE = "Template";
		public const string FROMHTML = "Html";
		public const string FROMPLAINTEXT = "Plaintext";

		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> outValue = new List<PickListItem>();

			// For template and plain text the display labels differ from the stored values, so
			// compare against the constants and not the labels.
			outValue.Add(new PickListItem("From Template", FROMTEMPLATE));
			outValue.Add(new PickListItem(FROMHTML, FROMHTML));
			outValue.Add(new PickListItem("Plain Text", FROMPLAINTEXT));

			return outValue;
		}
	}
}
