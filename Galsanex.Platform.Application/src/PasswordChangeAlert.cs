/*
 * Emails a one-line notice to every general alert registered for this alert type when a named
 * membership user changes their password. SendAlerts resolves the user through ASP.NET Membership
 * first and returns Success without sending when no such user exists. It then sends the same
 * subject and body to each alert, taking the sending account from that alert's ComparisonData and
 * combining the results.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
  public class PasswordChangeAlert : SystemAlertBase
  {
    /// <summary>
    /// Constant ID parsed on each read; the setter ignores writes.
    /// </summary>
    public override Guid SystemAlertID { get { return new Guid("4D1DF81E-66E7-4979-BD1C-A0BD35EC30AF"); } set { } }
    public override string Title { get { return "Password Change"; } set { } }

    public override List<Type> OperatingOnTypes
    {
      get
      {
        var lst = new List<Type>();
        lst.Add(typeof(Galsanex.Platform.Application.User));
        return lst;
      }
      set { }
    }

    public override bool IsGeneralAlert { get { return true; } set { } }

    /// <summary>
    /// An unknown Username and an empty alert list both return Success with nothing sent.
    /// </summary>
    public static Galsanex.Common.Lib.Validation.ValidationResultCollection SendAlerts(string Username)
    {
      Galsanex.Common.Lib.Validation.ValidationResultCollection result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
      // Membership.GetUser returns null when no user has this name.
      var u = System.Web.Security.Membership.GetUser(Username);
      if (u == null) return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

      var lst = Galsanex.Platform.Application.Alert.App.GetGeneralFor(typeof(Galsanex.Platform.Application.PasswordChangeAlert));
      
      if (lst != null && lst.Count > 0)
      {
        // The subject names the current user while the body names Username, so the two differ when
        // the call is made for someone else.
        var subject = string.Format("Password Change by {1} in their Portal 'My Account' page on {0:g}", Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow), Galsanex.Common.Lib.PermissionHelper.CurrentUserName);
        var message = string.Format("The user {0} changed their password.", System.Net.WebUtility.HtmlEncode(Username));

        var serializer = new Common.Admin.FrameworkJavascriptSerializer();
        foreach (var ala in lst)
        {
          Guid? EmailAccountID = null;
          if (!string.IsNullOrEmpty(ala.ComparisonData))
          {
            var comparisonData = serializer.Deserialize<Galsanex.Common.Lib.ParameterDictionary>(ala.ComparisonData);
            EmailAccountID = comparisonData.GetValueOr<Guid?>("EmailAccountID", null);
          }
          // A missing EmailAccountID throws, which leaves earlier alerts already sent.
          if (EmailAccountID == null) throw new Exception("An EmailAccountID does not exist in this alerts ComparisonData.  The AlertID is " + ala.AlertID.ToString());

          // The record ID is the ProviderUserKey text parsed as a Guid, which throws if that key
          // is not in Guid form; -1 is passed as the system class ID.
          result += Galsanex.Platform.Application.Alert.App.SendEmailAlert(subject, message, EmailAccountID.Value, ala.DistributionListID, new Guid(System.Convert.ToString(u.ProviderUserKey)), -1);
        }
      }
      return result;
    }


  }
}
