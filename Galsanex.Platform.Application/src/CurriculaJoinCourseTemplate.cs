/*
 * Defines the row that links a curricula to a course template under a credit type, along with the
 * application logic, composite, extended view, pre-delete hook and picklist built around it. The
 * nested App class searches by any one of the three foreign keys, creates rows preset with one of
 * them, and finds a join by its curricula and course template pair. GetCoursesForGenerate calls
 * GetByCurriculaIDWithoutInactive to drop joins whose template is inactive. It then pairs each
 * remaining template with the course that already exists for the term, or with a new unsaved one.
 * Full adds title properties whose names match the third argument of each ForeignKey attribute,
 * and both the picklist and the pair lookup go through App.Search.
 */
namespace Galsanex.Platform.Application
{
  using Data;
  using Common.Admin.Views;
  using Common.Lib;
  using Common.Lib.Application;
  using Common.Lib.Linq;
  using Common.Lib.Validation;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  [GenerateOrder("CurriculaJoinCourseTemplateID", "CurriculaID", "CourseTemplateID", "CreditTypeID")]
  [CurriculaJoinCourseTemplate.CascadingDelete]
  #region Class Definition
  public class CurriculaJoinCourseTemplate : GalsanexPlatformObject<CurriculaJoinCourseTemplate, tw_CurriculaJoinCourseTemplate>
  {
    #region Columns

