/*
 * Configures the admin create, edit and list screens for core requirement tracks through overrides
 * of CrudViewBaseSimple and the attributed properties below. Those properties mark the key,
 * required, searchable and read-only fields and set the values a new record starts with. The edit
 * form reuses the new-form field list and appends a tab strip holding the programs subview and a
 * modifiable tab. The key and audit values travel as extra data fields rather than editable
 * inputs. The grid gets a collapsible help panel on top and an active-status filter beside the
 * search box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments bind the view to the CoreRequirement data types and the
	/// tw_CoreRequirement record, keyed by Guid.
	/// </summary>
	public class CoreRequirementView : CrudViewBaseSimple<CoreRequirement, CoreRequirement.Full, CoreRequirement.App, tw_CoreRequirement, Guid>
	{
		/// <summary>
		/// Ignores the incoming column list and returns a fixed set of three. The key column is
		/// given width 0, and Title and DisplayTitle get 200 each.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns (List<GridColumnConfiguration> Columns)
		{
			return new List<GridColumnConfiguration> { 
				GridColumnConfiguration.Simple (nameof (CoreRequirement.Full.CoreRequirementID), 0), 
				GridColumnConfiguration.Simple (nameof (CoreRequirement.Full.Title), 200), 
				GridColumnConfiguration.Simple (nameof (CoreRequirement.Full.DisplayTitle), 200)
			 };
		}
		/// <summary>
		/// Uses nameof so that renaming the property keeps the sort name in step. GridInitialSort
		/// further down separately names Order as its sort property.
		/// </summary>
		public override string GridInitialSortProperty {
			get {
				return nameof (CoreRequirement.Title);
			}
		}
		public override LayoutConfiguration GridForm {
			get {
				// Starts from the base grid layout and inserts the help block at index 0, so it
				// sits before the items the base already placed. The button's data-target must
				// match the id of the following div, or the toggle opens nothing.
				LayoutConfiguration result = base.GridForm;
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("<button class='btn btn-bold btn-warning btn-white'data-target=#dodonorprofilemergehelp data-toggle=collapse style=margin-bottom:10px><span class='icon-question-circle orange'></span> Instructions and Help [+/-] <span class=icon-caret-down></span></button><div class='alert alert-info collapse tw-assessment-note'id=dodonorprofilemergehelp style='height:auto;margin:0 0 15px 15px;font-style:normal;float:left'><span class=text-danger>Important:</span> This tool is designed to allow you to create 'qualification tracks' for what are commonly known as 'Core Curriculum,' 'Core Requirements,' or 'Graduation Requirements.' In short, these tracks are the set of common courses required of all students to become eligible for either graduation, admittance into a state university, earning a degree/certification, or any other qualification track that you define. You may create as many of these core requirements qualification tracks as you like. For example, you may have one track for your own internal graduation requirements called 'Graduation Requirements' and another one defined by the state to meet eligibility requirements for admittance into a state university called 'State University Admission Requirements' and yet another one to attain a specialized ceritifation such as 'STEM Certification.' Follow the steps listed below to create a core requirement qualification track:<ol><li style=margin-bottom:5px><strong>Step 1: Create a New 'Core Requirements' Track</strong><ul><li>Click the 'New' button to add a new 'Core Requirements' track. Once you create a new track, you may add the requirements to complete that track by editing the track itself. You may create as many of these tracks as you like. Each track will have it's own set of requirements.</ul><li style=margin-bottom:5px><strong>Step 2: 'Per Program' vs 'Per Program Group' requirements</strong><ul><li>Now, before proceeding, ask yourself if the requirements for the track are going to be met:<ul><li><em>per program</em> (e.g., 9th grade and 10th grade have distinct and specific requirements that students must meet while in each respective program)<li>or <em>per program group</em> (e.g., high school requirements that a student must earn at some point while they are in high school, the specific year they meet the requirement isn't absolutely essential) or<li>both, some requirements MUST be met during a specific program year while others may be met at any point during the program group (e.g., high school) years.</ul>Once you know the answer, click the 'New' button in the tab titled 'Programs and Program Groups' from within the 'Core Requirements' track you are working on. If a set of requirements must be met during a specific program year, then add that program. If a set of requirements may be met at any point during the program group years, then add the program group instead.</ul><li style=margin-bottom:5px><strong>Step 3: Add Core Requirement 'Areas'</strong><ul><li>The requirements for each track may be broken down into distinct 'areas.' For example, there may be distinct requirements for math, science, language arts, etc. Please note, if you are interested in creating requirements by department, this tool will not automatically generate core requirement areas from your departments so if you want to create requirements per department, you will need to re-create your departments as areas here. Moreover, these 'areas' can be defined however you like or need. For example, you may create an area titled 'Ideals and Values' with eligible courses for meeting the requirements of this area coming from various departments including arts, humanities, history, etc. In short, areas may consist of any set of courses from any number of departments.<li>You may decide if students must (A) complete every course in that area in order to meet the requirements, in which case each course in the area would be required, OR (B) if students must simply complete a certain number of credits from courses you specify in the area to meet the requirements (i.e., all courses in the area are not required, but a student must take enough of the courses in the area to attain the specified number of credits for the area). Regardless of the method you choose (A or B), you must specify the number of credits required for each area when you create a new area.<li>Each program or program group you added in 'Step 2' above must have its own distinct areas. Thus, if you plan on creating requirements for each program year and each year has its own 'math' requirements, then you must create one 'math' area per program year. If you plan on creating requirements per program group, you need only create the area once and add to it any courses that are eligibile for meeting the requirements of that area (again, the year the course is completed isn't relevant with this approach so you may add courses from the 9th and 12th grades together in the same area).</ul><li style=margin-bottom:5px><strong>Step 4: Add Courses to Core Requirement Areas</strong><ul><li>Once you have created the 'Areas,' you may add both course templates and courses to that area. Go into each area you created and specify the course templates that qualify. This will help greatly in subsequent years because any courses generated from these templates in the forthcoming years (during the re-enrollment process) will automatically be added to your core requirements each year. If this is your first year using core requirements (or if you are creating these for past years), then you must also add to each area the courses that have already been generated for this or previous years.</ul></ol></div>")); 
				result.Label = LabelConfiguration.TextOnly ("Core Requirements Tracks");
				return result;
			}
		}
		public override LayoutConfiguration AdjustEditForm (LayoutConfiguration layout)
		{
			// The {{Title}} placeholder is left in the text as a template token. The tab bound to
			// CoreRequirementJoinView, which EditFormFields adds as 'Using this Core Requirement',
			// is renamed here.
			layout.Label = LabelConfiguration.TextOnly ("Edit 'Core Requirements' Track: {{Title}}");
			Galsanex.Common.Admin.Views.Extensions.ChangeTabTitle (layout.Items, typeof (CoreRequirementJoinView), "Programs and Program Groups");
			return layout;
		}
		public override LayoutConfiguration AdjustNewForm (LayoutConfiguration layout)
		{
			// A new track has no record yet, so this label carries no placeholder.
			layout.Label = LabelConfiguration.TextOnly ("Add New 'Core Requirements' Track");
			return layout;
		}
		/// <summary>
		/// New records start with an empty Guid. The key is hidden and disabled, so it reaches the
		/// form only through NewFormAdditionalDataFields.
		/// </summary>
		[PrimaryKey] [NewValue (NewValue.SpecialValue.Empty)] [IsRequired] [NiceName ("Core Requirement")] [Sortable] [DataField] [DoNotEncode] [Hidden] [Disabled]
		public virtual Guid CoreRequirementID { get; set; }
		/// <summary>
		/// Title and DisplayTitle are both required, capped at 100 characters, searchable and start
		/// as empty strings.
		/// </summary>
		[IsRequired] [NiceName ("Title")] [Sortable] [DataField] [DoNotEncode] [Searchable] [StringLength (100)] [NewValue("")]
		public virtual string Title { get; set; }
		[IsRequired] [NiceName ("Display Title")] [Sortable] [DataField] [DoNotEncode] [Searchable] [StringLength (100)] [NewValue("")]
		public virtual string DisplayTitle { get; set; }
		/// <summary>
		/// Order is required and is the property GridInitialSort sorts by, ascending.
		/// </summary>
		[IsRequired] [NiceName ("Order")] [Sortable] [DataField] [DoNotEncode] [Searchable]
		public virtual int Order { get; set; }
		/// <summary>
		/// New tracks start active. BoolDisplay supplies the markup for true and false and the text
		/// shown when the value is unknown.
		/// </summary>
		[IsRequired] [NiceName ("Active")] [Sortable] [DataField] [DoNotEncode] [BoolDisplay ("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }
		/// <summary>
		/// Created and Modified are both seeded with the creation date on a new record and are
		/// disabled, so users cannot edit them. CreatedBy and ModifiedBy are nullable and have no
		/// new-record value.
		/// </summary>
		[IsRequired] [NiceName ("Created")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		[NewValue (NewValue.SpecialValue.CreatedDate)]
		public virtual DateTime Created { get; set; }
		[NiceName ("Created By")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		public virtual Guid? CreatedBy { get; set; }
		[IsRequired] [NiceName ("Modified")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		[NewValue (NewValue.SpecialValue.CreatedDate)]
		public virtual DateTime Modified { get; set; }
		[NiceName ("Modified By")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		/// <summary>
		/// Five columns: the key column gets width 0 and Active a narrow 54.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { var cc = new FastColumnList { { "Title", 240 }, { "CoreRequirementID", 0 }, { "DisplayTitle", 120 }, { "Order", 120 }, { "Active", 54 }}; return cc; } }
		public override string GridLabelText { get { return "Core Requirements"; } }
		public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; } }
		/// <summary>
		/// Takes the base toolbar and places a checkbox picklist filter on the Active property
		/// directly after the item whose type is SearchBox.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var toolbar = base.GridTopToolbar();
			var i1 = ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Checkbox, "By Active Status", 120, true, false, false, true, "true");
			toolbar.InsertAfter(t => t.Type == ToolbarItemType.SearchBox, i1);
			return toolbar;
		}
		/// <summary>
		/// Lists CoreRequirementJoin as an additional type that saves of this view operate on.
		/// </summary>
		public override List<Type> AdditionalSaveOperatingOnTypes { get { var ot = new List<Type> { typeof (CoreRequirementJoin) }; return ot; } }
		public override string EditFormTitle { get { return "Edit Core Requirement: {{Title}}"; } }
		public override List<LayoutFieldConfiguration> EditFormFields {
			get
			{
				// A non-null OverrideNewFormItems replaces the adjusted new-form list. Either way
				// the edit form begins with the same fields as the new form.
				var f = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);
				// Appends one tab container (95% anchored width, 400 high). It holds the join
				// subview, scoped by the FORCOREREQUIREMENT key, and a modifiable tab keyed on
				// CoreRequirementID.
				f.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
				{
					SubviewConfiguration.SimpleAsFit("Using this Core Requirement", typeof(CoreRequirementJoinView), "FORCOREREQUIREMENT"),
					GetModifiableTab(nameof(CoreRequirement.Full.CoreRequirementID))
				}});
				return f;
			}
		}
		/// <summary>
		/// Copies the new-form data fields and adds each audit field only if it is absent, so no
		/// name appears twice. For example, ["CoreRequirementID"] becomes [CoreRequirementID,
		/// Created, CreatedBy, Modified, ModifiedBy].
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get { var f = NewFormAdditionalDataFields.ToList(); if (!f.Contains(nameof (CoreRequirement.Full.Created))) f.Add(nameof (CoreRequirement.Full.Created)); if (!f.Contains(nameof (CoreRequirement.Full.CreatedBy))) f.Add(nameof (CoreRequirement.Full.CreatedBy)); if (!f.Contains(nameof (CoreRequirement.Full.Modified))) f.Add(nameof (CoreRequirement.Full.Modified)); if (!f.Contains(nameof (CoreRequirement.Full.ModifiedBy))) f.Add(nameof (CoreRequirement.Full.ModifiedBy)); return f.ToArray();; } }
		public override string NewFormTitle { get { return "Add Core Requirement"; } }
		public override List<LayoutFieldConfiguration> NewFormFields 
		{ 
			get{ 
				// These four are the only editable inputs on both forms, in this order. The key
				// and audit values are carried as data fields instead.
				return new List<LayoutFieldConfiguration> { 
					FieldConfiguration.Auto(nameof (CoreRequirement.Full.Title)),
					FieldConfiguration.Auto(nameof (CoreRequirement.Full.DisplayTitle)),
					FieldConfiguration.Auto(nameof (CoreRequirement.Full.Order)),
					FieldConfiguration.Auto(nameof (CoreRequirement.Full.Active))
				};
			}
		}
        /// <summary>
        /// Only the key rides along on the new form; the edit form adds the audit fields to this
        /// list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { nameof (CoreRequirement.Full.CoreRequirementID) }; } }
    }
}
