/*
 * Emails an HTML notice to every general alert registered for this alert type when a portal user
 * creates, changes or deletes an email address on their My Account page. The update path compares
 * only type and default through MakeComparison, counts a changed Email value by hand, and sends
 * nothing when the total is zero. The delete path always reports the removed record. Unlike the
 * address and phone alerts, each email is tied to the parent record of the email address, not to
 * the email row. Every alert needs an EmailAccountID in its ComparisonData, and send results are
 * combined into one collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galsanex.Platform.Application
{
  public class MyAccountEmailAddressChangeAlert : SystemAlertBase
  {
    /// <summary>
    /// A fixed ID parsed anew on each read; the setter ignores writes.
    /// </summary>
    public override Guid SystemAlertID { get { return new Guid("3A8AF834-7EF3-4C6A-AB7F-F170099CA0D7"); } set { } }
    public override string Title { get { return "User Account Email Address Changed in Portal"; } set { } }

    /// <summary>
    /// Returns a new list holding only EmailAddress on every read.
    /// </summary>
    public override List<Type> OperatingOnTypes
    {
      get
      {
        var lst = new List<Type>();
        lst.Add(typeof(EmailAddress));
        return lst;
      }
      set { }
    }

    public override bool IsGeneralAlert { get { return true; } set { } }

    /// <summary>
    /// EmailTypeTitle, Default and a change to Email on an existing record feed numChg.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendUpdateAlerts(bool IsInsert, EmailAddress NewJoin, EmailAddress OldJoin)

    {
      // There is one record pair here: NewJoin and OldJoin are both EmailAddress objects, not a
      // base record plus a join.
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      // A null or empty alert list returns Success with no work done.
      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountEmailAddressChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        // Compare models and prepare comparison text for body. If no changes, return early.
        var numChg = 0;
        // Only EmailTypeTitle and Default are compared; the Email value itself is left out of the
        // list and counted below.
        var EmailAddressJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, OldJoin, NewJoin, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x)))
          , "EmailTypeTitle", "Default");
        // Adds one change when an existing record's Email differs. For example, old a@x and new
        // b@x with the same type and default gives numChg 1. With OldJoin null this check adds
        // nothing.
        if (OldJoin != null && OldJoin.Email != NewJoin.Email) numChg++;
        if (numChg == 0) return result;

        // {0:g} is the client-timezone time, {1} is Inserted or Updated, and {2} is the current
        // user name.
        var subject = string.Format("Email Address {1} by {2} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , IsInsert ? "Inserted" : "Updated", Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();

        // Opening line: {0} is created or changed from IsInsert, {1} the encoded user name, and
        // {2} the encoded new email.
        var message = new StringBuilder(string.Format("An email address ({2}) was {0} by {1}.<br/><br/>", IsInsert ? "created" : "changed", System.Net.WebUtility.HtmlEncode(Galsanex.Common.Lib.PermissionHelper.CurrentUserName), System.Net.WebUtility.HtmlEncode(NewJoin.Email)));

        // A null record or null Email becomes an empty string, and other values are HTML-encoded
        // before going into the body.
        var oldEmailAddressString = OldJoin == null ? "" : OldJoin.Email == null ? "" : System.Net.WebUtility.HtmlEncode(OldJoin.Email);
        var newEmailAddressString = NewJoin == null ? "" : NewJoin.Email == null ? "" : System.Net.WebUtility.HtmlEncode(NewJoin.Email);

        // One of three lines is added: created on insert, old-to-new when Email differs, or the
        // unchanged address when only type or default changed.
        if (IsInsert) message.Append($"<br />New email address created: <b>{newEmailAddressString}</b>");
        else if (OldJoin.Email != NewJoin.Email) message.Append($"<br />Email address {oldEmailAddressString} was changed to <b>{newEmailAddressString}</b>");
        else if (OldJoin.Email == NewJoin.Email) message.Append($"<br />Email address: <b>{oldEmailAddressString}</b>");
        message.Append("<br/>");
        message.Append(EmailAddressJoinChanges);

        // User and person details are added only when each lookup returns a record.
        var user = Galsanex.Platform.Application.User.App.GetLoggedIn();
        if (user != null)
        {
          message.AppendFormat("Changed by User: {0}<br/>", System.Net.WebUtility.HtmlEncode(user.UserName));
          var person = Galsanex.Platform.Application.Person.App.Get(user.PersonID);
          if (person != null) message.AppendFormat("Person tied to the User: {0} {1}<br/>", System.Net.WebUtility.HtmlEncode(person.Firstname), System.Net.WebUtility.HtmlEncode(person.Lastname));
        }

        var messageFinal = message.ToString();
        // Renames any 'Parent Title' label in the body; the delete message is not rewritten.
        messageFinal = messageFinal.Replace("Parent Title", "Record Title");

        foreach (var ala in lst)
        {
          Guid? EmailAccountID = null;
          if (!string.IsNullOrEmpty(ala.ComparisonData))
          {
            var comparisonData = serializer.Deserialize<Galsanex.Common.Lib.ParameterDictionary>(ala.ComparisonData);
            EmailAccountID = comparisonData.GetValueOr<Guid?>("EmailAccountID", null);
          }
          // Throws rather than skipping, so alerts earlier in lst have already been sent.
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // Sends with NewJoin's ParentID and ParentSystemClassID as the record reference, and
          // merges each result into result.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, NewJoin.ParentID, NewJoin.ParentSystemClassID);
        }
      }
      return result;

    }

    /// <summary>
    /// Reports a deleted email address to every alert found. ParentTitle, EmailTypeTitle and
    /// Default of Deleted are compared with null to build the body, and there is no early return on
    /// the count.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendDeleteAlerts(Galsanex.Platform.Application.EmailAddress.Full Deleted)
    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountEmailAddressChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        var subject = string.Format("Email Address deleted by {1} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();
        var numChg = 0;

        var EmailAddressJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, Deleted, null, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "ParentTitle", "EmailTypeTitle", "Default");

        var message = new StringBuilder("An email address was deleted in My Account<br/><br/>");
        message.Append("<br/>");
        message.Append(EmailAddressJoinChanges);
        // Takes the name straight from PermissionHelper instead of looking up the logged-in user.
        message.AppendFormat("Deleted by User: {0}", System.Net.WebUtility.HtmlEncode(Galsanex.Common.Lib.PermissionHelper.CurrentUserName));
        var messageFinal = message.ToString();

        foreach (var ala in lst)
        {
          Guid? EmailAccountID = null;
          if (!string.IsNullOrEmpty(ala.ComparisonData))
          {
            var comparisonData = serializer.Deserialize<Galsanex.Common.Lib.ParameterDictionary>(ala.ComparisonData);
            EmailAccountID = comparisonData.GetValueOr<Guid?>("EmailAccountID", null);
          }
          // A missing EmailAccountID aborts the loop with an exception.
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // Uses the deleted row's parent as the record reference, as the update path does.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, Deleted.ParentID, Deleted.ParentSystemClassID);
        }
      }
      return result;
    }

  }
}
