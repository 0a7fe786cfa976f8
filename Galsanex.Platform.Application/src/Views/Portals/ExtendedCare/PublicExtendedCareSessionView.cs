/*
 * Declares a view that lists today's Extended Care sessions. The Main state loads
 * ExtendedCareSession rows by calling GetTodayForExtendedCare on Occurrence.App, and names
 * MainForm as its layout, the same string the MainForm property carries. That form shows a grid
 * whose last column refers to the ViewOccurrence link, which opens ExtendedCareSignupView in a
 * window for the selected row. Close returns the library close action. Each getter builds a new
 * configuration object on every read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views.Portals.ExtendedCare
{
	public class PublicExtendedCareSessionView : ViewConfiguration
	{
		/// <summary>
		/// Each [DataField] property is a field of the row data, and MainForm's DataFields lists
		/// all of them except PersonID.
		/// </summary>
		[DataField]
		public Guid PersonID { get; set; }
		[DataField]
		public Guid ExtendedCareSessionID { get; set; }
		[DataField]
		public Guid ExtendedCareSessionGroupID { get; set; }
		[DataField]
		public Guid OccurrenceID { get; set; }
		[DataField]
		public string ExtenedCareSessionTitle { get; set; }
		[DataField]
		public string ParentID { get; set; }
		[DataField]
		public DateTime BeginDateTime { get; set; }
		[DataField]
		public DateTime EndDateTime { get; set; }
		[DataField]
		public string Title { get; set; }

		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration
				{
					Command = "Main",
					OperatingOnTypes = new List<Type>
					{
						typeof(ExtendedCareSession)
					},
					LayoutCommand = "MainForm",
					Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetTodayForExtendedCare")
				};
			}
		}

		public ActionConfiguration Close
		{
			get
			{
				return ActionLibrary.Close();
			}
		}

		public ViewLinkConfiguration ViewOccurrence
		{
			get
			{
				// A row must be selected before this link can open. The ParameterMap pairs
				// ParentID with ExtendedCareSessionID for the GridForOccurrenceView command of the
				// target view.
				return new ViewLinkConfiguration
				{
					ViewName = typeof(ExtendedCareSignupView),
					Command = "GridForOccurrenceView",
					Selection = SelectionConfiguration.IsRequired(),
					Label = LabelConfiguration.TextOnly("View"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new Common.Lib.ParameterMap("ParentID", "ExtendedCareSessionID")
				};
			}
		}

		public LayoutConfiguration MainForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "MainForm",
					DataFields = new List<string>
					{
						"ExtendedCareSessionID",
						"OccurrenceID",
						"ExtendedCareSessionGroupID",
						"ExtenedCareSessionTitle",
						"ParentID",
						"BeginDateTime",
						"EndDateTime",
						"Title",
					},
					Label = LabelConfiguration.TextOnly("Todays Sessions"),
					Items = new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.TemplateField("Below are listed all Extended Care sessions for [[TODAY]]"),
					new GridConfiguration
					{
						HideCheckmarks = true,
						ColumnSetup = new List<GridColumnConfiguration>
						{
					        GridColumnConfiguration.Simple("ExtendedCareSessionID",100),
							GridColumnConfiguration.Simple("ExtendedCareSessionGroupID", 0),
							GridColumnConfiguration.Simple("OccurrenceID", 0),
							GridColumnConfiguration.Simple("Title",100, "Session"),
					        GridColumnConfiguration.Simple("BeginDateTime",100, "Begin"),
					        GridColumnConfiguration.Simple("EndDateTime",100, "End"),
					        GridColumnConfiguration.Simple("ViewOccurrence",100, "View Occurrece"),
						}
					}
				}
				};
			}
		}
	}
}
