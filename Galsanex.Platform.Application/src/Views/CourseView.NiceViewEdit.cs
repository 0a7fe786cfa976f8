/*
 * Defines the course edit layouts that NiceView exposes: a tabbed edit form, an associate variant
 * built on top of it, and a standalone description editor. It also defines an edit state whose
 * security is cleared. EditForAssociateForm starts from EditForm, so it keeps that form's toolbars
 * and added data field, then sets its own layout command and replaces the items with a header and
 * its own tabs. Both tab sets add a Gradebook tab that depends on the PortalTeacherGradebookActive
 * client setting.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
	{
	public partial class CourseView : CrudViewBaseSimple<Course,Course.Full,Course.App,tw_Course,Guid>
		{
		public partial class NiceView : CourseView
			{
			/// <summary>This describes the edit form specifically for associate users.</summary>
			public new LayoutConfiguration EditForAssociateForm
				{
				get
					{
					// EditForm is virtual, so this reads the override below unless a subclass
					// replaces it. Its Close-only toolbar, its cleared bottom toolbar and the
					// added TeacherID data field carry over, while Items is replaced at the end.
					var a = EditForm;
					// When customizing the layout, you MUST change the layout command name (else none of the other dynamic layouts will be visible)
					a.LayoutCommand = "EDITFORASSOCIATEFORM";
					List<LayoutFieldConfiguration> tabs;
					var fields = new List<LayoutFieldConfiguration>();
					fields.Add(SubviewConfiguration.SimpleAsFit("Students", typeof(StudentView.NiceView), "FORCOURSEFORASSOCIATE"));
					fields.Add(SubviewConfiguration.SimpleAsFit("Description", typeof(CourseView.NiceView), "SHOWDESCRIPTIONFORASSOCIATE"));
					fields.Add(SubviewConfiguration.SimpleAsFit("Write Reports", typeof(StudentAssessmentView), "WRITEREPORTSFORASSOCIATE", "WRITEREPORTSFORASSOCIATEFORM"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("386523FC-57B0-43FF-A041-9223F10F5BA5"), null, "Upload Report Documents", typeof(DocumentView), "UploadReportDocumentsTeacherPortal"));
					fields.Add(SubviewConfiguration.SimpleAsFit("Preview Reports", typeof(StudentAssessmentView), "COURSEASSESSMENTSREADONLY", "COURSEASSESSMENTSREADONLYFORMNOBACK"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("69C26A07-425D-49F0-B1D0-45604C967479"), null, "Emails and Drafts", typeof(EmailView), "FORCOURSEFORPORTAL"));
					fields.Add(SubviewConfiguration.SimpleAsFit("Student Reflection", typeof(FeedbackCourseReceiverPortalView), "MAIN", "MAINFORM"));
					tabs = fields;
					// The setting is read once, here, while the layout is built, so the Gradebook
					// tab is either in the list or left out. EditForm instead passes the check as
					// a predicate.
					if (ClientSettingBase<bool,ClientSettings.PortalTeacherGradebookActive>.GetValue())
						tabs.Add(SubviewConfiguration.Simple("Gradebook", typeof(GradingView), "MAIN"));
					// The course header template sits above one tab container that holds every tab
					// gathered above.
					a.Items = new List<LayoutFieldConfiguration>{FieldConfiguration.TemplateField("CourseHeader"), new TabConfiguration{Items = tabs}};
					return a;
					}
				}

			/// <summary>This overrides the edit state to remove the security on it.</summary>
			public override StateConfiguration Edit
				{
				get
					{
					var a = base.Edit;
					// Setting SecureWith to null drops whatever security the base state carried.
					a.SecureWith = null;
					return a;
					}
				}

			/// <summary>This describes the edit dialog layout</summary>
			public override LayoutConfiguration EditForm
				{
				get
					{
					List<LayoutFieldConfiguration> tabs;
					var fields = new List<LayoutFieldConfiguration>();
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("422CF49B-35AE-43A8-B411-D43112982895"),null,"Students",typeof(StudentView.NiceView),"FORCOURSE"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("D8574255-B29D-41B3-9215-B41D228D054F"),null,"Description",typeof(CourseView.NiceView),"SHOWDESCRIPTION"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("C69FE65D-6001-4617-8004-B6354B03C0E1"),null,"Write Reports",typeof(StudentAssessmentView),"WRITEREPORTS","WRITEREPORTSFORM"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("4BB2B48E-9471-4CF3-B309-15C358E699AA"),null,"Upload Report Documents",typeof(DocumentView),"UploadReportDocumentsTeacherPortal","UploadReportDocumentsTeacherPortalForm"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("128C77C1-3B2F-4356-AF33-3919929A9109"),null,"Preview Reports",typeof(StudentAssessmentView),"COURSEASSESSMENTSREADONLY","COURSEASSESSMENTSREADONLYFORMNOBACK"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("1F622B1A-D94E-4990-865F-2094FF664424"), null,"Emails and Drafts",typeof(EmailView),"FORCOURSEFORPORTAL"));
					// WithMap pairs CourseID with ParentID and SystemClassID with
					// ParentSystemClassID for the document join view.
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("8ff40919-624a-453b-a836-fd59450dd6fd"), null, "Course Documents", typeof(DocumentJoinView), "FORPARENT").WithMap("CourseID", "ParentID", "SystemClassID", "ParentSystemClassID"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("2C078747-A7EF-4707-86CD-B57E1913A0B2"),null,"Student Reflection",typeof(FeedbackCourseReceiverPortalView),"MAIN"));
					fields.Add(SubviewConfiguration.WithPortalTab(new Guid("83F001C1-E458-4FE8-8367-CC4B0977375B"), null, "Canvas", typeof(CanvasView), "Main"));
					tabs = fields;
					// The predicate ignores the subview it is given and returns only the client
					// setting, so the tab's visibility rests on that setting alone.
					var onlyTheGradingView = new Func<SubviewConfiguration,bool>(sub => ClientSettingBase<bool,ClientSettings.PortalTeacherGradebookActive>.GetValue());
					tabs.Add(SubviewConfiguration.WithPortalTab(new Guid("A7C60FFC-C607-4097-8B79-5CEC07F02223"),"This tab is only shown when 'Make Gradebook Tools Active in Teacher Portal' is checked in Client Settings!","Gradebook",typeof(GradingView),"MAIN",onlyTheGradingView));
					var layout = base.EditForm;
					// The toolbar is replaced with Close before AddHelpIf runs at the end.
					// Swapping that order would discard the help item.
					layout.TopToolbar = new List<ToolbarItemConfiguration>{
						ToolbarItemConfiguration.Action("Close")
						};
					// Clearing the bottom toolbar removes whatever base.EditForm placed there.
					layout.BottomToolbar = null;
					// The HASDESCRIPTIONMESSAGE subview sits above the tabs and receives the
					// course key mapped to PrimaryKeyID.
					layout.Items = new List<LayoutFieldConfiguration>
						{
						SubviewConfiguration.Simple("null",typeof(CourseView.NiceView),"HASDESCRIPTIONMESSAGE",new ParameterMap("CourseID", "PrimaryKeyID")),
						new TabConfiguration{Items = tabs}
						};
					layout.TopToolbar = AddHelpIf("EDITFORM", layout.TopToolbar);
					// This appends to the DataFields list taken from base.EditForm, so that list
					// must already exist.
					layout.DataFields.Add("TeacherID");
					return layout;
					}
				}

			/// <summary>A layout to use with the CheckSpelling action</summary>
			public LayoutConfiguration EditDescriptionForm
				{
				get
					{
					// The form is built from a new FormConfiguration rather than from
					// base.EditForm, so none of the edit form's toolbars, tabs or data fields
					// apply here.
					var layout = new FormConfiguration();
					layout.LayoutCommand = "EDITDESCRIPTIONFORM";
					layout.DataFields = new List<string>{"CourseID","Description"};
					layout.Label = LabelConfiguration.TextOnly("Edit Course Description");
					// The SaveAndClose action keeps its name but is labeled Save, with the
					// save-and-close icon.
					layout.TopToolbar = new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("SaveAndClose", LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose")),
						ToolbarItemConfiguration.Action("CheckSpelling"),
						ToolbarItemConfiguration.Action("Close")};
					layout.Items = new List<LayoutFieldConfiguration>
						{
						FieldConfiguration.HtmlEditor("Description","Description",HtmlEditorModeEnum.AdvancedWithImageUpload,null,400)
						};
					return layout;
					}
				}
			}
		}
	}
