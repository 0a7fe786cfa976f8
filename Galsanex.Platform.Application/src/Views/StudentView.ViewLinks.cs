/*
 * Declares, as properties on the student view, the configuration objects its view framework reads:
 * a quick-view template form, links that open related views (person, health info, admission,
 * email, quick add), two export maps, and overrides that shape the student grid and the edit form.
 * The view links written as object initializers build a new object on each get, so a caller can
 * change what it receives without affecting later results, and EditPersonForForm relies on this.
 * The grid toolbar uses strings that match several of these property names, so renaming such a
 * property also means updating those strings.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.SchoolMessenger;
using Galsanex.Platform.Application.Views.Emailing.Students;

namespace Galsanex.Platform.Application.Views
{
    public partial class StudentView : CrudViewBaseSimple<Student, Student.Full, Student.App, tw_Student, Guid>
    {
		/// <summary>
		/// Quick view form with a Close action and a single template field. DataFields lists the
		/// values the template reads, plus StudentID, which the template never shows. Guardians is
		/// a collection whose items supply their own PersonTitle and contact titles inside the each
		/// block. The paired if/unless on Active prints exactly one of "(Active)" or "(Inactive)",
		/// and the whole ID line is skipped when StudentIdentification is empty.
		/// </summary>
		public LayoutConfiguration QuickViewForm { get {
			return new FormConfiguration {
				LayoutCommand = "QUICKVIEWFORM",
				DataFields = new List<string> { "StudentID", "PersonTitle", "StudentIdentification", "DefaultAddressTitle", "DefaultEmailAddressTitle", "DefaultPhoneNumberTitle", "Guardians", "CurrentProgram", "Active" },
				TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
				Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField(@"
							
							<h2>{{PersonTitle}}</h2>

							{{#notEmpty StudentIdentification}}
							Student ID: {{StudentIdentification}} {{#if Active}}(Active){{/if}}{{#unless Active}}(Inactive){{/unless}}
							{{/notEmpty}}

							<p>Program:  {{CurrentProgram}}</p>					

							<p>{{DefaultAddressTitle}}</p>
							<p>{{DefaultPhoneNumberTitle}}</p>
							<p>{{DefaultEmailAddressTitle}}</p>

							<div style=""padding-left: 20px"">
							{{#each Guardians}}
								<h3>{{PersonTitle}}</h3>
					
								<p>{{DefaultAddressTitle}}</p>
								<p>{{DefaultPhoneNumberTitle}}</p>
								<p>{{DefaultEmailAddressTitle}}</p>								
							{{/each}}
							</div>
						") }
			};
		} }

		/// <summary>
		/// Opens HealthInfoView in a window with its EDITFORPERSON command and needs a selected
		/// row.
		/// </summary>
		public ViewLinkConfiguration EditHealthInfo { get { return new ViewLinkConfiguration {
			ViewName = typeof(HealthInfoView),
			Command = "EDITFORPERSON",
			Launch = LaunchConfiguration.Window,
			Label = LabelConfiguration.TextAndIcon("Edit Health Information", "tw-icon-editperson"),
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};
		} }

		public ViewLinkConfiguration EditPerson { get { return new ViewLinkConfiguration {
			ViewName = typeof(PersonView.NiceView),
			Command = "EDIT",
			Launch = LaunchConfiguration.Window,
			Label = LabelConfiguration.TextAndIcon("Edit Person Information", "tw-icon-editperson"),
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};
		} }

		public ViewLinkConfiguration EditPersonForForm { get { 
				var edit = EditPerson;
				// EditPerson returns a fresh object, so replacing Selection here affects only this
				// copy; the EditPerson link keeps RequiredAndEnableOn, while this one is required
				// and auto-selects the first row.
				edit.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
				return edit;
		} }

		/// <summary>
		/// Sets no Launch, unlike the other links here, which open in a window.
		/// </summary>
		public ViewLinkConfiguration PersonQuickView { get { return new ViewLinkConfiguration {
			ViewName = typeof(PersonView),
			Command = "QUICKVIEW",
			Selection = SelectionConfiguration.RequiredAndEnableOn(),			
			Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view")
		};
		} }

		/// <summary>
		/// The only link here with no Selection setting; it opens QuickAdd with the NEW command.
		/// </summary>
		public ViewLinkConfiguration StudentQuickAdd { get { return new ViewLinkConfiguration {
			ViewName = typeof(StudentView.QuickAdd),
			Command = "NEW",			
			Label = LabelConfiguration.TextAndIcon("Quick Add New Student", "tw-icon-quick-add"),
			Launch = LaunchConfiguration.Window			
		};
		} }

		/// <summary>
		/// The three admission links all target AdmissionView with different commands
		/// (CHANGESTATUS, NEWFORSTUDENT, READMIT). They use raw HTML button labels with a fixed
		/// 28px top margin and require a selection through IsRequired rather than
		/// RequiredAndEnableOn.
		/// </summary>
		public ViewLinkConfiguration MatriculationStatus { get { return new ViewLinkConfiguration {
			ViewName = typeof(AdmissionView),
			Command = "CHANGESTATUS",
			Label = LabelConfiguration.Html("<span class=\"btn btn-success\" style=\"margin-top:28px;\">Change Matriculation Status</span>"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.IsRequired()
		};
		} }

		public ViewLinkConfiguration Admit { get { return new ViewLinkConfiguration {
			ViewName = typeof(AdmissionView),
			Command = "NEWFORSTUDENT",
			Label = LabelConfiguration.Html("<span class=\"btn btn-success\" style=\"margin-top:28px;\">Admit Student</span>"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.IsRequired()
        };
		} }

		public ViewLinkConfiguration Readmit { get { return new ViewLinkConfiguration {
			ViewName = typeof(AdmissionView),
			Command = "READMIT",
			Launch = LaunchConfiguration.Window,
			Label = LabelConfiguration.Html("<span class=\"btn btn-success\" style=\"margin-top:28px;\">Re-Admit Student</span>"),
			Selection = SelectionConfiguration.IsRequired()
        };
		} }

		/// <summary>
		/// Builds the export link through ExportMapView.CreateFor, keyed by StudentID. The list
		/// offers five datasources, and a separate StudentStandardQuery instance is passed as the
		/// last argument, distinct from the one inside the list.
		/// </summary>
		public ViewLinkConfiguration ExportStudents { get { 
				return ExportMapView.CreateFor("ExportStudents", 
					"StudentID", 
					LabelConfiguration.TextAndIcon("Export Students", "tw-icon-export"),
					"ExportStudents", 
					new List<IGalsanexDatasource> {
						new StudentStandardQuery(),
						new SchoolMessengerStudentsDatasource(),
						new SchoolMessengerGuardiansDatasource(),
						new SchoolMessengerRelationshipsDatasource(),
						new SchoolMessengerEmployeeDatasource()
					},
					new StudentStandardQuery());
		} }

		/// <summary>
		/// Same pattern as ExportStudents, but keyed by HealthVaccinationJoinHealthInfoID and
		/// offering the vaccination-check datasource alone.
		/// </summary>
		public ViewLinkConfiguration ExportStudentVaccinationCheck
		{
			get
			{
				return ExportMapView.CreateFor("ExportStudentVaccinationCheck",
					"HealthVaccinationJoinHealthInfoID",
					LabelConfiguration.TextAndIcon("Export Vaccination Check", "tw-icon-export"),
					"ExportStudentVaccinationCheck",
					new List<IGalsanexDatasource> {
						new StudentVaccinationCheckDatasource()
					},
					new StudentVaccinationCheckDatasource());
			}
		}

		/// <summary>
		/// The two email links are the only ones here that use RequiredAndEnableOnWithMulti; the
		/// grid toolbar groups them under one Email button.
		/// </summary>
		public ViewLinkConfiguration GuardianSendEmailView { get {
			return new ViewLinkConfiguration {
				Command = "MAIN",
				ViewName = typeof(GuardianSendEmailView),
				Label = LabelConfiguration.TextAndIcon("Email Parents", "tw-icon-sendnewemail"),				
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
        };
		} }

		public ViewLinkConfiguration StudentSendEmailView { get {
			return new ViewLinkConfiguration {
				Command = "MAIN",
				ViewName = typeof(StudentSendEmailView),
				Label = LabelConfiguration.TextAndIcon("Email Students", "tw-icon-sendnewemail-alternate"),			
				Launch = LaunchConfiguration.Window,
				Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
        };
		} }

		/// <summary>
		/// Header template for the edit form, with PersonTitle filling the placeholder.
		/// </summary>
		[TemplateField]
		public string EditTemplate { get { return @"<div style=""height:50px;font-size:1.1em"">Student Record for {{PersonTitle}}</div>"; } }


		/// <summary>
		/// The grid's data method is named by a string, so renaming SearchFull on Student.App would
		/// not be caught at compile time.
		/// </summary>
		public override MethodConfiguration GridMethodConfiguration { get {
			return MethodConfiguration.MethodInvoke(typeof(Student.App), "SearchFull");
		} }

		/// <summary>
		/// Both branches widen PersonTitle to 240 and insert CurrentProgramTitle, 150 wide,
		/// directly after it.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			// Only a setting value of exactly true leaves out the GovernmentIdentification column;
			// any other result takes the else branch, which inserts that column after
			// StudentIdentification.
			if (ClientSettings.ObfuscateStudentGovernmentIDs.GetValue() == true)
			{
				return Columns
						.ChangeWidth("PersonTitle", 240)
						.InsertAfter(x => x.PropertyName == "PersonTitle", GridColumnConfiguration.Simple("CurrentProgramTitle", 150))
						;
			}
			else
			{
				return Columns
						.ChangeWidth("PersonTitle", 240)
						.InsertAfter(x => x.PropertyName == "PersonTitle", GridColumnConfiguration.Simple("CurrentProgramTitle", 150))
						.InsertAfter(x => x.PropertyName == "StudentIdentification", GridColumnConfiguration.Simple("GovernmentIdentification", 150))
						;
			}
		}

		/// <summary>
		/// Adds fields to the loaded data so the grid has them. ApplicationRoleTypeTitle feeds the
		/// column added below, and PersonTitle drives the initial sort.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) {			

			layout.DataFields.Add("SearchName");
			layout.DataFields.Add("PersonTitle");
			layout.DataFields.Add("ApplicationRoleTypeTitle");
			var superTermID = ClientSettings.CurrentSuperTerm.GetValue();
			var superTermKey = superTermID == null ? null : superTermID.Value.ToString();

			// Replaces any toolbar the base layout had. The help button and the Delete relabel
			// below must run after this assignment, or the assignment would discard the help
			// button and the relabel would act on the old list.
			layout.TopToolbar = new List<ToolbarItemConfiguration> {
				ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("New", "tw-icon-addnew"), "New", "StudentQuickAdd"),
				ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"), "Edit", "EditPerson"),
				ToolbarItemConfiguration.Action("PersonQuickView"),
				ToolbarItemConfiguration.Action("Delete"),
				ToolbarItemConfiguration.Action("AttachMetaDataGroup"),
				ToolbarItemConfiguration.Action("ExportStudents"),
				ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Email", "tw-icon-sendnewemail"), "GuardianSendEmailView", "StudentSendEmailView"),
				ToolbarItemConfiguration.Search,
				ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, true, true),
				ToolbarItemConfiguration.Picklist(typeof(StudentApplicationRoleTypePicklist), "ApplicationRoleTypeID", PrimitiveType.String, "By Student Type", 140, true, true, false, true),
				ToolbarItemConfiguration.Picklist(typeof(MatriculationStatus.MatriculationStatusPickList), "MatriculationStatusID", PrimitiveType.String, "By Matriculation Status Today", 120, false, true, true, true),
				ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query", "tw-icon-query"), SystemFilter.ConstructName(typeof(Student.SystemFilters).GetMethod("EnrollmentDeepSearch"))),
				ToolbarItemConfiguration.SystemFilters(new Student().GetSystemClassId()),
				ToolbarItemConfiguration.Filters(typeof(Student))
			};

			// The help button is added only when a help feature ID exists for this view's
			// GRIDFORM; a null ID leaves the toolbar without it.
			var helpFeatureID = GetHelpFeatureID(GetType(), "GRIDFORM");
			if (helpFeatureID != null)
			{
				layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", helpFeatureID)));
			}

			// GetFirstGrid can return null for a layout without a grid, and then the extra column
			// and the Quick View context-menu entry are skipped.
			var grid = layout.Items.GetFirstGrid();
			if (grid != null)
			{
				grid.ColumnSetup.Add(GridColumnConfiguration.Simple("ApplicationRoleTypeTitle", 200));
				grid.ContextMenu.Add(new ContextMenuConfiguration { PropertyName = "PersonQuickView", Title = "Quick View", IconClass = "tw-icon-quick-view" });
			}
			layout.InitialSort = new SortBy { PropertyName = "PersonTitle", Direction = SortDirection.Ascending };

			// Changes only the label of the Delete action already placed in the toolbar list
			// above, making clear that the student record is removed but not the person.
			layout.TopToolbar.ChangeBy("Delete", x => x.WithLabel(LabelConfiguration.TextAndIcon("Remove Student Record<br />(Not Person)", "tw-icon-delete")));

			// Page size comes from the client setting RecordsPerPageStudentTable, read each time
			// the grid form is built.
			layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageStudentTable.GetValue()) };

			return layout;
		}

		/// <summary>
		/// Reuses the base Edit state and replaces only its label.
		/// </summary>
		public override StateConfiguration Edit
		{
			get
			{
				var edit = base.Edit;
				edit.Label = LabelConfiguration.TextAndIcon("Edit Student", "tw-icon-edit");
				return edit;
			}
		}

		/// <summary>
		/// Like the grid method, GetFull is named by a string and must stay in step with
		/// Student.App.
		/// </summary>
		public override MethodConfiguration EditMethodConfiguration { get {
			return MethodConfiguration.MethodInvoke(typeof(Student.App), "GetFull");
		} }

	}
}
