/*
 * Defines a grade ("assessment") record that is stored in a tw_Assessment row, plus the queries
 * and UI helpers built around it. The attributed properties map database columns and carry
 * admin-screen labels, defaults and sorting flags. The nested App class holds the static queries.
 * These list the grades that count toward GPA, turn a percentage into a grade and a grade back
 * into a percentage, look a grade up by abbreviation or title, and build a printable GPA key.
 * CascadingDelete refuses deletion while registration assessment periods still use the grade. Full
 * adds the group title, and AssessmentPickList builds dropdown items. Each query opens its own
 * PlatformDataContext through NewDataContext and materializes its results before the context is
 * disposed.
 */
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Special = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application
{
  /// <summary>
  /// The ten strings in GenerateOrder are spelled exactly like properties declared below, so
  /// renaming one of those properties means updating this list as well.
  /// </summary>
  [OrderedTrait]
  [GenerateOrder(new string[] { "AssessmentID", "Title", "Abbreviation", "Value", "PercentAtLeast", "EarnedCredit", "InGPA", "IsSystem", "Order", "Active" })]
  [Assessment.CascadingDelete]
  public class Assessment : GalsanexPlatformObject<Assessment, tw_Assessment>, IFilterable
  {
      // Used by NewDataContext to reach the instance GetDataContext, and as the base constructor
      // for Full.
      public Assessment() { }
      // Wraps a data row; the LINQ projections below use it as select new Assessment(x).
      public Assessment(tw_Assessment obj) : base(obj) { }

            #region Properties

            // Primary key. Pick list item values, the delete check, LetterGradeToPercentage and
            // the course lookup all match on this Guid.
            [PrimaryKey]
      [NewValue(Special.NewGuid)]
      [IsRequired]
            [NiceName("Assessment")]
      [Sortable]
      [DataField][DoNotEncode][Hidden][Disabled]      public Guid AssessmentID
            {
        get;
        set;
      }

      // Capped at 100 characters. It is the text shown in AssessmentPickList and the fallback
      // match in GetByAbbreviationOrTitle.
      [IsRequired]
      [StringLength(100)]
      [NewValue("")]
            [NiceName("Title", @"This is the full title that appears in the Admin and teacher/associate portals <em>only</em>. This title does not appear on official reports such as the assessment and transcript reports. It also does not appear anywhere on the parent portal. Think of this title as having internal purposes only.")]
      [DataField][DoNotEncode]   [Searchable]      [Sortable]      public String Title
            {
        get;
        set;
      }

      // Capped at 50 characters. PercentageToLetterGrade returns it, CreateSummaryOfInGPA prints
      // it, and GetByAbbreviationOrTitle tries it before Title.
      [IsRequired]
      [StringLength(50)]
      [NewValue("")]
            [NiceName("Abbreviation", @"This is the designation for the assessment that is shown on official reports that parents and colleges see when you generate reports and transcripts for them.")]
      [DataField][DoNotEncode]   [Searchable]      [Sortable]      public String Abbreviation
            {
        get;
        set;
      }

      // Unweighted grade points. GetListInGPA sorts by it in descending order, and
      // CreateSummaryOfInGPA prints it and also uses it when HonorsValue is null.
      [IsRequired]
            [NiceName("Unweighted Value for GPA (Academic and Non-Academic Courses) - e.g. A = 4.0",@"<p>This is how much the assessment is worth for standard courses. Most&nbsp;high schools&nbsp;and nearly all&nbsp;colleges&nbsp;in the&nbsp;United States&nbsp;use a four-point system. Under this system, the maximum grade point average is 4.0, which is equivalent to receiving an A in every course.</p><p>Numerical values are applied to grades as follows:</p><ul> <li>A=4</li><li>B=3</li><li>C=2</li><li>D=1</li><li>F=0</li></ul><p>This allows grades to be easily averaged. Additionally, many schools add .33 for a + grade and subtract .33 for a − grade. Thus, a B+ yields a 3.33 whereas an A– yields a 3.67.&nbsp;A+s, if given, are usually assigned a value of 4.0 (equivalent to an A) due to the common assumption that a 4.00 is the best possible grade-point average, although 4.33 is awarded at some institutions. In some places, .25 or .3 instead of .33 is added for a + grade and subtracted for a − grade. Other institutions maintain a mid grade and award .5 for the grade. For example, an AB would receive a 3.5 grade point and a BC would receive a 2.5 grade point.</p>")]
      [DataField][DoNotEncode]   [Sortable]      public decimal Value
            {
        get;
        set;
      }

            // Nullable. When it is null, the weighted summary falls back to Value, so a grade with
            // Value 4 and no honors value prints "A = 4.00" in both lists.
            [NiceName("Weighted Value for GPA (Academic and Non-Academic Courses) - often used for honors/AP, e.g., A = 5.0",@"<p>Some schools, to reflect the higher skill required for higher level courses and to discourage students from selecting courses that are considered a source of easy 'A's, will give higher numerical grades for difficult or advanced courses; this is what we refer to as <strong>weighted value</strong>. For example, two common conversion systems used in honors and&nbsp;advanced placement&nbsp;courses are:</p><ul> <li>A=5.0 or 4.5</li><li>B=4 or 3.5</li><li>C=3 or 2.5</li><li>D=2 or 1.5</li><li>E/F=0</li></ul><p>Another policy commonly used by 4.0-scale schools is to add a .33 (one third of a letter grade) to an honors or advanced placement class. (For example, a B in a regular class would be a 3.0, but in an honors or AP class it would become a B+, or 3.33).</p>")]
      [DataField][DoNotEncode]   [Sortable]      public decimal? HonorsValue
            {
        get;
        set;
      }

      [IsRequired]
            [NiceName("Earned Credit", @"<p>If this box is checked, students who receive this assessment will earn credits for the course. Students who fail to earn credit for a course may have to retake it depending on the institution's policies for the number of credits required for graduation.<br /><br />For example, a student who receives a failing grade (e.g., an 'F' letter grade) may not earn any credit for the course. A student who receives a passing grade (e.g., a 'C-' letter grade or a Pass on a Pass/Fail system) may earn credit for the course.</p>")]
      [DataField][DoNotEncode]
      [BoolDisplay( "Yes", "No", "unknown" )]
      [NewValue(true)]
      [Sortable]      public bool EarnedCredit
            {
        get;
        set;
      }

      // GetListInGPA returns only rows where this flag and Active are both true.
      [IsRequired]
            [NiceName("Count Toward GPA (Academic and Non-Academic Courses)", @"If this option is checked, this assessment type will be calculated (based on either the unweighted or weighted values for academic AND non-academic courses you enter below) into a student's GPA if the student earns this assessment. Additionally, if this option is checked, the abbreviation for this assessment will appear in the transcript key that is printed in the footer of transcript reports.<br /><br />When this option is checked, a student who receives a failing grade (e.g., an 'F' letter grade with a transcript value of 0) will see a significant drop in their GPA.<br /><br />If your instution uses a Pass/Fail system, then you may want to leave this option unchecked. In such a system, a student may earn credit but the 'Pass/Fail' assessment will not affect the student's GPA either way.</p>")]
      [DataField][DoNotEncode]
      [BoolDisplay( "Yes", "No", "unknown" )]
      [NewValue(true)]
      [Sortable]      public bool InGPA
            {
        get;
        set;
      }

      [IsRequired]
            [NiceName("Is System","This option is not really implemented. It was designed to make certain types of assessments uneditable, meaning only the system developers could edit them. It is unlikely this will ever be implemented so you may simply ignore this.")]
      [DataField][DoNotEncode]
      [BoolDisplay( "Yes", "No", "unknown" )]
      [NewValue(false)]
      [Sortable]      public bool IsSystem
            {
        get;
        set;
      }

      // Sort key for CreateSummaryOfInGPA and AssessmentPickList, both ascending.
      [IsRequired]
      [NiceName("Order")]
      [DataField][DoNotEncode]   [Searchable]      [Sortable]      public int Order
            {
        get;
        set;
      }

            // New records default to true. Inactive grades are left out of GetListInGPA and the
            // pick list, but the pick list keeps the currently selected grade even when it is
            // inactive.
            [NiceName("Active")]
      [DataField][DoNotEncode]
      [BoolDisplay( "<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown" )]
      [NewValue(true)]
      [Sortable]      public bool Active
            {
        get;
        set;
      }

      // Lower bound used when mapping a percentage to a grade. The highest bound that does not
      // exceed the percentage wins. Rows where it is null are ignored by FindMatching and
      // PercentageToLetterGrade.
      [NiceName("Percent At Least", "This is the percentage that a student must earn on an assignment or course in order to receive this assessment.")]
      [DataField][DoNotEncode]      [Sortable]      public decimal? PercentAtLeast
            {
        get;
        set;
      }

      // GetByAbbreviationOrTitle orders matches by this value, so when several rows share an
      // abbreviation or title, the earliest created one is returned.
      [IsRequired]
      [NiceName("Created")]
      [DataField][DoNotEncode][Disabled]
      [NewValue(Special.DateTime)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
      [Sortable]      public DateTime Created
            {
        get;
        set;
      }

            [NiceName("Created By")]
      [DataField][DoNotEncode][Disabled]      [Sortable]      public Guid? CreatedBy
            {
        get;
        set;
      }

      [IsRequired]
      [NiceName("Modified")]
      [DataField][DoNotEncode][Disabled]
      [NewValue(Special.DateTime)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Both)]
      [Sortable]      public DateTime Modified
            {
        get;
        set;
      }

            [NiceName("Modified By")]
      [DataField][DoNotEncode][Disabled]      [Sortable]      public Guid? ModifiedBy
            {
        get;
        set;
      }

      [IsRequired]
            [NiceName("Count Towards College Admission GPA (Academic Courses Only)", @"Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
      [DataField][DoNotEncode]
      [BoolDisplay( "Yes", "No", "unknown" )]
      [NewValue(true)]
      [Sortable]      public bool InCollegeAdmissionGPA
            {
        get;
        set;
      }

            [NiceName("Unweighted Value for College Admission GPA (Academic Courses Only) - e.g. A = 4.0",@"<p>This is how much the assessment is worth for standard courses. Most&nbsp;high schools&nbsp;and nearly all&nbsp;colleges&nbsp;in the&nbsp;United States&nbsp;use a four-point system. Under this system, the maximum grade point average is 4.0, which is equivalent to receiving an A in every course.</p><p>Numerical values are applied to grades as follows:</p><ul> <li>A=4</li><li>B=3</li><li>C=2</li><li>D=1</li><li>F=0</li></ul><p>This allows grades to be easily averaged. Additionally, many schools add .33 for a + grade and subtract .33 for a − grade. Thus, a B+ yields a 3.33 whereas an A– yields a 3.67.&nbsp;A+s, if given, are usually assigned a value of 4.0 (equivalent to an A) due to the common assumption that a 4.00 is the best possible grade-point average, although 4.33 is awarded at some institutions. In some places, .25 or .3 instead of .33 is added for a + grade and subtracted for a − grade. Other institutions maintain a mid grade and award .5 for the grade. For example, an AB would receive a 3.5 grade point and a BC would receive a 2.5 grade point.</p>")]
      [DataField][DoNotEncode]   [Sortable]      public decimal? CollegeAdmissionValue
            {
        get;
        set;
      }

            [NiceName("Weighted Value for College Admission GPA (Academic Courses Only) - often used for honors/AP, e.g., A = 5.0",@"<p>Some schools, to reflect the higher skill required for higher level courses and to discourage students from selecting courses that are considered a source of easy 'A's, will give higher numerical grades for difficult or advanced courses; this is what we refer to as <strong>weighted value</strong>. For example, two common conversion systems used in honors and&nbsp;advanced placement&nbsp;courses are:</p><ul> <li>A=5.0 or 4.5</li><li>B=4 or 3.5</li><li>C=3 or 2.5</li><li>D=2 or 1.5</li><li>E/F=0</li></ul><p>Another policy commonly used by 4.0-scale schools is to add a .33 (one third of a letter grade) to an honors or advanced placement class. (For example, a B in a regular class would be a 3.0, but in an honors or AP class it would become a B+, or 3.33).</p>")]
      [DataField][DoNotEncode]   [Sortable]      public decimal? CollegeAdmissionHonorsValue
            {
        get;
        set;
      }

      [NiceName("Percent When Grade Entered", "This is the percentage that a student earns on an assignment or course when this assessment is entered.")]
      [DataField][DoNotEncode]      [Sortable]      public decimal? PercentWhenLetterGrade
            {
        get;
        set;
      }

      // Links the grade to an AssessmentGroup. The ForeignKey attribute names
      // AssessmentGroupTitle, which Full declares. GetByAssessmentGroupID filters on this column,
      // and the pick list uses it to narrow choices to a registration's group.
      [PicklistField(PicklistName = typeof(AssessmentGroup.AssessmentGroupPickList), Mode = PicklistMode.TypeAheadAndCreateNew)]
      [ForeignKey(typeof(AssessmentGroup), "Title", "AssessmentGroupTitle", "Assessment Group")]
      [NiceName("Assessment Group")]
      [DataField][DoNotEncode]      [Sortable]      public Guid? AssessmentGroupID
            {
        get;
        set;
      }

#endregion

      #region DataContext and ConnectionString

      // Builds a new context on every call from the base connection string. CommandTimeout is in
      // seconds, so 36000 allows a single command up to ten hours.
      public override DataContext GetDataContext()
      {
        return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 };
      }

      // A static path to a context. It creates a throwaway Assessment only to call the instance
      // GetDataContext. Each access returns a new context, and the caller must dispose it, which
      // every use here does through a using block.
      protected static PlatformDataContext NewDataContext
      {
        get
        {
          return new Assessment().GetDataContext() as PlatformDataContext;
        }
      }
      #endregion
      
      #region Business Logic
      #endregion


      #region IFilterable Members

      // Counts the rows that a saved filter or filter condition selects. It builds a QueryModifier
      // carrying only that id, applies it to App.search_query, and runs Count while the context is
      // still open.
      int IFilterable.GetFilterCount( Guid FilterIDOrFilterConditionID )
      {
        QueryModifier modifier = new QueryModifier();
        modifier.FilterID = FilterIDOrFilterConditionID;

        using ( PlatformDataContext ctx = NewDataContext )
        {
          var qry = App.search_query( ctx, modifier );
          var applied_qry = qry.Apply( ctx, modifier );
          return applied_qry.Count();
        }
      }

      #endregion





    #region Application Logic

      // Always throws, so any caller asking this type for a system class id gets an exception
      // instead of a number.
      public override int GetSystemClassId()
      {
        throw new Exception("The type Assessment does not have its SystemClassId set!");
      }
            // Fixed name under which this type is identified for security checks.
            public override string SecurableName
            {
                get
                {
                    return "Assessment";  
                }
            }
        // CRUD logic keyed by Guid that returns Assessment.Full rows. The static helpers below add
        // the grade-specific queries.
        public class App : GalsanexCrudApplicationLogic<Assessment, tw_Assessment, Assessment.Full, Guid, App>
        {
            /// <summary>
            /// The assessments (grades) already given to registrations of the course in the
            /// assessment period of the link.
            /// </summary>
            public static List<Assessment.Full> GetByCourseJoinAssessmentPeriodID(Guid CourseJoinAssessmentPeriodID, QueryModifier modifier)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // This query is only composed here and does not run on its own. Rows whose
                    // AssessmentID is null are excluded. Duplicate ids do no harm because the list
                    // is only used as a membership test.
                    var used = from cjap in ctx.tw_CourseJoinAssessmentPeriods
                               join reg in ctx.tw_Registrations on cjap.CourseID equals reg.CourseID
                               join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on reg.RegistrationID equals rjap.RegistrationID
                               where cjap.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID
                                   && rjap.AssessmentPeriodID == cjap.AssessmentPeriodID && rjap.AssessmentID != null
                               select rjap.AssessmentID.Value;
                    // Both queries share ctx, so used becomes a subquery of the search and the
                    // whole thing runs in one round trip. ToList must stay inside the using block
                    // so the rows are loaded before the context is disposed.
                    return search_query(ctx, modifier).Where(a => used.Contains(a.AssessmentID)).ToList();
                }
            }



      /// <summary>
      /// A null modifier is replaced with a new one. The group filter is added to the modifier the
      /// caller passed in, so that object keeps the filter if it is reused later.
      /// </summary>
      public static PagedResult<Assessment.Full> GetByAssessmentGroupID(Guid AssessmentGroupID, QueryModifier modifier = null)
      {
        modifier = modifier ?? new QueryModifier();
        modifier.AddColumnFilter(new ColumnFilter("AssessmentGroupID", typeof(Guid).FullName, AssessmentGroupID.ToString()));
        return Search(modifier);
      }

      /// <summary>
      /// Creates a new Assessment through the inherited New, with AssessmentGroupID preset from the
      /// parameter dictionary.
      /// </summary>
      public static Assessment NewWithAssessmentGroupID(Guid AssessmentGroupID)
      {
        var vals = new ParameterDictionary().AddTo("AssessmentGroupID", AssessmentGroupID);
        var new_Assessment = New(vals);
        return new_Assessment;
      }
      
      
        

            /// <summary>
            /// Returns the active grades that count toward GPA, highest Value first, fully loaded
            /// before the context closes.
            /// </summary>
            public static List<Assessment> GetListInGPA()
            {
                using (var ctx = NewDataContext)
                {
                    var assessments = from a in ctx.tw_Assessments
                                      where a.InGPA && a.Active 
                                      orderby a.Value descending
                                      select new Assessment(a);
                    return assessments.ToList();
                }
            }

            /// <summary>
            /// Matches a percentage against an in-memory list without touching the database. For
            /// example, with bounds 90, 80 and 70, a percentage of 85 returns the 80 grade and 90
            /// returns the 90 grade. It returns null for a null or empty list, or when every bound
            /// is null.
            /// </summary>
            public static Assessment FindMatching(List<Assessment> Assessments, decimal Percentage)
            {
                if(Assessments == null || Assessments.Count == 0) return null;
                // Reassigning the parameter filters a copy, so the caller's list is left
                // unchanged.
                Assessments = Assessments.Where(x => x.PercentAtLeast != null).ToList();

                // Find an assessment where this percentage satisfies the condition specified.
                var item = Assessments
                            .Where(x => x.PercentAtLeast <= Percentage)
                            .OrderByDescending(x => x.PercentAtLeast)
                            .FirstOrDefault();

                // If no assessment can be matched then default to the lowest assessment condition.
                if (item == null)
                {
                    // Any percentage below every bound gets the lowest grade. With bounds 90, 80
                    // and 70, a percentage of 50 returns the 70 grade.
                    item = Assessments.OrderBy(x => x.PercentAtLeast).FirstOrDefault();
                }

                return item;
            }

            /// <summary>
            /// Loads every row that has a bound, whether active or not, and picks the highest bound
            /// at or below the percentage. Unlike FindMatching it has no fallback: with bounds 90,
            /// 80 and 70, a percentage of 50 yields null.
            /// </summary>
            public static string PercentageToLetterGrade(decimal Percentage)
            {
                var assessments = new List<Assessment>();
                using (var ctx = NewDataContext)
                {
                    
                    assessments = (from x in ctx.tw_Assessments
                                  where x.PercentAtLeast != null
                                  select new Assessment(x)).ToList();
                }

                // Find an assessment where this percentage satisfies the condition specified.
                var item = assessments
                            .Where(x => x.PercentAtLeast <= Percentage)
                            .OrderByDescending(x => x.PercentAtLeast)
                            .FirstOrDefault();

                // Null when no bound is low enough, otherwise the Abbreviation of the matched row.
                return item == null ? null : item.Abbreviation;

            }

            /// <summary>
            /// Reverse mapping: the percentage recorded for a grade. It returns null both when the
            /// id has no row and when the row's PercentWhenLetterGrade is null, and callers cannot
            /// tell these cases apart.
            /// </summary>
            public static decimal? LetterGradeToPercentage(Guid AssessmentID)
            {
                using (var ctx = NewDataContext)
                {

                    var val = (from x in ctx.tw_Assessments
                                   where x.AssessmentID == AssessmentID
                                   select x.PercentWhenLetterGrade).FirstOrDefault();
                    return val;
                }

            }

            /// <summary>
            /// Exact match on Abbreviation first, then on Title only if no abbreviation matched, so
            /// an abbreviation hit always beats a title hit. Returns null if neither matches.
            /// </summary>
            public static Assessment GetByAbbreviationOrTitle(string AbbreviationOrTitle)
            {
                using (var ctx = NewDataContext)
                {

                    var val = (from x in ctx.tw_Assessments
                               where x.Abbreviation == AbbreviationOrTitle
                               orderby x.Created
                               select new Assessment(x)).FirstOrDefault();

                    if (val == null)
                    {
                        val = (from x in ctx.tw_Assessments
                               where x.Title == AbbreviationOrTitle
                               orderby x.Created
                               select new Assessment(x)).FirstOrDefault();
                    }
             
                    return val;
                }
            }

            /// <summary>
            /// Builds the GPA key text from the grades in GetListInGPA. For A (Value 4, HonorsValue
            /// 5) and B (Value 3, no honors value), the unweighted text is "A = 4.00, B = 3.00" and
            /// the weighted text is "A = 5.00, B = 3.00".
            /// </summary>
            public static string CreateSummaryOfInGPA( bool IncludeHonorsWeighted, bool HonorsOnly )
            {
                var items = GetListInGPA();
                var unweighted = new StringBuilder();
                var weighted = new StringBuilder();

                // Puts a separator before every entry except the first, so neither string ends
                // with a trailing comma.
                bool first = true;
                // Re-sorts by Order, replacing the descending-Value order that GetListInGPA
                // returns.
                foreach (var item in items.OrderBy(x => x.Order))
                {
                    if (first) first = false;
                    else
                    {
                        unweighted.Append(", ");
                        weighted.Append(", ");
                    }
                    unweighted.AppendFormat("{0} = {1:0.00}", item.Abbreviation, item.Value);
                    weighted.AppendFormat("{0} = {1:0.00}", item.Abbreviation, item.HonorsValue ?? item.Value);
                }

                // HonorsOnly takes priority over IncludeHonorsWeighted. With only
                // IncludeHonorsWeighted set, the result is a tab, the unweighted list, a newline,
                // "Honors " and then the weighted list. With neither set, the result is the
                // unweighted list alone.
                return HonorsOnly ? weighted.ToString() : 
                                   (IncludeHonorsWeighted ?  $"\t{unweighted.ToString()}\nHonors {weighted.ToString()}" : unweighted.ToString());
            }
        }
        public class SystemFilters
        {
        }

        
      // The delete hook named by the attribute on Assessment. It returns validation results that
      // decide whether the delete may go ahead.
      public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
            {
                public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
                {
                    var result = ValidationResultCollection.Success;
                    // Anything other than an Assessment passes through with a success result.
                    var assessment = to_delete as Assessment;

                    if (assessment == null) return result;

                    // The reference check runs inside a read-committed transaction scope. The
                    // scope is completed only when no result failed; otherwise it is disposed
                    // without completing.
                    using (var trans = TransactionHelper.NewReadCommitted())
                    {
                        string for_records = "";
            

              // Counts the registration assessment periods that still reference this grade. Any
              // count above zero, for example 3, adds an exception result quoting that count,
              // which blocks the delete.
              var rajsLinkedToAssessment = RegistrationJoinAssessmentPeriod.App.GetByAssessmentID(assessment.AssessmentID, null);
              if (rajsLinkedToAssessment != null && rajsLinkedToAssessment.TotalRecords > 0)
                result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registration Assessment Periods are using this Assessment.", rajsLinkedToAssessment.TotalRecords));
            

                        if (!string.IsNullOrEmpty(for_records) && result.WasSuccessful)
                            result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmationRequired, Message = "Are you sure you want to delete this record?<br/><br/>" + for_records });

                        if (result.WasSuccessful) trans.Complete();
                        return result;
                    }
                }
            }
        
        // Adds the group title to the base fields and serializes to XML under the type name
        // AssessmentFull.
        [XmlType("AssessmentFull", Namespace="https://www.sis-schemas.example/schemas/AssessmentFull")]
    public class Full : Assessment, IExtend<Assessment, Full>
    {
      public Full() : base() { }
      /// <summary>
      /// After base construction, passes obj to ApplicationCommon.Apply to populate this instance.
      /// The object[] overload below does the same with an argument array.
      /// </summary>
      public Full( object obj ) : base()
      {
        ApplicationCommon.Apply( this, obj );
      }
      public Full( object[] args ) : base() { ApplicationCommon.Apply( this, args ); }
      
      
            #region Additionals
            /// <summary>
            /// Its name matches the third argument of the ForeignKey attribute on
            /// AssessmentGroupID.
            /// </summary>
            [DataField]
            [NiceName("Assessment Group")]
            public string AssessmentGroupTitle {get;set;}

            #endregion

    }    
    


    #region Lists
        // Builds the grade dropdown: title as the text and id as the value, sorted by Order.
        public class AssessmentPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();
                // A key that is not a ParameterDictionary is treated as an empty one, which leaves
                // out both the group restriction and the kept selection.
                var dict = (key as ParameterDictionary ?? new ParameterDictionary());
                // Loads every grade through Search(null); all further filtering happens in memory.
                var items = Assessment.App.Search(null).PagedData;
                // The currently selected grade. It is kept through both filters below so an
                // existing value still shows.
                Guid? AssessmentID = dict.GetValueOr<Guid?>("AssessmentID");

                
                Guid? RegistrationJoinAssessmentPeriodID = dict.GetValueOr<Guid?>("RegistrationJoinAssessmentPeriodID");
                if (RegistrationJoinAssessmentPeriodID != null)
                {
                    // Narrows the choices only when a registration period id is given and a group
                    // is found for it. Grades with no group are then dropped unless they are the
                    // current selection.
                    var assessment_group = AssessmentGroup.App.GetForRegistrationJoinAssessmentPeriod(RegistrationJoinAssessmentPeriodID.Value);
                    if (assessment_group != null)
                    {
                        items = items.Where(x => (x.AssessmentGroupID != null && x.AssessmentGroupID == assessment_group.AssessmentGroupID)
                                                 || (AssessmentID != null && AssessmentID.Value == x.AssessmentID)).ToList();
                    }
                }


                // Removes inactive grades except the current selection, then sorts by Order.
                items = items.Where(x => x.Active || (AssessmentID != null && AssessmentID.Value == x.AssessmentID)).OrderBy(x => x.Order).ToList();

                foreach (var item in items)
                {
                    list.Add(new PickListItem(item.Title.ToString(), item.AssessmentID.ToString()));
                }

                return list;
            }

            /// <summary>
            /// The setter ignores its value, so this property always reports Assessment.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Assessment);
                }
                set
                {

                }
            }

            /// <summary>
            /// Names AssessmentView as the finder type for this list.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(AssessmentView); }
            }
        }
        #endregion
        #endregion
    }
}
