/*
 * Describes how assessment period records are shown, created, edited and copied in the admin
 * interface. The class supplies field declarations whose attributes set keys, picklists, defaults
 * and display. It also supplies named state, action and layout configurations that the framework
 * picks by their Command and LayoutCommand strings. Most configurations start from a base
 * configuration passed through RunAdjustment and then overwrite those strings, so each state is
 * tied to the layout property whose LayoutCommand it names: for example, FORTERM uses FORTERMFORM.
 * The save actions are wrapped with a weight-percentage check. Copying between periods runs
 * through CopyInto, then CopyIntoForm, then DoCopyInto, which calls
 * AssessmentPeriod.App.CopyAssessments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    using Application = Galsanex.Common.Lib.Application;

    /// <summary>
    /// The base class receives the AssessmentPeriod record type, its Full and App nested types,
    /// tw_AssessmentPeriod and Guid as the key type. Properties marked DataField carry record
    /// values. The StateConfiguration, ActionConfiguration and LayoutConfiguration properties are
    /// referred to by name from toolbars, context menus and buttons, for example
    /// ToolbarItemConfiguration.Action("CopyInto") or FieldConfiguration.Button("DoCopyInto").
    /// Renaming such a property without updating those strings breaks the reference, and the
    /// compiler cannot catch it.
    /// </summary>
    public class AssessmentPeriodView : CrudViewBaseSimple<AssessmentPeriod, AssessmentPeriod.Full, AssessmentPeriod.App, tw_AssessmentPeriod, Guid>
    {
        /// <summary>
        /// Attached as the quick tip of the AssessmentPeriodTypeID field in both EditForm and
        /// NewForm, so changing this text changes both forms.
        /// </summary>
        private const string _HELP_ASSESSMENT_PERIOD_TYPE = "An assessment period type allows you to have " +
            "different assessment periods for a term. You can have as many types as you want and name them as " +
            "you see fit (e.g., Progress Assessment, Mid-Year Progress Assessment, Year-End Assessment, etc.";
        /// <summary>
        /// Quick tip for the IsFinal field, applied in EditForm and NewForm through the same
        /// ChangeBy pattern as the type tip.
        /// </summary>
        private const string _HELP_IS_FINAL = "This setting tells JalmeVo that this assessment period should count " +
            "toward GPAs, official transcripts, etc. In other words, this assessment period is not merely a progress " +
            "report, it is the final assessment. Leave this unchecked for progress assessments that should not show on " +
            "official transcripts.";
        /// <summary>
        /// Quick tip for ReleaseToParents. It contains em, sup and br markup, so it is expected to
        /// render as HTML rather than as plain text.
        /// </summary>
        private const string _HELP_RELEASE_TO_PARENTS = "This setting tells JalmeVo that when you run the reports for the term, " +
            "parents <em>may<sup>*</sup></em> be given access to a copy of the report in their JalmeVo portal." +
            "<br /><br />" +
            "* Checking this box does not, by itself, mean parents will immediately see the reports in their portals. " +
            "You still have to <em>publish the reports to the portal</em> from the JalmeVo Report Viewer. Additionally, you may, at any time, " +
            "uncheck this box to hide the report from the parent portal (even if the report has already been published to the portal).";
        #region Class Views
        #region FORBLOCKCOURSE
        /// <summary>
        /// Has no attributes besides DataField. It is listed in ForBlockCourseForm's DataFields,
        /// where it backs the single checkbox shown for each assessment period row.
        /// </summary>
        [DataField]
        public bool Include { get; set; }

        /// <summary>
        /// Source period for the copy form. It is nullable so CopyIntoForm can open with nothing
        /// chosen. Its choices come from AssessmentPeriodsInTermPickList, and CopyIntoForm renders
        /// it with FieldConfiguration.Auto.
        /// </summary>
        [DataField]
        [NiceName("Copy FROM Assessment Period")]
        [AssessmentPeriodsInTermPickList]
        public Guid? FromAssessmentPeriodID { get; set; }

        /// <summary>
        /// Target period for the copy form. It uses the same picklist as FromAssessmentPeriodID, so
        /// both lists offer the same set of periods.
        /// </summary>
        [DataField]
        [NiceName("Copy INTO this Assessment Period")]
        [AssessmentPeriodsInTermPickList]
        public Guid? ToAssessmentPeriodID { get; set; }

        /// <summary>
        /// The getter returns true and the setter discards its value. The checkbox in CopyIntoForm
        /// therefore reads as checked whatever the form posts back, and this view never holds a
        /// false value for it.
        /// </summary>
        [DataField]
        [NiceName("Copy Assessments?")]
        public bool CopyAssessments { get { return true; } set { } }

        /// <summary>
        /// Same fixed-true getter and discarding setter as CopyAssessments.
        /// </summary>
        [DataField]
        [NiceName("Copy Narratives (written reports)?")]
        public bool CopyNarratives { get { return true; } set { } }

        /// <summary>
        /// Same fixed-true getter and discarding setter as CopyAssessments.
        /// </summary>
        [DataField]
        [NiceName("Copy Matrixes?")]
        public bool CopyMatrixes { get { return true; } set { } }

        /// <summary>
        /// Built from a fresh StateConfiguration rather than from a base state via RunAdjustment.
        /// It pairs command FORBLOCKCOURSE with the FORBLOCKCOURSEFORM layout, which is
        /// ForBlockCourseForm below. Its data comes from AssessmentPeriod.App.GetForBlockCourse,
        /// named as a string, so renaming that method would not be caught at compile time.
        /// </summary>
        public StateConfiguration ForBlockCourse
        {
            get
            {
                StateConfiguration stateConfiguration = new StateConfiguration();
                stateConfiguration.Command = "FORBLOCKCOURSE";
                stateConfiguration.LayoutCommand = "FORBLOCKCOURSEFORM";
                stateConfiguration.Method = MethodConfiguration.MethodInvoke(
                                                                                typeof(AssessmentPeriod.App),
                                                                                "GetForBlockCourse"
                                                                            );

                return stateConfiguration;
            }
        }

        /// <summary>
        /// Derives from the adjusted New state and only renames its command and layout. It
        /// therefore inherits everything else from New and is displayed with NewEmbedForm, whose
        /// LayoutCommand is NEWEMBEDFORM.
        /// </summary>
        public StateConfiguration NewEmbed
        {
            get
            {
                StateConfiguration stateConfiguration = RunAdjustment(this.New);
                stateConfiguration.Command = "NEWEMBED";
                stateConfiguration.LayoutCommand = "NEWEMBEDFORM";

                return stateConfiguration;
            }
        }
        #endregion

        #region ASSESSMENTPERIODCEGMENTS
        /// <summary>
        /// The state behind the "Dup Assessments" button, which ChangeForTermForm adds to a term's
        /// toolbar. The selection must be present, because the lambda cannot build its row without
        /// an AssessmentPeriodID. It is displayed with CopyIntoForm through the COPYINTOFORM layout
        /// command.
        /// </summary>
        public StateConfiguration CopyInto
        {
            get
            {
                StateConfiguration stateConfiguration = new StateConfiguration();
                stateConfiguration.Command = "COPYINTO";
                stateConfiguration.LayoutCommand = "COPYINTOFORM";
                stateConfiguration.Label = LabelConfiguration.TextAndIcon("Dup Assessments", "tw-icon-copy");
                stateConfiguration.Selection = SelectionConfiguration.RequiredAndEnableOn();
                stateConfiguration.Method = MethodConfiguration.LambdaMethod(
                                                    p =>
                                                    {
                                                        // The fallback is null, so both a missing key and a
                                                        // null value reach the exception below.
                                                        Guid? id = p.GetValueOr<Guid?>(ReservedParametersKeys.AssessmentPeriodID, null);

                                                        if (id == null)
                                                        {
                                                            throw new Exception("An AssessmentPeriodID was not provided to CopyInto!");
                                                        }

                                                        // The period is loaded in full because the returned
                                                        // row needs its TermID and TermTitle. An unknown ID
                                                        // throws instead of opening an empty copy form.
                                                        AssessmentPeriod.Full assessmentPeriod = AssessmentPeriod.App.GetFull(id.Value);
                                                        if (assessmentPeriod == null)
                                                        {
                                                            throw new Exception("The Assessment Period indicated does not exist!");
                                                        }

                                                        // The form receives exactly one row. It is an
                                                        // anonymous object carrying the period's own ID, its
                                                        // TermID, and the term's title under the member name
                                                        // Title.
                                                        return new List<object>()
                                                        {
                                                            new
                                                            {
                                                                assessmentPeriod.AssessmentPeriodID,
                                                                TermID = assessmentPeriod.TermID,
                                                                Title = assessmentPeriod.TermTitle
                                                            }
                                                        };
                                                    }
                                                );

                return stateConfiguration;
            }
        }

        /// <summary>
        /// The action behind the button at the bottom of CopyIntoForm. It passes the form to
        /// AssessmentPeriod.App.CopyAssessments, named as a string. Close and ResetDirty are both
        /// set, so after a successful copy the form closes and its dirty flag is reset.
        /// </summary>
        public ActionConfiguration DoCopyInto
        {
            get
            {
                ActionConfiguration actionConfiguration = new ActionConfiguration();
                actionConfiguration.Command = "DOCOPYINTO";
                actionConfiguration.Label = LabelConfiguration.TextAndIcon("Copy Assessments!", "tw-icon-save");
                // Unlike CopyInto, which uses RequiredAndEnableOn, this action auto-selects the
                // first row. That row is the single row produced by CopyInto's lambda.
                actionConfiguration.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                actionConfiguration.Method = MethodConfiguration.MethodInvoke(typeof(AssessmentPeriod.App), "CopyAssessments");

                actionConfiguration.Close = true;
                actionConfiguration.ResetDirty = true;

                return actionConfiguration;
            }
        }

        /// <summary>
        /// AdjustNewForm places this action on the new-record toolbar in place of SaveNewAndClose.
        /// It keeps the base action's settings and command pattern, and puts a weight check in
        /// front of the base save method.
        /// </summary>
        public ActionConfiguration SaveNewAndCloseForAssessmentPeriod
        {
            get
            {
                ActionConfiguration actionConfiguration = this.SaveNewAndClose;
                actionConfiguration.Command = "SAVENEWANDCLOSEFORASSESSMENTPERIOD";

                // The base method is captured in a local before Method is overwritten. Reading
                // actionConfiguration.Method inside the lambda would find the lambda itself and
                // call it again instead of the base save.
                MethodConfiguration existingMethodConfiguration = actionConfiguration.Method;
                actionConfiguration.Method = MethodConfiguration.LambdaMethod(
                                                      p =>
                                                      {
                                                          // The fallback here is 0 rather than null, so a
                                                          // missing WeightPercentage is rejected like an
                                                          // explicit 0. For example, 0 fails with the message
                                                          // "currently set to 0", -5 fails, and 1 passes on to
                                                          // the save.
                                                          int weightPercentage = p.GetValueOr<int>("WeightPercentage", 0);
                                                          if (weightPercentage <= 0)
                                                          {
                                                              throw new Exception(String.Format("The Weight Percentage must be greater than 0 but is currently set to {0}. " +
                                                                  "If your intention was to have no weight, first set the Weight Percentage back to " +
                                                                  "100 and then use the 'Exclude From Weighting' option instead. Otherwise, please enter a number greater than 0.", weightPercentage));
                                                          }

                                                          // The base save runs only after the check passes, so
                                                          // a rejected weight stores nothing. If the base
                                                          // method returns something other than a
                                                          // ValidationResultCollection, the as cast yields
                                                          // null.
                                                          return existingMethodConfiguration.Invoke(p) as ValidationResultCollection;
                                                      }
                                                  );

                return actionConfiguration;
            }
        }

        /// <summary>
        /// Keeps SaveNewAndNew's command settings but borrows the wrapped method from
        /// SaveNewAndCloseForAssessmentPeriod. The save therefore performs the same weight check
        /// and then the method taken from SaveNewAndClose.
        /// </summary>
        public ActionConfiguration SaveNewAndNewForAssessmentPeriod
        {
            get
            {
                ActionConfiguration actionConfiguration = this.SaveNewAndNew;
                actionConfiguration.Command = "SAVENEWANDNEWFORASSESSMENTPERIOD";

                actionConfiguration.Method = this.SaveNewAndCloseForAssessmentPeriod.Method;

                return actionConfiguration;
            }
        }

        /// <summary>
        /// The edit-form counterpart of the new-record wrapper. AdjustEditForm puts it on the
        /// toolbar in place of SaveAndClose.
        /// </summary>
        public ActionConfiguration SaveAndCloseForAssessmentPeriod
        {
            get
            {
                ActionConfiguration actionConfiguration = this.SaveAndClose;
                actionConfiguration.Command = "SAVEANDCLOSEFORASSESSMENTPERIOD";

                MethodConfiguration existingMethodConfiguration = actionConfiguration.Method;
                actionConfiguration.Method = MethodConfiguration.LambdaMethod(
                                                      p =>
                                                      {
                                                          // The fallback is null, so when no WeightPercentage
                                                          // parameter arrives the check is skipped and the
                                                          // base save runs. This differs from the new-record
                                                          // wrapper, where a missing value is treated as 0 and
                                                          // rejected.
                                                          int? weightPercentage = p.GetValueOr<int?>("WeightPercentage", null);
                                                          if (weightPercentage != null && weightPercentage <= 0)
                                                          {
                                                              throw new Exception(String.Format("The Weight Percentage must be greater than 0 but is currently set to {0}. If your intention was to have no weight, first set the Weight Percentage back to 100 and then use the 'Exclude From Weighting' option instead. Otherwise, please enter a number greater than 0.", weightPercentage));
                                                          }

                                                          return existingMethodConfiguration.Invoke(p) as ValidationResultCollection;
                                                      }
                                                  );

                return actionConfiguration;
            }
        }

        /// <summary>
        /// Keeps Save's command settings and reuses the wrapped method from
        /// SaveAndCloseForAssessmentPeriod. Both edit toolbar buttons therefore run the same
        /// null-tolerant weight check and then SaveAndClose's base method.
        /// </summary>
        public ActionConfiguration SaveForAssessmentPeriod
        {
            get
            {
                ActionConfiguration actionConfiguration = this.Save;
                actionConfiguration.Command = "SAVEFORASSESSMENTPERIOD";

                actionConfiguration.Method = this.SaveAndCloseForAssessmentPeriod.Method;

                return actionConfiguration;
            }
        }
        #endregion

        #region Layouts

        #region FORBLOCKCOURSEFORM
        /// <summary>
        /// Layout for the FORBLOCKCOURSE state. Each row shows one checkbox bound to Include. Its
        /// label is a template: a row with PublicMessage "Year-End" and IsFinal true reads
        /// "Year-End (due date in m/d/Y) (Final)", and with IsFinal false the "(Final)" part is
        /// omitted. EmptyDatasetText is shown when GetForBlockCourse returns no rows.
        /// </summary>
        public LayoutConfiguration ForBlockCourseForm
        {
            get
            {
                FormConfiguration layout = new FormConfiguration();
                layout.LayoutCommand = "FORBLOCKCOURSEFORM";
                layout.DataFields = new List<string>() { "AssessmentPeriodID", "PublicMessage", "IsFinal", "AssessmentDueDate", "Include" };
                layout.EmptyDatasetText = "The Term does not have any Assessment Periods";

                layout.Items = new List<LayoutFieldConfiguration>() 
                {
                    new InlineListConfiguration() 
                    {
                        Items = new List<LayoutFieldConfiguration>() 
                        {
                            FieldConfiguration.CheckBox("Include").WithLabel(
                                new LabelConfiguration()
                                {
                                    Text = "{{PublicMessage}} ({{date AssessmentDueDate 'm/d/Y'}}) {{#if IsFinal}} (Final){{/if}}"
                                }
                            )        
                        }
                    }
                };

                return layout;
            }
        }
        #endregion

        #region NEWEMBEDFORM
        /// <summary>
        /// Starts from the adjusted NewForm, so the quick tips set there carry over. It then
        /// removes the top toolbar and the TermID field and adds a quick tip to the form label.
        /// Setting TopToolbar to null removes every toolbar button rather than only some of them.
        /// </summary>
        public LayoutConfiguration NewEmbedForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.NewForm);

                layout.TopToolbar = null;
                layout.LayoutCommand = "NEWEMBEDFORM";
                layout.Items.RemoveBy("TermID");
                layout.Label.QuickTip = "A Term must have at least one Assessment Period.  If you wish to add more, edit this Term after saving it.";

                return layout;
            }
        }
        #endregion

        #region ASSESSMENTPERIODSEGMENTSFORM
        /// <summary>
        /// Layout named by CopyInto. IgnoreDirty is set on this form. Its only top toolbar entry is
        /// Close, so the copy is started solely by the DoCopyInto button at the end of the items.
        /// </summary>
        public LayoutConfiguration CopyIntoForm
        {
            get
            {
                FormConfiguration layout = new FormConfiguration();
                layout.LayoutCommand = "COPYINTOFORM";
                layout.IgnoreDirty = true;
                layout.DataFields = new List<string>()
                {
                    "FromAssessmentPeriodID",
                    "ToAssessmentPeriodID",
                    "TermTitle",
                    "TermID",
                    "CopyAssessments",
                    "CopyNarratives",
                    "CopyMatrixes"
                };

                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close")
                };

                // Items appear in the listed order: an intro line that fills in {{TermTitle}}, the
                // two period pickers, the three fixed-true checkboxes, and then the button.
                // FieldConfiguration.Button("DoCopyInto") refers to the DoCopyInto action property
                // by name.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("Copy Assessments and " +
                                                     "Evaluations between Assessments Periods " +
                                                     "in {{TermTitle}}."),

                    FieldConfiguration.Auto("FromAssessmentPeriodID"),
                    FieldConfiguration.Auto("ToAssessmentPeriodID"),
                    FieldConfiguration.CheckBox("CopyAssessments"),
                    FieldConfiguration.CheckBox("CopyNarratives"),
                    FieldConfiguration.CheckBox("CopyMatrixes"),
                    FieldConfiguration.Button("DoCopyInto")
                };

                return layout;
            }
        }
        #endregion
         
        #endregion
        #endregion

        /// <summary>
        /// Overrides the widths that GridColumns gives these two columns (120 each) with 150 and
        /// 200. It then moves the ReleaseToParents column to position 2. Each call is applied to
        /// the list returned by the previous one.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)   
        {

            return Columns.ChangeWidth("AssessmentPeriodTypeTitle", 150)
                .ChangeWidth("PublicMessage", 200)
                .MoveTo("ReleaseToParents", 2);
        }

        /// <summary>
        /// Adds AssociateDueDate to the grid's data fields so that rows carry the associate
        /// deadline.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("AssociateDueDate");
        }

        #region EDIT

        /// <summary>
        /// Extends the adjusted base edit layout. It adds TermTitle and
        /// AssessmentPeriodTypeAbbreviation as data fields, places a read-only summary of the
        /// current type at the top, adds quick tips, removes the TermID field, puts the term into
        /// the title, and renames the two subview tabs defined in EditFormFields.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(base.EditForm);

                //add in the term title 
                layout.DataFields.Add("TermTitle");
                // The abbreviation is added here so the template below can read it. The notEmpty
                // block drops the parentheses when it is blank. For example, type "Progress" with
                // abbreviation "PA" renders "Progress (PA)", and with no abbreviation renders just
                // "Progress".
                layout.DataFields.Add("AssessmentPeriodTypeAbbreviation");
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("Current Assessment Period Type Used: <strong>{{AssessmentPeriodTypeTitle}}{{#notEmpty AssessmentPeriodTypeAbbreviation}} ({{AssessmentPeriodTypeAbbreviation}}){{/notEmpty}}</strong><br />" +
                    "To change the type or abbreviation, select a new one below."));

                //add quick tips
                layout.Items.ChangeBy(x => ReservedProperties.AssessmentPeriodTypeID == x.PropertyName,
                                      x => ((FieldConfiguration)x).WithQuickTip(_HELP_ASSESSMENT_PERIOD_TYPE)
                                    );
                // Each ChangeBy casts the matched item to FieldConfiguration. An item with this
                // property name but some other layout type would make the cast throw
                // InvalidCastException.
                layout.Items.ChangeBy(x => ReservedProperties.IsFinal == x.PropertyName,
                                      x => ((FieldConfiguration)x).WithQuickTip(_HELP_IS_FINAL)
                                    );
                layout.Items.ChangeBy(x => ReservedProperties.ReleaseToParents == x.PropertyName,
                                      x => ((FieldConfiguration)x).WithQuickTip(_HELP_RELEASE_TO_PARENTS)
                                    );

                // remove TermID
                layout.Items.RemoveBy(x => ReservedProperties.TermID == x.PropertyName);

                // change the title to indicate the term
                layout.Label = LabelConfiguration.TextOnly("Edit Assessment Period for {{TermTitle}}");

                // change tabs to refer to the Assessment Period Type Title
                string assessmentPeriodTypeTitle = this.GetFromTransformObject<string>("AssessmentPeriodTypeTitle");
                // A null or empty type title falls back to "this Period". The tabs then read
                // "Students Assessed in this Period" and "Courses Assessed in this Period". A
                // title such as "Mid-Year" gives "Students Assessed in Mid-Year".
                if (String.IsNullOrEmpty(assessmentPeriodTypeTitle))
                    assessmentPeriodTypeTitle = "this Period";
                
                // Tabs are matched by the view type of their subview. These two types are the ones
                // placed in the tab set by EditFormFields, so changing either subview type there
                // requires changing it here too.
                layout.Items.ChangeTabTitle(typeof(RegistrationJoinAssessmentPeriodView), "Students Assessed in " + assessmentPeriodTypeTitle);
 
                layout.Items.ChangeTabTitle(typeof(CourseJoinAssessmentPeriodView), "Courses Assessed in " + assessmentPeriodTypeTitle);


                return layout;
            }
        }

        /// <summary>
        /// Swaps the standard Save and SaveAndClose toolbar items for the weight-checked versions.
        /// Each insert goes to index 0, so inserting SaveAndClose's variant first and then Save's
        /// variant leaves SaveForAssessmentPeriod first and SaveAndCloseForAssessmentPeriod second.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy(ReservedActions.Save);
            layout.TopToolbar.RemoveBy(ReservedActions.SaveAndClose);
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveAndCloseForAssessmentPeriod"));
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveForAssessmentPeriod"));
            return layout;
        }
        #endregion

        #region NEW

        /// <summary>
        /// Adds the same three quick tips as EditForm, but leaves TermID and the rest of the base
        /// layout untouched. NewEmbedForm, NewForAssessmentPeriodTypeForm and NewForTermForm all
        /// build on this layout.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(base.NewForm);

                layout.Items.ChangeBy(x => ReservedProperties.AssessmentPeriodTypeID == x.PropertyName,
                          x => ((FieldConfiguration)x).WithQuickTip(_HELP_ASSESSMENT_PERIOD_TYPE)
                        );
                layout.Items.ChangeBy(x => ReservedProperties.IsFinal == x.PropertyName,
                                      x => ((FieldConfiguration)x).WithQuickTip(_HELP_IS_FINAL)
                                    );
                layout.Items.ChangeBy(x => ReservedProperties.ReleaseToParents == x.PropertyName,
                                      x => ((FieldConfiguration)x).WithQuickTip(_HELP_RELEASE_TO_PARENTS)
                                    );


                return layout;
            }
        }

        /// <summary>
        /// Removes SaveNewAndContinue and SaveNewAndClose, then inserts two weight-checked actions
        /// at index 0. The later insert lands in front, so the toolbar begins with
        /// SaveNewAndCloseForAssessmentPeriod followed by SaveNewAndNewForAssessmentPeriod.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy(ReservedActions.SaveNewAndContinue);
            layout.TopToolbar.RemoveBy(ReservedActions.SaveNewAndClose);
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndNewForAssessmentPeriod"));
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("SaveNewAndCloseForAssessmentPeriod"));
            return layout;
        }

        /// <summary>
        /// Returns nine fields, with ExcludeFromWeighting placed before WeightPercentage, which is
        /// the reverse of NewFormFields. Because this getter never returns null, EditFormFields
        /// starts from this list rather than from AdjustNewFormItems(NewFormFields).
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                ParameterMap courseIDPassIn = new ParameterMap("CourseID", ReservedParametersKeys.ParentID);
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("AssessmentPeriodTypeID"),
                    FieldConfiguration.Auto("AssessmentDueDate"),
                    FieldConfiguration.Auto("AssociateDueDate"),
                    FieldConfiguration.Auto("PublicMessage"),
                    FieldConfiguration.Auto("IsFinal"),
                    FieldConfiguration.Auto("ReleaseToParents"),
                    FieldConfiguration.Auto("ExcludeFromWeighting"),
                    FieldConfiguration.Auto("WeightPercentage")
                };

                return items;
            }
        }

        /// <summary>
        /// Puts the CopyInto state on a term form's toolbar directly after the item named
        /// DeleteForTerm. That name exists only after ForTermForm has renamed Delete to
        /// DeleteForTerm. It also adds AssociateDueDate to the form's data fields.
        /// </summary>
        public LayoutConfiguration ChangeForTermForm(LayoutConfiguration form)
        {
            // insert after the delete button
            form.TopToolbar.InsertAfter(PropertyName: "DeleteForTerm", item: ToolbarItemConfiguration.Action("CopyInto"));

            //add associate due date
            form.DataFields.Add("AssociateDueDate");

            return form;
        }
        #endregion

        #region Tables and Columns
        /// <summary>
        /// The key gets a new Guid when a record is created. It is hidden and disabled in forms,
        /// but still sortable and carried as a data field.
        /// </summary>
        [Application.PrimaryKey]
        [Application.NewValue(Application.NewValue.SpecialValue.NewGuid)]
        [Application.IsRequired]
        [NiceName("Assessment Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AssessmentPeriodID { get; set; }

        /// <summary>
        /// The foreign key to Term makes Term's Title available under the name TermTitle. That name
        /// is what the grids, the edit title and the copy form template read.
        /// </summary>
        [Application.ForeignKey(typeof(Term), "Title", "TermTitle", "Term")]
        [Application.IsRequired]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.DescriptionValue)]
        [NiceName("Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid TermID { get; set; }

        /// <summary>
        /// Has no key or required attributes and holds the title surfaced by the TermID foreign
        /// key. It is searchable, and it is the column GridInitialSort orders by.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Term")]
        public String TermTitle { get; set; }

        /// <summary>
        /// The foreign key to AssessmentPeriodType surfaces the type's Title as
        /// AssessmentPeriodTypeTitle. EditForm uses that value for its summary line and its tab
        /// titles.
        /// </summary>
        [Application.ForeignKey(typeof(AssessmentPeriodType), "Title", "AssessmentPeriodTypeTitle", "Assessment Period Type")]
        [Application.IsRequired]
        [NiceName("Assessment Period Type (and Abbreviation)")]
        [PicklistField(PicklistName = typeof(AssessmentPeriodType.AssessmentPeriodTypePickList), Mode = PicklistMode.DescriptionValue)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid AssessmentPeriodTypeID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Assessment Period Type")]
        public String AssessmentPeriodTypeTitle { get; set; }

        /// <summary>
        /// Required. A new record starts at the current date and time through
        /// SpecialValue.NewDateAndTime.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Teacher Assessment Due Date", "This is the deadline for teachers to review " + 
                                              "and edit assessment reports. Teachers may only view " +
                                              "and edit reports for students registered for the courses " +
                                              "they currently teach.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = default(DatetimeDisplayEnum))]
        [Application.ManagedDateTime]
        [Application.NewValue(Application.NewValue.SpecialValue.NewDateAndTime)]
        public virtual DateTime AssessmentDueDate { get; set; }

        /// <summary>
        /// Nullable, not required and with no NewValue, so a period may be saved without an
        /// associate deadline. AdjustGridDataFields and ChangeForTermForm add it to data fields
        /// explicitly.
        /// </summary>
        [NiceName("Associate Assessment Due Date", "This is the deadline for associates to review " +
                                                    "and edit assessment reports. Associates are people at " +
                                                    "your organization with access to view and edit all reports " +
                                                    "for a selected program. To add an associate to a program, go to " +
                                                    "People > Associates in the Admin.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = default(DatetimeDisplayEnum))]
        [Application.ManagedDateTime]
        public virtual DateTime? AssociateDueDate { get; set; }

        /// <summary>
        /// Edited inline with an HTML editor 200 high. ForBlockCourseForm uses it as the visible
        /// text of each checkbox label.
        /// </summary>
        [NiceName("Public Message (Default = Assessment Period Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsHtmlEditor(Mode = HtmlEditorModeEnum.Inline, Height = 200)]
        [Searchable]
        public virtual String PublicMessage { get; set; }

        /// <summary>
        /// New records start as final (NewValue true). The third BoolDisplay text, "unknown", is
        /// the display for a value that is neither true nor false.
        /// </summary>
        [NiceName("Is Final (For Official Transcript)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Application.NewValue(true)]
        public virtual Boolean IsFinal { get; set; }

        /// <summary>
        /// Required and true by default for new records. It is listed with width 144 in GridColumns
        /// and then moved to position 2 by AdjustGridColumns.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Eligible for Release to Parents")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [Application.NewValue(true)]
        public virtual Boolean ReleaseToParents { get; set; }

        /// <summary>
        /// Set to the current time on creation and disabled in forms. EditFormAdditionalDataFields
        /// makes sure it is loaded for the edit form.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Application.NewValue(Application.NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, disabled in forms, and added to the edit form's data fields by
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, it starts at the current time for a new record and is disabled in forms.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [Application.NewValue(Application.NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled, loaded into the edit form through EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Defaults to 100. Only the save wrappers above enforce the positive-value rule, since no
        /// attribute here bounds it. The help tables follow a weighted mean: (100×100 + 80×100)/200
        /// = 90; English semester 1 is (100×100 + 85×50)/150 = 95, semester 2 is (85×100 +
        /// 100×50)/150 = 90, and (95 + 90)/2 = 92.50.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Weight % For Grades (Leave 100 if unsure!)", "When grade marks or percentages are displayed on Assessment Reports, you have the option of " +
                                                                "averaging all the grades for each Course by weight and displaying the average for the whole Term on " +
                                                                "the report as well. The weight you set here is the weight that grades earned in this period will receive " +
                                                                "(note: you may override this value for individual courses from the Course itself).<br />" +
                                                                "Note: Leave '100' in all assessment periods if you want grades to count equally across all assessment periods.<br /><br />" +
                                                                "Examples: " +
                                                                    "<table style='border-collapse: collapse; border: 1px solid black; margin-bottom: 10px'> " +
                                                                        "<tr> " +
                                                                            "<td width='50' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Course" +
                                                                            "</td>" +
                                                                            "<td width='100' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Semester 1" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 100)</span>" +
                                                                            "</td>" +
                                                                            "<td width='100' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Semester 2" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 100)</span>" +
                                                                            "</td>" +
                                                                            "<td width='70' style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong style='color: blue'>Final Avg.</strong>" +
                                                                            "</td>" +
                                                                        "</tr>" +

                                                                        "<tr> " +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "Algebra" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "A+ (100)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "B- (80)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong style='color: blue'>A- (90)</strong>" +
                                                                            "</td>" +
                                                                        "</tr>" +
                                                                    "</table>" + 

                                                                    "<table style='border-collapse: collapse; border: 1px solid black'> " +
                                                                        "<tr> " +
                                                                            "<td width='50' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Course" +
                                                                            "</td>" +
                                                                            "<td width='90' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Semester 1" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 100)</span>" +
                                                                            "</td>" +
                                                                            "<td width='75' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Exam 1" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 50)</span>" +
                                                                            "</td>" +
                                                                            "<td width='50' style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong>Sem 1 Avg.</strong>" +
                                                                            "</td>" +
                                                                            "<td width='90' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Semester 2" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 100)</span>" +
                                                                            "</td>" +
                                                                            "<td width='75' style='border: 1px solid black; padding: 2px'>" +
                                                                                "Exam 2" +
                                                                                "<br/> " +
                                                                                "<span style='font-size: 11px'>(Weight 50)</span>" +
                                                                            "</td>" +
                                                                            "<td width='50' style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong>Sem 2 Avg.</strong>" +
                                                                            "</td>" +
                                                                            "<td width='70' style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong style='color: blue'>Final Avg.</strong>" +
                                                                            "</td>" +
                                                                        "</tr>" +

                                                                        "<tr> " +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "English" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "A+ (100)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "B (85)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong>A (95)</strong>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "A- (85)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "A- (100)</span>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong>A- (90)</strong>" +
                                                                            "</td>" +
                                                                            "<td style='border: 1px solid black; padding: 2px'>" +
                                                                                "<strong style='color: blue'>A- (92.50)</strong>" +
                                                                            "</td>" +
                                                                        "</tr>" +
                                                                    "</table>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Application.NewValue(100)]
        public virtual int WeightPercentage { get; set; }
        
        /// <summary>
        /// Required and false by default. Its BoolDisplay shows "No" for an unknown value as well
        /// as for false.
        /// </summary>
        [Application.IsRequired]
        [NiceName("Exclude From Weighting (Leave unchecked if unsure!)", "When this option is selected, grades earned in this Assessment Period " +
                                                                                "will not be included in the average for the term.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "No")]
        [Application.NewValue(false)]
        public virtual bool ExcludeFromWeighting { get; set; }

        #region Class Views

        #region RELATED/ASSESSMENTPERIODTYPE

        /// <summary>
        /// Reuses the adjusted Grid state but loads rows with
        /// AssessmentPeriod.App.GetByAssessmentPeriodTypeID, named as a string. It is displayed
        /// with ForAssessmentPeriodTypeForm.
        /// </summary>
        public virtual StateConfiguration ForAssessmentPeriodType
        {
            get
            {
                StateConfiguration stateConfiguration = RunAdjustment(this.Grid);
                stateConfiguration.Command = "FORASSESSMENTPERIODTYPE";
                stateConfiguration.LayoutCommand = "FORASSESSMENTPERIODTYPEFORM";
                stateConfiguration.Method = MethodConfiguration.MethodInvoke(
                                                                                typeof(AssessmentPeriod.App),
                                                                                "GetByAssessmentPeriodTypeID"
                                                                            );
                // Names the property that rows are matched on for this state:
                // AssessmentPeriodTypeID here, and TermID in ForTerm.
                stateConfiguration.OperatingOnTypeMatchPropertyName = "AssessmentPeriodTypeID";
                return stateConfiguration;
            }
        }
        #endregion
        #region RELATED/ASSESSMENTPERIODS

        /// <summary>
        /// The term-scoped counterpart of ForAssessmentPeriodType. It loads rows with GetByTermID
        /// and is displayed with ForTermForm.
        /// </summary>
        public virtual StateConfiguration ForTerm
        {
            get
            {
                StateConfiguration stateConfiguration = RunAdjustment(this.Grid);
                stateConfiguration.Command = "FORTERM";
                stateConfiguration.LayoutCommand = "FORTERMFORM";
                stateConfiguration.Method = MethodConfiguration.MethodInvoke(
                                                                                typeof(AssessmentPeriod.App),
                                                                                "GetByTermID"
                                                                            );
                stateConfiguration.OperatingOnTypeMatchPropertyName = "TermID";
                return stateConfiguration;
            }
        }
        #endregion
        #endregion

        #region Layouts

        #region RELATED/ASSESSMENTPERIODTYPE/ASSESSMENTPERIODSFORM

        /// <summary>
        /// Reshapes the adjusted grid layout for periods listed under one type. It drops the type
        /// title column and points the context menu, double-click and toolbar at the type-specific
        /// actions defined below. It also labels the layout, removes the Tree item when a bottom
        /// toolbar exists, and sets the initial focus.
        /// </summary>
        public virtual LayoutConfiguration ForAssessmentPeriodTypeForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORASSESSMENTPERIODTYPEFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration,
                                      a =>
                                      {
                                          GridConfiguration gridConfiguration = a as GridConfiguration;
                                          gridConfiguration.ColumnSetup.RemoveBy(ReservedProperties.AssessmentPeriodTypeTitle);

                                          gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == ReservedActions.Delete,
                                                                                    x =>
                                                                                    {
                                                                                        x.PropertyName = "DeleteForAssessmentPeriodType";
                                                                                        x.Title = "Remove";
                                                                                        return x;
                                                                                    }
                                                                                  );
                                          gridConfiguration.DoubleClickPropertyName = "EditForAssessmentPeriodType";
                                          // The order matters here. The new
                                          // EditForAssessmentPeriodType entry is inserted after
                                          // the standard Edit entry first, and only then is Edit
                                          // retitled. The retitle matches on PropertyName Edit, so
                                          // the inserted entry keeps its own title "Edit ".
                                          gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == ReservedActions.Edit,
                                                                                    new ContextMenuConfiguration()
                                                                                    {
                                                                                        PropertyName = "EditForAssessmentPeriodType",
                                                                                        Title = "Edit "
                                                                                    }
                                                                                   );

                                          gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == ReservedActions.Edit,
                                                                                    x =>
                                                                                    {
                                                                                        x.Title = "Edit Relationship to ";
                                                                                        return x;
                                                                                    }
                                                                                  );

                                          return gridConfiguration;
                                      }
                                     );

                //change new to be NewForAssessmentPeriodType
                layout.TopToolbar.ChangePropertyName(ReservedActions.New, "NewForAssessmentPeriodType");

                // AdjustGridSort is applied only when the base layout has no initial sort, so a
                // sort already set upstream is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                //change delete to be DeleteForAssessmentPeriodType
                layout.TopToolbar.ChangePropertyName(ReservedActions.Delete, "DeleteForAssessmentPeriodType");

                layout.Label = LabelConfiguration.TextOnly("Assessment Periods");

                // The null check is needed because RemoveBy is called on the toolbar list itself,
                // so a layout without a bottom toolbar would otherwise throw.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy(ReservedActions.Tree);

                //mark the first field to focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODTYPE/NEWFORASSESSMENTPERIODFORM
        [TemplateField]
        public string NewForAssessmentPeriodTypeTemplate
        {
            get
            {
                // Read by name through
                // FieldConfiguration.TemplateField("NewForAssessmentPeriodTypeTemplate"). Its
                // {{#with __view}}{{Title}}{{/with}} block reads Title from the __view context
                // rather than from the record.
                return "<div class='tw-info-header'>Add Assessment Period to Assessment Period Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForAssessmentPeriodType
        {
            get
            {
                // Derived from New. Its label has no text, only the add icon, and it opens
                // NewForAssessmentPeriodTypeForm. ForAssessmentPeriodTypeForm's toolbar renames
                // New to this name.
                StateConfiguration stateConfiguration = RunAdjustment(this.New);
                stateConfiguration.Command = "NEWFORASSESSMENTPERIODTYPE";
                stateConfiguration.LayoutCommand = "NEWFORASSESSMENTPERIODTYPEFORM";
                stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return stateConfiguration;
            }
        }

        public virtual LayoutConfiguration NewForAssessmentPeriodTypeForm
        {
            get
            {
                // Builds on NewForm, so the quick tips carry over. It removes the type picker and
                // adds the header template. Any AssessmentPeriodID field is replaced by a
                // horizontal field set that holds that field at Anchor95 size.
                LayoutConfiguration layout = RunAdjustment(this.NewForm);
                ParameterMap assessmentPeriodTitle = new ParameterMap("AssessmentPeriodTitle", "AssessmentPeriodTitle");

                layout.LayoutCommand = "NEWFORASSESSMENTPERIODTYPEFORM";
                layout.Items.RemoveBy(ReservedProperties.AssessmentPeriodTypeID);
                layout.Label.Text = "Add Assessment Period to Assessment Period Type";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAssessmentPeriodTypeTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == ReservedProperties.AssessmentPeriodID,
                                        new FieldSetConfiguration()
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Assessment Period or create a new one..."),
                                            Layout = FieldSetLayout.Horizontal,
                                            Items = new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Auto(ReservedProperties.AssessmentPeriodID).WithSize(SizeConfiguration.Anchor95)
                                                }
                                        }
                                       );

                //change save and close to save and new
                layout.TopToolbar.ChangePropertyName(ReservedActions.SaveNewAndContinue, ReservedActions.SaveNewAndNew);
                // After renaming SaveNewAndContinue to SaveNewAndNew, pressing Enter is bound to
                // SaveNewAndNew so the user can add several periods in a row.
                layout.TopToolbar.SetEnter(ReservedActions.SaveNewAndNew);

                //mark the first field to focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODTYPE/EDITFORASSESSMENTPERIODFORM

        public virtual StateConfiguration EditForAssessmentPeriodType
        {
            get
            {
                // Derived from Edit, with an icon-only label. It is the target of the double-click
                // and of the inserted context menu entry in ForAssessmentPeriodTypeForm.
                StateConfiguration stateConfiguration = RunAdjustment(this.Edit);
                stateConfiguration.Command = "EDITFORASSESSMENTPERIODTYPE";
                stateConfiguration.LayoutCommand = "EDITFORASSESSMENTPERIODTYPEFORM";
                stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return stateConfiguration;
            }
        }

        public virtual LayoutConfiguration EditForAssessmentPeriodTypeForm
        {
            get
            {
                // Builds on EditForm, so it keeps the summary line, the quick tips and the renamed
                // tabs. It then drops the type picker and marks the first focusable field with
                // MarkFirstFocusField.
                LayoutConfiguration layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORASSESSMENTPERIODTYPEFORM";

                layout.Items.RemoveBy(ReservedProperties.AssessmentPeriodTypeID);

                //mark the first field to focus
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODTYPE/DELETEFORASSESSMENTPERIODFORM
        public virtual ActionConfiguration DeleteForAssessmentPeriodType
        {
            get
            {
                // Derived from Delete with the label text replaced by "Remove".
                // ForAssessmentPeriodTypeForm points both its toolbar and its context menu at this
                // action by name.
                ActionConfiguration actionConfiguration = RunAdjustment(this.Delete);
                actionConfiguration.Command = "DELETEFORASSESSMENTPERIODTYPE";
                actionConfiguration.Label.Text = "Remove";

                return actionConfiguration;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODS/ASSESSMENTPERIODSFORM

        /// <summary>
        /// The term-scoped mirror of ForAssessmentPeriodTypeForm. It drops the TermTitle column and
        /// routes delete, edit, double-click and new to the ...ForTerm actions. The same ordering
        /// applies: insert the new entry after Edit, then retitle Edit.
        /// </summary>
        public virtual LayoutConfiguration ForTermForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORTERMFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration,
                                      a =>
                                      {
                                          GridConfiguration gridConfiguration = a as GridConfiguration;
                                          gridConfiguration.ColumnSetup.RemoveBy(ReservedProperties.TermTitle);

                                          gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == ReservedActions.Delete,
                                                                                    x =>
                                                                                    {
                                                                                        x.PropertyName = "DeleteForTerm";
                                                                                        x.Title = "Remove";
                                                                                        return x;
                                                                                    }
                                                                                  );
                                          gridConfiguration.DoubleClickPropertyName = "EditForTerm";
                                          gridConfiguration.ContextMenu.InsertAfter(x => x.PropertyName == ReservedActions.Edit,
                                                                                    new ContextMenuConfiguration()
                                                                                    {
                                                                                        PropertyName = "EditForTerm",
                                                                                        Title = "Edit "
                                                                                    }
                                                                                   );

                                          gridConfiguration.ContextMenu.ChangeBy(x => x.PropertyName == ReservedActions.Edit,
                                                                                    x =>
                                                                                    {
                                                                                        x.Title = "Edit Relationship to ";
                                                                                        return x;
                                                                                    }
                                                                                  );

                                          return gridConfiguration;
                                      }
                                     );

                //change new to be NewForTerm
                layout.TopToolbar.ChangePropertyName(ReservedActions.New, "NewForTerm");

                // As in the type-scoped grid, a sort already present on the base layout is kept.
                // AdjustGridSort fills one in only when InitialSort is null.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                //change delete to be DeleteForTerm
                layout.TopToolbar.ChangePropertyName(ReservedActions.Delete, "DeleteForTerm");

                layout.Label = LabelConfiguration.TextOnly("Assessment Periods");

                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy(ReservedActions.Tree);

                //mark the first field to focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODS/NEWFORASSESSMENTPERIODFORM
        [TemplateField]
        public string NewForTermTemplate
        {
            get
            {
                // Referenced by name in NewForTermForm. It shows Title from the __view context
                // inside the header.
                return "<div class='tw-info-header'>Add Assessment Period to Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForTerm
        {
            get
            {
                // Derived from New, with an icon-only label, and opens NewForTermForm.
                // ForTermForm's toolbar New is renamed to this name.
                StateConfiguration stateConfiguration = RunAdjustment(this.New);
                stateConfiguration.Command = "NEWFORTERM";
                stateConfiguration.LayoutCommand = "NEWFORTERMFORM";
                stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return stateConfiguration;
            }
        }

        public virtual LayoutConfiguration NewForTermForm
        {
            get
            {
                // Same construction as NewForAssessmentPeriodTypeForm, except that the TermID
                // picker is removed instead of the type picker and the header template is
                // NewForTermTemplate.
                LayoutConfiguration layout = RunAdjustment(this.NewForm);
                ParameterMap assessmentPeriodTitle = new ParameterMap("AssessmentPeriodTitle", "AssessmentPeriodTitle");

                layout.LayoutCommand = "NEWFORTERMFORM";
                layout.Items.RemoveBy(ReservedProperties.TermID);
                layout.Label.Text = "Add Assessment Period to Term";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTermTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == ReservedProperties.AssessmentPeriodID,
                                        new FieldSetConfiguration()
                                        {
                                            Label = LabelConfiguration.TextOnly("Find an existing Assessment Period or create a new one..."),
                                            Layout = FieldSetLayout.Horizontal,
                                            Items = new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Auto(ReservedProperties.AssessmentPeriodID).WithSize(SizeConfiguration.Anchor95)
                                                }
                                        }
                                       );

                //change save and close to save and new
                layout.TopToolbar.ChangePropertyName(ReservedActions.SaveNewAndContinue, ReservedActions.SaveNewAndNew);
                // Makes Enter trigger SaveNewAndNew, matching the rename on the previous line.
                layout.TopToolbar.SetEnter(ReservedActions.SaveNewAndNew);

                //mark the first field to focus
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODS/EDITFORASSESSMENTPERIODFORM

        public virtual StateConfiguration EditForTerm
        {
            get
            {
                // Derived from Edit. It is the double-click and context menu target in
                // ForTermForm.
                StateConfiguration stateConfiguration = RunAdjustment(this.Edit);
                stateConfiguration.Command = "EDITFORTERM";
                stateConfiguration.LayoutCommand = "EDITFORTERMFORM";
                stateConfiguration.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return stateConfiguration;
            }
        }

        public virtual LayoutConfiguration EditForTermForm
        {
            get
            {
                // Builds on EditForm and removes TermID by name before marking the first focusable
                // field.
                LayoutConfiguration layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORTERMFORM";

                layout.Items.RemoveBy(ReservedProperties.TermID);

                //mark the first field to focus
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region RELATED/ASSESSMENTPERIODS/DELETEFORASSESSMENTPERIODFORM
        public virtual ActionConfiguration DeleteForTerm
        {
            get
            {
                // Derived from Delete with its label set to "Remove". ForTermForm refers to it in
                // the toolbar and the context menu.
                ActionConfiguration actionConfiguration = RunAdjustment(this.Delete);
                actionConfiguration.Command = "DELETEFORTERM";
                actionConfiguration.Label.Text = "Remove";

                return actionConfiguration;
            }
        }
        #endregion
        #endregion
        #endregion

        #region Grid Configuration

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The three ID columns are added with width 0, each next to the title column that
                // displays the same record's value. AdjustGridColumns later widens
                // AssessmentPeriodTypeTitle and PublicMessage.
                FastColumnList columns = new FastColumnList();
                columns.Add("AssessmentPeriodID", 0);
                columns.Add("TermTitle", 120);
                columns.Add("TermID", 0);
                columns.Add("AssessmentPeriodTypeTitle", 120);
                columns.Add("AssessmentPeriodTypeID", 0);
                columns.Add("AssessmentDueDate", 120);
                columns.Add("AssociateDueDate", 120);
                columns.Add("PublicMessage", 120);
                columns.Add("IsFinal", 63);
                columns.Add("ReleaseToParents", 144);
                columns.Add("WeightPercentage", 120);
                columns.Add("ExcludeFromWeighting", 180);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Assessment Periods";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // The grid sorts by term title, ascending.
                return new SortBy() { PropertyName = "TermTitle", Direction = SortDirection.Ascending };
            }
        }
        #endregion

        #region EDIT
        public override string EditFormTitle
        {
            get
            {
                return "Edit Assessment Period";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the same field list as the new form and appends one tab set 400
                // high. The tab set contains the registrations subview, the courses subview (both
                // opened in their FORASSESSMENTPERIOD state) and the tab from GetModifiableTab for
                // AssessmentPeriodID. EditForm retitles the first two tabs by view type.
                List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(this.NewFormFields);
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Belongs to Registrations", typeof(RegistrationJoinAssessmentPeriodView), "FORASSESSMENTPERIOD"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Courses", typeof(CourseJoinAssessmentPeriodView), "FORASSESSMENTPERIOD"),
                        GetModifiableTab(ReservedProperties.AssessmentPeriodID)
                    }
                });

                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from NewFormAdditionalDataFields and appends each audit and title field
                // only if it is missing, so no name appears twice. With the current new-form list,
                // the result is AssessmentPeriodID, Created, CreatedBy, Modified, ModifiedBy,
                // TermTitle and AssessmentPeriodTypeTitle, seven entries in that order.
                string[] additionalDataFields = NewFormAdditionalDataFields;

                List<String> s = additionalDataFields.ToList();
                if (!s.Contains("Created")) s.Add("Created");
                if (!s.Contains("CreatedBy")) s.Add("CreatedBy");
                if (!s.Contains("Modified")) s.Add("Modified");
                if (!s.Contains("ModifiedBy")) s.Add("ModifiedBy");
                if (!s.Contains("TermTitle")) s.Add("TermTitle");
                if (!s.Contains("AssessmentPeriodTypeTitle")) s.Add("AssessmentPeriodTypeTitle");

                additionalDataFields = s.ToArray();

                return additionalDataFields;
            }

        }
        #endregion

        #region NEW

        public override string NewFormTitle
        {
            get
            {
                return "Add Assessment Period";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The same nine fields as OverrideNewFormItems, but with WeightPercentage before
                // ExcludeFromWeighting.
                List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto("TermID"),
                    FieldConfiguration.Auto("AssessmentPeriodTypeID"),
                    FieldConfiguration.Auto("AssessmentDueDate"),
                    FieldConfiguration.Auto("AssociateDueDate"),
                    FieldConfiguration.Auto("PublicMessage"),
                    FieldConfiguration.Auto("IsFinal"),
                    FieldConfiguration.Auto("ReleaseToParents"),
                    FieldConfiguration.Auto("WeightPercentage"),
                    FieldConfiguration.Auto("ExcludeFromWeighting")
                };

                return items;
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The key is the only extra data field for a new record.
                // EditFormAdditionalDataFields extends this array rather than repeating it.
                return new string[] { 
                    "AssessmentPeriodID"
                };
            }
        }

        #endregion

        /// <summary>
        /// Names of the standard actions this view takes off or puts on its toolbars.
        /// </summary>
        public static class ReservedActions
        {
            /// <summary>
            /// These strings must match the toolbar and context menu property names produced by the
            /// base layouts. RemoveBy, ChangeBy and ChangePropertyName above find items only by
            /// exact name.
            /// </summary>
            public const string
                Delete = "Delete",
                Edit = "Edit",
                New = "New",
                Save = "Save",
                SaveAndClose = "SaveAndClose",
                SaveNewAndClose = "SaveNewAndClose",
                SaveNewAndContinue = "SaveNewAndContinue",
                SaveNewAndNew = "SaveNewAndNew",
                Tree = "Tree";
        }

        /// <summary>
        /// Names of the view properties its layouts place or remove.
        /// </summary>
        public static class ReservedProperties
        {
            /// <summary>
            /// Used as PropertyName values in the ChangeBy, RemoveBy and ReplaceBy predicates, so
            /// each must equal the property name written on the matching layout item.
            /// </summary>
            public const string
                AssessmentPeriodID = "AssessmentPeriodID",
                AssessmentPeriodTypeID = "AssessmentPeriodTypeID",
                AssessmentPeriodTypeTitle = "AssessmentPeriodTypeTitle",
                IsFinal = "IsFinal",
                ReleaseToParents = "ReleaseToParents",
                TermID = "TermID",
                TermTitle = "TermTitle";
        }

        /// <summary>
        /// Keys this view reads from a request's parameters.
        /// </summary>
        public static class ReservedParametersKeys
        {
            /// <summary>
            /// AssessmentPeriodID is the parameter key that CopyInto's lambda reads to find the
            /// period to copy from.
            /// </summary>
            public const string
                AssessmentPeriodID = "AssessmentPeriodID",
                ParentID = "ParentID";
        }
    }
}