    /// <summary>
    /// The key gets a new sequential GUID by its NewValue attribute and is marked hidden and
    /// disabled, so forms do not let users edit it.
    /// </summary>
    [PrimaryKey]
    [NewValue(NewValue.SpecialValue.NewSequentialID)]
    [IsRequired]
    [NiceName("Curricula Join Course Template")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public Guid CurriculaJoinCourseTemplateID { get; set; }

    [PicklistField(PicklistName = typeof(Curricula.CurriculaPickList), Mode = PicklistMode.MultiSelect)]
    [ForeignKey(typeof(Curricula), "Title", "CurriculaTitle", "Curricula")]
    [IsRequired]
    [NiceName("Curricula")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    public Guid CurriculaID { get; set; }

    /// <summary>
    /// Unlike the other two foreign keys, this one draws its choices from
    /// CourseTemplatesNotInCurriculaPickList rather than from the target type's own picklist.
    /// </summary>
    [PicklistField(PicklistName = typeof(CourseTemplatesNotInCurriculaPickList), Mode = PicklistMode.MultiSelect)]
    [ForeignKey(typeof(CourseTemplate), "Title", "CourseTemplateTitle", "CourseTemplate")]
    [IsRequired]
    [NiceName("Course Template")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    public Guid CourseTemplateID { get; set; }

    /// <summary>
    /// CreditTypeID is the only foreign key with a NewValue default, taken from
    /// CreditType.DefaultValue.
    /// </summary>
    [NewValue(CreditType.DefaultValue)]
    [PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.MultiSelect)]
    [ForeignKey(typeof(CreditType), "Title", "CreditTypeTitle", "CreditType")]
    [IsRequired]
    [NiceName("Credit Type")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    public Guid CreditTypeID { get; set; }

    /// <summary>
    /// Created and Modified both default to the current time through NewValue, while CreatedBy and
    /// ModifiedBy are nullable and have no default.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    [Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
    public DateTime Created { get; set; }

    [NiceName("Created By")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? CreatedBy { get; set; }

    [IsRequired]
    [NiceName("Modified")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    [Common.Lib.DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
    public DateTime Modified { get; set; }

    [NiceName("Modified By")]
    [Sortable(true)]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? ModifiedBy { get; set; }

    #endregion Columns

    #region Constructors

    public CurriculaJoinCourseTemplate() : base()
    {
    }

    public CurriculaJoinCourseTemplate(tw_CurriculaJoinCourseTemplate obj)
      : base(obj)
    {
    }

    public override System.Data.Linq.DataContext GetDataContext()
    {
      // LINQ to SQL reads CommandTimeout in seconds, so 36000 allows ten hours per command; each
      // call builds a new context from GetConnectionString.
      return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
    }

    /// <summary>
    /// Each read makes a throwaway instance and a fresh context, so two reads never share one
    /// context.
    /// </summary>
    protected static PlatformDataContext NewDataContext { get { return new CurriculaJoinCourseTemplate().GetDataContext() as PlatformDataContext; } }

    /// <summary>
    /// Always throws, so any path that asks this type for a system class id fails.
    /// </summary>
    public override int GetSystemClassId() { throw new Exception("The type CurriculaJoinCourseTemplate does not have its SystemClassId set!"); }

    #endregion Constructors

    public override string SecurableName { get { return "CurriculaJoinCourseTemplate"; } }

    #region App Class
    public class App : GalsanexCrudApplicationLogic<CurriculaJoinCourseTemplate, tw_CurriculaJoinCourseTemplate, Full, Guid, App>
    {
      /// <summary>
      /// A modifier passed in is changed in place by the added filter, so reusing it carries the
      /// CurriculaID filter forward; null gets a new modifier. The filter is typed "System.Guid"
      /// and holds the id as a string.
      /// </summary>
      public static PagedResult<Full> GetByCurriculaID(Guid CurriculaID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("CurriculaID", "System.Guid", CurriculaID.ToString()));
        return App.Search(modifier);
      }

      /// <summary>
      /// Returns what New builds from a dictionary holding only CurriculaID.
      /// </summary>
      public static CurriculaJoinCourseTemplate NewWithCurriculaID(Guid CurriculaID)
      {
        CurriculaJoinCourseTemplate item = New(new ParameterDictionary().AddTo("CurriculaID", CurriculaID));
        return item;
      }

      /// <summary>
      /// Same pattern as GetByCurriculaID, filtering on CourseTemplateID and changing a passed
      /// modifier in place.
      /// </summary>
      public static PagedResult<Full> GetByCourseTemplateID(Guid CourseTemplateID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("CourseTemplateID", "System.Guid", CourseTemplateID.ToString()));
        return App.Search(modifier);
      }

      public static CurriculaJoinCourseTemplate NewWithCourseTemplateID(Guid CourseTemplateID)
      {
        CurriculaJoinCourseTemplate item = New(new ParameterDictionary().AddTo("CourseTemplateID", CourseTemplateID));
        return item;
      }

      /// <summary>
      /// Same pattern again, filtering on CreditTypeID.
      /// </summary>
      public static PagedResult<Full> GetByCreditTypeID(Guid CreditTypeID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("CreditTypeID", "System.Guid", CreditTypeID.ToString()));
        return App.Search(modifier);
      }

      public static CurriculaJoinCourseTemplate NewWithCreditTypeID(Guid CreditTypeID)
      {
        CurriculaJoinCourseTemplate item = New(new ParameterDictionary().AddTo("CreditTypeID", CreditTypeID));
        return item;
      }

      /// <summary>
      /// Hides the base Update with new. When App.Get finds no row for PrimaryKeyID, Changes
      /// carries both CourseTemplateID and CurriculaID, and a join for that pair already exists, it
      /// returns Success without calling the base Update. In every other case, including when the
      /// row is found, the base Update runs.
      /// </summary>
      public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
      {
        // The CurriculaJoinCourseTemplate must have a course template id and a curricula id. Both of
        // those together should be unique. We need to override System.Update because if the user
        // tries to update to the same course template id and curricula id, we need to not complain.

        // Get our record so we can test if it's being updated to the same course template.
        var jct = App.Get(PrimaryKeyID);
        if (jct == null)
        {
          // GetValueOr gives null when a key is absent, so if either id is missing from Changes
          // the pair check is skipped.
          var ctid = Changes.GetValueOr<Guid?>("CourseTemplateID", null);
          var cid = Changes.GetValueOr<Guid?>("CurriculaID", null);
          if (ctid != null && cid != null)
          {
            var cjt = Get(cid.Value, ctid.Value);
            if (cjt != null)
              return ValidationResultCollection.Success;
          }
        }

        // The base is named through its full generic type because this method hides the inherited
        // Update.
        return GalsanexCrudApplicationLogic<CurriculaJoinCourseTemplate, tw_CurriculaJoinCourseTemplate, Full, Guid, App>.Update(PrimaryKeyID, Changes);
      }

      /// <summary>
      /// Both filters apply together, so a match needs the same curricula and course template; the
      /// first result or null is returned.
      /// </summary>
      public static Full Get(Guid CurriculaID, Guid CourseTemplateID)
      {
        QueryModifier qm = QueryModifier.SingleColumnFilter("CurriculaID", CurriculaID);
        qm.AddColumnFilter(new ColumnFilter("CourseTemplateID", "System.Guid", CourseTemplateID.ToString()));
        var ret = CurriculaJoinCourseTemplate.App.Search(qm);
        // Covers both a null result and an empty page before FirstOrDefault is reached.
        if (ret != null && ret.Count > 0)
          return ret.FirstOrDefault();
        else
          return null;
      }

      /// <summary>
      /// <para>Will return all potential future courses for a given curricula, also specifying if the course
      /// already exists.</para>
      /// </summary>
      /// <param name="CurriculaID"></param>
      /// <param name="TermID"></param>
      /// <returns></returns>
      public static List<Course.Full> GetCoursesForGenerate(Guid CurriculaID, Guid TermID)
      {
        // An empty id returns null rather than throwing, so callers must handle null as well as
        // the exception below.
        if (CurriculaID == Guid.Empty || TermID == Guid.Empty)
          return null;

        // Get our curricula.
        var curricula = Curricula.App.Get(CurriculaID);

        // Get this curricula's join records.
        var curriculaJoins = GetByCurriculaIDWithoutInactive(CurriculaID);
        // Also throws when the curricula has joins but every template is inactive, since the list
        // is already filtered.
        if (curriculaJoins == null || curriculaJoins.Count == 0)
          throw new Exception("There are no course templates for this curricula!");

        // Pluck those course templates from the joins.
        var templateIDs = curriculaJoins.Select(x => x.CourseTemplateID).ToList();

        // Get the courses that already exist for this template and this term.
        var existing = Course.App.GetForCourseTemplateAndTerm(templateIDs, TermID);
        
        // Go through each of the course templates and build a thing that will either
        // not exist, or will be marked as existing.
        var ret = new List<Course.Full>();

        // The list keeps the join order until the final OrderBy on Title. That sort compares the
        // encoded, decorated titles, so an existing course sorts by its template title rather than
        // its own.
        foreach (var tpl in curriculaJoins)
        {
          // The term check repeats the term given to GetForCourseTemplateAndTerm; the first course
          // for the template wins if there are several.
          var match = existing.Where(x => x.CourseTemplateID == tpl.CourseTemplateID && x.TermID == TermID).FirstOrDefault();

          // Blank course, in case this one doesn't exist in the system.
          Course.Full course = null;

          // If it exists, we need to instantiate it and overwrite the title so that 
          // it will show up grayed-out.
          if (match != null)
          {
            course = new Course.Full(match);
            // Both titles are HTML-encoded before the markup is added, so only the i and b tags
            // render. For example, template "Algebra" with existing course "Algebra 101" becomes
            // "Algebra (<i>already exists as <b>Algebra 101</b></i>)".
            course.Title = String.Format("{0} (<i>already exists as <b>{1}</b></i>)", System.Net.WebUtility.HtmlEncode(tpl.CourseTemplateTitle), System.Net.WebUtility.HtmlEncode(course.Title));
            course.Exists = true;
          }

          // Otherwise, make a new one.
          else
          {
            // The new course comes from Course.App.New for this template and term. Its title is
            // encoded like the existing case, and CourseTemplateID is set again on the Full copy.
            course = new Course.Full(Course.App.New(tpl.CourseTemplateID, TermID));
            course.Title = System.Net.WebUtility.HtmlEncode(course.Title);
            course.Exists = false;
            course.CourseTemplateID = tpl.CourseTemplateID;
          }

          ret.Add(course);
        }

        // Order by course title.
        return ret.OrderBy(x => x.Title).ToList();
      }

      public static List<CurriculaJoinCourseTemplate.Full> GetByCurriculaIDWithoutInactive(Guid CurriculaID)
      {
        // Empty id returns null, which GetCoursesForGenerate treats the same as no joins.
        if (CurriculaID == Guid.Empty)
          return null;

        // Get our list of courses.
        var templates = GetByCurriculaID(CurriculaID, null);

        // Get our course templates.
        var active_templates = CourseTemplate.App
          .Search()
          .Where(x => x.Active)
          .ToList();

        // Filter the templates by only those that are active.
        var ret = new List<CurriculaJoinCourseTemplate.Full>();
        // Every course template is loaded and filtered to active ones in memory, and each join is
        // checked against that list, so the cost grows with joins times active templates.
        foreach (var join in templates)
        {
          // Count over the full list only tests presence; any count above zero keeps the join, in
          // its original order.
          var found = active_templates.Where(x => x.CourseTemplateID == join.CourseTemplateID).Count();
          if (found > 0)
            ret.Add(join);
        }

        // Return those active templates.
        return ret;
      }
    }
    #endregion App Class
    #region SystemFilters
    public class SystemFilters
    {
    }
    #endregion SystemFilters
    #region Composite Class

    /// <summary>
    /// Pairs a course template as Target with its join row as Join. The alias properties repeat
    /// template fields beside the join's own columns.
    /// </summary>
    public class Composite : CurriculaJoinCourseTemplate, IComposite<CourseTemplate, CurriculaJoinCourseTemplate>
    {
      public Composite(tw_CourseTemplate obj, tw_CurriculaJoinCourseTemplate join)
      {
        // Apply gets the raw template row first and the join row second; Target and Join then wrap
        // each row in a new object.
        ApplicationCommon.Apply(this, new object[] { obj, join });
        this.Target = new CourseTemplate(obj);
        this.Join = new CurriculaJoinCourseTemplate(join);
      }

      public Composite(CourseTemplate obj, CurriculaJoinCourseTemplate join)
      {
        // Same as above, but Target and Join keep the instances passed in rather than new
        // wrappers.
        ApplicationCommon.Apply(this, new object[] { obj, join });
        this.Target = obj;
        this.Join = join;
      }

      public CourseTemplate Target { get; set; }

      public CurriculaJoinCourseTemplate Join { get; set; }

      #region Aliases for CourseTemplate Target
      public Guid? TemplateID { get; set; }
      public Guid? ProgramGroupID { get; set; }
      public string Title { get; set; }
      public string Description { get; set; }
      public Guid? DepartmentID { get; set; }
      public string DefaultCourseNumber { get; set; }
      public double Credits { get; set; }
      public bool AutoRegister { get; set; }
      public bool OnTranscript { get; set; }
      public bool InGPA { get; set; }
      public bool OnReport { get; set; }
      #endregion Aliases for CourseTemplate Target
    }
    #endregion Composite Class

    public class CascadingDelete : Common.Lib.Application.CascadingDelete
    {
      /// <summary>
      /// Anything that is not a CurriculaJoinCourseTemplate gets back Success without opening a
      /// transaction.
      /// </summary>
      public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
      {
        var vrc = ValidationResultCollection.Success;

        var od = to_delete as CurriculaJoinCourseTemplate;
        if (od == null)
          return vrc;

        // The read-committed scope completes only when the collection is still successful;
        // otherwise disposing it without Complete rolls it back.
        using (var ts = TransactionHelper.NewReadCommitted())
        {
          var row = "";
          if (String.IsNullOrEmpty(row) == false)
            if (vrc.WasSuccessful)
              vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + row });

          if (vrc.WasSuccessful)
            ts.Complete();

          return vrc;
        }
      }
    }

    #region Einstein Class
    /// <summary>
    /// Extends the row with the looked-up titles for its three foreign keys and with assessment
    /// period data; none of these are set in this file.
    /// </summary>
    [System.Xml.Serialization.XmlType("CurriculaJoinCourseTemplateFull", Namespace = "https://www.sis.example/schemas/CurriculaJoinCourseTemplateFull")]
    public class Full : CurriculaJoinCourseTemplate, IExtend<CurriculaJoinCourseTemplate, Full>
    {
      #region Constructors

      public Full()
        : base()
      {
      }

      /// <summary>
      /// Copies from a single source object through Apply; the array overload below copies from
      /// several in the given order.
      /// </summary>
      public Full(object obj)
        : base()
      {
        ApplicationCommon.Apply(this, new object[] { obj });
      }

      public Full(object[] args)
        : this()
      {
        ApplicationCommon.Apply(this, args);
      }
      #endregion Constructors

      #region Extensions
      [DataField]
      [NiceName("Curricula")]
      public string CurriculaTitle { get; set; }

      [DataField]
      [NiceName("Course Template")]
      public string CourseTemplateTitle { get; set; }

      [DataField]
      [NiceName("Credit Type")]
      public string CreditTypeTitle { get; set; }

      [DataField]
      [NiceName("Assessment Periods")]
      public List<AssessmentPeriod.Full> PossibleAssessmentPeriods { get; set; }

      [DataField]
      [DoNotEncode]
      public string AssessmentPeriodsSelections { get; set; }
      #endregion Extensions
    }
    #endregion Einstein Class
    #region PickList Class

    public class CurriculaJoinCourseTemplatePickList : Common.Admin.Views.PickList
    {
      public override System.Collections.Generic.List<PickListItem> GetItems(object key)
      {
        var ret = new List<PickListItem>();
        // Sorting defaults to the primary key column when nothing else is set.
        var sort = QueryModifier.EnsureDefaultSorting(null, "CurriculaJoinCourseTemplateID");
        PagedResult<CurriculaJoinCourseTemplate.Full> items = null;

        bool search = true;

        // We have a comprehensive listing.
        if (search)
          items = App.Search(sort);

        // Nothing came back :(
        if ((items == null || items.TotalRecords == 0 ))
          return new List<PickListItem>() { new PickListItem("None to display") };

        // Return a selection
        else
        {
          // Each item uses the row's id as both its text and its value.
          foreach (var item in items)
            ret.Add(new PickListItem(item.CurriculaJoinCourseTemplateID.ToString(), item.CurriculaJoinCourseTemplateID.ToString()));
          return ret;
        }
      }

      /// <summary>
      /// The setter ignores its value, so this always reports CurriculaJoinCourseTemplate.
      /// </summary>
      public override Type OperatingOnType { get { return typeof(CurriculaJoinCourseTemplate); } set { } }

      public override Type FinderType
      {
        // Names the view type the picklist uses as its finder.
        get { return typeof(Galsanex.Platform.Application.Views.CurriculaJoinCourseTemplateView); }
      }
    }
    #endregion PickList Class
  }
  #endregion Class Definition
}
