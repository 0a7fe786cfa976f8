/*
 * Defines the admin view for extended care signups. It declares the data fields the framework
 * binds by name, and the states, actions, layouts and links it looks up by property name. Each
 * state pairs a Command with a LayoutCommand string, and that string equals the LayoutCommand set
 * inside one of the layout getters here; for example, ReviewSignups pairs with ReviewSignupsForm.
 * A state's Method either invokes a named method on ExtendedCareSignup.App or runs a lambda over
 * the incoming parameter values. Toolbars, context menus and double-click settings name states and
 * actions by string, so renaming a property means updating every string that names it.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Builds on CrudViewBaseSimple, typed with the signup record, its Full and App companions, the
	/// table type and a Guid key. Grid, New, Edit, Delete, GridForm, NewForm, EditForm,
	/// RunAdjustment and the other helpers used below come from that base.
	/// </summary>
	public class

		#region Table Extension
		ExtendedCareSignupView
		#endregion

	:Galsanex.Common.Admin.Views.CrudViewBaseSimple<ExtendedCareSignup, ExtendedCareSignup.Full, ExtendedCareSignup.App, Data.tw_ExtendedCareSignup, System.Guid>
	{
		#region Fields

		#region Display Fields

		#region Table Column ExtendedCareSignups

		/// <summary>
		/// Holds the participant's signups for ReviewSignupsForm, which lists this name in its data
		/// fields, and ReviewSignupsTemplate iterates it with an each block.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]

		
		public System.Collections.Generic.List<ExtendedCareSignup.Full> ExtendedCareSignups
        {
            get;
            set;
        }
		#endregion
						
		#region Data Column BeginDateTime
		/// <summary>
		/// Start of the occurrence a signup belongs to. PruneToolSubView filters and by default
		/// sorts on the row's BeginDateTime, the Prune action reads it back as a string for its
		/// error text, and GridForOccurrenceViewForm puts it into its label template with an m/d/Y
		/// format.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateSpecific)]

		
		#region Extensions
		
		
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.NiceName("Start Time")]
		#endregion

		public System.DateTime BeginDateTime
        {
            get;
            set;
        }
		#endregion
		#region Data Column EndDateTime
		/// <summary>
		/// End of the occurrence, shown beside BeginDateTime in the prune grid and listed in both
		/// signup grid forms; unlike BeginDateTime, the ordering of its attributes puts Sortable
		/// before the display format, which has no effect on meaning.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateSpecific)]
		
		#region Extensions
		[Galsanex.Common.Admin.Views.NiceName("End Time")]		
		#endregion
		public System.DateTime EndDateTime
        {
            get;
            set;
        }
		#endregion
		
		
		#region Data Column ParticipantName
		/// <summary>
		/// Combined participant name, listed in both signup grid forms' data fields; it is sortable
		/// but, unlike the first and last name fields below, not marked Searchable, so a grid
		/// search box does not match on it.
		/// </summary>
		[Galsanex.Common.Admin.Views.Sortable]
		
		[Galsanex.Common.Admin.Views.DataField]		
		#region Extensions
		
		#endregion
		public string ParticipantName
        {
            get;
            set;
        }
		#endregion
		#region Data Column ParticipantFirstName
		/// <summary>
		/// Searchable first name; the occurrence and session grids show it as a 90-wide "First
		/// Name" column next to the last name.
		/// </summary>
		[Galsanex.Common.Admin.Views.Sortable]
		
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable]
		#region Extensions
		
		#endregion
		public string ParticipantFirstName
        {
            get;
            set;
        }
		#endregion
		#region Data Column ParticipantLastName
		/// <summary>
		/// Searchable last name; both GridForOccurrenceViewForm and
		/// GridForExtendedCareSessionViewForm set it as their initial ascending sort, so rows first
		/// appear alphabetised by surname.
		/// </summary>
		[Galsanex.Common.Admin.Views.Sortable]
		
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Searchable]
		#region Extensions
		
		#endregion
		public string ParticipantLastName
        {
            get;
            set;
        }
		#endregion
		
	
		#region Data Column SignupIDs		
		#region Extensions
		
		#endregion
		/// <summary>
		/// Carries no DataField attribute, unlike its neighbours, yet its name is listed in both
		/// signup grid forms and in BulkAssignSessionGroupForm, so it travels with those forms'
		/// data by name.
		/// </summary>
		public string SignupIDs
        {
            get;
            set;
        }
		#endregion
		#region Data Column ShowOccurrenceSelection
		/// <summary>
		/// Flag that decides whether the OccurrenceID field is shown on the two new-signup forms;
		/// their ShowOccurrenceReaction sets it, and the OccurrenceID field's data-awareness shows
		/// the field when it equals true.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]

		
		#region Extensions
		
		#endregion

		public bool ShowOccurrenceSelection
        {
            get;
            set;
        }
		#endregion
		#region Data Column ActualCheckedOutName
		/// <summary>
		/// Display name of whoever checked the child out; it appears only as a 100-wide column in
		/// GridForOccurrenceViewForm and shares the "Checked Out By" label with
		/// CheckedOutByParentID.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("Checked Out By")]
		[Galsanex.Common.Admin.Views.Searchable]

		
		#region Extensions
		
		#endregion

		public string ActualCheckedOutName
        {
            get;
            set;
        }
		#endregion
		#region Data Column FilterBeginDate
		/// <summary>
		/// Lower date filter of the prune tool, kept as a string; PruneToolSubView parses it with
		/// ToDateTime and passes it through MakeStartDate, and a null or empty value leaves the
		/// lower bound at DateTime.MinValue.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("Begin Date")]
		[Galsanex.Common.Lib.Application.ManagedDate]
		
		#region Extensions
		
		#endregion
		public string FilterBeginDate

		{
		    get;
		    set;
		}
		#endregion

		#region Data Column FilterEndDate
		/// <summary>
		/// Upper date filter of the prune tool; when null or empty PruneToolSubView keeps
		/// DateTime.MaxValue, otherwise it parses the string and passes it through MakeEndDate, so
		/// both bounds are inclusive in the comparison.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.NiceName("End Date")]
		[Galsanex.Common.Lib.Application.ManagedDate]
		#region Extensions
		
		#endregion
		public string FilterEndDate

		{
		    get;
		    set;
		}
		#endregion
		#region Data Column DayOfWeek
		/// <summary>
		/// Weekday column of the prune grid. PruneToolSubView fills each row's DayOfWeek from
		/// BeginDateTime.DayOfWeek.ToString, giving English names such as "Monday", and a sort on
		/// this column is done in memory instead of in the query.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.NiceName("Day of the Week")]
		#region Extensions
		
		#endregion

		public string DayOfWeek
        {
            get;
            set;
        }
		#endregion
		#region Data Column PersonTitle
		/// <summary>
		/// Person name given to the prune tool; PruneToolForm prints it in its heading, and
		/// PruneToolSubView copies it into every returned row's ExtendedCareParticipantTitle, with
		/// an empty string when it is absent.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		#region Extensions
		
		#endregion

		public string PersonTitle
        {
            get;
            set;
        }
		#endregion

		#endregion

		#region Data Columns

		#region Data Column ExtendedCareSignupID
		/// <summary>
		/// Primary key, filled with a new Guid when a record is created; it is hidden and disabled
		/// on forms, and it is the only entry of NewFormAdditionalDataFields, so it travels with
		/// the new and edit forms without a visible field.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Extended Care Signup")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid ExtendedCareSignupID
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionID
		/// <summary>
		/// Required session key. The dropdown is backed by ExtendedCareSessionPickList, and the
		/// foreign key attribute names Title on the session as the source for
		/// ExtendedCareSessionTitle; several states here match their incoming context on this
		/// property name.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown, DynamicPropertyName = "ExtendedCareSessionID")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Session")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Extended Care Session")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ExtendedCareSessionID
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionTitle
		/// <summary>
		/// Session title resolved through the foreign key on ExtendedCareSessionID; it is
		/// searchable and is the property of the base grid's initial ascending sort in
		/// GridInitialSort.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Session")]
		public string ExtendedCareSessionTitle
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionGroupID
		/// <summary>
		/// The only optional foreign key of the record, typed as a nullable Guid with no IsRequired
		/// attribute, so a signup can exist with no session group; BulkAssignSessionGroupForm edits
		/// this field alone.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "ExtendedCareSessionGroupTitle", "Session Group")]
		[Galsanex.Common.Admin.Views.NiceName("Session Group")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? ExtendedCareSessionGroupID
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionGroupTitle
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Session Group")]
		public string ExtendedCareSessionGroupTitle
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionSignupConfigID
		/// <summary>
		/// Required signup config key. Its picklist receives ExtendedCareSessionID as the dynamic
		/// property, so the offered configs can depend on the session already chosen; the
		/// new-signup reactions load this config to read its SignupModelCode.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareSessionSignupConfig.AvailableSignupConfigsBySessionIDPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown, DynamicPropertyName = "ExtendedCareSessionID")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ExtendedCareSessionSignupConfig), "Title", "ExtendedCareSessionSignupConfigTitle", "Signup Config")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Extended Care Session Signup Config")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ExtendedCareSessionSignupConfigID
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareSessionSignupConfigTitle
		/// <summary>
		/// Config title resolved through the foreign key on ExtendedCareSessionSignupConfigID; both
		/// signup grids show it as a 120-wide column.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Signup Config")]
		public string ExtendedCareSessionSignupConfigTitle
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareParticipantID
		/// <summary>
		/// Required participant key with a dropdown picklist; ReviewSignups, PruneToolSubView and
		/// the participant-scoped states all take their participant from a value under this name.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareParticipant.ExtendedCareParticipantPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(ExtendedCareParticipant), "ExtendedCareParticipantID", "ExtendedCareParticipantTitle", "Extended Care Participant")]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Extended Care Participant")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid ExtendedCareParticipantID
        {
            get;
            set;
        }
		#endregion
		#region Data Column ExtendedCareParticipantTitle
		/// <summary>
		/// Participant title resolved through the foreign key; PruneToolSubView overwrites it on
		/// each returned row with the PersonTitle it was given.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Extended Care Participant")]
		public string ExtendedCareParticipantTitle
        {
            get;
            set;
        }
		#endregion
		#region Data Column OccurrenceID
		/// <summary>
		/// Occurrence key used for single-occurrence signups. The picklist receives
		/// ExtendedCareSessionID as its dynamic property, opens OccurrenceView as its finder editor
		/// and does not allow creating occurrences from the field; the type is a non-nullable Guid.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Occurrence.OccurrencePickListWithExtendedCareSessionIDSearch), FinderEditType = typeof(OccurrenceView), AllowNew = false, Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown, DynamicPropertyName = "ExtendedCareSessionID")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
		[Galsanex.Common.Admin.Views.NiceName("Occurrence (For Single Occurrence Signups)")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid OccurrenceID
        {
            get;
            set;
        }
		#endregion
		#region Data Column OccurrenceTitle
		/// <summary>
		/// Occurrence title resolved through the foreign key on OccurrenceID; ForOccurrenceForm
		/// removes it from its grid.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.NiceName("Occurrence")]
		public string OccurrenceTitle
        {
            get;
            set;
        }
		#endregion
		#region Data Column WaitlistOrder
		/// <summary>
		/// Nullable position on a waitlist; no code here sets it, and it appears on the new and
		/// edit forms, the base grid and ConfigureSignupTypeForm.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Waitlist Order")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual int? WaitlistOrder
        {
            get;
            set;
        }
		#endregion
		#region Data Column AttendanceType
		/// <summary>
		/// Required code of at most 20 characters, empty on new records and chosen from
		/// ExtendedCareAttendanceTypePicklist. Prune refuses to delete a signup whose code the
		/// picklist marks DoNotPrune, and PruneToolSubView replaces the code on returned rows with
		/// its display text.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareAttendanceTypePicklist), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Attendance Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.StringLength(20)]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public virtual string AttendanceType
        {
            get;
            set;
        }
		#endregion
		#region Data Column CheckInDateTime
		/// <summary>
		/// Nullable check-in time with a date-specific display; the check-in actions below all call
		/// App methods that work on this signup.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Check In Date Time")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateSpecific)]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		public virtual System.DateTime? CheckInDateTime
        {
            get;
            set;
        }
		#endregion
		#region Data Column CheckOutDateTime
		/// <summary>
		/// Nullable check-out time. The CheckOut state pre-fills a proposed value and SaveCheckOut
		/// sends the form to ExtendedCareSignup.App.CheckOut.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Check Out Date Time")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateSpecific)]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		public virtual System.DateTime? CheckOutDateTime
        {
            get;
            set;
        }
		#endregion
		#region Data Column CheckedOutByParentID
		/// <summary>
		/// Optional person who collected the child, chosen from
		/// ExtendedCareCheckInOutPersonPicklist; CheckOutForm shows it above the free-text
		/// CheckedOutByName.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ExtendedCareCheckInOutPersonPicklist), Mode = Galsanex.Common.Admin.Views.PicklistMode.Dropdown)]
		[Galsanex.Common.Admin.Views.NiceName("Checked Out By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual System.Guid? CheckedOutByParentID
        {
            get;
            set;
        }
		#endregion
		#region Data Column CheckedOutByParentSystemClassID
		/// <summary>
		/// Nullable class number that sits beside CheckedOutByParentID; AdjustEditFormItems removes
		/// its field from the edit form, though the new form and base grid still include it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Checked Out By Parent System Class")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual int? CheckedOutByParentSystemClassID
        {
            get;
            set;
        }
		#endregion
		#region Data Column CheckedOutByName
		/// <summary>
		/// Free-text name of up to 150 characters, empty on new records. The edit form relabels it
		/// as the name of an "Other" person for use when the picklist above has no entry.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Checked Out By Name")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.StringLength(150)]
		[Galsanex.Common.Lib.Application.NewValue("")]
		public virtual string CheckedOutByName
        {
            get;
            set;
        }
		#endregion
		#region Data Column OptOutDateTime
		/// <summary>
		/// Nullable opt-out time, shown on the new and edit forms and in the base grid with the
		/// same date-specific display as the check times.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Opt Out Date Time")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateSpecific)]
		[Galsanex.Common.Lib.Application.ManagedDateTime]
		public virtual System.DateTime? OptOutDateTime
        {
            get;
            set;
        }
		#endregion
		#region Data Column Created
		/// <summary>
		/// Creation time, set to the current time for a new record and disabled on forms;
		/// EditFormAdditionalDataFields makes sure it is loaded with the edit form.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created
        {
            get;
            set;
        }
		#endregion
		#region Data Column CreatedBy
		/// <summary>
		/// Nullable Guid of the creating user, disabled on forms; no code here assigns it.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? CreatedBy
        {
            get;
            set;
        }
		#endregion
		#region Data Column Modified
		/// <summary>
		/// Last-modified time, set to the current time for a new record and disabled on forms.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified
        {
            get;
            set;
        }
		#endregion
		#region Data Column ModifiedBy
		/// <summary>
		/// Nullable Guid of the last modifying user, disabled on forms and added to the edit form's
		/// data fields by EditFormAdditionalDataFields.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? ModifiedBy
        {
            get;
            set;
        }
		#endregion

		#endregion

		#endregion

		#region State Extension

		#region GridView State Extension

		/// <summary>
		/// Grid of signups for one session. It starts from the base Grid state through
		/// RunAdjustment, loads rows through ExtendedCareSignup.App.GetByExtendedCareSessionID, and
		/// matches incoming context on ExtendedCareSessionID. It declares the session group,
		/// occurrence and signup types as the types it operates on; its layout is
		/// GridForExtendedCareSessionViewForm.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration GridForExtendedCareSessionView
        {
            get {
                var state = RunAdjustment(Grid);
                state.Command = "GridForExtendedCareSessionView";
                state.LayoutCommand = "GridForExtendedCareSessionViewForm";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareSessionID");
                state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                state.OperatingOnTypes = new System.Collections.Generic.List<System.Type>()
                {
                    typeof(ExtendedCareSessionGroup),
                    typeof(Occurrence),
                    typeof(ExtendedCareSignup),
                };
                return state;
            }
        }
		#endregion

		#region GridView State Extension

		/// <summary>
		/// Grid of signups for one occurrence, loaded through GetByOccurrenceID and matched on
		/// OccurrenceID, laid out by GridForOccurrenceViewForm. Unlike the session version it sets
		/// no OperatingOnTypes, so it keeps whatever RunAdjustment(Grid) provided.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration GridForOccurrenceView
        {
            get {
                var state = RunAdjustment(Grid);
                state.Command = "GridForOccurrenceView";
                state.LayoutCommand = "GridForOccurrenceViewForm";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByOccurrenceID");
                state.OperatingOnTypeMatchPropertyName = "OccurrenceID";
                return state;
            }
        }
		#endregion

		
		#region NewView State Extension
		/// <summary>
		/// New-signup state opened from a participant. Its lambda loads the participant's full
		/// record, so the form's Firstname, Lastname and ExtendedCareParticipantID are read from
		/// the participant rather than from a new signup record.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareParticipantSubView
        {
            get {
                var state = RunAdjustment(New);
                state.Command = "NewForExtendedCareParticipantSubView";
                state.LayoutCommand = "NewForExtendedCareParticipantSubViewForm";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.New);
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Reads the participant key as a nullable Guid so a missing value becomes null
                    // instead of failing the read, and the next check turns it into a readable
                    // error.
                    var epId = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                    if (epId == null)
                        throw new Exception("An ExtendedCareParticipantID was not provided! Please contact technical support.");
                    // GetFull looks the record up by the checked key; the lambda returns it as the
                    // state's data object.
                    var dbo = ExtendedCareParticipant.App.GetFull(epId.Value);
                    return dbo;
                });
                return state;
            }
        }
		#endregion
		#region NewView State Extension
		/// <summary>
		/// New-signup state opened from the session and occurrence grids, whose toolbars name it.
		/// It needs a session key, taken either directly or from the parent of an occurrence.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareSessionAdmin
        {
            get {
                // Starts from NewForExtendedCareParticipantSubView, so it inherits that state's
                // RunAdjustment(New) base, and then overwrites the command, layout, label and
                // method with its own.
                var state = NewForExtendedCareParticipantSubView;
                state.Command = "NewForExtendedCareSessionAdmin";
                state.LayoutCommand = "NewForExtendedCareSessionAdminForm";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.New);
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var esId = p.GetValueOr<Guid?>("ExtendedCareSessionID", null);
                    // The occurrence key is optional. It matters only when the session key is
                    // missing, as when the form is opened from the occurrence grid.
                    var oId = p.GetValueOr<Guid?>("OccurrenceID", null);
                    //if we didn't get an ES id, and we did get an occurrence id, get the ES id from the occurrence.
                    if (oId != null)
                    {
                        // The occurrence is loaded whenever its key is present, even if a session
                        // key was also given; its ParentID is used only when esId is null.
                        // Example: given only an occurrence, esId becomes that occurrence's
                        // ParentID.
                        var occ = Occurrence.App.Get(oId.Value);
                        if (esId == null)
                            esId = occ.ParentID;
                    }
                    // Reached with a null esId only when neither a session key nor an occurrence
                    // key was passed.
                    if (esId == null)
                        throw new Exception("An ExtendedCareSessionID was not provided! Please contact technical support.");
                    // Creation is delegated to NewWithExtendedCareSessionID, which receives the
                    // resolved session key; NewForExtendedCareSessionAdminForm then shows the
                    // result.
                    var dbo = ExtendedCareSignup.App.NewWithExtendedCareSessionID(esId.Value);
                    return dbo;
                });
                return state;
            }
        }
        #endregion


        #region For state extension
        /// <summary>
        /// Participant sub-view state built on RunAdjustment(Grid). Its lambda hands back the
        /// incoming parameters unchanged, so ForExtendedCareParticipantSubViewForm receives the
        /// caller's ExtendedCareParticipantID as its data.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration ForExtendedCareParticipantSubView
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "ForExtendedCareParticipantSubView";
                state.LayoutCommand = "ForExtendedCareParticipantSubViewForm";
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return p;
                });
                return state;
            }
        }
		#endregion

        
        #region Action Configuration View State Extension
        /// <summary>
        /// Signup-type chooser built from a fresh StateConfiguration instead of a base state; its
        /// data comes from ExtendedCareSignup.App.GetFullSessionForSignup and its layout is
        /// ConfigureSignupTypeForm.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration ConfigureSignupType
        {
            get {
                var state = new Galsanex.Common.Admin.Views.StateConfiguration();
                state.Command = "ConfigureSignupType";
                state.LayoutCommand = "ConfigureSignupTypeForm";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetFullSessionForSignup");
                state.Label = LabelConfiguration.TextAndIcon("Run Signups", CssResources.FontDiamond);
                return state;
            }
        }
        #endregion

        #region Action Configuration View State Extension

        /// <summary>
        /// Read-only summary of a participant's signups for ReviewSignupsForm; it fails with a
        /// message when no participant key is supplied.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration ReviewSignups
        {
            get {
                var state = new Galsanex.Common.Admin.Views.StateConfiguration();
                state.Command = "ReviewSignups";
                state.LayoutCommand = "ReviewSignupsForm";
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var epId = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                    if (epId == null)
                        throw new Exception("An ExtendedCareParticipantID was not provided! Please contact technical support.");
                    // Passes null as the second argument, where PruneToolSubView passes its query
                    // modifiers, and materialises the result with ToList before returning it.
                    var dbo = ExtendedCareSignup.App.GetByExtendedCareParticipantID(epId.Value, null).ToList();
                    return dbo;
                });
                state.Label = LabelConfiguration.TextAndIcon("Review Signups", CssResources.FontDiamond);
                return state;
            }
        }

		#endregion

		#region NewView State Extension

		/// <summary>
		/// New-signup state tied to the session grid. It is built on RunAdjustment(New), created
		/// through App.NewWithExtendedCareSessionID and matched on ExtendedCareSessionID; its form
		/// offers save-and-close and save-and-new.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration NewForGridForExtendedCareSessionView
        {
            get {
                var state = RunAdjustment(New);
                state.Command = "NewForGridForExtendedCareSessionView";
                state.LayoutCommand = "NewForGridForExtendedCareSessionViewForm";
                state.Label = LabelConfiguration.TextAndIcon(null, CssResources.New);
                state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "NewWithExtendedCareSessionID");
                state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                return state;
            }
        }
		#endregion
		#region Action Configuration View State Extension

		/// <summary>
		/// Opens CheckOutForm with a proposed check-out time. It needs a selected row, and its
		/// lambda reads OccurrenceID from the incoming values; the variable esId holds that
		/// occurrence key.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration CheckOut
        {
            get {
                var state = new Galsanex.Common.Admin.Views.StateConfiguration();
                state.Command = "CheckOut";
                state.LayoutCommand = "CheckOutForm";
                state.Method = MethodConfiguration.LambdaMethod(x =>
                {
                    Guid? esId = x.GetValueOr<Guid?>("OccurrenceID", null);
                    // The occurrence is loaded only to take its EndDateTime date for the proposed
                    // check-out time.
                    var dbo = Occurrence.App.Get(esId.Value);
                    var now = DateTime.UtcNow;
                    // Combines the occurrence's end date with the current UTC time of day minus
                    // one hour. Example: at 14:25:10 UTC the proposal is the end date at 13:25:10.
                    // The anonymous object carries only CheckOutDateTime.
                    return new { CheckOutDateTime = dbo.EndDateTime.Date + new TimeSpan((now.Hour - 1), now.Minute, now.Second) };
                });
                state.Label = LabelConfiguration.TextAndIcon("Check Out Now", CssResources.FontCalendarCheck);
                state.Selection = SelectionConfiguration.IsRequired();
                return state;
            }
        }
		#endregion

		
		#region Action Configuration View State Extension
		
		/// <summary>
		/// Entry point of the prune tool. The identity lambda passes the incoming values, such as
		/// ExtendedCareParticipantID and PersonTitle, straight to PruneToolForm, which embeds
		/// PruneToolSubView as its grid.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration PruneTool
        {
            get {
                var state = new Galsanex.Common.Admin.Views.StateConfiguration();
                state.Command = "PruneTool";
                state.LayoutCommand = "PruneToolForm";
                state.Label = LabelConfiguration.TextAndIcon("Prune Signups", CssResources.FontMedkit);
                state.Method = MethodConfiguration.LambdaMethod(p => p);
                return state;
            }
        }
		#endregion
		#region Action Configuration View State Extension

		
		/// <summary>
		/// Data source of the prune grid. It loads the participant's signups with the grid's query
		/// modifiers, keeps those whose client-timezone BeginDateTime lies within the optional
		/// filter dates, and fills the display fields on each row. A DayOfWeek sort is taken out of
		/// the query and applied in memory.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration PruneToolSubView
        {
            get {
                var state = new Galsanex.Common.Admin.Views.StateConfiguration();
                state.Command = "PruneToolSubView";
                state.LayoutCommand = "PruneToolSubViewForm";
                state.Label = LabelConfiguration.TextAndIcon("Prune Signups", CssResources.FontMedkit);
                // Limits the grid to signup records, matching what Prune and the Edit toolbar
                // entry act on.
                state.OperatingOnTypes = new System.Collections.Generic.List<System.Type>() { typeof(ExtendedCareSignup), };
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var epId = p.GetValueOr<Guid?>("ExtendedCareParticipantID", null);
                    if (epId == null)
                        throw new Exception("No ExtendedCareParticipantID Provided");
                    // The participant name defaults to an empty string when not passed, and it is
                    // copied onto every row further down.
                    var pt = p.GetValueOr<string>("PersonTitle", "");
                    var sortByDayOfTheWeek = false;
                    // Default direction, kept when no DayOfWeek sort is present; it is then
                    // unused, because the in-memory weekday ordering runs only when such a sort
                    // was found.
                    Galsanex.Common.Lib.Linq.SortDirection sortDirection = SortDirection.Ascending;
                    // Uses the grid's query modifiers when present, otherwise an empty
                    // QueryModifier, so later code can add or remove sorts without a null check.
                    var dbo = p.GetQueryModifiers() ?? new QueryModifier();
                    // With no sort list at all, rows are sorted by BeginDateTime ascending. An
                    // existing but empty sort list takes the else branch and gets no default sort.
                    if (dbo.Sorts == null)
                        dbo.AddSort("BeginDateTime", SortDirection.Ascending);
                    else
                    {
                        //find if day of week is selected to sort, then we will sort in C#, but need to remove it from the dbo query modifiers.
                        foreach (var s in dbo.Sorts.ToList())
                        {
                            // The loop runs over a ToList copy so that removing the matching sort
                            // from dbo.Sorts does not change the collection being enumerated. If
                            // several DayOfWeek sorts exist, each is removed, and the last one's
                            // direction wins.
                            if (s.PropertyName == "DayOfWeek")
                            {
                                sortByDayOfTheWeek = true;
                                sortDirection = s.Direction;
                                dbo.Sorts.Remove(s); //necessary to prevent sorting the query by DayOfWeek since that is calculated in C# and doesn't belong to the ExtendedCareSession table.
                            }
                        }
                    }
                    // Open bounds by default, so with no filter dates every fetched signup passes
                    // the date test below.
                    var begin = DateTime.MinValue;
                    var end = DateTime.MaxValue;
                    var fromDate = p.GetValueOr<string>("FilterBeginDate", null);
                    // Only non-empty strings are parsed. A blank filter box therefore leaves the
                    // bound open instead of failing in ToDateTime.
                    if (!String.IsNullOrEmpty(fromDate))
                        begin = fromDate.ToDateTime().MakeStartDate();
                    var toDate = p.GetValueOr<string>("FilterEndDate", null);
                    if (!String.IsNullOrEmpty(toDate))
                        end = toDate.ToDateTime().MakeEndDate();
                    // The two branches load and filter rows the same way; the weekday branch also
                    // computes an order value per row and sorts by it.
                    if (sortByDayOfTheWeek)
                    {
                        // The date test converts each BeginDateTime with NormalizeToClientTimezone
                        // before comparing, so the filter dates are compared against
                        // client-timezone times; both ends are inclusive.
                        var bydow = ExtendedCareSignup.App.GetByExtendedCareParticipantID(epId.Value, dbo).Where(x => x.BeginDateTime.NormalizeToClientTimezone() >= begin && x.BeginDateTime.NormalizeToClientTimezone() <= end).ToList();
                         
                        foreach (var r in bydow)
                        {
                            r.DayOfWeek = r.BeginDateTime.DayOfWeek.ToString();
                            // ExtendedCareDaysOfWeekPicklist.GetOrderValue receives the weekday
                            // name and the requested direction, so the direction is handled inside
                            // the order value and the OrderBy below is always ascending.
                            r.DayOfWeekOrder = ExtendedCareDaysOfWeekPicklist.GetOrderValue(r.DayOfWeek, sortDirection);
                            r.ExtendedCareParticipantTitle = pt;
                            // Replaces the stored attendance code with its display text on the
                            // returned row, so the grid shows readable values; the Prune action
                            // later reads AttendanceType from the selected row.
                            r.AttendanceType = ExtendedCareAttendanceTypePicklist.GetDisplay(r.AttendanceType);
                        }
                        // OrderBy is a stable sort, so rows with the same weekday keep the order
                        // the query returned, by default BeginDateTime ascending.
                        return bydow.OrderBy(x => x.DayOfWeekOrder).ToList();
                    }
                    else
                    {
                         // Same query and date filter as the weekday branch, with the caller's
                         // sorts, or the default BeginDateTime sort, left in the query modifiers.
                         var bydow = ExtendedCareSignup.App.GetByExtendedCareParticipantID(epId.Value, dbo).Where(x => x.BeginDateTime.NormalizeToClientTimezone() >= begin && x.BeginDateTime.NormalizeToClientTimezone() <= end).ToList();
                         
                        foreach (var r in bydow)
                        {
                            r.DayOfWeek = r.BeginDateTime.DayOfWeek.ToString();
                            r.ExtendedCareParticipantTitle = pt;
                            r.AttendanceType = ExtendedCareAttendanceTypePicklist.GetDisplay(r.AttendanceType);
                        }
                        // Rows come back in query order; DayOfWeek is still filled so the grid
                        // column has a value even when it is not the sort.
                        return bydow;
                    }
                });
                return state;
            }
        }
		#endregion


		#endregion

		#region Action Extension

		#region Action Configuration View Action Extension
		
		/// <summary>
		/// Multi-row action that sends the selection to ExtendedCareSignup.App.CheckIn with the
		/// simple-apply invocation. It keeps the view open and refreshes it after the data change.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration CheckIn
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "CheckIn";
			    action.Close = false;
                action.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSignup.App), "CheckIn");
                action.Label = LabelConfiguration.TextAndIcon("Check In", CssResources.FontChecklist);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			    action.Refresh = true;
                return action;
            }
        }
		#endregion
		#region Action Configuration View Action Extension
		
		/// <summary>
		/// Same shape as CheckIn but calls App.CheckInNow; GridForOccurrenceViewForm places it on
		/// its toolbar.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration CheckInNow
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "CheckInNow";
			    action.Close = false;
                action.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSignup.App), "CheckInNow");
                action.Label = LabelConfiguration.TextAndIcon("Check In Now", CssResources.FontCalendarCheck);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			    action.Refresh = true;
                return action;
            }
        }
		#endregion
		#region Action Configuration View Action Extension
		
		/// <summary>
		/// Multi-row action that calls App.CheckInAtOccurrenceBegin for the selected signups and
		/// refreshes the grid without closing it.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration CheckInAtOccurrenceBegin
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "CheckInAtOccurrenceBegin";
			    action.Close = false;
                action.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSignup.App), "CheckInAtOccurrenceBegin");
                action.Label = LabelConfiguration.TextAndIcon("Check In @ Occurrence Begin", CssResources.FontChecklist);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			    action.Refresh = true;
                return action;
            }
        }
		#endregion
		#region Action Configuration View Action Extension
		
		/// <summary>
		/// Multi-row action that calls App.CheckOutAtOccurrenceEnd; it pairs with
		/// CheckInAtOccurrenceBegin on the occurrence grid toolbar.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration CheckOutAtOccurrenceEnd
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "CheckOutAtOccurrenceEnd";
			    action.Close = false;
                action.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSignup.App), "CheckOutAtOccurrenceEnd");
                action.Label = LabelConfiguration.TextAndIcon("Check Out @ Occurrence End", CssResources.FontChecklist);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
			    action.Refresh = true;
                return action;
            }
        }
        #endregion
        #region Action Configuration View Action Extension
		
		/// <summary>
		/// Save button of CheckOutForm. It invokes App.CheckOut with a plain MethodInvoke, not the
		/// simple-apply variant the check-in actions use, then closes the form, resets its dirty
		/// state and refreshes. A first row is selected automatically when none is.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration SaveCheckOut
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "SaveCheckOut";
                action.Close = true;
                action.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "CheckOut");
                action.Label = LabelConfiguration.TextAndIcon("Check Out", CssResources.FontChecklist);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
			    action.ResetDirty = true;
                action.OperatingOnTypes = new System.Collections.Generic.List<System.Type>() { typeof(ExtendedCareSignup), };
			    action.Refresh = true;
                return action;
            }
        }
		#endregion
		#region Action Configuration View Action Extension

		
		/// <summary>
		/// Save button of the two new-signup forms. It sends the form to App.RunSignups, closes and
		/// resets the dirty state; unlike SaveCheckOut it does not set Refresh.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration RunSignups
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "RunSignups";
                action.Close = true;
                action.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSignup.App), "RunSignups");
                action.Label = LabelConfiguration.TextAndIcon("Sign-Up Participant", CssResources.FontCheck);
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
			    action.ResetDirty = true;
                action.OperatingOnTypes = new System.Collections.Generic.List<System.Type>() { typeof(ExtendedCareSignup), };
                return action;
            }
        }
		#endregion

		#region Action Configuration View Action Extension

		
		/// <summary>
		/// Row delete of the prune grid. PruneToolForm warns that this button asks for no
		/// confirmation. Each call reads one signup key and either reports a billing refusal or
		/// deletes the signup.
		/// </summary>
		public Galsanex.Common.Admin.Views.ActionConfiguration Prune
        {
            get {
                var action = new Galsanex.Common.Admin.Views.ActionConfiguration();
                action.Command = "Prune";
			    action.Close = false;
                action.Label = LabelConfiguration.TextAndIcon("Delete", CssResources.DeleteIcon);
                action.CausesDataChange = true;
                action.OperatingOnTypes = new System.Collections.Generic.List<System.Type>() { typeof(ExtendedCareSignup), };
                action.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                action.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Starts from a success result. A refusal is recorded by adding a result under
                    // the AttendanceType key, and the delete branch replaces the result with
                    // Delete's own.
                    var vrc = Common.Lib.Validation.ValidationResultCollection.Success;
                    //1. Delete the ExtendedCareSignup, but first..
                    // does the AttendanceType count towards billing? if so, we give them an error to not remove.
                    var esId = p.GetValueOr<Guid?>("ExtendedCareSignupID", null);
                    // The signup key is read as a nullable Guid so a missing key gives a clear
                    // exception instead of a failure inside Delete.
                    if (esId == null)
                        throw new Exception("No ExtendedCaresignupID");
                    // The begin time arrives as a string and is parsed only when building the
                    // refusal message; "N/A" is the default when the value is absent.
                    var bdt = p.GetValueOr<string>("BeginDateTime", "N/A");
                    var attendanceType = p.GetValueOr<string>("AttendanceType", null);
                    // AttendanceType here is the value on the selected prune row, which
                    // PruneToolSubView filled with display text, so DoNotPrune receives that text
                    // rather than the stored code.
                    if(ExtendedCareAttendanceTypePicklist.DoNotPrune(attendanceType))
                        vrc.AddResult("AttendanceType", $"Signup on {bdt.ToDateTime().ToShortDateString()} counts towards billing and cannot be removed");
                    else
                        vrc = ExtendedCareSignup.App.Delete(esId.Value, true);

                    // The returned collection reaches the caller either way, so a refusal shows as
                    // a validation message instead of an exception.
                    return vrc;
                });

                return action;
            }
        }
		#endregion


		#endregion


		#region Layout Configuration Extension

		#region FormConfiguration Layout Extension

		#region GridView Form State Extension
		
		
		/// <summary>
		/// Layout of the per-occurrence signup grid. Its toolbar combines the new, edit and delete
		/// entries for the session context with export and the four check-in and check-out
		/// commands, and it shows who checked each child out.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration GridForOccurrenceViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "GridForOccurrenceViewForm";
                // The label is a template, so the shown heading uses the BeginDateTime value
                // formatted as m/d/Y.
                form.Label = LabelConfiguration.TextOnly("Extended Care Signups on {{date BeginDateTime \"m/d/Y\"}}");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareSignupID",
			        "ExtendedCareSessionTitle",
			        "ExtendedCareSessionID",
			        "ExtendedCareSessionGroupTitle",
			        "ExtendedCareSessionGroupID",
			        "ExtendedCareSessionSignupConfigTitle",
			        "ExtendedCareSessionSignupConfigID",
			        "ExtendedCareParticipantTitle",
			        "ExtendedCareParticipantID",
			        "OccurrenceTitle",
			        "OccurrenceID",
			        "WaitlistOrder",
			        "AttendanceType",
			        "CheckInDateTime",
			        "CheckOutDateTime",
                    "ActualCheckedOutName",
                    "CheckedOutByName",
			        "ParticipantName",
			        "ParticipantFirstName",
			        "ParticipantLastName",
                    "BeginDateTime",
                    "EndDateTime",
                    "SignupIDs"
		        };
                // Entries are state and action names as strings; CheckOut opens the CheckOutForm
                // state rather than saving directly, which SaveCheckOut does inside that form.
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
                    ToolbarItemConfiguration.Action("NewForExtendedCareSessionAdmin"),
                    ToolbarItemConfiguration.Action("EditForExtendedCareSession", LabelConfiguration.TextAndIcon("Edit", CssResources.FontEdit)),
                    ToolbarItemConfiguration.Action("DeleteForExtendedCareSession"),
			        ToolbarItemConfiguration.Action("Close"),
                    ToolbarItemConfiguration.Action("ExportSignups"),
                    ToolbarItemConfiguration.Action("CheckInNow"),
                    ToolbarItemConfiguration.Action("CheckInAtOccurrenceBegin"),
                    ToolbarItemConfiguration.Action("CheckOut"),
                    ToolbarItemConfiguration.Action("CheckOutAtOccurrenceEnd"),
			        ToolbarItemConfiguration.Search
		        };
		        // The form reacts when other views report data changes, so check-ins made
		        // elsewhere can show here without a manual reload.
		        form.ListenForDataChanges = true;

                 form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                 {

                    new GridConfiguration() 
			        {
				        // Double-click and the single context-menu entry both open
				        // EditForExtendedCareSession, the edit state that hides the session key.
				        DoubleClickPropertyName = "EditForExtendedCareSession",
				        ContextMenu = new System.Collections.Generic.List<ContextMenuConfiguration> {new Galsanex.Common.Admin.Views.ContextMenuConfiguration(){ PropertyName = "EditForExtendedCareSession", Title = "Edit" }},
				        ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
				        {
					        GridColumnConfiguration.Simple("ExtendedCareSignupID", 0),
					        GridColumnConfiguration.Simple("ParticipantLastName", 90, "Last Name"),
					        GridColumnConfiguration.Simple("ParticipantFirstName", 90, "First Name"),
					        GridColumnConfiguration.Simple("ExtendedCareSessionGroupTitle", 120),
					        GridColumnConfiguration.Simple("CheckInDateTime", 100),
					        GridColumnConfiguration.Simple("CheckOutDateTime", 100),
                            GridColumnConfiguration.Simple("ActualCheckedOutName", 100),
                            GridColumnConfiguration.Simple("AttendanceType", 100),
					        GridColumnConfiguration.Simple("ExtendedCareSessionSignupConfigTitle", 120),
					        GridColumnConfiguration.Simple("ExtendedCareSessionID", 0),
				        }
			        }
                };
                 // Sorts by last name ascending on first display, overriding GridInitialSort's
                 // session-title sort for this layout.
                 form.InitialSort = new Galsanex.Common.Lib.Linq.SortBy()
                 {
                     PropertyName = "ParticipantLastName",
                     Direction = Common.Lib.Linq.SortDirection.Ascending
                 };
                return form;
            }
        }
		#endregion
		
		
		#region GridView Form State Extension
		
		
		/// <summary>
		/// Layout of the per-session signup grid. It shares columns with the occurrence grid but
		/// has no check-in commands, lists the raw check-out person fields instead of
		/// ActualCheckedOutName, and adds paging.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration GridForExtendedCareSessionViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "GridForExtendedCareSessionViewForm";
                form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareSignupID",
			        "ExtendedCareSessionTitle",
			        "ExtendedCareSessionID",
			        "ExtendedCareSessionGroupTitle",
			        "ExtendedCareSessionGroupID",
			        "ExtendedCareSessionSignupConfigTitle",
			        "ExtendedCareSessionSignupConfigID",
			        "ExtendedCareParticipantTitle",
			        "ExtendedCareParticipantID",
			        "OccurrenceTitle",
			        "OccurrenceID",
			        "WaitlistOrder",
			        "AttendanceType",
			        "CheckInDateTime",
			        "CheckOutDateTime",
			        "CheckedOutByParentID",
			        "CheckedOutByParentSystemClassID",
			        "CheckedOutByName",
			        "ParticipantName",
			        "ParticipantFirstName",
			        "ParticipantLastName",
                    "BeginDateTime",
                    "EndDateTime",
                    "SignupIDs"
		        };
                // The toolbar offers new, edit, export and delete, and no Close entry, unlike the
                // occurrence grid.
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
                    ToolbarItemConfiguration.Action("NewForExtendedCareSessionAdmin"),
                    ToolbarItemConfiguration.Action("EditForExtendedCareSession", LabelConfiguration.TextAndIcon("Edit", CssResources.FontEdit)),
			        ToolbarItemConfiguration.Action("ExportSignups"),
                    ToolbarItemConfiguration.Action("DeleteForExtendedCareSession"),
		        };
                form.ListenForDataChanges = true;

                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                 {

                    new GridConfiguration() 
			        {
				        DoubleClickPropertyName = "EditForExtendedCareSession",
				        ContextMenu = new System.Collections.Generic.List<ContextMenuConfiguration> {new Galsanex.Common.Admin.Views.ContextMenuConfiguration(){ PropertyName = "EditForExtendedCareSession", Title = "Edit" }},
				        ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
				        {
					        GridColumnConfiguration.Simple("ExtendedCareSignupID", 0),
					        GridColumnConfiguration.Simple("ParticipantLastName", 90, "Last Name"),
					        GridColumnConfiguration.Simple("ParticipantFirstName", 90, "First Name"),
					        GridColumnConfiguration.Simple("ExtendedCareSessionGroupTitle", 120),
					        GridColumnConfiguration.Simple("CheckInDateTime", 100),
					        GridColumnConfiguration.Simple("CheckOutDateTime", 100),
					        GridColumnConfiguration.Simple("AttendanceType", 100),
					        GridColumnConfiguration.Simple("ExtendedCareSessionSignupConfigTitle", 120),
					        GridColumnConfiguration.Simple("ExtendedCareSessionID", 0),
				        }
			        }
                };
                // Initial sort by last name ascending, the same as the occurrence grid.
                form.InitialSort = new Galsanex.Common.Lib.Linq.SortBy()
                {
                    PropertyName = "ParticipantLastName",
                    Direction = Common.Lib.Linq.SortDirection.Ascending
                };

                 // Paging is switched on only for this layout among the grid layouts built from
                 // scratch here.
                 form.BottomToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
                 {
                     PagingConfiguration.DefaultOn
                 };

                return form;
            }
        }
		#endregion

		#region FormConfiguration Layout Extension


		#region Form State Extension

		/// <summary>
		/// Review layout for the ReviewSignups state. It carries the participant key and the signup
		/// list and renders them through ReviewSignupsTemplate.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ReviewSignupsForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "ReviewSignupsForm";
                form.Label = LabelConfiguration.TextOnly("Review your signups");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareParticipantID",
                    "ExtendedCareSignups",
		        };
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("Close"),
		        };
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("ReviewSignupsTemplate"),
                };
                return form;
            }
        }

        /// <summary>
        /// The template reads the participant key from the view context through the __view helper
        /// and loops over ExtendedCareSignups with an each block.
        /// </summary>
        [TemplateField]
        public string ReviewSignupsTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Extended Care Signup to Extended Care Participant <b>{{#with __view}}{{ExtendedCareParticipantID}}{{/with}}</b></div>{{#each ExtendedCareSignups}}test {{/each}}";
            }
        }
		#endregion


		#region Form State Extension
		
		/// <summary>
		/// Layout of a new signup started from a participant. Its data fields include Firstname and
		/// Lastname for the heading, and a reaction on the config field controls whether the
		/// occurrence picker appears.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareParticipantSubViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "NewForExtendedCareParticipantSubViewForm";
                form.Label = LabelConfiguration.TextOnly($"New Signup");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareSessionID",
			        "ExtendedCareSessionSignupConfigID",
                    "OccurrenceID",
			        "ExtendedCareParticipantID",
                    "Firstname",
                    "Lastname",
                    "ShowOccurrenceSelection",
		        };
		        // Listening for data changes lets the reaction's returned ShowOccurrenceSelection
		        // value update the form.
		        form.ListenForDataChanges = true;
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("RunSignups"),
			        ToolbarItemConfiguration.Action("Close"),
		        };
                // The OccurrenceID field is shown only while ShowOccurrenceSelection equals true,
                // a value that only the reaction below sets.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("New Signup for {{Firstname}} {{Lastname}}"),
			        FieldConfiguration.Auto("ExtendedCareSessionID"),
			        FieldConfiguration.Picklist("ExtendedCareSessionSignupConfigID"),
                    FieldConfiguration.Auto("OccurrenceID").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "ShowOccurrenceSelection", Type = DataAwareChangeTypeEnum.ShowFormItem, Value = true}),
			        FieldConfiguration.TemplateField("{{ExtendedCareParticipantTitle}}"),
                };

                // Runs ShowOccurrenceReaction each time ExtendedCareSessionSignupConfigID changes,
                // and returns an object whose ShowOccurrenceSelection updates the flag.
                form.Reactions = new System.Collections.Generic.List<ReactionConfiguration>
                {
                    new ReactionConfiguration()
                    { 
                        Trigger = new ReactionTriggerConfiguration("ExtendedCareSessionSignupConfigID"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("ShowOccurrenceReaction", p =>
                        {
                            var show = false;
                            // A cleared config selection gives null here and hides the occurrence
                            // field again.
                            var esscId = p.GetValueOr<Guid?>("ExtendedCareSessionSignupConfigID", null);
                            if (esscId == null)
                                show = false;
                            else
                            {
                                // Loads the chosen config to read its SignupModelCode; this is a
                                // lookup for every change of the dropdown.
                                var essc = ExtendedCareSessionSignupConfig.Get(esscId.Value);
                                // An exact, case-sensitive comparison: only the code "Single
                                // Occurrence" shows the field, and any other code keeps show
                                // false.
                                if (essc.SignupModelCode == "Single Occurrence")
                                {
                                    show = true;
                                }
                            }
                            // The anonymous object carries just the one flag, so no other field on
                            // the form is touched by the reaction.
                            return new { ShowOccurrenceSelection = show };
                        }),
                    },
                }; 
                return form;
            }
        }

		#endregion
		#region Form State Extension
		/// <summary>
		/// Layout behind NewForExtendedCareSessionAdmin. It has the same reaction and occurrence
		/// logic as the participant version, but lets the user pick the participant and has no name
		/// heading.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareSessionAdminForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "NewForExtendedCareSessionAdminForm";
                form.Label = LabelConfiguration.TextOnly("New Signup");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareParticipantID",
			        "ExtendedCareSessionID",
			        "ExtendedCareSessionSignupConfigID",
                    "OccurrenceID",
                    "ShowOccurrenceSelection",
		        };
		        form.ListenForDataChanges = true;
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("RunSignups"),
			        ToolbarItemConfiguration.Action("Close"),
		        };
                // The session is fixed by the state's creation call, so only participant, config
                // and occurrence are editable here.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("New Signup"),
			        FieldConfiguration.Auto("ExtendedCareParticipantID"),
			        FieldConfiguration.Picklist("ExtendedCareSessionSignupConfigID"),
                    FieldConfiguration.Auto("OccurrenceID").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "ShowOccurrenceSelection", Type = DataAwareChangeTypeEnum.ShowFormItem, Value = true}),
			        FieldConfiguration.TemplateField("{{ExtendedCareParticipantTitle}}"),
                };

                // Same trigger and logic as the participant form's reaction: a config whose
                // SignupModelCode is "Single Occurrence" shows the occurrence picker, and anything
                // else hides it.
                form.Reactions = new System.Collections.Generic.List<ReactionConfiguration>
                {
                    new ReactionConfiguration()
                    { 
                        Trigger = new ReactionTriggerConfiguration("ExtendedCareSessionSignupConfigID"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("ShowOccurrenceReaction", p =>
                        {
                            var show = false;
                            var esscId = p.GetValueOr<Guid?>("ExtendedCareSessionSignupConfigID", null);
                            if(esscId == null)
                                show = false;
                            else
                            {
                                var essc = ExtendedCareSessionSignupConfig.Get(esscId.Value);
                                if (essc.SignupModelCode == "Single Occurrence")
                                {
                                    show = true;
                                }
                            }
                            return new { ShowOccurrenceSelection = show };
                        }),
                    },
                }; 
                return form;
            }
        }
		#endregion
		#region Form State Extension
		
		/// <summary>
		/// Layout of the participant sub-view. Its toolbar opens a new signup or the prune tool,
		/// and its only item embeds the ExtendedCareParticipantSignupsCalendar view.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration ForExtendedCareParticipantSubViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "ForExtendedCareParticipantSubViewForm";
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareParticipantID",
		        };
		        form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("NewForExtendedCareParticipantSubView"),
			        ToolbarItemConfiguration.Action("PruneTool"),
		        };
				form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.Simple("null", typeof(Views.ExtendedCareParticipantSignupsCalendar), "POPULATE"),
                };
                return form;
            }
        }
		#endregion

        
		#region Form State Extension
		
        /// <summary>
        /// Layout for ConfigureSignupType; it collects session, config, occurrence, waitlist
        /// position and participant.
        /// </summary>
        public Galsanex.Common.Admin.Views.LayoutConfiguration ConfigureSignupTypeForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "ConfigureSignupTypeForm";
                form.Label = LabelConfiguration.TextOnly($"Select Signup Type");
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareSessionID",
			        "ExtendedCareSessionSignupConfigID",
			        "OccurrenceID",
			        "WaitlistOrder",
			        "ExtendedCareParticipantID",
		        };
                // The first item names NewForExtendedCareParticipantTemplate, the template
                // property defined further down. The OccurrenceID field's data-awareness compares
                // the config field with the value "Single Occurrence" rather than using a
                // reaction.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("NewForExtendedCareParticipantTemplate"),
			        FieldConfiguration.Auto("ExtendedCareSessionSignupConfigID"),
			        FieldConfiguration.Auto("OccurrenceID").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "ExtendedCareSessionSignupConfigID", Value="Single Occurrence", Type = DataAwareChangeTypeEnum.ShowFormItem}),
			        FieldConfiguration.Auto("ExtendedCareParticipantID"),
                };
                return form;
            }
        }
		#endregion

		#region Form State Extension
		
		/// <summary>
		/// Bulk session-group form. Its data fields carry the session key and SignupIDs, and its
		/// one editable field is the group key; no state here names its layout command, and its
		/// toolbar has only Close.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration BulkAssignSessionGroupForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "BulkAssignSessionGroupForm";
                form.Label = LabelConfiguration.TextAndIcon("Bulk Group Assign", CssResources.FontWrench);
                form.TopToolbar =  new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.Action("Close"),
            };
                form.DataFields = new System.Collections.Generic.List<string>()
            {
                "ExtendedCareSessionID",
                "SignupIDs",
            };
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ExtendedCareSessionGroupID"),
                };
                return form;
            }
        }

		#endregion

		#region Form State Extension
		
		/// <summary>
		/// Layout behind NewForGridForExtendedCareSessionView, with SaveNewAndClose and
		/// SaveNewAndNew on the toolbar and the session key carried as data.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration NewForGridForExtendedCareSessionViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "NewForGridForExtendedCareSessionViewForm";
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("SaveNewAndClose"),
			        ToolbarItemConfiguration.Action("SaveNewAndNew"),
			        ToolbarItemConfiguration.Action("Close"),
		        };
                form.DataFields = new System.Collections.Generic.List<string>
		        {
			        "ExtendedCareSessionID",
		        };
		        form.Label = LabelConfiguration.TextOnly($"Add Extended Care Signup to Extended Care Session");
                // The heading item names NewForExtendedCareSessionTemplate. The occurrence field
                // set is disabled through data-awareness when the config field equals "Selected
                // Days".
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"),
			        FieldConfiguration.Auto("ExtendedCareParticipantID"),
			        FieldConfiguration.Auto("ExtendedCareSessionGroupID"),
			        FieldConfiguration.Auto("ExtendedCareSessionSignupConfigID"),
			        FieldConfiguration.Auto("OccurrenceID").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "ExtendedCareSessionSignupConfigID", Value="Selected Days", Type = DataAwareChangeTypeEnum.DisableFieldset}),
			        FieldConfiguration.Auto("AttendanceType"),
                };
                return form;
            }
        }
		#endregion

        
		#region Form State Extension
		
		/// <summary>
		/// Check-out dialog opened by the CheckOut state. It shows the child's name in a heading
		/// and edits the picked person, the free-text name and the proposed check-out time before
		/// SaveCheckOut.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration CheckOutForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "CheckOutForm";
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("SaveCheckOut"),
			        ToolbarItemConfiguration.Action("Close"),
		        };
                form.DataFields = new System.Collections.Generic.List<string>
		        {
                    "ExtendedCareSignupID",
			        "ExtendedCareParticipantID",
                    "CheckedOutByParentID",
                    "CheckedOutByName",
                    "Firstname",
                    "Lastname",
                    "CheckOutDateTime"
		        };
                // CheckOutDateTime is pre-filled by the state's lambda, so the user mostly
                // confirms or adjusts it.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h1>Check out {{Firstname}} {{Lastname}}</h1>"),
                    FieldConfiguration.Auto("CheckedOutByParentID"),
			        FieldConfiguration.Auto("CheckedOutByName"),
                    FieldConfiguration.Auto("CheckOutDateTime"),
                };
                return form;
            }
        }
		#endregion

		#region Form State Extension
		
		/// <summary>
		/// Outer prune tool form. It holds the two filter dates and the embedded PruneToolSubView
		/// grid; it ignores dirty state because it only filters and shows rows.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration PruneToolForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "PruneToolForm";
                form.DataFields = new System.Collections.Generic.List<string>
		        {
					"ExtendedCareSignupID",
					"ExtendedCareSessionSignupConfigID",
					"BeginDateTime",
					"EndDateTime",
					"ExtendedCareSessionTitle",
					"ExtendedCareSignupConfigTitle",
					"ExtendedCareParticipantID",
					"PersonTitle",
					"AttendanceType",
					"DayOfWeek"
		        };
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
		        {
			        ToolbarItemConfiguration.Action("Close"),
		        };
                form.ListenForDataChanges = true;
                // IgnoreDirty stops the filter boxes from marking the form as having unsaved
                // changes.
                form.IgnoreDirty = true;
                // The heading prints PersonTitle, the warning states that Delete has no
                // confirmation, and the grid is refreshed whenever FilterBeginDate or
                // FilterEndDate change.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h2>Prune Signups for {{PersonTitle}}</h2>"),
                    new FH(new FFH(){"FilterBeginDate", "FilterEndDate"}),
                    FieldConfiguration.TemplateField("<div class=\"tw-import-warning alert-danger alert\"><div style='font-weight: bold;'><span style='color: red;'>Note:</span> The Delete button has no confirmation. Once its clicked, the signup are gone for good!</div></div>"),
                    SubviewConfiguration.Simple("Choose Signups", typeof(ExtendedCareSignupView), "PruneToolSubView")
                    .WithPropertyName("PruneGrid")
                    .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "FilterBeginDate,FilterEndDate", Type = DataAwareChangeTypeEnum.Refresh}),
                };
                return form;
            }
        }
        #endregion


		#region Form State Extension
		
		
		/// <summary>
		/// Grid layout of the prune sub-view. Its data fields include the filter dates so they
		/// reach PruneToolSubView on each refresh.
		/// </summary>
		public Galsanex.Common.Admin.Views.LayoutConfiguration PruneToolSubViewForm
        {
            get {
                var form = new Galsanex.Common.Admin.Views.FormConfiguration();
                form.LayoutCommand = "PruneToolSubViewForm";
                form.DataFields = new System.Collections.Generic.List<string>
		        {
					"ExtendedCareSignupID",
					"ExtendedCareSessionSignupConfigID",
					"BeginDateTime",
					"EndDateTime",
					"ExtendedCareSessionID",
					"ExtendedCareSessionTitle",
					"ExtendedCareSignupConfigTitle",
					"ExtendedCareParticipantID",
					"ExtendedCareParticipantTitle",
					"AttendanceType",
					"DayOfWeek",
					"FilterBeginDate",
					"FilterEndDate"
		        };
		        form.ListenForDataChanges = true;
                // Prune deletes the selected rows and Edit opens a row. The three picklists filter
                // by signup config, attendance type and session, and Filters adds the signup
                // type's generic filters.
                form.TopToolbar = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.ToolbarItemConfiguration>
                    { 
                        ToolbarItemConfiguration.Action("Prune"),
                        ToolbarItemConfiguration.Action("Edit"),
                        ToolbarItemConfiguration.Picklist(typeof(ExtendedCareSessionSignupConfigAllPickList), "ExtendedCareSessionSignupConfigID", PrimitiveType.Int, "By SessionConfig", 100, true, false, false, true),
                        ToolbarItemConfiguration.Picklist(typeof(ExtendedCareAttendanceTypePicklist), "AttendanceType", PrimitiveType.String, "By Attendance Type", 100, true, false, false, true),
                        ToolbarItemConfiguration.Picklist(typeof(ExtendedCareSession.ExtendedCareSessionNewPickList), "ExtendedCareSessionID", PrimitiveType.Int, "By Session", 100, true, false, false, true),
                        ToolbarItemConfiguration.Filters(typeof(ExtendedCareSignup)),
                    };
                form.IgnoreDirty = true;
                // Key columns use width 0, the date, title, attendance and weekday columns are 100
                // wide, and a double-click opens the Edit state.
                form.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("ExtendedCareSignupID", 0),
                            GridColumnConfiguration.Simple("ExtendedCareSessionSignupConfigID", 0),
                            GridColumnConfiguration.Simple("BeginDateTime", 100),
                            GridColumnConfiguration.Simple("EndDateTime", 100),
                            GridColumnConfiguration.Simple("ExtendedCareSessionID", 0),
                            GridColumnConfiguration.Simple("ExtendedCareSessionTitle", 100),
                            GridColumnConfiguration.Simple("ExtendedCareSignupConfigTitle", 100),
                            GridColumnConfiguration.Simple("AttendanceType", 100),
                            GridColumnConfiguration.Simple("DayOfWeek", 100)
                        },
                        DoubleClickPropertyName = "Edit"
                    }
                };
                
                return form;
            }
        }
		#endregion

		#endregion

		#endregion


		
		#endregion

		#region Data View Extension
		
		/// <summary>
		/// Export link built through ExportMapView.CreateFor. It is keyed on ExtendedCareSignupID,
		/// and ExtendedCareSignupQuery is passed both in the datasource list and as the last
		/// argument, each time as its own new instance.
		/// </summary>
		public Galsanex.Common.Admin.Views.ViewLinkConfiguration ExportSignups
        {
            get
            {
                return ExportMapView.CreateFor("ExportSignups",
                        "ExtendedCareSignupID",
                        LabelConfiguration.TextAndIcon("Export Signups", CssResources.FontExport),
                        "Export Extended Care Signups",
                        new System.Collections.Generic.List<Datasources.IGalsanexDatasource>
                        {
                            new Datasources.ExtendedCareSignupQuery(),
                        },
                        new Datasources.ExtendedCareSignupQuery());
            }
        }
		#endregion




		
		#region EditView State Extension
		
		/// <summary>
		/// Link that opens this view's EDIT command as an inline slide for one selected row; the
		/// label text is "Edit Alert".
		/// </summary>
		public ViewLinkConfiguration EditSessionView
        {
            get
            {
                var link = new ViewLinkConfiguration();
                link.ViewName = typeof(ExtendedCareSignupView);
                link.Command =  "EDIT";
                link.Label = LabelConfiguration.TextAndIcon("Edit Alert", CssResources.FontEdit);
                link.Launch = LaunchConfiguration.InlineSlide;
                link.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return link;
            }
        }
		#endregion


		#region ForView Extension

		/// <summary>
		/// Signup grid scoped to one session group. It loads rows through
		/// GetByExtendedCareSessionGroupID and matches incoming context on
		/// ExtendedCareSessionGroupID; the same For, New, Edit and Delete pattern repeats below for
		/// config, occurrence, session and participant.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForExtendedCareSessionGroup
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FOREXTENDEDCARESESSIONGROUP";
				state.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareSessionGroupID");
				state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionGroupID";
				return state;
			}
		}

		/// <summary>
		/// Adapts the base GridForm for the group context: it drops the group title column, renames
		/// the new and delete commands to their group versions, and adds a group-specific edit
		/// entry.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForExtendedCareSessionGroupForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
				form.Items.ChangeBy(x => x is GridConfiguration, x =>
				{
					var grid = x as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ExtendedCareSessionGroupTitle");
					// The Delete menu entry is pointed at DeleteForExtendedCareSessionGroup and
					// retitled Remove.
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m =>
					{
						m.PropertyName = "DeleteForExtendedCareSessionGroup";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForExtendedCareSessionGroup";
					// The inserted entry's PropertyName is the group edit command, so the next
					// ChangeBy, which matches PropertyName "Edit", retitles only the original
					// entry; both titles end in a space as written.
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareSessionGroup", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m =>
					{
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				// Points the toolbar's New button at the group-specific new state so new rows come
				// from NewForExtendedCareSessionGroup.
				form.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSessionGroup");
				// The base grid sort is applied only when the form has no initial sort of its own.
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSessionGroup");
				form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
				// The bottom toolbar may be absent, so its Tree entry is removed only after a null
				// check.
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				// Focus goes to the first focusable item after all changes, so it reflects the
				// final item list.
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		#endregion

		#region NewView Extension

		/// <summary>
		/// Heading of the group new form, naming the group through the view context's Title.
		/// </summary>
		[TemplateField]
		public string NewForExtendedCareSessionGroupTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Extended Care Signup to Extended Care Session Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New state for a signup inside a group, built on RunAdjustment(New) with an icon-only
		/// label; its layout is NewForExtendedCareSessionGroupForm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareSessionGroup
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFOREXTENDEDCARESESSIONGROUP";
				state.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,Galsanex.Common.Admin.Views.CssResources.New);
                return state;
			}
		}

		/// <summary>
		/// Adapts the base NewForm for the group context: the group field is removed, a heading
		/// template is inserted first, and the key field is wrapped in a labelled vertical field
		/// set.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareSessionGroupForm
		{
            get
            {
				var form = RunAdjustment(NewForm);
				var Map = new Common.Lib.ParameterMap("ExtendedCareSignupTitle", "ExtendedCareSignupTitle");
				form.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
				form.Items.RemoveBy("ExtendedCareSessionGroupID");
				form.Label.Text = "Add Extended Care Signup to Extended Care Session Group";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionGroupTemplate"));
				// Replaces the key field item with a field set that holds the same key field at 95
				// percent anchor width.
				form.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSignupID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Signup or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExtendedCareSignupID").WithSize(SizeConfiguration.Anchor95) },
				}
				);
				// Renames SaveNewAndContinue to SaveNewAndNew and makes that the Enter action, so
				// pressing Enter saves and opens another blank form.
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
        }
		#endregion

        #region EditView Extension

        /// <summary>
        /// Edit state for the group context, built on RunAdjustment(Edit) with an edit icon and no
        /// text.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForExtendedCareSessionGroup
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOREXTENDEDCARESESSIONGROUP";
                state.LayoutCommand = "EDITFOREXTENDEDCARESESSIONGROUPFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.Edit);
                    
                return state;
            }
        }

        /// <summary>
        /// Edit form for the group context, built from the base EditForm without the group field;
        /// MarkFirstFocusField sets the focus on the remaining items.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForExtendedCareSessionGroupForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOREXTENDEDCARESESSIONGROUPFORM";
                form.Items.RemoveBy("ExtendedCareSessionGroupID");
				MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion


		#region DeleteView Extension

        /// <summary>
        /// Delete action for the group context, built on the base Delete action with its label text
        /// changed to Remove.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForExtendedCareSessionGroup
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOREXTENDEDCARESESSIONGROUP";
                action.Label.Text = "Remove";
				return action;
            }
        }
		#endregion
		#region ForView Extension

		/// <summary>
		/// Signup grid scoped to one signup config, loaded through
		/// GetByExtendedCareSessionSignupConfigID and matched on ExtendedCareSessionSignupConfigID.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForExtendedCareSessionSignupConfig
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FOREXTENDEDCARESESSIONSIGNUPCONFIG";
				state.LayoutCommand = "FOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareSessionSignupConfigID");
				state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionSignupConfigID";
				return state;
			}
		}

		/// <summary>
		/// Config-context grid form; it follows the group version step for step, with
		/// config-specific command names and the config title column removed.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForExtendedCareSessionSignupConfigForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
				form.Items.ChangeBy(x => x is GridConfiguration, x =>
				{
					var grid = x as GridConfiguration;
					// Drops the config title column; the ContextMenu changes that follow use the
					// same order as the group form, so only the original Edit entry gets the "Edit
					// Relationship to " title.
					grid.ColumnSetup.RemoveBy("ExtendedCareSessionSignupConfigTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m =>
					{
						m.PropertyName = "DeleteForExtendedCareSessionSignupConfig";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForExtendedCareSessionSignupConfig";
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareSessionSignupConfig", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m =>
					{
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSessionSignupConfig");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSessionSignupConfig");
				form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		#endregion
		#region NewView Extension

		/// <summary>
		/// Heading of the config new form, naming the config through the view context's Title.
		/// </summary>
		[TemplateField]
		public string NewForExtendedCareSessionSignupConfigTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Extended Care Signup to Extended Care Session Signup Config <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New state for a signup within a config, laid out by
		/// NewForExtendedCareSessionSignupConfigForm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareSessionSignupConfig
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFOREXTENDEDCARESESSIONSIGNUPCONFIG";
				state.LayoutCommand = "NEWFOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,Galsanex.Common.Admin.Views.CssResources.New);
                return state;
			}
		}

		/// <summary>
		/// Config-context new form: the config field is removed, the heading template goes first,
		/// the key field is wrapped, and Enter saves and starts another.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareSessionSignupConfigForm
		{
            get
            {
				var form = RunAdjustment(NewForm);
				var Map = new Common.Lib.ParameterMap("ExtendedCareSignupTitle", "ExtendedCareSignupTitle");
				form.LayoutCommand = "NEWFOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
				form.Items.RemoveBy("ExtendedCareSessionSignupConfigID");
				form.Label.Text = "Add Extended Care Signup to Extended Care Session Signup Config";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionSignupConfigTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSignupID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Signup or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExtendedCareSignupID").WithSize(SizeConfiguration.Anchor95) },
				}
				);
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
        }
		#endregion

        #region EditView Extension

        /// <summary>
        /// Edit state for the config context, built on RunAdjustment(Edit).
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForExtendedCareSessionSignupConfig
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOREXTENDEDCARESESSIONSIGNUPCONFIG";
                state.LayoutCommand = "EDITFOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.Edit);
                    
                return state;
            }
        }

        /// <summary>
        /// Edit form for the config context without the config field, with first focus marked on
        /// what remains.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForExtendedCareSessionSignupConfigForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOREXTENDEDCARESESSIONSIGNUPCONFIGFORM";
                form.Items.RemoveBy("ExtendedCareSessionSignupConfigID");
				MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion


		#region DeleteView Extension

        /// <summary>
        /// Delete action for the config context, relabelled Remove.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForExtendedCareSessionSignupConfig
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOREXTENDEDCARESESSIONSIGNUPCONFIG";
                action.Label.Text = "Remove";
				return action;
            }
        }
		#endregion
		#region ForView Extension

		/// <summary>
		/// Signup grid scoped to one occurrence, loaded through GetByOccurrenceID, the same App
		/// method GridForOccurrenceView uses, but laid out from the base GridForm rather than the
		/// custom occurrence grid.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForOccurrence
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FOROCCURRENCE";
				state.LayoutCommand = "FOROCCURRENCEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByOccurrenceID");
				state.OperatingOnTypeMatchPropertyName = "OccurrenceID";
				return state;
			}
		}

		/// <summary>
		/// Occurrence-context grid form following the shared pattern with occurrence command names.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForOccurrenceForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FOROCCURRENCEFORM";
				form.Items.ChangeBy(x => x is GridConfiguration, x =>
				{
					var grid = x as GridConfiguration;
					// Removes the OccurrenceTitle column, since this grid is reached through the
					// occurrence state that loads rows by OccurrenceID.
					grid.ColumnSetup.RemoveBy("OccurrenceTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m =>
					{
						m.PropertyName = "DeleteForOccurrence";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForOccurrence";
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForOccurrence", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m =>
					{
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForOccurrence");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForOccurrence");
				form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		#endregion
		#region NewView Extension

		[TemplateField]
		public string NewForOccurrenceTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Extended Care Signup to Occurrence <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		/// <summary>
		/// New state for a signup within an occurrence, laid out by NewForOccurrenceForm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForOccurrence
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFOROCCURRENCE";
				state.LayoutCommand = "NEWFOROCCURRENCEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,Galsanex.Common.Admin.Views.CssResources.New);
                return state;
			}
		}

		/// <summary>
		/// Occurrence-context new form; the OccurrenceID field is removed, so the occurrence is not
		/// edited here.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForOccurrenceForm
		{
            get
            {
				var form = RunAdjustment(NewForm);
				var Map = new Common.Lib.ParameterMap("ExtendedCareSignupTitle", "ExtendedCareSignupTitle");
				form.LayoutCommand = "NEWFOROCCURRENCEFORM";
				form.Items.RemoveBy("OccurrenceID");
				form.Label.Text = "Add Extended Care Signup to Occurrence";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOccurrenceTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSignupID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Signup or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExtendedCareSignupID").WithSize(SizeConfiguration.Anchor95) },
				}
				);
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
        }
		#endregion

        #region EditView Extension

        /// <summary>
        /// Edit state for the occurrence context, built on RunAdjustment(Edit).
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForOccurrence
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOROCCURRENCE";
                state.LayoutCommand = "EDITFOROCCURRENCEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.Edit);
                    
                return state;
            }
        }

        /// <summary>
        /// Edit form for the occurrence context with the OccurrenceID field removed.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForOccurrenceForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOROCCURRENCEFORM";
                form.Items.RemoveBy("OccurrenceID");
				MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion


		#region DeleteView Extension

        /// <summary>
        /// Delete action for the occurrence context, relabelled Remove.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForOccurrence
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOROCCURRENCE";
                action.Label.Text = "Remove";
				return action;
            }
        }
		#endregion
		#region ForView Extension

		/// <summary>
		/// Signup grid scoped to one session. It uses the same App method and match property as
		/// GridForExtendedCareSessionView, but its layout comes from the base GridForm.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForExtendedCareSession
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FOREXTENDEDCARESESSION";
				state.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareSessionID");
				state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
				return state;
			}
		}

		/// <summary>
		/// Session-context grid form. DeleteForExtendedCareSession and EditForExtendedCareSession,
		/// set here, are also what the two custom grid layouts name on their toolbars.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForExtendedCareSessionForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
				form.Items.ChangeBy(x => x is GridConfiguration, x =>
				{
					var grid = x as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ExtendedCareSessionTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m =>
					{
						m.PropertyName = "DeleteForExtendedCareSession";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForExtendedCareSession";
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareSession", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m =>
					{
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSession");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSession");
				form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		#endregion
		#region NewView Extension

		[TemplateField]
		public string NewForExtendedCareSessionTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Extended Care Signup to Extended Care Session <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}

		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareSession
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFOREXTENDEDCARESESSION";
				state.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,Galsanex.Common.Admin.Views.CssResources.New);
                return state;
			}
		}

		/// <summary>
		/// Session-context new form; the session field is removed and the
		/// NewForExtendedCareSessionTemplate heading is inserted first, the same template
		/// NewForGridForExtendedCareSessionViewForm uses.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareSessionForm
		{
            get
            {
				var form = RunAdjustment(NewForm);
				var Map = new Common.Lib.ParameterMap("ExtendedCareSignupTitle", "ExtendedCareSignupTitle");
				form.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
				form.Items.RemoveBy("ExtendedCareSessionID");
				form.Label.Text = "Add Extended Care Signup to Extended Care Session";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSignupID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Signup or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExtendedCareSignupID").WithSize(SizeConfiguration.Anchor95) },
				}
				);
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
        }
		#endregion

        #region EditView Extension

        /// <summary>
        /// Edit state for the session context, opened by double-click in both custom grids.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForExtendedCareSession
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOREXTENDEDCARESESSION";
                state.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.Edit);
                    
                return state;
            }
        }

        /// <summary>
        /// Edit form for the session context with the session field removed, so editing from a
        /// session grid cannot move a signup to another session.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForExtendedCareSessionForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";
                form.Items.RemoveBy("ExtendedCareSessionID");
				MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion


		#region DeleteView Extension

        /// <summary>
        /// Delete action for the session context, relabelled Remove; both custom grids place it on
        /// their toolbars.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForExtendedCareSession
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOREXTENDEDCARESESSION";
                action.Label.Text = "Remove";
				return action;
            }
        }
		#endregion
		#region ForView Extension

		/// <summary>
		/// Signup grid scoped to one participant, loaded through GetByExtendedCareParticipantID
		/// with the grid's parameters and matched on ExtendedCareParticipantID.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.StateConfiguration ForExtendedCareParticipant
		{
			get
			{
				var state = RunAdjustment(Grid);
				state.Command = "FOREXTENDEDCAREPARTICIPANT";
				state.LayoutCommand = "FOREXTENDEDCAREPARTICIPANTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "GetByExtendedCareParticipantID");
				state.OperatingOnTypeMatchPropertyName = "ExtendedCareParticipantID";
				return state;
			}
		}

		/// <summary>
		/// Participant-context grid form, following the same steps as the other context forms with
		/// the participant title column removed.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration ForExtendedCareParticipantForm
		{
			get
			{
				var form = RunAdjustment(GridForm);
				form.LayoutCommand = "FOREXTENDEDCAREPARTICIPANTFORM";
				form.Items.ChangeBy(x => x is GridConfiguration, x =>
				{
					var grid = x as GridConfiguration;
					grid.ColumnSetup.RemoveBy("ExtendedCareParticipantTitle");
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Delete", m =>
					{
						m.PropertyName = "DeleteForExtendedCareParticipant";
						m.Title = "Remove";
						return m;
					});
					grid.DoubleClickPropertyName = "EditForExtendedCareParticipant";
					grid.ContextMenu.InsertAfter(m => m.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForExtendedCareParticipant", Title = "Edit " });
					grid.ContextMenu.ChangeBy(m => m.PropertyName == "Edit", m =>
					{
						m.Title = "Edit Relationship to ";
						return m;
					});
					return grid;
				});
				form.TopToolbar.ChangePropertyName("New", "NewForExtendedCareParticipant");
				if (form.InitialSort == null)
					AdjustGridSort(form);
				form.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareParticipant");
				form.Label = LabelConfiguration.TextOnly("Extended Care Signups");
				if (form.BottomToolbar != null)
					form.BottomToolbar.RemoveBy("Tree");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
			}
		}
		#endregion
		#region NewView Extension

		/// <summary>
		/// Heading for a new signup under a participant. Unlike the other headings it prints
		/// ExtendedCareParticipantID from the view context rather than Title;
		/// ConfigureSignupTypeForm also uses it.
		/// </summary>
		[TemplateField]
		public string NewForExtendedCareParticipantTemplate
		{
			get
			{
				return @"<div class='tw-info-header'>Add Extended Care Signup to Extended Care Participant <b>{{#with __view}}{{ExtendedCareParticipantID}}{{/with}}</b></div>";
			}
		}

		public virtual Galsanex.Common.Admin.Views.StateConfiguration NewForExtendedCareParticipant
		{
			get
			{
				var state = RunAdjustment(New);
				state.Command = "NEWFOREXTENDEDCAREPARTICIPANT";
				state.LayoutCommand = "NEWFOREXTENDEDCAREPARTICIPANTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null,Galsanex.Common.Admin.Views.CssResources.New);
                return state;
			}
		}

		/// <summary>
		/// Participant-context new form with the participant field removed and Enter bound to
		/// SaveNewAndNew.
		/// </summary>
		public virtual Galsanex.Common.Admin.Views.LayoutConfiguration NewForExtendedCareParticipantForm
		{
            get
            {
				var form = RunAdjustment(NewForm);
				var Map = new Common.Lib.ParameterMap("ExtendedCareSignupTitle", "ExtendedCareSignupTitle");
				form.LayoutCommand = "NEWFOREXTENDEDCAREPARTICIPANTFORM";
				form.Items.RemoveBy("ExtendedCareParticipantID");
				form.Label.Text = "Add Extended Care Signup to Extended Care Participant";
				form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareParticipantTemplate"));
				form.Items.ReplaceBy(x => x.PropertyName == "ExtendedCareSignupID", new FieldSetConfiguration()
				{
					Label = LabelConfiguration.TextOnly("Find an existing Extended Care Signup or create a new one..."),
					Layout = FieldSetLayout.Vertical,
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { FieldConfiguration.Auto("ExtendedCareSignupID").WithSize(SizeConfiguration.Anchor95) },
				}
				);
				form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				form.TopToolbar.SetEnter("SaveNewAndNew");
				form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
        }
		#endregion

        #region EditView Extension

        /// <summary>
        /// Edit state for the participant context, built on RunAdjustment(Edit).
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.StateConfiguration EditForExtendedCareParticipant
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFOREXTENDEDCAREPARTICIPANT";
                state.LayoutCommand = "EDITFOREXTENDEDCAREPARTICIPANTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, Galsanex.Common.Admin.Views.CssResources.Edit);
                    
                return state;
            }
        }

        /// <summary>
        /// Edit form for the participant context with the participant field removed.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.LayoutConfiguration EditForExtendedCareParticipantForm
        {
            get
            {
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFOREXTENDEDCAREPARTICIPANTFORM";
                form.Items.RemoveBy("ExtendedCareParticipantID");
				MarkFirstFocusField(form.Items);
                return form;
            }
        }
        #endregion


		#region DeleteView Extension

        /// <summary>
        /// Delete action for the participant context, relabelled Remove.
        /// </summary>
        public virtual Galsanex.Common.Admin.Views.ActionConfiguration DeleteForExtendedCareParticipant
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOREXTENDEDCAREPARTICIPANT";
                action.Label.Text = "Remove";
				return action;
            }
        }
		#endregion


		#region Overrides

		#region NewMethodConfiguration Override

		/// <summary>
		/// Replaces the base view's new-record method with ExtendedCareSignup.App.SearchOnSession.
		/// </summary>
		public override Galsanex.Common.Admin.Views.MethodConfiguration NewMethodConfiguration
		{
			get { return MethodConfiguration.MethodInvoke(typeof(ExtendedCareSignup.App), "SearchOnSession"); }
		}
		#endregion

		#region GridColumns Override
		
		/// <summary>
		/// Base grid columns as name and width pairs: key columns are 0 wide and the visible title,
		/// date and check-out columns 120. GridForm-based layouts start from these.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
        {
            get { 
                var cols = new FastColumnList
			    {
				    {"ExtendedCareSignupID", 0},
				    {"ExtendedCareSessionTitle", 120},
				    {"ExtendedCareSessionID", 0},
				    {"ExtendedCareSessionGroupTitle", 120},
				    {"ExtendedCareSessionGroupID", 0},
				    {"ExtendedCareSessionSignupConfigTitle", 120},
				    {"ExtendedCareSessionSignupConfigID", 0},
				    {"ExtendedCareParticipantTitle", 120},
				    {"ExtendedCareParticipantID", 0},
				    {"OccurrenceTitle", 120},
				    {"OccurrenceID", 0},
				    {"WaitlistOrder", 120},
				    {"AttendanceType", 120},
				    {"CheckInDateTime", 120},
				    {"CheckOutDateTime", 120},
				    {"CheckedOutByParentID", 120},
				    {"CheckedOutByParentSystemClassID", 120},
				    {"CheckedOutByName", 120},
				    {"OptOutDateTime", 120},
                };
                return cols; 
            }
        }
		#endregion
		#region GridLabelText Override
		
		/// <summary>
		/// Label of the base grid.
		/// </summary>
		public override string GridLabelText
        {
            get { return "Extended Care Signups"; }
        }
		#endregion
		#region GridInitialSort Override
		
		/// <summary>
		/// Base grid sort by session title ascending; the context forms apply their own sort
		/// through AdjustGridSort only when no initial sort is set.
		/// </summary>
		public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
				return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "ExtendedCareSessionTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }
		#endregion

		#region EditFormTitle Override
		
		/// <summary>
		/// Title of the base edit form.
		/// </summary>
		public override string EditFormTitle
		{
			get { return "Edit Extended Care Signup"; }
		}
		#endregion
		#region EditFormFields Override
		
		/// <summary>
		/// Edit fields reuse the new-form fields, taking OverrideNewFormItems when it is set,
		/// otherwise AdjustNewFormItems(NewFormFields), and then append the modifiable fieldset for
		/// the key.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset("ExtendedCareSignupID"));
                return fields;
            }
        }
		#endregion
		#region EditFormAdditionalDataFields Override
		
		/// <summary>
		/// Starts from NewFormAdditionalDataFields and adds the audit fields and the five resolved
		/// titles, skipping any already present. With the single key defined below, the result
		/// holds ten names.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
        {
            get {
                var fields = NewFormAdditionalDataFields;
                var list = System.Linq.Enumerable.ToList(fields);
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("ExtendedCareSessionTitle")) list.Add("ExtendedCareSessionTitle");
                if (!list.Contains("ExtendedCareSessionGroupTitle")) list.Add("ExtendedCareSessionGroupTitle");
                if (!list.Contains("ExtendedCareSessionSignupConfigTitle")) list.Add("ExtendedCareSessionSignupConfigTitle");
                if (!list.Contains("ExtendedCareParticipantTitle")) list.Add("ExtendedCareParticipantTitle");
                if (!list.Contains("OccurrenceTitle")) list.Add("OccurrenceTitle");
                fields = list.ToArray();
                return fields; 
            }
        }
        
        /// <summary>
        /// Returns the edit form's data fields unchanged.
        /// </summary>
        public override System.Collections.Generic.List<string> AdjustEditFormDataFields(System.Collections.Generic.List<string> DataFields)
        {
            return DataFields;
        }
		#endregion
		
		#region AdjustEditFormItems Override
		
        /// <summary>
        /// Drops the class-number field from the edit form and relabels CheckedOutByName so it
        /// reads as the fallback for a person missing from the picklist above it.
        /// </summary>
        public override System.Collections.Generic.List<LayoutFieldConfiguration> AdjustEditFormItems(System.Collections.Generic.List<LayoutFieldConfiguration> Form)
        {
                Form.RemoveBy("CheckedOutByParentSystemClassID");
                Form.ChangeBy(x => (x.PropertyName == "CheckedOutByName"), x =>
                {
                    x.Label = LabelConfiguration.TextOnly("Name of 'Other' Checkout Person (if not listed in field above)");
                    return x;
                });
            return Form;
        }
		#endregion

		#region NewFormTitle Override
		
		/// <summary>
		/// Title of the base new form.
		/// </summary>
		public override string NewFormTitle
        {
            get { return "Add Extended Care Signup"; }
        }
		#endregion
		#region NewFormFields Override
		
		/// <summary>
		/// Auto fields for every editable column, in this order; the edit form builds on the same
		/// list, and the context new forms remove one of these by name.
		/// </summary>
		public override System.Collections.Generic.List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new System.Collections.Generic.List<LayoutFieldConfiguration>{
                     FieldConfiguration.Auto("ExtendedCareSessionID"),
                     FieldConfiguration.Auto("ExtendedCareSessionGroupID"),
                     FieldConfiguration.Auto("ExtendedCareSessionSignupConfigID"),
                     FieldConfiguration.Auto("ExtendedCareParticipantID"),
                     FieldConfiguration.Auto("OccurrenceID"),
                     FieldConfiguration.Auto("WaitlistOrder"),
                     FieldConfiguration.Auto("AttendanceType"),
                     FieldConfiguration.Auto("CheckInDateTime"),
                     FieldConfiguration.Auto("CheckOutDateTime"),
                     FieldConfiguration.Auto("CheckedOutByParentID"),
                     FieldConfiguration.Auto("CheckedOutByParentSystemClassID"),
                     FieldConfiguration.Auto("CheckedOutByName"),
                     FieldConfiguration.Auto("OptOutDateTime"),
                 };
            }
        }
		#endregion
        #region NewFormAdditionalDataFields Override
        /// <summary>
        /// Only the key is carried as extra data on the new form; EditFormAdditionalDataFields
        /// extends this array for editing.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[]{"ExtendedCareSignupID"}; }
        }
		#endregion
		#endregion
	}
}
