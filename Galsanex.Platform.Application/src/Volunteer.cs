/*
 * Holds the Volunteer logic built on the generic CRUD base. It covers a cascading delete that
 * warns about, then removes, a volunteer's signups and work requirements, plus lookups by person
 * or role type and one-volunteer-per-person creation. For the logged-in user it builds a summary
 * and yearly totals of minutes worked. Most App methods chain through Search: GetLoggedIn uses
 * GetByPersonID, Create checks GetSummaryForPerson before inserting, and
 * GetOrCreateMySummaryForLoggedIn calls both. The rest is the Full shape with joined display
 * titles, a picklist, and a title expression that builds "Lastname, Firstname" inside the query.
 */
using System;
using System.Reflection;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application {
/// <summary>
/// A Volunteer is a Person who signs up help out. All volunteers will have a parent person, although a Person can exist without being a volunteer.
/// </summary>
 [SystemApplicationRole("VOLUNTEER","Volunteer"), Volunteer.CascadingDelete()]
 public partial class Volunteer : GalsanexPlatformObject<Volunteer,tw_Volunteer>, IFilterable , ITitleExpression<tw_Volunteer>{ 

    /// <summary>
    /// Works in two passes: unconfirmed, it only counts child rows and returns a warning listing
    /// them; confirmed, it deletes them.
    /// </summary>
    public class CascadingDelete : Common.Lib.Application.CascadingDelete {
      /// <summary>
      /// Anything that is not a Volunteer gets the unchanged success result, so nothing is deleted
      /// or warned about.
      /// </summary>
      public override Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
        ValidationResultCollection vrc = ValidationResultCollection.Success;

        Volunteer s = to_delete as Volunteer;
        if(s == null)
          return vrc;


        // All child deletes share one read-committed transaction; unless Complete is reached,
        // disposing the scope rolls them back.
        using(var scope = TransactionHelper.NewReadCommitted()) {
          var VolunteerSignups = VolunteerSignup.App.GetByVolunteerID(s.VolunteerID, null);

          int c = 0;
          string msg = "";
          
          if ((VolunteerSignups != null) && (VolunteerSignups.TotalRecords > 0)) {
            // Each child is deleted with confirmation true and its results are added to vrc, so
            // one failure keeps the scope from completing.
            if (Confirmed) {
              foreach (var signup in VolunteerSignups)
                vrc += VolunteerSignup.App.Delete(signup.VolunteerSignupID, true);
            } else {
              // For example, three signups add "<b>3</b> Volunteer Signups will also be
              // deleted.<br/>" to the message.
              c = VolunteerSignups.TotalRecords.GetValueOrDefault();
              if (c > 0)
                msg += $"<b>{c}</b> Volunteer Signups will also be deleted.<br/>";
            }
          }
          
          c = 0;
          var VolunteerWorkRequirements = VolunteerWorkRequirement.App.GetByVolunteerID(s.VolunteerID, null);
          if ((VolunteerWorkRequirements != null) && (VolunteerWorkRequirements.TotalRecords > 0)) {
            if (Confirmed) {
              foreach (var requirement in VolunteerWorkRequirements)
                vrc += VolunteerWorkRequirement.App.Delete(requirement.VolunteerWorkRequirementID, true);
            } else {
              c = VolunteerWorkRequirements.TotalRecords.GetValueOrDefault();
              if (c > 0)
                msg += $"<b>{c}</b> Volunteer Work Requirements will also be deleted.<br/>";
            }
          }

          // The warning is added only when something was counted and nothing has failed; on the
          // confirmed pass msg stays empty, so no warning is added.
          if (!string.IsNullOrEmpty(msg) && vrc.WasSuccessful)
            vrc.AddResult(new Common.Lib.Validation.ValidationResult {
              ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Warning,
              Message = "Are you sure you want to delete this record?<br/><br/>" + msg
            });

          if (vrc.WasSuccessful)
            scope.Complete();

          return vrc;
        }
      }

    }


    public partial class App : GalsanexCrudApplicationLogic<Volunteer,tw_Volunteer,Volunteer.Full,Guid,Volunteer.App>{ 


    /// <summary>
    /// Returns a list of Vollunteer.Full where the ApplicationRoleType matches the passed ApplicationRoleTypeID
    /// </summary>
    /// <param name="ApplicationRoleTypeID">The key to filter on</param>
    /// <param name="modifier">Query modifier to sort, filter, and do paging</param>
    /// <returns>PagedResult&lt;Volunteer.Full&gt;</returns>
    public static PagedResult<Volunteer.Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null){
      // The column filter is added to the caller's modifier itself, so a reused modifier keeps it.
      modifier = modifier ?? new QueryModifier();
      modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
      return Search(modifier);
    }

    /// <summary>
    /// Creates a new Volunteer with the ApplicationRoleTypeID defaulted to the supplied value.
    /// </summary>
    /// <param name="ApplicationRoleTypeID">The ApplicationRoleType to set as the default for the new object.</params>
    /// <returns>Volunteer</returns>
    public static Volunteer NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID) {
      return New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
    }


    /// <summary>
    /// Returns a list of Vollunteer.Full where the Person matches the passed PersonID
    /// </summary>
    /// <param name="PersonID">The key to filter on</param>
    /// <param name="modifier">Query modifier to sort, filter, and do paging</param>
    /// <returns>PagedResult&lt;Volunteer.Full&gt;</returns>
    public static PagedResult<Volunteer.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null){
      modifier = modifier ?? new QueryModifier();
      modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
      return Search(modifier);
    }

    /// <summary>
    /// Creates a new Volunteer with the PersonID defaulted to the supplied value.
    /// </summary>
    /// <param name="PersonID">The Person to set as the default for the new object.</params>
    /// <returns>Volunteer</returns>
    public static Volunteer NewWithPersonID(Guid PersonID) {
      return New(new ParameterDictionary().AddTo("PersonID", PersonID));
    }


      /// <summary>
      /// Adds a SearchName column, the person's "Firstname Lastname" taken from tw_Person by a
      /// per-row subquery; the key matches Volunteer.Full.SearchName.
      /// </summary>
      public override Dictionary<string, Expression<Func<tw_Volunteer, object>>> AdditionalSelections(DataContext Context) {
        var dc = Context;
        return new Dictionary<string, Expression<Func<tw_Volunteer, object>>> {
          {"SearchName", x => dc.GetTable<tw_Person>().Where(p => p.PersonID == x.PersonID).Select(p => p.Firstname + " " + p.Lastname).FirstOrDefault() }
      };
      }


      /// <summary>
      /// Sets the role type to the "VOLUNTEER" default, which GetOrCreateDefaultFor creates if it
      /// is missing.
      /// </summary>
      public static Volunteer ApplyAdditionalNewValues(Volunteer vol) {
        vol.ApplicationRoleTypeID = ApplicationRoleType.App.GetOrCreateDefaultFor("VOLUNTEER", "Volunteer");
        return vol;
      }

      /// <summary>
      /// Picks the earliest created of the rows that GetByPersonID returns, or null when there are
      /// none.
      /// </summary>
      public static Volunteer.Full GetSummaryForPerson(Guid PersonID) {
        var exist = GetByPersonID(PersonID, null);
        if (exist == null || exist.Count == 0) return null;
        return exist.OrderBy(x => x.Created).FirstOrDefault();
      }

      /// <summary>
      /// Returns null for an unknown person or a failed save; an existing volunteer for the person
      /// is returned instead of creating a second one. After saving, the record is re-read with
      /// GetFull so its joined titles are filled.
      /// </summary>
      public static Volunteer.Full Create(Guid PersonID) {
        var person = Person.App.Get(PersonID);
        if (person == null) return null;

        var volsum = GetSummaryForPerson(PersonID);
        if (volsum != null) return volsum;



        var vol = New();
        vol.PersonID = PersonID;

        var valres = Update(vol);

        if (!valres.WasSuccessful) return null;

        return GetFull(vol.VolunteerID);
      }

      /// <summary>
      /// Get all the dates where a volunteer was supposed to sign something up for.
      /// This is compiled from the misc work logs, the work logs and the signups. 
      /// </summary>
      /// <returns>List&lt;DateTime&gt;</returns>
      public static List<DateTime> GetAllUniqueWorkLogDates(Guid VolunteerID) {
        // hours is the UTC offset with its sign flipped: if client time is five hours behind UTC,
        // clientNow - utcNow is -5 hours and stored times get +5 hours added. Signups without an
        // occurrence use their Created value unshifted; Union merges equal values across the three
        // sources.
        using (var dc = NewDataContext) {
          var clientNow = ClientSettingsHelper.ClientNow();
          var utcNow = DateTime.UtcNow;
          var hours = -(clientNow - utcNow).TotalHours;

          var query = dc.tw_VolunteerWorkLogMiscs.Where(x => x.VolunteerID == VolunteerID && x.ClockedIn != null).Select(x => x.ClockedIn.Value.AddHours(hours))
            .Union(dc.tw_VolunteerWorkLogs.Where(x => x.tw_VolunteerSignup.VolunteerID == VolunteerID && x.ClockedIn != null).Select(x => x.ClockedIn.Value.AddHours(hours)))
            .Union(dc.tw_VolunteerSignups.Where(vs => vs.VolunteerID == VolunteerID).Select(vs => vs.OccurrenceID == null ? vs.Created : vs.tw_Occurrence.BeginDateTime.AddHours(hours)))
            .Distinct();

          var ret = query.ToList();

          return ret;
        }
      }


      /// <summary>
      /// Forces Title to "Volunteer" before the base update. Metadata is reconciled only when both
      /// SystemMetaDatas and SystemMetaDataGroupID are supplied, and the transaction commits only
      /// if the update and the reconcile both succeed.
      /// </summary>
      public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes) {
        using (var scope = TransactionHelper.NewReadCommitted()) {
          var old = Get(PrimaryKeyID);


          Changes["Title"] = "Volunteer";
          var ret = GalsanexCrudApplicationLogic<Volunteer,tw_Volunteer,Volunteer.Full,Guid,Volunteer.App>.Update(PrimaryKeyID, Changes);
          try {
            if (ret.WasSuccessful) {
              var metadatas = Changes.GetValueOr<ParameterDictionary>("SystemMetaDatas", null);
              if (metadatas != null) {
                var metadatagroupid = Changes.GetValueOr<Guid?>("SystemMetaDataGroupID", null);
                if (metadatagroupid != null)
                  ret += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, (new Volunteer().GetSystemClassId()), null, metadatagroupid.Value, metadatas, false);
              }

              if (ret.WasSuccessful)
                scope.Complete();
            }
          } catch (Exception ex) {
            // Exceptions from the metadata step are added to the result rather than thrown; the
            // scope is left incomplete, so the update rolls back.
            ret.Add(ex);
          }

          return ret;
        }
      }

    /// <summary>
    /// Gives "Firstname Lastname &lt;address&gt;" built from the person's default email, or null
    /// when the volunteer or that email is missing.
    /// </summary>
    public static string GetEmailFor(Guid VolunteerID) {
        var vol = Get(VolunteerID);
        if (vol == null) return null;
        var email = EmailAddress.App.GetDefaultForParent(vol.PersonID);
        if (email == null) return null;
        var person = Person.App.Get(vol.PersonID);
        var titlestr = string.Format("{0} {1} <{2}>", person.Firstname, person.Lastname, email.Email);
        return titlestr;
      }

      /// <summary>
      /// Takes the first row of the first page GetByPersonID returns, in Search's default order.
      /// </summary>
      public static Volunteer.Full GetLoggedIn() {
        var loggedin = Person.App.GetLoggedInPerson();
        if (loggedin == null) return null;
        var vols = GetByPersonID(loggedin.PersonID, null);
        if (vols != null && vols.Count > 0) return vols.PagedData[0];
        return null;
      }

      /// <summary>
      /// A logged-in person with no volunteer row gets one created here, so opening the summary can
      /// insert a record.
      /// </summary>
      public static MyVolunteerSummary GetOrCreateMySummaryForLoggedIn() {
        var volunteer = GetLoggedIn();
        if (volunteer == null) {
          var loggedin = Person.App.GetLoggedInPerson();
          if (loggedin == null) return null;
          volunteer = Create(loggedin.PersonID);
          if (volunteer == null) return null;
        }

        var summary = new MyVolunteerSummary();
        var Incomplete = VolunteerSignup.App.GetFullIncompleteList(volunteer.VolunteerID, null);
        var Complete = VolunteerSignup.App.GetFullCompletedList(volunteer.VolunteerID, null);
        summary.CompletedSignups = Complete.PagedData;
        summary.OutstandingSignups = Incomplete.PagedData;

        var miscdate = VolunteerYearStart.GetValue();
        var misc = new MyVolunteerMiscSummary() { MiscSinceDate = miscdate };

        var miscsincedate = Convert.ToDateTime(miscdate);
        // A null misc list becomes empty, so the minute total is 0 rather than a failure.
        var vlm = VolunteerWorkLogMisc.App.GetMiscWorkedSinceForLoggedIn(miscsincedate) ?? new List<VolunteerWorkLogMisc.Full>();


        // Misc records are listed newest clock-out first.
        summary.MiscRecords = vlm.OrderByDescending(x => x.ClockedOut).ToList();
        var mins = vlm.Select(x => x.MinutesWorked).Sum();
        misc.MiscMinutesWorked = mins;
        misc.MiscMinutesWorkedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(mins);


        summary.Misc = misc;



        return summary;
      }

      /// <summary>
      /// The logged-in volunteer's minutes for one year from the given date: work logged on
      /// signups, misc work logged, and the minutes still owed on open signups. Null when the
      /// user is not a volunteer.
      /// </summary>
      public static VolunteerTotalsShape GetTotalsForLoggedIn(string CheckOneYearFromDate) {
        var volunteer = GetLoggedIn();
        if (volunteer == null) return null;
        // The summary opens on the year up to today, until a date is chosen.
        if (string.IsNullOrEmpty(CheckOneYearFromDate)) CheckOneYearFromDate = DateTime.Today.AddYears(-1).ToShortDateString();
        // The window runs from the given date up to, but not including, the same date a year
        // later.
        var from = Convert.ToDateTime(CheckOneYearFromDate);
        var to = from.AddYears(1);
        var totals = new VolunteerTotalsShape() { CheckOneYearFromDate = CheckOneYearFromDate };
        using (var ctx = NewDataContext) {
          // Work logs count by ClockedIn, falling back to Created; the int? cast makes Sum over no
          // rows give null, which becomes 0, instead of throwing.
          totals.TotalSignupsOnly = ctx.tw_VolunteerWorkLogs
            .Where(x => x.tw_VolunteerSignup.VolunteerID == volunteer.VolunteerID && (x.ClockedIn ?? x.Created) >= from && (x.ClockedIn ?? x.Created) < to)
            .Sum(x => (int?)x.MinutesWorked) ?? 0;
          // Misc work counts by its ClockedOut time, not by ClockedIn as signup logs do.
          totals.TotalMisc = ctx.tw_VolunteerWorkLogMiscs
            .Where(x => x.VolunteerID == volunteer.VolunteerID && x.ClockedOut >= from && x.ClockedOut < to)
            .Sum(x => (int?)x.MinutesWorked) ?? 0;
        }
        // Outstanding minutes come from all open signups and are not limited to the date window.
        var open = VolunteerSignup.App.GetFullIncompleteList(volunteer.VolunteerID, null).PagedData;
        totals.Outstanding = open.Sum(x => x.MinutesRemaining);
        totals.TotalOverallCompleted = totals.TotalSignupsOnly + totals.TotalMisc;
        totals.VolunteerTotalsTitle = $"{volunteer.PersonTitle} from {from:MM/dd/yyyy} to {to:MM/dd/yyyy}";
        totals.TotalOverallCompletedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(totals.TotalOverallCompleted);
        totals.TotalSignupsOnlyDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(totals.TotalSignupsOnly);
        totals.TotalMiscDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(totals.TotalMisc);
        totals.OutstandingDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(totals.Outstanding);
        return totals;
      }



 } 
 } 
