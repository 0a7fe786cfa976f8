using System;
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	public partial class PersonUserCode
	{
		public partial class App
		{
			/// <summary>
			/// Gives each person a new signup code, good for the configured number of months, and
			/// e-mails them IntroText with the signup link from EmailAccountID (to OverrideEmail
			/// when given, else the person's default address; persons with neither are skipped).
			/// With simulate nothing is saved or sent and Data holds the List&lt;Email.Full&gt;.
			/// </summary>
			public static ValidationResultCollection GenerateCodesAndSendFor(List<Guid> PersonIDs, Guid EmailAccountID, string Subject, string IntroText, bool simulate = false, bool UseLeadsRedirect = false, string OverrideEmail = null)
			{
				var vrc = ValidationResultCollection.Success;
				var account = EmailAccount.App.Get(EmailAccountID);
				if (account == null)
					return ValidationResultCollection.CreateException("The email account indicated does not exist!");
				var emails = new List<Email.Full>();
				int person_scid = new Person().GetSystemClassId();
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					foreach (var PersonID in PersonIDs)
					{
						var person = Person.App.GetFull(PersonID);
						var to = OverrideEmail ?? (person != null ? person.DefaultEmailAddressTitle : null);
						if (string.IsNullOrEmpty(to)) continue;

						var code = NewWithPersonID(PersonID);
						code.UserCode = GenerateUserCode();
						code.Expiration = DateTime.UtcNow.AddMonths(ClientSettings.SignupInvitationExpirationInMonths.GetValue());
						var link = string.Format("{0}?id={1}{2}", ClientSettings.SignupWithCodeUrl.GetValue(), code.PersonUserCodeID, UseLeadsRedirect ? "&isLeads=true" : "");

						var email = new Email.Full(Email.App.GetSimpleEmail(to, account.FromEmailAddress, PersonID, person_scid));
						email.EmailAccountID = EmailAccountID;
						email.Subject = Subject;
						email.IsHtml = true;
						email.Body = string.Format("<p>{0}</p><p><a href=\"{1}\">{1}</a></p>", IntroText, link);
						emails.Add(email);
						if (simulate) continue;

						vrc += Update(code);
						if (vrc.WasSuccessful)
							vrc += EmailAccount.App.SendEmailFrom(account, email, true, false);
						if (!vrc.WasSuccessful) return vrc;
					}
					if (!simulate) ts.Complete();
				}
				vrc.Data = emails;
				return vrc;
			}
		}
	}
}
