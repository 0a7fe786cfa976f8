/*
 * Emails an HTML notice to every general alert registered for this alert type when a portal user
 * inserts, updates or deletes an address on their My Account page. Both static methods look up
 * those alerts first and do nothing more when there are none. The update path compares old and new
 * address and join records and returns early when no listed field differs, while the delete path
 * always reports the removed values. Each alert must carry an EmailAccountID in its serialized
 * ComparisonData, and the result of each send is folded into one ValidationResultCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Galsanex.Platform.Application
{
  public class MyAccountAddressChangeAlert : SystemAlertBase
  {
    /// <summary>
    /// A new Guid is parsed from the same literal on every read, so the ID is constant, and the
    /// empty setter discards any assignment.
    /// </summary>
    public override Guid SystemAlertID { get { return new Guid("0D718437-2E7C-49BF-8662-51B82DFE2619"); } set { } }
    public override string Title { get { return "User Account Address Changed in Portal"; } set { } }

    /// <summary>
    /// Builds a fresh one-item list on each read, so a caller that changes the returned list
    /// doesn't affect later reads.
    /// </summary>
    public override List<Type> OperatingOnTypes
    {
      get
      {
        var lst = new List<Type>();
        lst.Add(typeof(Address));
        return lst;
      }
      set { }
    }

    public override bool IsGeneralAlert { get { return true; } set { } }

    /// <summary>
    /// IsInsert only picks the word in the subject. Returns Success unchanged when no alerts exist
    /// or when none of the compared fields changed.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendUpdateAlerts(bool IsInsert, Address NewAddress, Address OldAddress
      , AddressJoin.Full NewJoin, AddressJoin.Full OldJoin)

    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      // Alerts are found by this class's type; a null or empty list skips everything and returns
      // Success.
      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountAddressChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        // Compare models and prepare comparison text for body. If no changes, return early.
        var numChg = 0;
        var numLines = 0;
        // Compares only the eleven named address properties. The lambda HTML-encodes a value and
        // wraps it in <b>, entries are joined with <br/>, and the change count comes back through
        // numChg.
        var AddressChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, OldAddress, NewAddress, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x)))
          , "SalutationFirstname", "SalutationLastname", "FamilySalutation", "Greeting", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "DoNotPublish");
        // Same comparison for the four join properties, with the count going to numLines.
        var AddressJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numLines, OldJoin, NewJoin, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x)))
          , "AddressTypeTitle", "ReceiveMail", "SendOfficialDocs", "Default");
        // Saving an address with none of the fifteen listed fields altered gives 0 and 0, so no
        // alert is sent.
        if (numChg == 0 && numLines == 0) return result;


        // {0:g} is the current UTC time converted to the client timezone in short date and time
        // form, {1} is Inserted or Updated, and {2} is the current user name.
        var subject = string.Format("Address {1} by {2} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , IsInsert ? "Inserted" : "Updated", Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();

        var message = new StringBuilder("An address change was made in My Account<br/><br/>");
        message.Append("<br/>");
        message.Append(AddressChanges);
        message.Append(AddressJoinChanges);

        // User details are added only when a logged-in user is found, and the person's name only
        // when that user's PersonID resolves to a person.
        var user = Galsanex.Platform.Application.User.App.GetLoggedIn();
        if (user != null)
        {
          message.AppendFormat("Changed by User: {0}<br/>", System.Net.WebUtility.HtmlEncode(user.UserName));
          var person = Galsanex.Platform.Application.Person.App.Get(user.PersonID);
          if (person != null) message.AppendFormat("Person tied to the User: {0} {1}<br/>", System.Net.WebUtility.HtmlEncode(person.Firstname), System.Net.WebUtility.HtmlEncode(person.Lastname));
        }

        var messageFinal = message.ToString();
        // Renames any 'Parent Title' label in the finished body; the delete messages don't get
        // this rewrite.
        messageFinal = messageFinal.Replace("Parent Title", "Record Title");

        foreach (var ala in lst)
        {
          Guid? EmailAccountID = null;
          // The account is read from the alert's serialized ComparisonData, and empty data leaves
          // it null.
          if (!string.IsNullOrEmpty(ala.ComparisonData))
          {
            var comparisonData = serializer.Deserialize<Galsanex.Common.Lib.ParameterDictionary>(ala.ComparisonData);
            EmailAccountID = comparisonData.GetValueOr<Guid?>("EmailAccountID", null);
          }
          // A missing account throws instead of skipping, so alerts earlier in lst have already
          // been sent and later ones are not.
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // Ties the email to the new address's ID and system class, and merges each send's result
          // into result with the collection's + operator.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, NewAddress.AddressID, NewAddress.GetSystemClassId());
        }
      }
      return result;

    }

    /// <summary>
    /// No early return on change counts here: the removed address and join are compared with null,
    /// and their listed values form the body whenever any alert exists.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendDeleteAlerts(Galsanex.Platform.Application.Address Removed, Galsanex.Platform.Application.AddressJoin.Full Deleted)
    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(MyAccountAddressChangeAlert));

      if (lst != null && lst.Count > 0)
      {
        var subject = string.Format("Address deleted by {1} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow)
          , Galsanex.Common.Lib.PermissionHelper.CurrentUserName);

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();
        var numChg = 0;
        var numLines = 0;

        var AddressChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numChg, Removed, null, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x)))
          , "SalutationFirstname", "SalutationLastname", "FamilySalutation", "Greeting", "Address1", "Address2", "City", "Region", "PostalCode", "CountryCode", "DoNotPublish");
        // Unlike the update path, ParentTitle is included in the join fields here.
        var AddressJoinChanges = Galsanex.Common.Lib.Helpers.TextHelper.MakeComparison(out numLines, Deleted, null, "<br/>", x => string.Format("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(Convert.ToString(x))), "ParentTitle", "AddressTypeTitle"
          , "ReceiveMail", "SendOfficialDocs", "Default");

        var message = new StringBuilder("An address was deleted in My Account<br/><br/>");
        message.Append("<br/>");
        message.Append(AddressChanges);
        message.Append(AddressJoinChanges);
        // Takes the name straight from PermissionHelper instead of looking up the logged-in user
        // and person.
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

          // Ties the email to the removed address's ID and system class.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, messageFinal, EmailAccountID.Value, ala.DistributionListID, Removed.AddressID, Removed.GetSystemClassId());
        }
      }
      return result;
    }

  }
}
