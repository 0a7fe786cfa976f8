/*
 * Builds the grid, form and action configurations for records that link a student, a status code
 * and an attrition date to a parent record, which is identified by ParentID plus
 * ParentSystemClassID. Each variant starts from a base configuration (Grid, GridForm, New,
 * NewForm, Edit, EditForm or Delete) and changes it into a per-student or per-parent form, list or
 * action. A state's Command and LayoutCommand strings match the property names: ForParent sets
 * "FORPARENTFORM", and ForParentForm stamps that same value on its form. Three computed row
 * fields, EditorViewType, MapParentIDToOnEdit and EditParentCommand, go into the grid at width 0
 * so that EditParentDynamic can pick an editor for each row's parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments are the entity, its Full and App types, the data table and the Guid
	/// key type.
	/// </summary>
	public class AttritionStatusJoinView : CrudViewBaseSimple<AttritionStatusJoin, AttritionStatusJoin.Full, AttritionStatusJoin.App, Data.tw_AttritionStatusJoin, System.Guid>
	{
		/// <summary>
		/// SuperTermOrTermTitle and ParentType are not filled in this class. ForStudentForm adds
		/// them as data fields and grid columns.
		/// </summary>
		[DataField]
		[NiceName("Title")]
		public string SuperTermOrTermTitle { get; set; }
		[DataField]
		[NiceName("Type")]
		public string ParentType { get; set; }
		/// <summary>
		/// Runs Grid through RunAdjustment, then points the state at
		/// AttritionStatusJoin.App.GetByStudentID and at the ForStudentForm layout.
		/// </summary>
		public StateConfiguration ForStudent { get {
			var state = this.RunAdjustment(Grid);
			state.Command = "FORSTUDENT";
			state.LayoutCommand = "FORSTUDENTFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(AttritionStatusJoin.App), "GetByStudentID");
			return state;
		} }

		/// <summary>
		/// Adds the two extra data fields so they travel with each row. It then replaces the first
		/// grid's columns outright with four columns of widths 200, 120, 200 and 200, so no columns
		/// from GridColumns are kept.
		/// </summary>
		public LayoutConfiguration ForStudentForm { get {
			var form = this.RunAdjustment(GridForm);
			form.LayoutCommand = "FORSTUDENTFORM";
			form.DataFields.Add("SuperTermOrTermTitle");
			form.DataFields.Add("ParentType");
			var grid = form.Items.GetFirstGrid();
			grid.ColumnSetup = new List<GridColumnConfiguration>()
			{
				GridColumnConfiguration.Simple("SuperTermOrTermTitle", 200),
				GridColumnConfiguration.Simple("ParentType", 120),
				GridColumnConfiguration.Simple("StatusCode", 200),
				GridColumnConfiguration.Simple("AttritionDate", 200)
			};
			return form;   
		} }

		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName ("Item Title")]
		public string ParentTitle { get; set; }
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName ("Item Type")]
		public string ParentSystemClassTitle { get; set; }
        /// <summary>
        /// Resolved per row from the ParentSystemClassID in the transform object. The setter is
        /// empty, so any value assigned to it is discarded.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set
            {
            }
        }
        /// <summary>
        /// EditParentDynamic reads this constant through GetCommandFromPropertyName, so every row's
        /// parent editor opens with the "EDIT" command.
        /// </summary>
        [DataField]
		public string EditParentCommand { get { return "EDIT"; } }
        /// <summary>
        /// Yields the first primary key name of the parent type, for example "XID" for the key list
        /// {"XID","YID"}. EditParentDynamic then sends this row's ParentID under that name. A
        /// throwaway instance is created on every read, once for each row.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                // Null when the class id is missing, the type is unknown, the instance is not an
                // IGalsanexLinqObject, or it has no key names. Activator.CreateInstance needs a
                // parameterless constructor on the parent type.
                int? systemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemClassID.HasValue)
                {
                    var type = SystemClass.App.GetType(systemClassID.Value);
                    if (type != null)
                    {
                        var tempObject = Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (tempObject != null)
                        {
                            var keyNames = tempObject.PrimaryKeyNames;
                            if (keyNames.Length > 0)
                            {
                                return keyNames[0];
                            }
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// The key is hidden and disabled. New records receive the NEW_RECORD_ID placeholder, and
        /// NewFormAdditionalDataFields carries the key with the form.
        /// </summary>
        [PrimaryKey]
		[NewValue(NewValue.NEW_RECORD_ID)]
		[IsRequired]
		[NiceName("Attrition Status Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
        public virtual Guid AttritionStatusJoinID { get; set; }

        [IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public virtual Guid ParentID { get; set; }

        [IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        [IsRequired]
		[NiceName("Student")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public virtual Guid StudentID { get; set; }

        /// <summary>
        /// StatusCode is required and limited to 100 characters, and a new record starts with an
        /// empty string.
        /// </summary>
        [IsRequired]
		[NiceName("Status Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
        public virtual string StatusCode { get; set; }

        /// <summary>
        /// AttritionDate is kept as a string of up to 50 characters, not as a DateTime, and is
        /// marked ManagedDate.
        /// </summary>
        [NiceName("Attrition Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[IsRequired]
		[ManagedDate]
        public virtual string AttritionDate { get; set; }

        /// <summary>
        /// Created and Modified both default to NOW_LOCAL on new records and are disabled for
        /// editing.
        /// </summary>
        [IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.NOW_LOCAL)]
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
		[NewValue(NewValue.NOW_LOCAL)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// The name ModifedBy is used verbatim in GridColumns and NewFormFields, so a rename must
        /// change those strings too.
        /// </summary>
        [NiceName("Modifed By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        public virtual Guid? ModifedBy { get; set; }

		/// <summary>
		/// Unlike ForStudent, this uses Grid without RunAdjustment, and it queries
		/// AttritionStatusJoin.App.GetByParentID.
		/// </summary>
		public virtual StateConfiguration ForParent { get {
			var state = Grid;
			state.Command = "FORPARENT";
			state.LayoutCommand = "FORPARENTFORM";
			state.Method = MethodConfiguration.MethodInvoke(typeof(AttritionStatusJoin.App), "GetByParentID");
			return state;
		} }

		/// <summary>
		/// Every row here shares one parent, so the parent ID, title and type are stripped from
		/// each grid's columns and from the form's data fields. The toolbar is rebuilt so that
		/// edit, delete and new act in the parent's scope.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm { get {
			var form = GridForm;
			
			form.LayoutCommand = "FORPARENTFORM";

			form.Items.ChangeBy(a => a is GridConfiguration, (a) => { 
				var z = (GridConfiguration)a; 
				z.ColumnSetup.RemoveBy("ParentID");
				z.ColumnSetup.RemoveBy("ParentTitle");
				z.ColumnSetup.RemoveBy("ParentSystemClassTitle");
				return z;
			});

			// Runs after the column removal, so it sees only the reduced column set.
			AdjustGridSort(form);

			var fields = form.DataFields;
			fields.Remove("ParentID");
			fields.Remove("ParentTitle");
			fields.Remove("ParentSystemClassTitle");

			// Renaming by property keeps each button's position while swapping Edit and Delete for
			// their parent-scoped states. NewForParent is inserted first, and the dynamic parent
			// editor is dropped.
			form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
			form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
			form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
			form.TopToolbar.RemoveBy("EditParentDynamic");
			form.Label = LabelConfiguration.TextOnly("Attrition Status Joins");

			// Cleanup runs only after all renames, inserts and removals, so it works on the final
			// list. The bottom toolbar is touched only when one exists.
			form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
			if (form.BottomToolbar != null)
				form.BottomToolbar.RemoveBy("Tree");
			return form;
		} }
		
		public virtual StateConfiguration NewForParent { get {
			var state = New;
			state.Command = "NEWFORPARENT";
			state.LayoutCommand = "NEWFORPARENTFORM";
			state.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
			return state;
		} }

		/// <summary>
		/// Strips the parent fields, because the parent is already the context. The item whose
		/// PropertyName is "" is replaced by a labelled 2x2 fieldset that wraps an auto field for
		/// that same property name, anchored at 95% width, and focus is set to it.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm { get {
			var form = NewForm;
			ParameterMap stringmap = new ParameterMap("AttritionStatusTitle", "AttritionStatusTitle");
			form.LayoutCommand = "NEWFORPARENTFORM";
			form.Items.RemoveBy("ParentID");
			form.Items.RemoveBy("ParentSystemClassID");

			form.Items.ReplaceBy(x => x.PropertyName == "",
				new FieldSetConfiguration() 
				{
					Label = LabelConfiguration.TextOnly("Find an existing Attrition Status or create a new one..."),
					Layout = FieldSetLayout.Grid2x2,
					Items = new List<LayoutFieldConfiguration>()
					{
						FieldConfiguration.Auto("").WithSize(SizeConfiguration.Anchor95)
					}
				}
			);
			form.FocusPropertyName = "";
			return form;
		} }
		public virtual StateConfiguration EditForParent { get {
			var state = Edit;
			state.Command = "EDITFORPARENT";
			state.LayoutCommand = "EDITFORPARENTFORM";
			state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
			return state;
		} }

		/// <summary>
		/// MarkFirstFocusField runs after the parent fields are removed, so focus lands on the
		/// first field that remains.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm { get {
			var form = EditForm;
			form.LayoutCommand = "EDITFORPARENTFORM";
			form.Items.RemoveBy("ParentID");
			form.Items.RemoveBy("ParentSystemClassID");
			MarkFirstFocusField(form.Items);
			return form;
		} }

		public override LabelConfiguration EditButtonLabel { get { return LabelConfiguration.IconOnly("tw-icon-edit-relation"); } }
		
		/// <summary>
		/// Builds on the overridden Delete, so it inherits the "Removing..." mask and only changes
		/// the command and the label text.
		/// </summary>
		public ActionConfiguration DeleteForParent { get { 
				var state = Delete;
				state.Command = "DELETEFORPARENT";
				state.Label.Text = "Remove";
				return state;
			} 
		}
		
		/// <summary>
		/// Width-0 entries are data-only columns. They carry the IDs and the three computed fields
		/// that EditParentDynamic reads for each row; the visible columns are the titles, status,
		/// date and ModifedBy.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get {
			FastColumnList list = new FastColumnList();
			list.Add("AttritionStatusJoinID", 0);
			list.Add("ParentID", 0);
			list.Add("ParentTitle", 200);
			list.Add("EditorViewType", 0);
			list.Add("MapParentIDToOnEdit", 0);
			list.Add("EditParentCommand", 0);
			list.Add("ParentSystemClassID", 0);
			list.Add("ParentSystemClassTitle", 100);
			list.Add("StudentTitle", 120);
			list.Add("StudentID", 0);
			list.Add("StatusCode", 120);
			list.Add("AttritionDate", 120);
			list.Add("ModifedBy", 120);
			return list;
		} }

		public override string GridLabelText { get {
			return "Attrition Status Joins";
		} }

		/// <summary>
		/// Sorting ascending by ParentSystemClassID groups rows by parent type on first load.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
                return new SortBy() { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending };
            }
		}

		/// <summary>
		/// The generic New button is removed; new joins are added from the NewForParent button that
		/// ForParentForm inserts.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var list = base.GridTopToolbar();
			list.RemoveBy("New").Cleanup();
			return list;
		}

        /// <summary>
        /// For each row, the view comes from EditorViewType, ParentID is passed under the name in
        /// MapParentIDToOnEdit, and the command comes from EditParentCommand.
        /// </summary>
        public StateConfiguration EditParentDynamic { get {
			var state = Edit;
			state.Command = "EDITPARENTDYNAMIC";
			state.GetViewNameFromPropertyName = "EditorViewType";
            state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
			state.GetCommandFromPropertyName = "EditParentCommand";
			state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
			return state;
		} }
		
		public override string EditFormTitle { get {
			return "Edit relationship with Attrition Status ";
		} }
		
		/// <summary>
		/// The {{...}} placeholders are filled from the record's data fields when the template is
		/// rendered.
		/// </summary>
		[TemplateField]
		public string HeaderForEdit { get { return "<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Attrition Status:&nbsp;&nbsp;<b>{{AttritionStatusTitle}}</b></div>"; } }
		
		/// <summary>
		/// Both inserts go to index 0, so the header ends up first and the 70-high empty container
		/// second. From NewFormFields the result is HeaderForEdit, the container, StudentID,
		/// StatusCode, AttritionDate and ModifedBy.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields { get {
			var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
			fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(height: 70), new List<LayoutFieldConfiguration>()));
			fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
			fields.RemoveBy("");
			fields.RemoveBy("ParentID");
			fields.RemoveBy("ParentSystemClassID");
			return fields;
		} }
		
		/// <summary>
		/// Returns a fresh array with the same entries as NewFormAdditionalDataFields, which
		/// currently holds only AttritionStatusJoinID.
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get {
			var fields = NewFormAdditionalDataFields;
			var list = fields.ToList();
			fields = list.ToArray();
			return fields;
		} }
		
		public override string NewFormTitle { get {
			return "Add relationship with Attrition Status ";
		} }

		/// <summary>
		/// The base field list includes the parent fields. The parent-scoped forms and the edit
		/// form remove them again by property name.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get {
			return new List<LayoutFieldConfiguration>() {
				FieldConfiguration.Auto("ParentID"),
				FieldConfiguration.Auto("ParentSystemClassID"),
				FieldConfiguration.Auto("StudentID"),
				FieldConfiguration.Auto("StatusCode"),
				FieldConfiguration.Auto("AttritionDate"),
				FieldConfiguration.Auto("ModifedBy")
			};

		} }

		public override string[] NewFormAdditionalDataFields { get {
			return new string[] {
				"AttritionStatusJoinID",
			};

		} }

		public override LabelConfiguration DeleteLabel { get {
			return LabelConfiguration.TextAndIcon(text: "Remove", icon: "tw-icon-remove");
		} }

		/// <summary>
		/// Sets the "Removing..." mask on top of the base action. DeleteForParent inherits it
		/// because it starts from this property.
		/// </summary>
		public override ActionConfiguration Delete {
			get {
				var action = base.Delete;
				action.Mask = "Removing...";
				return action;
			}
		}
	}
}