#region Full


public partial class Volunteer { 


        /// <summary>
        /// Volunteer plus the display columns joined in by searches; the object and argument
        /// constructors fill it through ApplicationCommon.Apply.
        /// </summary>
        [XmlType("VolunteerFull",Namespace="https://www.jalmevo.com/schemas/VolunteerFull")]
        public class Full : Volunteer, IExtend<Volunteer, Volunteer.Full>{ 
        #region ctors

          public Full(){}

          public Full(Object obj) : base(){
            ApplicationCommon.Apply(this, obj);
          }

          public Full(object[] args) : base(){
            ApplicationCommon.Apply(this,args);
          }
        #endregion
        [DataField, NiceName("Application Role Type")]
        public string ApplicationRoleTypeTitle{get;set;}



        [DataField, NiceName("Person")]
        public string PersonTitle{get;set;}

        public string SearchName { get; set; }

      }
#endregion

 } 
 public partial class Volunteer : ITitleExpression<tw_Volunteer>  { 
    public class VolunteerPickList : PickList { 

      /// <summary>
      /// Lists volunteers sorted by Title, showing PersonTitle and using the VolunteerID string as
      /// the value; with no results it returns one "None to display" item whose value is null.
      /// </summary>
      public override List<PickListItem> GetItems(object key) {
        var ret = new List<PickListItem>();

        var mf = QueryModifier.EnsureDefaultSorting(null, "Title");

        var dcItems = Volunteer.App.Search(mf);

        if (dcItems == null || dcItems.TotalRecords == 0) {
          return new List<PickListItem> { new PickListItem("None to display", null) };
        }

        foreach (var item in dcItems) {
          ret.Add(new PickListItem(item.PersonTitle, item.VolunteerID.ToString()));
        }

        return ret;
      }

      // Override the Operating type to be another class.
      public override Type OperatingOnType
      {
        get
        {
          return typeof(Volunteer);
        }
        // Assignments are ignored, so OperatingOnType always stays Volunteer.
        set 
        { 
        }
      }

      public override Type FinderType
      {
        get
        {
          return typeof(Galsanex.Platform.Application.Views.VolunteerView);
        }
      }
    }



    /// <summary>
    /// Builds v.tw_Person.Lastname + ", " + v.tw_Person.Firstname as an expression tree with
    /// string.Concat, so the title can be computed inside the query; for example "Lastname,
    /// Firstname".
    /// </summary>
    Expression<Func<tw_Volunteer, string>> ITitleExpression<tw_Volunteer>.GetTitleExpression(DataContext ctx) {
      var p = Expression.Parameter(typeof(tw_Volunteer), "v");

      var snargs = new Expression[] {
        Expression.Property(Expression.Property(p, typeof(tw_Volunteer).GetMethod("get_tw_Person")), typeof(tw_Person).GetMethod("get_Lastname")),
        Expression.Constant(", ",typeof(string)),   
        Expression.Property(Expression.Property(p, typeof(tw_Volunteer).GetMethod("get_tw_Person")), typeof(tw_Person).GetMethod("get_Firstname")),
      };

      // Aggregate folds from the left: (Lastname + ", ") + Firstname.
      var sn = snargs.Skip(1).Aggregate(
          snargs.First(),
          (acc, e) => Expression.Add(acc, e, typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) })));

      var exp = Expression.Lambda<Func<tw_Volunteer, string>>(sn, new[] { p });
      return exp;
    }


 }//partial class implments ITitleExpression<Volunteer>
 
}//EOF
