/*
 * Declares the admin user interface for records that join a core requirement area to an outside
 * assessment, with the credits and term each join carries. Attributed properties describe the
 * fields, and the configuration properties define commands whose LayoutCommand strings tie each
 * state to a layout of the same name. The mass-add flow runs in a fixed order: MassAdd loads the
 * area through CoreRequirementArea.App.GetFull, MASSADDFORM shows a selectable OutsideCourseView
 * grid bound to OutsideCourses, and DoMassAdd calls AddTo for every ticked row. The Change*
 * methods take a layout built elsewhere, edit it in place and return the same object. Two parallel
 * groups, ForCoreRequirementArea and ForOutsideAssessment, derive grid, new, delete and edit-link
 * variants scoped to one parent record from the base Grid, GridForm, New, NewForm and Delete
 * configurations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Admin = Galsanex.Common.Admin;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This class controls the user interface of the project.  It uses the meta-data defined in the context of the 
	/// view class and extended classes within the application to configure the user interface.
    /// </summary>
    public class CoreRequirementAreaJoinOutsideCourseView : CrudViewBaseSimple<Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse, Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full, Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.App, Galsanex.Platform.Application.Data.tw_CoreRequirementAreaJoinOutsideCourse, System.Guid>
    {
		#region MetaView properties
		
		/// <summary>
		/// Filled by the mass-add subview, which is bound through
		/// WithPropertyName("OutsideCourses"), and read back by DoMassAdd under the same parameter
		/// name; only entries whose Include flag is set are added.
		/// </summary>
		[DataField]
		public System.Collections.Generic.List<Galsanex.Platform.Application.OutsideCourse.Full> OutsideCourses { get; set; }
		
		/// <summary>
		/// Shown in the mass-add form and added to the outside-course form's data fields by
		/// ChangeForOutsideCourseForm, so that its grid column has a value.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Core Requirement Title")]
		public string CoreRequirementTitle { get; set; }
		
		/// <summary>
		/// First picklist in the cascade built by ChangeNewForOutsideCourseForm, which also gives
		/// it focus. Its value filters the join picklist below.
		/// </summary>
		[DataField]
		[PicklistField(PicklistName=typeof(Galsanex.Platform.Application.CoreRequirement.CoreRequirementPickList), Mode=PicklistMode.Autocomplete)]
		[NiceName("Choose a Core Requirement")]
		public System.Guid? CoreRequirementID { get; set; }
		
		/// <summary>
		/// DynamicPropertyName makes this picklist depend on the current CoreRequirementID, so the
		/// choices change with the selected requirement. In the new form this field is cleared
		/// whenever CoreRequirementID becomes "null".
		/// </summary>
		[DataField]
		[PicklistField(PicklistName=typeof(Galsanex.Platform.Application.CoreRequirementJoinsForCoreRequirementPickList), Mode=PicklistMode.Autocomplete, DynamicPropertyName="CoreRequirementID")]
		[NiceName("Choose the Core Requirement Program or Program Group to add the Course to")]
		public System.Guid? CoreRequirementJoinID { get; set; }
		
		/// <summary>
		/// Read-only and computed on each read from the transform object rather than stored.
		/// </summary>
		[DataField]
		[NiceName("Description")]
		public string CoreRequirementJoinDescription { 
		    get
		    {
				// Example: CaptureType "Program" with ProgramTitle "Biology" gives "Program:
				// Biology", and "Program Group" reads ProgramGroupTitle instead.
				var type = GetFromTransformObject<string>("CaptureType");
				
				
				                    if(type == "Program")
				                        return string.Format("Program: {0}", GetFromTransformObject<string>("ProgramTitle"));
				                    else if(type == "Program Group")
				                        return string.Format("Program Group: {0}", GetFromTransformObject<string>("ProgramGroupTitle"));
				
				                    // Any other CaptureType, including a missing one, gives an
				                    // empty description.
				                    return "";
				
		    }
		}
		
		/// <summary>
		/// Used by the description above and requested by the mass-add and outside-course forms.
		/// </summary>
		[DataField]
		[Searchable]
		public string ProgramTitle { get; set; }
		
		[DataField]
		[Searchable]
		public string ProgramGroupTitle { get; set; }
		

		#endregion
		
		#region custom CRUD opperation adjustments
		/// <summary>
		/// Opens MASSADDFORM for one area. The caller's CoreRequirementAreaID is passed to GetFull
		/// as PrimaryKeyID, so the form is filled from the area record.
		/// ChangeForCoreRequirementAreaForm puts this button where NewForCoreRequirementArea used
		/// to be.
		/// </summary>
		public StateConfiguration MassAdd { get { return 
			new StateConfiguration
			{
				Command = "MASSADD",
				LayoutCommand = "MASSADDFORM",
				Label = LabelConfiguration.TextAndIcon("Mass Add", "tw-icon-addnew"), 
				Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.CoreRequirementArea.App), "GetFull"),
				ParameterMapping = new ParameterMap("CoreRequirementAreaID"
					, "PrimaryKeyID")
			}; 
		}}

		/// <summary>
		/// Requires a selection and auto-selects the first row. CausesDataChange marks the action
		/// as one that alters CoreRequirementAreaJoinOutsideCourse data.
		/// </summary>
		public ActionConfiguration DoMassAdd { get { return 
			new ActionConfiguration 
			{
				Command = "DOMASSADD", 
				Label = LabelConfiguration.TextAndIcon("Add Checked", "tw-icon-save"),
				Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
				CausesDataChange = true,
				OperatingOnTypes= new List<Type>{typeof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse) },
				Method = MethodConfiguration.LambdaMethod(p =>
				{
					// The result stays a success even when some adds fail; only its Message is
					// changed, so the caller still sees success.
					ValidationResultCollection result = ValidationResultCollection.Success;
					// Both values come from the posted form. A missing course list comes back as
					// null and the loop below is skipped.
					var items = p.GetValueOr<List<OutsideCourse.Full>>("OutsideCourses", null);
					var coreRequirementAreaID = p.GetValueOr<Guid?>("CoreRequirementAreaID", null);
				
					#region Start of developers code
				
				    // A null or empty list goes straight to returning the untouched success
				    // result.
				    if(items != null && items.Count > 0 )
				    {
				        string entities = "";
				        foreach(var fv in items)
				        {
				            // Each ticked course gets its own AddTo call, so one failure does not
				            // stop the remaining courses from being added.
				            if(fv.Include)
				            {
				                var r = Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.App.AddTo(coreRequirementAreaID.Value, fv.OutsideCourseID);
				                if(!r.WasSuccessful)
				                {
				                  // For each failed add, only the first reported message is kept,
				                  // followed by a <br/>; two failures give two lines.
				                  entities += r.ExceptionsWarningsAndFatals[0].Message + "<br/>";
				                }
				            }
				        }
				          
				        // The summary message is set only when at least one add failed.
				        if(!String.IsNullOrEmpty(entities))
				        {
				            result.Message = "Some outside courses could not be added:<br/>" + entities;
				        }
				    }
				              
				
				    #endregion end of developers code
				
				    return result;
				})
			};
		}}

		/// <summary>
		/// MassAddForm requests the data fields listed here, including the area's program and group
		/// fields and OutsideCourses. IgnoreDirty and the DoMassAdd and Close toolbar items make up
		/// the form's actions.
		/// </summary>
		public LayoutConfiguration MassAddForm { get { 
            // The subview uses OutsideCourseView in its FORCOREREQUIREMENTAREASELECT state with
            // the BAREGRIDFORM layout. Its rows flow back as OutsideCourses for DoMassAdd.
            return new FormConfiguration
            {
                LayoutCommand = "MASSADDFORM",
                 DataFields = new List<string> {   "CoreRequirementAreaID"
					,"CoreRequirementTitle"
					,"Description"
					,"CaptureType"
					,"ProgramTitle"
					,"ProgramGroupTitle"
					,"ProgramID"
					,"ProgramGroupID"
					,"OutsideCourses" },
                UseForceListForSubViewProperties = true,
                IgnoreDirty = true,
                TopToolbar = new List<ToolbarItemConfiguration> {  ToolbarItemConfiguration.Action("DoMassAdd"), ToolbarItemConfiguration.Action("Close") },
                Items = new List<LayoutFieldConfiguration> {


          FieldConfiguration.TemplateField("{{Description}}"),
          SubviewConfiguration.Simple("Find Transfer Courses", typeof(OutsideCourseView), "FORCOREREQUIREMENTAREASELECT", "BAREGRIDFORM").WithPropertyName("OutsideCourses")


                }
            };
		}}

		/// <summary>
		/// Opens OutsideAssessmentView in EDIT mode in a window and needs a selected row.
		/// ChangeForCoreRequirementAreaForm swaps it in for the link that opens OutsideCourseView.
		/// </summary>
		public ViewLinkConfiguration EditForCoreRequirementAreaFormAssessmentView { get { 
			return new ViewLinkConfiguration {
                 ViewName = typeof(Galsanex.Platform.Application.Views.OutsideAssessmentView)
				, Command = "EDIT"
                , Label = LabelConfiguration.TextAndIcon("Edit Outside Course", "tw-icon-edit")
                , Launch = LaunchConfiguration.Window
                , Selection = SelectionConfiguration.RequiredAndEnableOn()
            }; 
		}}

		#region CopyFor support.
		/// <summary>
		/// Edits the given layout in place and returns it. CourseTermTitle is added to the data
		/// fields so that the grid column added at the end has data to show.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeForCoreRequirementAreaForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
		{
		    // displayability
		    layout.DataFields.Add("CourseTermTitle");
		
		    // Explain what this is
		    layout.Items.InsertAt(0,FieldConfiguration.TemplateField("<b>Note:</b> Courses are added to Course Requirement Areas by editing the Course and going to the Core Requirement Areas tab."));
		
		    // change toolbar items
		    Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "NewForCoreRequirementArea", "MassAdd");
		    // Each ChangePropertyName renames one toolbar entry in place, so the button keeps its
		    // position but fires the new property.
		    Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "EditForCoreRequirementAreaForm", "EditForCoreRequirementAreaFormAssessmentView");
		
		    // Adds a "By Term" filter picklist, 100 wide, that sets CourseTermID to any Guid
		    // chosen from the term picklist.
		    layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(Term.TermPickList), "CourseTermID", PrimitiveType.AnyGuid, "By Term", 100));
		
		    // Add column for visibility
		    var grid =  Galsanex.Common.Admin.Views.Extensions.GetFirstGrid(layout.Items);
		    // Only the first grid found in the layout gets the term column.
		    grid.ColumnSetup.Add(GridColumnConfiguration.Simple("CourseTermTitle", 100));
		
		
		    return layout;
		}

		/// <summary>
		/// Requests the requirement, join description, capture type, program and area titles so
		/// that the replaced grid columns below have data.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeForOutsideCourseForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
		{
		    // displayability
		    layout.DataFields.AddRange(new[] { "CoreRequirementTitle", "CoreRequirementJoinDescription", "CaptureType", "ProgramTitle", "ProgramGroupTitle","CoreRequirementAreaTitle" });
		
		
		    // Adds a Close button to the top toolbar.
		    layout.TopToolbar.AddTo(ToolbarItemConfiguration.Action("Close"));
		    // Add column for visibility
		    var grid =  Galsanex.Common.Admin.Views.Extensions.GetFirstGrid(layout.Items);
		
		    // Replaces the grid's columns outright, so the columns from GridColumns are dropped.
		    // The ID column has width 0 and the title "Track".
		    grid.ColumnSetup = new List<GridColumnConfiguration> {
		            GridColumnConfiguration.Simple("CoreRequirementAreaJoinOutsideCourseID",0, "Track"),
		            GridColumnConfiguration.Simple("CoreRequirementTitle",100),
		            GridColumnConfiguration.Simple("CoreRequirementAreaTitle",100,"Area"),
		            GridColumnConfiguration.Simple("CreditsWorth",50),
		            GridColumnConfiguration.Simple("TermAbbreviation",100),
		            GridColumnConfiguration.Simple("TermNumber",50),
		        };

		    return layout;
		}

		/// <summary>
		/// Builds a cascade of picklists: requirement, then requirement join, then area. Each lower
		/// picklist is cleared when the one above it becomes null.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeNewForOutsideCourseForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
		{
		    // special focus
		    layout.FocusPropertyName = "CoreRequirementID";
		    // CoreRequirementID is added to the data fields so the focused picklist has a value to
		    // bind to.
		    layout.DataFields.Add("CoreRequirementID");
		
		    // Display things that are part of a relationship.
		    layout.Items.RemoveBy("OutsideCourseID");
		    // Both relationship fields are removed first, and CoreRequirementAreaID is inserted
		    // again further down at its place in the cascade.
		    layout.Items.RemoveBy("CoreRequirementAreaID");
		
		    // Add in select picklists and map the outputs to param for the relationship
		    layout.Items.InsertAt(2,FieldConfiguration.Auto("CoreRequirementID").WithLabel(LabelConfiguration.TextOnly("Core Requirement Track")));
		    // InsertAfter needs CoreRequirementID to be present already, so the insert at index 2
		    // must run first.
		    layout.Items.InsertAfter("CoreRequirementID", FieldConfiguration.Auto("CoreRequirementJoinID").WithDataAwareness(new DataAwareChangeConfiguration{  PropertyName = "CoreRequirementID", Value = "null", Type=DataAwareChangeTypeEnum.ClearWhenEqual}));
		    // Chained to the join picklist, so clearing the requirement clears the join, and that
		    // in turn clears the area.
		    layout.Items.InsertAfter("CoreRequirementJoinID", FieldConfiguration.Auto("CoreRequirementAreaID").WithDataAwareness(new DataAwareChangeConfiguration{  PropertyName = "CoreRequirementJoinID", Value = "null", Type=DataAwareChangeTypeEnum.ClearWhenEqual}));
		
		    return layout;
		}

		/// <summary>
		/// Removes the items named like the two edit buttons that EditFormFields places at the top
		/// of the edit form.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ChangeEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
		{
			// If this is going to a relationship, then remove the opposite end
			layout.Items.RemoveBy("EditForOutsideCourseForm");
			layout.Items.RemoveBy("EditForCoreRequirementAreaForm");

		    return layout;
		}
		#endregion
		#endregion
		
		#region CRUD Properties
		
	    /// <summary>
	    /// Hidden and disabled key; a new Guid is generated when a record is created.
	    /// NewFormAdditionalDataFields requests it, and the edit form's modifiable fieldset is
	    /// keyed on it.
	    /// </summary>
	    [PrimaryKey]
	    [Admin.Views.NiceName("Core Requirement Area Join Outside Course")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Hidden]
		[Admin.Views.Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.NewId)]
		public virtual System.Guid CoreRequirementAreaJoinOutsideCourseID { get; set; }
		
		
		
		/// <summary>
		/// The foreign key shows the area's Title as CoreRequirementAreaTitle in lists.
		/// </summary>
		[ForeignKey(typeof(CoreRequirementArea), "Title", "CoreRequirementAreaTitle", "Core Requirement Area")]
		[Admin.Views.PicklistField(PicklistName=typeof(Galsanex.Platform.Application.CoreRequirementArea.CoreRequirementAreaPickList), Mode=PicklistMode.Autocomplete)]
		[Admin.Views.NiceName("Core Requirement Area")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[IsRequired]
		public virtual System.Guid CoreRequirementAreaID { get; set; }
		
		/// <summary>
		/// Default grid sort key. The ForCoreRequirementArea grid removes this column because the
		/// parent area is already fixed there.
		/// </summary>
		[Admin.Views.DataField]
		[Admin.Views.Sortable]
		[Admin.Views.Searchable]
		[Admin.Views.NiceName("Core Requirement Area")]
		public string CoreRequirementAreaTitle { get; set; }
		
		
		
		
		/// <summary>
		/// The foreign key shows AssessmentDisplay as OutsideAssessmentTitle.
		/// </summary>
		[ForeignKey(typeof(OutsideAssessment), "AssessmentDisplay", "OutsideAssessmentTitle", "Outside Assessment")]
		[Admin.Views.PicklistField(PicklistName=typeof(Galsanex.Platform.Application.OutsideAssessment.OutsideAssessmentPickList), Mode=PicklistMode.Autocomplete)]
		[Admin.Views.NiceName("Outside Assessment")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[IsRequired]
		public virtual System.Guid OutsideAssessmentID { get; set; }
		
		[Admin.Views.DataField]
		[Admin.Views.Sortable]
		[Admin.Views.Searchable]
		[Admin.Views.NiceName("Outside Assessment")]
		public string OutsideAssessmentTitle { get; set; }
		
		
		
		/// <summary>
		/// Required on both the new and edit forms.
		/// </summary>
		[Admin.Views.NiceName("Credits Worth")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[IsRequired]
		public virtual System.Decimal CreditsWorth { get; set; }
		
		
		
		/// <summary>
		/// At most 25 characters; a new record starts with an empty string.
		/// </summary>
		[Admin.Views.NiceName("Term Abbreviation")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Searchable]
		[StringLength(25)]
		[IsRequired]
		[NewValue("")]
		public virtual string TermAbbreviation { get; set; }
		
		
		
		/// <summary>
		/// Required whole-number term; shown as a grid column and on the new form.
		/// </summary>
		[Admin.Views.NiceName("Term Number")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[IsRequired]
		public virtual int TermNumber { get; set; }
		
		/// <summary>
		/// Set to the current time when a record is created, and shown read-only.
		/// </summary>
		[Admin.Views.NiceName("Created")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable and disabled; requested only on the edit form.
		/// </summary>
		[Admin.Views.NiceName("Created By")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Disabled]
		public virtual System.Guid? CreatedBy { get; set; }
		
		/// <summary>
		/// Set to the current time when a record is created, and shown read-only.
		/// </summary>
		[Admin.Views.NiceName("Modified")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }
		
		/// <summary>
		/// Nullable and disabled, like CreatedBy.
		/// </summary>
		[Admin.Views.NiceName("Modified By")]
		[Admin.Views.Sortable]
		[Admin.Views.DataField]
		[Admin.Views.DoNotEncode]
		[Admin.Views.Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }
		
		
		#endregion

		#region Additional Views

        #region MassView Core Requirement Area	CRUD views	Course MassView - VIEW Core Requirement Area
         #region Core Requirement Area 
		 
		/// <summary>
		/// Starts from the adjusted base Grid state and loads only the joins for one area through
		/// GetByCoreRequirementAreaID. OperatingOnTypeMatchPropertyName links the grid to the
		/// parent's CoreRequirementAreaID.
		/// </summary>
		public virtual StateConfiguration ForCoreRequirementArea { get { 

            var config = RunAdjustment(Grid);
            config.Command = "FORCOREREQUIREMENTAREA";
            config.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
            config.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.App), "GetByCoreRequirementAreaID");
            config.OperatingOnTypeMatchPropertyName = "CoreRequirementAreaID";
            
            var types = config.OperatingOnTypes ?? new List<Type>();
			
			// The Contains checks keep the type list free of duplicates when the getter runs more
			// than once.
			if(!types.Contains(typeof(OutsideCourse)))
                types.Add(typeof(OutsideCourse));
            
            if(!types.Contains(typeof(CoreRequirementArea)))
                types.Add(typeof(CoreRequirementArea));
            
            return config;
		}}
		
        /// <summary>
        /// Derives this form from GridForm, then hides the area column and renames the context menu
        /// and toolbar entries to the area-scoped commands.
        /// </summary>
        public virtual LayoutConfiguration ForCoreRequirementAreaForm { 
			get { 
			
			var layout = RunAdjustment(GridForm);
			layout.LayoutCommand = "FORCOREREQUIREMENTAREAFORM";
			
			
            // Only items that are GridConfiguration are changed; every grid found is edited and
            // returned as the replacement.
            layout.Items.ChangeBy(a=> a as GridConfiguration is GridConfiguration , a=> {
			var grid = a as GridConfiguration ;
			
            grid.ColumnSetup.RemoveBy("CoreRequirementAreaTitle");
			
			
            // The Delete context entry is renamed to the scoped delete, titled "Remove".
            grid.ContextMenu.ChangeBy(x =>x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForCoreRequirementArea"; x.Title="Remove"; return x;});
            grid.DoubleClickPropertyName = "EditForCoreRequirementAreaForm";
            // The new entry is inserted after Edit before Edit is retitled. It carries a different
            // PropertyName, so the retitle on the next line does not touch it.
            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration { PropertyName = "EditForCoreRequirementAreaForm", Title="Edit OutsideCourse"});
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title="Edit Relationship to OutsideCourse"; return x;});
            
            return grid;});
			
			
			// adjust the new, form buttons to the new command form
			Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "New", "NewForCoreRequirementArea");
			
			
			
            // if not already set to specific item, sort by default  ... when trying to Sort By "The thing used in this resource, not the thing defaulted to - reset things that contradict.
            if(layout.InitialSort == null) AdjustGridSort(layout);
            // The button that edits the outside course is placed before the relationship's own
            // Edit button.
            layout.TopToolbar.InsertBefore(x=>x.PropertyName=="Edit",  ToolbarItemConfiguration.Action("EditForCoreRequirementAreaForm"));
            Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "Delete", "DeleteForCoreRequirementArea");
            layout.Label = LabelConfiguration.TextOnly("Using this Core Requirement Area");
            
			
			// Not every layout has a bottom toolbar, so it is checked for null before the Tree
			// item is removed.
			if(layout.BottomToolbar != null)
                layout.BottomToolbar.RemoveBy("Tree");
            
            //special focus
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            
            return layout;
			
			}
		}
		[TemplateField]
		public string NewForCoreRequirementAreaTemplate { get { 
            // The placeholder inside the with-block reads the parent view's Title, so the header
            // names the area being added to.
            return "<div class='tw-info-header'>Add Outside Course to Core Requirement Area <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
        }}
		
		public virtual StateConfiguration NewForCoreRequirementArea { get { 
			var config = RunAdjustment(New);
			config.Command = "NEWFORCOREREQUIREMENTAREA";
			config.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
			// A null text gives an icon-only button.
			config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			
           
            return config;
		}}

        public virtual LayoutConfiguration NewForCoreRequirementAreaForm { 
			get { 
			// Starts from the adjusted base NewForm.
			var layout = RunAdjustment(NewForm);


            // create a binding for that, to allow different format (determined by view)
			var parameterMap = new ParameterMap("OutsideCourseTitle", "OutsideCourseTitle");
			
           	layout.LayoutCommand = "NEWFORCOREREQUIREMENTAREAFORM";
			// The parent area supplies CoreRequirementAreaID, so its field is removed.
			layout.Items.RemoveBy("CoreRequirementAreaID");
			
           	layout.Label.Text = "Add Outside Course to Core Requirement Area";
           	// The header template goes at index 0, above every other field.
           	layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCoreRequirementAreaTemplate"));
            // The OutsideCourseID picker is wrapped in a labelled fieldset at 95 percent anchor
            // width.
            layout.Items.ReplaceBy(x=>x.PropertyName=="OutsideCourseID"
                                                       , new FieldSetConfiguration{Label=LabelConfiguration.TextOnly("Find an existing Outside Course or create a new one..."), 
                                                                                  Layout=FieldSetLayout.Anchor95, 
                                                                                  Items=new List<LayoutFieldConfiguration>{
                                                                  FieldConfiguration.Auto("OutsideCourseID").WithSize(SizeConfiguration.Anchor95)}});
			
            // Allow for the saving and creating of a new one, but stay on this screen, this is so editing relationships to multiple items
            Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
            // Enter triggers SaveNewAndNew, which keeps the form open for adding several joins in
            // a row.
            Galsanex.Common.Admin.Views.Extensions.SetEnter(layout.TopToolbar, "SaveNewAndNew");
           	
			//special focus
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
			
			
			return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForCoreRequirementArea { get { 
			
			// Because Delete is overridden below, this starts with the "Removing..." mask and
			// changes only the command and the label text.
			var config = RunAdjustment(Delete);
			config.Command = "DELETEFORCOREREQUIREMENTAREA";
			config.Label.Text = "Remove";
			
            return config;
		}}
		/// <summary>
		/// Double-clicking a row in the area-scoped grid opens the OutsideCourseView editor in a
		/// window; it needs a selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForCoreRequirementAreaForm { get { 
			return new ViewLinkConfiguration {
                 ViewName = typeof(Galsanex.Platform.Application.Views.OutsideCourseView)
				, Command = "EDIT"
                , Label = LabelConfiguration.TextAndIcon("Edit Outside Course", "tw-icon-edit")
                , Launch = LaunchConfiguration.Window
                , Selection = SelectionConfiguration.RequiredAndEnableOn()
            }; 
		}}
		
		/// <summary>
		/// Opens CoreRequirementAreaView in NEW mode in a window, with a single "*" entry in
		/// IgnoreParameters.
		/// </summary>
		public virtual ViewLinkConfiguration NewOutsideCourseForCoreRequirementArea { get { 
			return new ViewLinkConfiguration {
                 ViewName = typeof(Galsanex.Platform.Application.Views.CoreRequirementAreaView)
				, Command = "NEW"
                , Label = LabelConfiguration.TextAndIcon("Create New Outside Course", "tw-icon-edit")
                , Launch = LaunchConfiguration.Window
				, IgnoreParameters = new List<string>{"*"}
            }; 
		}}
		
		
        #endregion end of Core Requirement Area
		
		
        #endregion
        #region MassView Outside Assessment	CRUD views	Transfer Equivalency From MassView - VIEW Outside Assessment
         #region Outside Assessment 
		 
		/// <summary>
		/// Mirrors ForCoreRequirementArea, but scopes the grid to one outside assessment through
		/// GetByOutsideAssessmentID and OutsideAssessmentID.
		/// </summary>
		public virtual StateConfiguration ForOutsideAssessment { get { 

            var config = RunAdjustment(Grid);
            config.Command = "FOROUTSIDEASSESSMENT";
            config.LayoutCommand = "FOROUTSIDEASSESSMENTFORM";
            config.Method = MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.App), "GetByOutsideAssessmentID");
            config.OperatingOnTypeMatchPropertyName = "OutsideAssessmentID";
            
            var types = config.OperatingOnTypes ?? new List<Type>();
			
			if(!types.Contains(typeof(OutsideCourse)))
                types.Add(typeof(OutsideCourse));
            
            if(!types.Contains(typeof(CoreRequirementArea)))
                types.Add(typeof(CoreRequirementArea));
            
            return config;
		}}
		
        /// <summary>
        /// Mirrors the area form: it hides OutsideAssessmentTitle and renames entries to the
        /// assessment-scoped commands.
        /// </summary>
        public virtual LayoutConfiguration ForOutsideAssessmentForm { 
			get { 
			
			var layout = RunAdjustment(GridForm);
			layout.LayoutCommand = "FOROUTSIDEASSESSMENTFORM";
			
			
            layout.Items.ChangeBy(a=> a as GridConfiguration is GridConfiguration , a=> {
			var grid = a as GridConfiguration ;
			
            grid.ColumnSetup.RemoveBy("OutsideAssessmentTitle");
			
			
            grid.ContextMenu.ChangeBy(x =>x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForOutsideAssessment"; x.Title="Remove"; return x;});
            grid.DoubleClickPropertyName = "EditForOutsideAssessmentForm";
            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",new ContextMenuConfiguration { PropertyName = "EditForOutsideAssessmentForm", Title="Edit OutsideCourse"});
            // Same order as the area form: the inserted edit entry is placed before Edit is
            // retitled, so the retitle leaves it alone.
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title="Edit Relationship to OutsideCourse"; return x;});
            
            return grid;});
			
			
			// adjust the new, form buttons to the new command form
			Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "New", "NewForOutsideAssessment");
			
			
			
            // if not already set to specific item, sort by default  ... when trying to Sort By "The thing used in this resource, not the thing defaulted to - reset things that contradict.
            if(layout.InitialSort == null) AdjustGridSort(layout);
            layout.TopToolbar.InsertBefore(x=>x.PropertyName=="Edit",  ToolbarItemConfiguration.Action("EditForOutsideAssessmentForm"));
            Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "Delete", "DeleteForOutsideAssessment");
            // The label here is the plain grid label, unlike the area form's "Using this Core
            // Requirement Area".
            layout.Label = LabelConfiguration.TextOnly("Core Requirement Area Join Outside Courses");
            
			
			if(layout.BottomToolbar != null)
                layout.BottomToolbar.RemoveBy("Tree");
            
            //special focus
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
            
            return layout;
			
			}
		}
		[TemplateField]
		public string NewForOutsideAssessmentTemplate { get { 
            // Reads the parent's AssessmentDisplay, the same field the foreign key shows as
            // OutsideAssessmentTitle.
            return "<div class='tw-info-header'>Add Outside Course to Core Requirement Area <b>{{#with __view}}{{AssessmentDisplay}}{{/with}}</b></div>";
        }}
		
		public virtual StateConfiguration NewForOutsideAssessment { get { 
			var config = RunAdjustment(New);
			config.Command = "NEWFOROUTSIDEASSESSMENT";
			config.LayoutCommand = "NEWFOROUTSIDEASSESSMENTFORM";
			config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
			
           
            return config;
		}}

        /// <summary>
        /// Mirrors NewForCoreRequirementAreaForm with OutsideAssessmentID removed, because the
        /// parent assessment supplies it.
        /// </summary>
        public virtual LayoutConfiguration NewForOutsideAssessmentForm { 
			get { 
			var layout = RunAdjustment(NewForm);


            // create a binding for that, to allow different format (determined by view)
			var parameterMap = new ParameterMap("CoreRequirementAreaJoinOutsideCourseTitle", "CoreRequirementAreaJoinOutsideCourseTitle");
			
           	layout.LayoutCommand = "NEWFOROUTSIDEASSESSMENTFORM";
			layout.Items.RemoveBy("OutsideAssessmentID");
			
           	layout.Label.Text = "Add Outside Course to Core Requirement Area";
           	layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOutsideAssessmentTemplate"));
            layout.Items.ReplaceBy(x=>x.PropertyName=="CoreRequirementAreaJoinOutsideCourseID"
                                                       , new FieldSetConfiguration{Label=LabelConfiguration.TextOnly("Find an existing Core Requirement Area Join Outside Course or create a new one..."), 
                                                                                  Layout=FieldSetLayout.Anchor95, 
                                                                                  Items=new List<LayoutFieldConfiguration>{
                                                                  FieldConfiguration.Auto("CoreRequirementAreaJoinOutsideCourseID").WithSize(SizeConfiguration.Anchor95)}});
			
            // Allow for the saving and creating of a new one, but stay on this screen, this is so editing relationships to multiple items
            Galsanex.Common.Admin.Views.Extensions.ChangePropertyName(layout.TopToolbar, "SaveNewAndContinue", "SaveNewAndNew");
            // As in the area form, Enter saves the record and starts a fresh new form.
            Galsanex.Common.Admin.Views.Extensions.SetEnter(layout.TopToolbar, "SaveNewAndNew");
           	
			//special focus
            layout.FocusPropertyName = FirstFocusableField(layout.Items);
			
			
			return layout;
			}
		}
		
		public virtual ActionConfiguration DeleteForOutsideAssessment { get { 
			
			// Inherits the "Removing..." mask from the Delete override.
			var config = RunAdjustment(Delete);
			config.Command = "DELETEFOROUTSIDEASSESSMENT";
			config.Label.Text = "Remove";
			
            return config;
		}}
		/// <summary>
		/// Opens CoreRequirementAreaView in EDIT mode in a window and needs a selected row.
		/// </summary>
		public virtual ViewLinkConfiguration EditForOutsideAssessmentForm { get { 
			return new ViewLinkConfiguration {
                 ViewName = typeof(Galsanex.Platform.Application.Views.CoreRequirementAreaView)
				, Command = "EDIT"
                , Label = LabelConfiguration.TextAndIcon("Edit Core Requirement Area", "tw-icon-edit")
                , Launch = LaunchConfiguration.Window
                , Selection = SelectionConfiguration.RequiredAndEnableOn()
            }; 
		}}
		
		/// <summary>
		/// Opens OutsideAssessmentView in NEW mode with the same wildcard IgnoreParameters entry
		/// used by the area link.
		/// </summary>
		public virtual ViewLinkConfiguration NewCoreRequirementAreaForOutsideAssessment { get { 
			return new ViewLinkConfiguration {
                 ViewName = typeof(Galsanex.Platform.Application.Views.OutsideAssessmentView)
				, Command = "NEW"
                , Label = LabelConfiguration.TextAndIcon("Create New Core Requirement Area", "tw-icon-edit")
                , Launch = LaunchConfiguration.Window
				, IgnoreParameters = new List<string>{"*"}
            }; 
		}}
		
		
        #endregion end of Outside Assessment
		
		
        #endregion


		
        #endregion
		#region MetaView CRUD Grid Configurations
		
		/// <summary>
		/// The columns of this resource.  This can be used to adjust the order and size of the columns for 
		/// which are defined in the metadata.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Columns appear in this order; width 0 hides the ID columns while keeping their
				// values. nameof keeps these names in step with the Full type.
				return new FastColumnList
                { 
                      {nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaJoinOutsideCourseID), 0}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaTitle),120}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaID), 0}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.OutsideAssessmentTitle),120}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.OutsideAssessmentID), 0}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CreditsWorth),120}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.TermAbbreviation),120}
                      ,{nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.TermNumber),120}
				};
			}
		}

		public override string GridLabelText
		{
			get
			{
				return "Core Requirement Area Join Outside Courses";
			}
		}
		
		public override SortBy GridInitialSort
		{
			get
			{
				// Ascending by area title. The scoped forms call AdjustGridSort only when a layout
				// has no InitialSort.
				return new SortBy { PropertyName = nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaTitle), Direction = SortDirection.Ascending };
			}
		}
		#endregion

		#region MetaView Edit View configurations
		
		public override string EditFormTitle
		{
			get
			{
				return "Edit  Outside Course to Core Requirement Area ";
			}
		}

        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // The placeholders are filled from OutsideCourseTitle and CoreRequirementAreaTitle
                // on the record being edited.
                return "<div style='padding: 10px;'>Outside Course :&nbsp;&nbsp;<b>{{OutsideCourseTitle}}</b><br/><br/>Core Requirement Area:&nbsp;&nbsp;<b>{{CoreRequirementAreaTitle}}</b></div>";
		    }
		}

		/// <summary>
		/// The fields that should be shown on the edit form, which is configured from the meta-data
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields 
		{
			get 
			{
				// The edit form reuses the new form's fields: OverrideNewFormItems when it is set,
				// otherwise the adjusted NewFormFields.
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// The row of edit buttons, 70 high, is inserted first. The header inserted at 0
				// afterwards pushes it to second place.
				items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration> {
                     FieldConfiguration.Button("EditForOutsideCourseForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                    ,FieldConfiguration.Button("EditForCoreRequirementAreaForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                })); 

				items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				// The fields for both ends of the relationship are removed, so an edit cannot
				// re-point the join.
				items.RemoveBy("OutsideCourseID");
				items.RemoveBy("CoreRequirementAreaID");


                // these are things that were found in other resources that should follow into here ... 
                items.Add(GetModifiableFieldset("CoreRequirementAreaJoinOutsideCourseID"));

        return items;}
		}

		/// <summary>
		/// Some fields may not directly show up on the edit or new form, but should, which are configured
        /// here.  This means they will be requested as parameters to the service.
		/// </summary>
		public override string[] EditFormAdditionalDataFields 
		{
			get 
			{
				// Copies the new form's extras and adds the audit fields and both titles only if
				// they are missing. Starting from the single ID entry, this gives seven names with
				// no duplicates.
				var extras = NewFormAdditionalDataFields;
				var extrasList = extras.ToList();
				
				
				if(!extrasList.Contains("Created")) extrasList.Add("Created");
				if(!extrasList.Contains("CreatedBy")) extrasList.Add("CreatedBy");
				if(!extrasList.Contains("Modified")) extrasList.Add("Modified");
				if(!extrasList.Contains("ModifiedBy")) extrasList.Add("ModifiedBy");
				if(!extrasList.Contains(nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaTitle))) extrasList.Add(nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaTitle));
				if(!extrasList.Contains(nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.OutsideAssessmentTitle))) extrasList.Add(nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.OutsideAssessmentTitle));	extras = extrasList.ToArray();
			
				return extras;
			}
		}

		#endregion
		
		#region MetaView New Form Configurations

		public override string NewFormTitle
		{
			get
			{
				return "Add  Outside Course to Core Requirement Area ";
			}
		}

		/// <summary>
		/// The fields that should be shown on the new form, which is configured from the meta-data
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields 
		{
			get 
			{
				// A fresh list is built on every read, so callers such as EditFormFields can
				// change it freely.
				var fields = new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("CoreRequirementAreaID"),
                    FieldConfiguration.Auto("OutsideAssessmentID"),
                    FieldConfiguration.Auto("CreditsWorth"),
                    FieldConfiguration.Auto("TermAbbreviation"),
                    FieldConfiguration.Auto("TermNumber")
                };


				return fields;
			}
		}

		/// <summary>
		/// Some fields may not directly show up on the edit or new form, but should, which are configured
        /// here.  This means they will be requested as parameters to the service.
		/// </summary>
		public override string[] NewFormAdditionalDataFields 
		{
			get 
			{
				// Requests the primary key even though it has no visible field.
				return new string[] 
				{
                    nameof(Galsanex.Platform.Application.CoreRequirementAreaJoinOutsideCourse.Full.CoreRequirementAreaJoinOutsideCourseID)
				};
			}
		}
		#endregion
		#region MetaView Confirmation Messages

		public override LabelConfiguration DeleteLabel
		{
			get 
			{ 
                // Delete and both scoped deletes are labelled "Remove" with the remove icon.
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
			} 
		}

		public override ActionConfiguration Delete 
		{ 
			get 
			{ 
				// Takes the base action and sets a "Removing..." mask on it. The scoped deletes
				// start from this override through RunAdjustment(Delete).
				var actionConfiguration = base.Delete; 
                actionConfiguration.Mask = "Removing...";
                 return actionConfiguration;
			}
		}
		#endregion
    }
}
