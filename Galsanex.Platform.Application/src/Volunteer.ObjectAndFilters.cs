/*
 * Defines the Volunteer record's data fields and how they show in lists, forms and picklists, and
 * opens the database context for it. It also counts the rows that a saved filter matches, and
 * defines the Enrollment Query system filter. That filter reuses Person's enrollment search and
 * maps the persons it finds to their volunteer rows. EmitAdvancedEnrollmentSearchDescription turns
 * the same parameter set into an HTML summary, which the filter attribute names as its title
 * method.
 */
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Text;
using Galsanex.Common.Lib;
using System.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application {
public partial class Volunteer : IFilterable {

  /// <summary>
  /// Primary key; its attributes ask for a fresh Guid on new records and keep it hidden and
  /// read-only in forms.
  /// </summary>
  [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired]
  [NiceName("Volunteer"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
  public Guid VolunteerID { get; set; }

  /// <summary>
  /// Chosen by an autocomplete over Person's picklist with type-ahead off; the shown text comes
  /// from PersonTitle, which Volunteer.Full carries.
  /// </summary>
  [PicklistField(TurnOffTypeAhead = true, EmptyText = "Start Typing Person's Name", PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.AutoComplete, JITDisplayPropertyName = "PersonTitle")]
  [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
  [NiceName("Person"), Sortable, DataField, DoNotEncode]
  public Guid PersonID { get; set; }

  /// <summary>
  /// New records start with an empty Title, but App.Update(Guid, ParameterDictionary) sets it to
  /// "Volunteer" on every update made through that overload.
  /// </summary>
  [NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
  public string Title { get; set; }

  [PicklistField(PicklistName = typeof(ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.Dropdown)]
  [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
  [IsRequired, NiceName("Application Role Type"), Sortable, DataField, DoNotEncode]
  public Guid ApplicationRoleTypeID { get; set; }

  /// <summary>
  /// New records start opted out of alerts (true).
  /// </summary>
  [IsRequired, NiceName("Alerts Opt Out"), Sortable, DataField, DoNotEncode]
  [BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
  public bool AlertsOptOut { get; set; }

  /// <summary>
  /// Created and Modified both default to the current time on a new record and are disabled in the
  /// form.
  /// </summary>
  [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
  [NewValue(NewValue.SpecialValue.Now)]
  public DateTime Created { get; set; }

  [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
  public Guid? CreatedBy { get; set; }

  [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
  [NewValue(NewValue.SpecialValue.Now)]
  public DateTime Modified { get; set; }

  [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
  public Guid? ModifiedBy { get; set; }

  public Volunteer() { }

  /// <summary>
  /// Wraps a data row through the base class constructor.
  /// </summary>
  public Volunteer(tw_Volunteer obj) : base(obj) { }

  /// <summary>
  /// Each call gives a new context that the caller must dispose; CommandTimeout is in seconds, so
  /// 36000 lets one command run for up to ten hours.
  /// </summary>
  public override DataContext GetDataContext() {
    return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
  }

  /// <summary>
  /// A throwaway Volunteer is built only to reach the instance GetDataContext from static code;
  /// every caller here wraps the result in a using block.
  /// </summary>
  protected static PlatformDataContext NewDataContext {
    get {
      return new Volunteer().GetDataContext() as PlatformDataContext;
    }
  }

  public override Type GetEditorViewType() {
    return typeof(Galsanex.Platform.Application.Views.VolunteerView);
  }

  /// <summary>
  /// Explicit IFilterable member: the id goes into a fresh QueryModifier, App.search_query builds
  /// the base query, Apply adds the filter, and Count runs while the context is still open.
  /// </summary>
  int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID) {
    var qm = new QueryModifier();
    qm.FilterID = FilterIDOrFilterConditionID;
    using (var ctx = NewDataContext) {
      var q = App.search_query(ctx, qm);
      var wq = q.Apply(ctx,qm).Count();
      return wq;
    }
  }

  /// <summary>
  /// The same id is passed to MetaDataValue.App.ValidateAndReconcile in App.Update, so metadata
  /// values for volunteers are keyed on it.
  /// </summary>
  public override int GetSystemClassId() {
    return 1800;
  }

  public override string SecurableName {
    get {
      return "Volunteer";
    }
  }

  public class SystemFilters {

    /// <summary>
    /// Returns a plain message instead of a description when no term choice is set, when neither
    /// students nor guardians are ticked, or when the chosen academic year or term is missing;
    /// those checks run in that order. For example, "By Term" with a TermID and only
    /// IncludeGuardians gives "By Term: {term title}&lt;br/&gt;Show: Guardians&lt;br/&gt;".
    /// </summary>
    public static string EmitAdvancedEnrollmentSearchDescription(ParameterDictionary Parameters) {
      var sb = new StringBuilder();
      var termChoice = Parameters.GetValueOr<string>("TermChoice", null);
      var superTermId = Parameters.GetValueOr<Guid?>("SuperTermID", null);
      var termId = Parameters.GetValueOr<Guid?>("TermID", null);

      if (string.IsNullOrEmpty(termChoice))
        return "Term Choice has not been set.";

      // Missing flags read as false; the five year flags are only used in the academic-year branch
      // and the four term flags only in the term branch.
      var yearCompletedContinued = Parameters.GetValueOr<bool>("StudentswhoCompletedAcademicYearandContinuedOn", false);
      var yearGraduated = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTermOrAcademicYear", false);
      var yearLeftNoGraduation = Parameters.GetValueOr<bool>("StudentleftafterCompletingAcademicSchoolYearDidntGraduate", false);
      var yearLeftMidTerm = Parameters.GetValueOr<bool>("Inmiddleofaterm", false);
      var yearLeftAfterTerm = Parameters.GetValueOr<bool>("Attheendofatermbutnotinnextterminacademic", false);
      var termCompletedContinued = Parameters.GetValueOr<bool>("StudentswhoCompletedTermandContinuedOn", false);
      var termGraduated = Parameters.GetValueOr<bool>("StudentswhoGraduatedatendofTerm", false);
      var termLeftNoGraduation = Parameters.GetValueOr<bool>("StudentleftaftercompletingTermDidntGraduate", false);
      var termLeftMidTerm = Parameters.GetValueOr<bool>("InmiddleoftheTerm", false);
      var programId = Parameters.GetValueOr<Guid?>("ProgramID", null);
      var programGroupId = Parameters.GetValueOr<Guid?>("ProgramGroupID", null);
      var programChoice = Parameters.GetValueOr<string>("ProgramChoice", null);
      var includeStudents = Parameters.GetValueOr<bool>("IncludeStudents", false);
      var includeGuardians = Parameters.GetValueOr<bool>("IncludeGuardians", false);

      if (!includeStudents && !includeGuardians)
        return "Please select Students or Guardians";

      // Any other non-empty term choice writes no term lines and goes on to the program part.
      if (termChoice == "By Academic Year") {
        if (superTermId == null)
          return "Please choose an Academic Year.";

        var superTerm = SuperTerm.App.Get(superTermId.Value);
        sb.AppendFormat("By Academic Year: {0}<br/>", superTerm.Title);
        if (yearCompletedContinued)
          sb.Append("Include: Students who were active in the academic year and advanced (or are on path to advance) to year after<br/>");
        if (yearLeftNoGraduation)
          sb.Append("Include: Students who Left after completing Academic Year and didn't Graduate<br/>");
        if (yearGraduated)
          sb.Append("Include: Students who Graduated after Term or Academic Year<br/>");
        if (yearLeftMidTerm)
          sb.Append("Include: Students who Left in the middle of a Term<br/>");
        if (yearLeftAfterTerm)
          sb.Append("Include: Students who Left after a Term and did not complete the Academic Year<br/>");
      } else if (termChoice == "By Term") {
        if (termId == null)
          return "Please choose a Term";

        var term = Term.App.Get(termId.Value);
        sb.AppendFormat("By Term: {0}<br/>", term.Title);
        if (termCompletedContinued)
          sb.Append("Include: Students who Completed the Term and Continued On<br/>");
        if (termLeftNoGraduation)
          sb.Append("Include: Students who Left after completing the Term but didn't Graduate<br/>");
        if (termGraduated)
          sb.Append("Include: Students who Graduated after the Term<br/>");
        if (termLeftMidTerm)
          sb.Append("Include: Students who Left in the middle of the Term<br/>");
      }

      // The program line is written only when the choice and its matching id are both set;
      // otherwise it is left out without a message.
      if (programChoice == "By Program") {
        if (programId != null) {
          var program = Program.App.Get(programId.Value);
          sb.AppendFormat("For Program: {0}<br/>", program.Title);
        }
      } else if (programChoice == "By Program Group") {
        if (programGroupId != null) {
          var programGroup = ProgramGroup.App.Get(programGroupId.Value);
          sb.AppendFormat("For Program Group: {0}<br/>", programGroup.Title);
        }
      }

      sb.Append("Show: ");
      // The last branch is reached only for students alone, since both flags false has already
      // returned.
      if (includeStudents && includeGuardians)
        sb.Append("Students and Guardians");
      else if (includeGuardians)
        sb.Append("Guardians");
      else
        sb.Append("Students");
      sb.Append("<br/>");

      return sb.ToString();
    }

    /// <summary>
    /// The volunteers whose persons Person's Enrollment Query finds (the students and/or their
    /// guardians, as chosen), through the same advanced form.
    /// </summary>
    [SystemFilter(typeof(Volunteer), Title = "Enrollment Query", AdvancedUIViewName = typeof(Galsanex.Platform.Application.Views.PersonSystemFilters), AdvancedUICommand = "ENROLLMENTDEEPSEARCH", TitleMethodType = typeof(SystemFilters), TitleMethodName = "EmitAdvancedEnrollmentSearchDescription")]
    public static IQueryable<Guid> EnrollmentDeepSearch(DataContext context, ParameterDictionary Parameters) {
      // Person's filter runs with the same parameters and yields person ids; both queries are
      // composed on the same context, so nothing runs until the caller enumerates. A person with
      // several volunteer rows contributes each of them.
      var people = Person.SystemFilters.EnrollmentDeepSearch(context, Parameters);
      return context.GetTable<tw_Volunteer>().Where(v => people.Contains(v.PersonID)).Select(v => v.VolunteerID);
    }
  }
}

}
