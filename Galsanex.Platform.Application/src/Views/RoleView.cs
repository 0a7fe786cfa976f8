/*
 * Defines the admin create/edit view for roles. The attributed properties describe each bound
 * field, and the overrides shape the grid, the add form and the edit form. The edit form reuses
 * the add form's field list and appends a tab holding a sub-role subview and a modification tab.
 * The edit form's extra data fields are the add form's extra fields plus the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Extensions = Galsanex.Common.Admin.Views.Extensions;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
	public class RoleView : CrudViewBaseSimple<Role, Role.Full, Role.App, tw_Role, Guid>
    {
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // With New and Delete taken off the grid toolbar, the grid offers no button to create
            // or delete a role.
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.RemoveBy("Delete");
            return layout;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Title and ApplicationRoleTypeTitle both get a template holding their own {{Name}}
            // placeholder, the same placeholder form that EditFormTitle uses.
            layout.Items
                .ChangeBy("ApplicationRoleTypeTitle", x => ((FieldConfiguration)x)
                    .WithTemplate("{{ApplicationRoleTypeTitle}}")
                );

            // ApplicationRoleCode is on the add form through NewFormFields but is dropped from the
            // edit layout here.
            layout.Items
                .RemoveBy("ApplicationRoleCode");

            layout.Items
            .ChangeBy("Title", x => ((FieldConfiguration)x)
                .WithTemplate("{{Title}}")
            );

            return layout;
        }

	    /// <summary>
	    /// The key gets a new Guid when a record is created and is hidden and disabled. It still
	    /// travels with form data through NewFormAdditionalDataFields.
	    /// </summary>
	    [PrimaryKey, NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Role")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
        [Disabled]
		public virtual Guid RoleID { get; set; }
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
		[StringLength(100)]
        [NewValue("")]
		public virtual String Title { get; set; }
		[IsRequired]
		[NiceName("Application Role Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
		[StringLength(50)]
		[NewValue("")]
		public virtual String ApplicationRoleCode { get; set; }
		[IsRequired]
		[NiceName("Priority")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual Int32 Priority { get; set; }
		/// <summary>
		/// Created and Modified start at the current time and are disabled. The audit fields reach
		/// the edit form only through EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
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
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
		public virtual DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Disabled]
		public virtual Guid? ModifiedBy { get; set; }

        public override List<GridColumnConfiguration> GridColumns
        {
            // Title leads the columns, which matches GridInitialSort ordering rows by Title
            // ascending.
            get { return new FastColumnList
            {            
                {"Title", 240},
                {"RoleID", 0},            
                {"ApplicationRoleCode", 120},
                {"Priority", 120},

            }; }
        }
        
        public override String GridLabelText { get { return "Roles"; } }
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }

        public override string EditFormTitle { get { return "Edit Role: {{Title}}"; } }      
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // A non-null OverrideNewFormItems wins. Otherwise the add-form fields pass through
                // AdjustNewFormItems. The edit form therefore shows Title, ApplicationRoleCode and
                // Priority before the tab.
                var nfi = this.OverrideNewFormItems
                    ?? this.AdjustNewFormItems(this.NewFormFields);

                nfi.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {                        
                        SubviewConfiguration.SimpleAsFit("Sub Roles", typeof(SubRoleView), "FORROLE"),
                        GetModifiableTab("RoleID"),
                    }
                });

                return nfi;
            }
        }

        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = this.NewFormAdditionalDataFields;
                // The Contains checks add each audit field at most once, even if the add-form list
                // already has it. For example, the base {"RoleID"} becomes RoleID, Created,
                // CreatedBy, Modified, ModifiedBy.
                var fieldList = fields.ToList();

                if (!fieldList.Contains("Created")) fieldList.Add("Created");
                if (!fieldList.Contains("CreatedBy")) fieldList.Add("CreatedBy");
                if (!fieldList.Contains("Modified")) fieldList.Add("Modified");
                if (!fieldList.Contains("ModifiedBy")) fieldList.Add("ModifiedBy");

                fields = fieldList.ToArray();

                return fields;
            }
        }

        public override string NewFormTitle { get { return "Add Role"; } }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                { 
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("ApplicationRoleCode"),
                    FieldConfiguration.Auto("Priority"),
                };
            }
        }
        /// <summary>
        /// RoleID is sent with the add form's data even though NewFormFields does not show it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { "RoleID" }; } }
	}
}
