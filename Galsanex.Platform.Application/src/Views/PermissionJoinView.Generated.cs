/*
 * Declares PermissionJoinView as a CRUD view over PermissionJoin records keyed by Guid. Its
 * attributed properties give each field's key, default value, display and validation. The
 * overrides set the default grid columns, the label, an ascending sort on ParentID and an
 * Active-status filter, and they build the new and edit forms. The edit form is derived from the
 * new form: EditFormFields starts from the new-form items and EditFormAdditionalDataFields starts
 * from NewFormAdditionalDataFields, so changes to the new form carry into edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SortDirection = Galsanex.Common.Lib.Linq.SortDirection;
using System.Web.UI.HtmlControls;
using System.ComponentModel.DataAnnotations;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System.Transactions;

using Galsanex;
using static Galsanex.Common.Admin.Views.Extensions;

namespace Galsanex.Platform.Application.Views
{
    public partial class PermissionJoinView : CrudViewBaseSimple<Galsanex.Platform.Application.PermissionJoin, Galsanex.Platform.Application.PermissionJoin.Full, Galsanex.Platform.Application.PermissionJoin.App, Data.tw_PermissionJoin, Guid>
    {

		/// <summary>
		/// Primary key; each new record gets a fresh GUID, and the field is hidden and disabled.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Permission Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid PermissionJoinID { get; set; }
		[IsRequired]
		[NiceName("Item Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[@StringLength(255)]
		[NewValue("")]
		public virtual string ParentID { get; set; }
		/// <summary>
		/// Foreign key to Permission, chosen as an object from PermissionPickList; PermissionCode
		/// and PermissionTitle are the related fields named in the ForeignKey attribute.
		/// </summary>
		[PicklistField(PicklistName = typeof(Permission.PermissionPickList), Mode = PicklistMode.Object)]
		[ForeignKey(typeof(Permission), "PermissionCode", "PermissionTitle", "Permission")]
		[IsRequired]
		[NiceName("Permission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Guid PermissionID { get; set; }
		/// <summary>
		/// Searchable text paired with PermissionID; it is also appended to the edit form's data
		/// fields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Permission")]
		public string PermissionTitle { get; set; }
		/// <summary>
		/// Deny starts false on new records and displays as Yes or No.
		/// </summary>
		[IsRequired]
		[NiceName("Deny")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public virtual bool Deny { get; set; }
		/// <summary>
		/// Active starts true, and its display values are HTML spans with the tw-active or
		/// tw-inactive class.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown")]
		[NewValue(true)]
		public virtual bool Active { get; set; }
		/// <summary>
		/// Created and Modified are set to the current time on new records and are shown read-only
		/// as a full date and time.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.FullDateTime)]
		public virtual DateTime Created { get; set; }
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.FullDateTime)]
		public virtual DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		/// <summary>
		/// ParentTitle and PermissionTitle are taken from PermissionJoin.Full rather than the base
		/// entity; the ID columns are listed with 0 and the title columns with 200.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {get{
			return new FastColumnList
			{
				{nameof(Galsanex.Platform.Application.PermissionJoin.PermissionJoinID),0},
				{nameof(Galsanex.Platform.Application.PermissionJoin.ParentID),0},
				{nameof(Galsanex.Platform.Application.PermissionJoin.Full.ParentTitle),200},
				{nameof(Galsanex.Platform.Application.PermissionJoin.Full.PermissionTitle),200},
				{nameof(Galsanex.Platform.Application.PermissionJoin.PermissionID),0},
				{nameof(Galsanex.Platform.Application.PermissionJoin.Deny),36},
				{nameof(Galsanex.Platform.Application.PermissionJoin.Active),54},
			};
		}}

		public override string GridLabelText { get {
			return "Permission Joins";
			}
		}
		public override SortBy GridInitialSort { get {
			return new SortBy{PropertyName=nameof(ParentID),Direction=SortDirection.Ascending};
		}}
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
		    var gridTopToolbar = base.GridTopToolbar();
		    // The Active-status picklist is inserted after the Tab-type item, leaving the other
		    // base toolbar items in place.
		    gridTopToolbar.InsertAfter(t => t.Type == ToolbarItemType.Tab, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"));
		    return gridTopToolbar;
		}

		public override string EditFormTitle { get {
			return "Edit relationship with Permission ";
		}}
		/// <summary>
		/// Edit-form header showing the parent's class title, its title and the row's permission
		/// title.
		/// </summary>
		[TemplateField]
        public string HeaderForEdit { get {
            return @"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{Title}}</b><br/><br/>Permission:&nbsp;&nbsp;<b>{{PermissionTitle}}</b></div>";
        }}
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// OverrideNewFormItems is used when set; otherwise the new-form fields pass
				// through AdjustNewFormItems.
				var ret = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// If the base list is the four NewFormFields unchanged, the two InsertAt(0) calls
				// give header, button row, ParentID, PermissionID, Deny, Active. The removal and
				// the append below then leave header, buttons, ParentID, Deny, Active, fieldset.
				ret.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Button("EditForForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					FieldConfiguration.Button(nameof(EditForPermissionForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
				}));
				ret.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
                // PermissionID is not an editable field on an existing join; the
                // EditForPermissionForm button above links to the Permission instead.
                ret.RemoveBy(nameof(PermissionID));
                ret.Add(GetModifiableFieldset(nameof(PermissionJoinID)));
				return ret;
			} 
		}

		public override string[] EditFormAdditionalDataFields { get {
			// Copies the new-form data fields and appends each audit field and PermissionTitle
			// only if absent, so no name is repeated; starting from the single PermissionJoinID
			// entry, the result has six names.
			var ret = NewFormAdditionalDataFields;
			var additional = ret.ToList();
			if(!additional.Contains(nameof(Galsanex.Platform.Application.PermissionJoin.Created))) additional.Add(nameof(Galsanex.Platform.Application.PermissionJoin.Created));
			if(!additional.Contains(nameof(Galsanex.Platform.Application.PermissionJoin.CreatedBy))) additional.Add(nameof(Galsanex.Platform.Application.PermissionJoin.CreatedBy));
			if(!additional.Contains(nameof(Galsanex.Platform.Application.PermissionJoin.Modified))) additional.Add(nameof(Galsanex.Platform.Application.PermissionJoin.Modified));
			if(!additional.Contains(nameof(Galsanex.Platform.Application.PermissionJoin.ModifiedBy))) additional.Add(nameof(Galsanex.Platform.Application.PermissionJoin.ModifiedBy));
			if(!additional.Contains(nameof(Galsanex.Platform.Application.PermissionJoin.Full.PermissionTitle))) additional.Add(nameof(Galsanex.Platform.Application.PermissionJoin.Full.PermissionTitle));
			ret=additional.ToArray();
			return ret; } }

		public override string NewFormTitle { get {
			return "Add relationship with Permission ";
		}}
		public override List<LayoutFieldConfiguration> NewFormFields { get {
			return new List<LayoutFieldConfiguration>(){
				FieldConfiguration.Auto(nameof(ParentID)),
				FieldConfiguration.Auto(nameof(PermissionID)),
				FieldConfiguration.Auto(nameof(Deny)),
				FieldConfiguration.Auto(nameof(Active))
			};
		}}
		/// <summary>
		/// PermissionJoinID is sent as data on the new form even though it is not one of its
		/// visible fields.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get {
			return new string[]{
				nameof(PermissionJoinID)
			};
		}}

		public override LabelConfiguration DeleteLabel{ get {
			return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
		}}
		/// <summary>
		/// Builds on the base Delete and adds a Removing... mask; DeleteForPermission starts from
		/// this action.
		/// </summary>
		public override ActionConfiguration Delete{ get {
			var ret = base.Delete;
			ret.Mask="Removing...";
			return ret;
		}}
	}
}
