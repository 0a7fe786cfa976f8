/*
 * Shows one participant's signup for a single extended-care occurrence and lets the user cancel
 * it. Main loads the record through Occurrence.App.GetForPublicExtendedCareOccurrenceView and
 * shows the layout whose LayoutCommand is "MainForm". That layout has a title and a sentence built
 * from the session title, the occurrence date and time, and the participant's name. The UnSignup
 * action deletes the signup and closes the view. Close cancels without changing anything.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.Views.Portals.ExtendedCare
{
	public class PublicExtendedCareOccurrenceView : ViewConfiguration
	{
		[DataField] public Guid ExtendedCareParticipantID { get; set; }

		/// <summary>
		/// The picklist is in SelectableMustFindSpecified mode. The label's {{Firstname}} and
		/// {{Lastname}} placeholders are filled from the record's data.
		/// </summary>
		[PicklistField(PicklistName = typeof (ExtendedCareSession.ExtendedCareSessionPickList),
			Mode = PicklistMode.SelectableMustFindSpecified
			)]
		[DataField()]
		[NiceName("Session to enroll {{Firstname}} {{Lastname}} in",
			"You can enroll participants in more than one session by Viewing thier signups")]
		public Guid ExtendedCareSessionID { get; set; }

		[DataField] public string ExtendedCareSessionTitle { get; set; }

		[DataField] public Guid OccurrenceID { get; set; }

		[DataField] public Guid ExtendedCareSignupID { get; set; }

		[DataField] public string OccurrenceDateTime { get; set; }

		[DataField] public string Firstname { get; set; }

		[DataField] public string Lastname { get; set; }

		public StateConfiguration Main
		{
			get
			{
				return new StateConfiguration()
				{
					Command = "Main",
					LayoutCommand = "MainForm",
					Method = MethodConfiguration.MethodInvoke(typeof (Occurrence.App), "GetForPublicExtendedCareOccurrenceView"),
					OperatingOnTypes = new List<Type>() {typeof (Occurrence), typeof (ExtendedCareSignup)},
				};
			}
		}

		public ActionConfiguration UnSignup
		{
			get
			{
				return new ActionConfiguration()
							 {
								 Command = "UnSignup",
								 Label = LabelConfiguration.TextAndIcon("Un Signup", "tw-icon-delete"),
								 Method = MethodConfiguration.MethodInvoke(Common.Lib.Extension.GetMethodFlat(typeof (ExtendedCareSignup.App), "Delete", new[] { typeof (Guid), typeof (bool) })),
								 CausesDataChange = true,
								 OperatingOnTypes = new List<Type>() {typeof (ExtendedCareParticipant)},
								 ResetDirty = true,
								 Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
								 Close = true
							 };
			}
		}

		public ActionConfiguration Close
		{
			get
			{
				// ActionLibrary.Close is given "Close" as the command and "Cancel" as the label
				// text.
				return ActionLibrary.Close("Close", "Cancel");
			}
		}

		public LayoutConfiguration MainForm
		{
			get
			{
				return new FormConfiguration()
						   {
							   LayoutCommand = "MainForm",
							   Label = LabelConfiguration.TextOnly("{{ExtendedCareSessionTitle}} on {{OccurrenceDateTime}}"),
                               TopToolbar= new List<ToolbarItemConfiguration>(){ToolbarItemConfiguration.Action("UnSignup"), ToolbarItemConfiguration.Action("Close")},
							   DataFields = new List<string>() {"ExtendedCareSignupID", "OccurrenceID", "ExtendedCareParticipantID", "ParentID", "Firstname", "Lastname", "ExtendedCareSessionTitle", "OccurrenceDateTime"},
							   ListenForDataChanges = true,
							   Items = new List<LayoutFieldConfiguration>()
                                   {
									   FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}} is currently signed up for {{ExtendedCareSessionTitle}} on {{OccurrenceDateTime}}")
                                   }

						   };
			}
		}
	}
}
