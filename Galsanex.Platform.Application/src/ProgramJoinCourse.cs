/*
 * Defines the data object that links one Program to one Course, with attribute metadata for the
 * CRUD framework. It nests App for queries and construction, and Full for UI rows with joined
 * titles and term fields. It also nests Composite, which pairs a Course with its link row, a
 * pre-delete hook and a picklist. Lookups by program or course add a Guid column filter to a
 * QueryModifier and run the inherited Search. Get queries the table directly through a new data
 * context. AdditionalSelections reaches the term through the course so that Full rows can carry
 * TermID, TermTitle and TermBeginDate.
 */
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using AppData = Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
  [GenerateOrder("ProgramJoinCourseID", "ProgramID", "CourseID")]
  [ProgramJoinCourse.CascadingDelete]
  public class ProgramJoinCourse : GalsanexPlatformObject<ProgramJoinCourse, AppData.tw_ProgramJoinCourse>
  {

    #region tw_ProgramJoinCourse
    
    /// <summary>
    /// Primary key; NewValue gives each new object a fresh Guid.
    /// </summary>
    [PrimaryKey]
    [NewValue(NewValue.SpecialValue.NewGuid)]
    [IsRequired]
    [NiceName("Program Join Course")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public Guid ProgramJoinCourseID { get; set; }
  			
    
    /// <summary>
    /// The ForeignKey arguments name Program.Title and ProgramTitle, the same name as the string
    /// property on Full.
    /// </summary>
    [PicklistField(PicklistName = typeof(Platform.Application.Program.ProgramPickList), Mode = PicklistMode.Type)]
    [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
    [IsRequired]
    [NiceName("Program")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public Guid ProgramID { get; set; }
  			
    
    /// <summary>
    /// Same pattern as ProgramID: Course.Title pairs with Full.CourseTitle.
    /// </summary>
    [PicklistField(PicklistName = typeof(Platform.Application.Course.CoursePickList), Mode = PicklistMode.Type)]
    [ForeignKey(typeof(Course), "Title", "CourseTitle", "Course")]
    [IsRequired]
    [NiceName("Course")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public Guid CourseID { get; set; }
  			
    
    /// <summary>
    /// NewValue sets a timestamp when the object is created; the field is disabled for editing.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Timestamp)]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
    public DateTime Created { get; set; }
  			
    
    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? CreatedBy { get; set; }
  			
    
    [IsRequired]
    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Timestamp)]
    [DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
    public DateTime Modified { get; set; }
  			
    
    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? ModifiedBy { get; set; }
  			
    #endregion

    #region Constructor
    
    public ProgramJoinCourse() : base()
    {
    }

    public ProgramJoinCourse(AppData.tw_ProgramJoinCourse obj) : base(obj)
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// Returns a new context on every call with CommandTimeout set to 36000 seconds (ten hours);
    /// the caller owns and disposes it.
    /// </summary>
    public override System.Data.Linq.DataContext GetDataContext()
    {
      return new AppData.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
    }

    /// <summary>
    /// Creates a throwaway instance only to reach the instance GetDataContext. Each access returns
    /// a separate context, which Get disposes with using.
    /// </summary>
    protected static AppData.PlatformDataContext NewDataContext
    {
      get
      {
        return new ProgramJoinCourse().GetDataContext() as AppData.PlatformDataContext;
      }
    }

    public override int GetSystemClassId()
    {
      return 101;
    }

    public override string SecurableName
    {
      get
      {
        return "ProgramJoinCourse";
      }
    }

    #endregion
    #region Application Object Extension
    public class App : GalsanexCrudApplicationLogic<ProgramJoinCourse, AppData.tw_ProgramJoinCourse, ProgramJoinCourse.Full, Guid, App>
    {
      /// <summary>
      /// A null modifier is replaced. Otherwise the filter is added to the caller's modifier, so a
      /// reused modifier keeps the ProgramID filter in later searches.
      /// </summary>
      public static PagedResult<ProgramJoinCourse.Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();

        modifier.AddColumnFilter(new ColumnFilter("ProgramID", typeof(Guid).FullName, ProgramID.ToString()));

        return Search(modifier);
      }

      /// <summary>
      /// Creates a default object with ProgramID preset from the parameter dictionary.
      /// </summary>
      public static ProgramJoinCourse NewWithProgramID(Guid ProgramID)
      {
        var obj = New(new ParameterDictionary()
            .AddTo("ProgramID", ProgramID));

        return obj;
      }

      /// <summary>
      /// Same as GetByProgramID, filtering on CourseID instead.
      /// </summary>
      public static PagedResult<ProgramJoinCourse.Full> GetByCourseID(Guid CourseID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();

        modifier.AddColumnFilter(new ColumnFilter("CourseID", typeof(Guid).FullName, CourseID.ToString()));

        return Search(modifier);
      }

      public static ProgramJoinCourse NewWithCourseID(Guid CourseID)
      {
        var obj = New(new ParameterDictionary()
            .AddTo("CourseID", CourseID));

        return obj;
      }
      //<NewFromTableParameters>
      /// <summary>
      /// Returns a new instance of this object with its default values set.
      /// </summary>
      /// <returns>A new instance of this object with its default values set.</returns>
      public static ProgramJoinCourse New(Guid ProgramID)
      {
        ValidateParameter.EnsureGuidIsNotEmpty<ProgramJoinCourse>(ProgramID, "ProgramID", "GetNew", true);
        var obj = New();
        obj.ProgramID = ProgramID;
        return obj;
      }
      //</NewFromTableParameters>

      //<Get>
      /// <summary>
      /// Returns the link between the specified program and course, or null if there is none.
      /// </summary>
      /// <param name="ProgramID">The identifier of the program.</param>
      /// <param name="CourseID">The identifier of the course.</param>
      /// <returns>The matching link, or null.</returns>
      public static ProgramJoinCourse Get(Guid ProgramID, Guid CourseID)
      {
        // FirstOrDefault runs the query before the using block disposes the context. It returns
        // null when no row matches and the first row when several match.
        using (var context = NewDataContext)
        {
          return context.tw_ProgramJoinCourses
            .Where(j => j.ProgramID == ProgramID && j.CourseID == CourseID)
            .Select(j => new ProgramJoinCourse(j))
            .FirstOrDefault();
        }
      }
      //</Get>
    

      public override Dictionary<string, System.Linq.Expressions.Expression<Func<AppData.tw_ProgramJoinCourse, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
      {
        // The keys match the Full properties TermTitle, TermBeginDate and TermID, and each value
        // goes from the link row through its course to the term.
        var selections = new Dictionary<string, System.Linq.Expressions.Expression<Func<AppData.tw_ProgramJoinCourse, object>>>();

        selections.Add("TermTitle", x => x.tw_Course.tw_Term.Title);
        selections.Add("TermBeginDate", x => x.tw_Course.tw_Term.BeginDate);
        selections.Add("TermID", x => x.tw_Course.TermID);

        return selections;

      }
    }
    #endregion

    #region CrudHelper

    public class SystemFilters
    {
    }

    /// <summary>
    /// A course and its link row viewed as one object: ApplicationCommon.Apply copies values from
    /// both sources onto it, and Target and Join keep the source objects.
    /// </summary>
    public class Composite : ProgramJoinCourse, IComposite<Galsanex.Platform.Application.Course, ProgramJoinCourse>
    {
      public Composite(Galsanex.Platform.Application.Data.tw_Course obj, Galsanex.Platform.Application.Data.tw_ProgramJoinCourse join) : base()
      {
        // The raw table rows are copied first and then wrapped as Course and ProgramJoinCourse
        // objects for Target and Join.
        ApplicationCommon.Apply(this, new object[] { obj, join });
        this.Target = new Course(obj);
        this.Join = new ProgramJoinCourse(join);
      }

      public Composite(Course obj, ProgramJoinCourse join) : base()
      {
        ApplicationCommon.Apply(this, new object[] { obj, join });
        this.Target = obj;
        this.Join = join;
      }

      public Galsanex.Platform.Application.Course Target { get; set; }
      public ProgramJoinCourse Join { get; set; }

      #region CompositeObject

      /// <summary>
      /// Course columns carried on the composite so that a single object shows both course data and
      /// link data.
      /// </summary>
      public Guid? CourseTemplateID { get; set; }
      public Guid? TermID { get; set; }
      public Guid? TemplateID { get; set; }
      public Guid? ProgramGroupID { get; set; }
      public string Title { get; set; }
      public string Description { get; set; }
      public Guid? DepartmentID { get; set; }
      public string CourseNumber { get; set; }
      public double Credits { get; set; }
      public bool AutoRegister { get; set; }
      public bool OnTranscript { get; set; }
      public bool InGPA { get; set; }
      public bool OnReport { get; set; }

      #endregion
    }

    public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
    {
      /// <summary>
      /// Input that is not a ProgramJoinCourse returns Success at once. A Confirmation-level
      /// message is added only when warnings is non-empty and the result is still successful.
      /// </summary>
      public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(
        object to_delete, bool Confirmed, DataContext ctx)
      {
        var result = ValidationResultCollection.Success;

        var obj = to_delete as ProgramJoinCourse;
        if (obj == null) return result;

        using (var transaction = TransactionHelper.NewReadCommitted())
        {
          string warnings = "";

          if (!string.IsNullOrEmpty(warnings) && result.WasSuccessful)
            result.AddResult(new ValidationResult()
            {
              ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
              Message = "Are you sure you want to delete this record?<br/><br/>" + warnings
            });
          // The read-committed transaction is completed only on success; otherwise disposing it at
          // the end of the using block rolls it back.
          if (result.WasSuccessful) transaction.Complete();
          return result;
        }
      }
    }


    /// <summary>
    /// The purpose of this class is to provide an object with all fields
    /// and it is set up to support the standard UI. 
    /// </summary>
    [XmlType("ProgramJoinCourseFull", Namespace = "https://schemas.vendor.example/schemas/ProgramJoinCourseFull")]
    public class Full : ProgramJoinCourse, IExtend<ProgramJoinCourse, Full>
    {
      public Full() : base() { }
      /// <summary>
      /// Copies matching values from one source object; the array overload does the same for
      /// several sources in order.
      /// </summary>
      public Full(object obj) { ApplicationCommon.Apply(this, new[] { obj }); }
      public Full(object[] args) { ApplicationCommon.Apply(this, args); }
      #region Extensions

      [DataField]
      [NiceName("Program")]
      public string ProgramTitle { get; set; }

      [DataField]
      [NiceName("Course")]
      public string CourseTitle { get; set; }

      /// <summary>
      /// These term fields carry no DataField attribute; they are filled by the matching
      /// AdditionalSelections keys.
      /// </summary>
      public Guid? TermID { get; set; }
      public string TermTitle { get; set; }
      public DateTime? TermBeginDate { get; set; }
      #endregion
    }

    #endregion

    #region PickList

    /// <summary>
    /// This class is the PickList of ProgramJoinCourses. This inner class is referenced in
    /// other classes as [PickListField(typeof(ProgramJoinCourse.ProgramJoinCoursePickList)]
    /// </summary> 
    public class ProgramJoinCoursePickList : PickList
    {
      /// <summary>
      /// Override for GetItems, must always be present
      /// </summary>
      /// <param name="key"> Key value to disambiguate picklist intentions</param>
      /// <returns></returns>
      public override List<PickListItem> GetItems(object key)
      {
        // Lists every link sorted by ProgramJoinCourseID, with each item using that ID as both
        // display text and value.
        var items = new List<PickListItem>();
        var modifier = QueryModifier.EnsureDefaultSorting(null, "ProgramJoinCourseID");

        PagedResult<ProgramJoinCourse.Full> list = null;
        bool unrestricted = true;

        // Any key that is not a ParameterDictionary becomes an empty one, so grp is never null.
        ParameterDictionary grp = key as ParameterDictionary ?? new ParameterDictionary();

        if (grp != null)
        {
        }

        if (unrestricted)
          list = ProgramJoinCourse.App.Search(modifier);

        // An empty result yields one "None to display" item with a null value instead of an empty
        // list.
        if (list == null || list.TotalRecords == 0)
        {
          return (new List<PickListItem> { new PickListItem("None to display", null) });
        }

        foreach (var obj in list)
          items.Add(new PickListItem(obj.ProgramJoinCourseID.ToString(), obj.ProgramJoinCourseID.ToString()));

        return items;
      }
      /// <summary>
      /// The object type for this picklist
      /// </summary>
      public override Type OperatingOnType
      {
        get
        {
          return typeof(ProgramJoinCourse);
        }
        // The setter does nothing, so the type always reads as ProgramJoinCourse.
        set
        {
          //ignored, virtual function but explicitly defined for consistency
        }
      }
      /// <summary>
      /// The finder associated with this pick list
      /// </summary>
      public override Type FinderType
      {
        get
        {
          // Points the picklist at ProgramJoinCourseView as its finder.
          return typeof(Platform.Application.Views.ProgramJoinCourseView);
        }
      }
    }
    #endregion
  }
}
