/*
 * Emails an HTML notice to every general alert registered for this alert type when a portal user
 * inserts, updates or deletes a phone number on their My Account page. The update path compares
 * the phone record and its join separately and returns early only when neither has a change. The
 * delete path always reports a shorter set of the removed values. Each alert must supply an
 * EmailAccountID through its ComparisonData, and the send results are merged into one
 * ValidationResultCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galsanex.Platform.Application
{
  public class MyAccountPhoneNumberChangeAlert : SystemAlertBase
  {
    /// <summary>
    /// Constant ID parsed on each read; assignments are discarded.
    /// </summary>
    public override Guid SystemAlertID { get { return new Guid("2CF9BA98-5FF7-453D-9381-0E0B9471CDBE"); } set { } }
    public override string Title { get { return "User Account Phone Number Changed in Portal"; } set { } }

    /// <summary>
    /// Returns a new list containing only PhoneNumber on every read.
    /// </summary>
    public override List<Type> OperatingOnTypes
    {
      get
      {
        var lst = new List<Type>();
        lst.Add(typeof(PhoneNumber));
        return lst;
      }
      set { }
    }

    public override bool IsGeneralAlert { get { return true; } set { } }

    /// <summary>
    /// IsInsert only chooses Inserted or Updated in the subject. Returns Success unchanged when no
    /// alerts exist or nothing listed differs.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendUpdateAlerts(bool IsInsert, PhoneNumber NewPhoneNumber
      , PhoneNumber OldPhoneNumber, PhoneNumberJoin.Full NewJoin, PhoneNumberJoin.Full OldJoin)

    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      // A null or empty alert list skips all work.
      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountPhoneNumberChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        // Compare models and prepare comparison text for body. If no changes, return early.
        var numChg = 0;
        var numLines = 0;
        // Compares Number, Active and DoNotPublish on the phone record, with the count going to
        // numChg.
        var PhoneNumberChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, OldPhoneNumber, NewPhoneNumber, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "Number", "Active", "DoNotPublish");
        // Compares the five join fields, with the count going to numLines.
        var PhoneNumberJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numLines, OldJoin, NewJoin, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "PhoneNumberTypeTitle", "Default", "Note", "Emergency", "Extension");
        // Either count being non-zero sends alerts. For example, changing only Extension gives
        // numChg 0 and numLines 1, so alerts still go out.
        if (numChg == 0 && numLines == 0) return result;

        // {0:g} is the client-timezone time, {1} is Inserted or Updated, and {2} is the current
        // user name.
        var subject = string.Format("Phone Number {1} by {2} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , IsInsert ? "Inserted" : "Updated", Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();

        var message = new StringBuilder("A phone number change was made in My Account<br/><br/>");
        message.Append("<br/>");
        message.Append(PhoneNumberChanges);
        message.Append(PhoneNumberJoinChanges);

        // User details are added only when a logged-in user exists, and the person's name only
        // when that PersonID resolves.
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
          // Throws instead of skipping, so alerts earlier in lst have already been sent and later
          // ones are not.
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // Ties the email to the new phone number's ID and system class, and merges each result
          // into result.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, NewPhoneNumber.PhoneNumberID, NewPhoneNumber.GetSystemClassId());
        }
      }
      return result;

    }

    /// <summary>
    /// Reports a deleted phone number to every alert found. The removed records are compared with
    /// null to build the body, with no early return on the counts.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendDeleteAlerts(Galsanex.Platform.Application.PhoneNumber Removed, Galsanex.Platform.Application.PhoneNumberJoin.Full Deleted)
    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountPhoneNumberChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        var subject = string.Format("Phone Number deleted by {1} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();
        var numChg = 0;
        var numLines = 0;

        // Delete lists only Number and DoNotPublish from the phone record, not Active.
        var PhoneNumberChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, Removed, null, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "Number", "DoNotPublish");
        // Adds ParentTitle before type and default; Note, Emergency and Extension are not reported
        // on delete.
        var PhoneNumberJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numLines, Deleted, null, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "ParentTitle", "PhoneNumberTypeTitle", "Default");

        var message = new StringBuilder("A phone number was deleted in My Account<br/><br/>");
        message.Append("<br/>");
        message.Append(PhoneNumberChanges);
        message.Append(PhoneNumberJoinChanges);
        // Takes the name straight from PermissionHelper rather than the logged-in user lookup.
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
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // Ties the email to the removed phone number's ID and system class.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, Removed.PhoneNumberID, Removed.GetSystemClassId());
        }
      }
      return result;
    }

  }
}
