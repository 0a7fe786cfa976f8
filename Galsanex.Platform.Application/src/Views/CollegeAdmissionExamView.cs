/*
 * Configures the grid, forms and actions for college admission exam records. The attributed
 * properties declare each field's label, validation, default and display. The "for student"
 * members take the inherited Grid, GridForm, New, NewForm, Edit, EditForm and Delete
 * configurations, pass each through RunAdjustment, then give them their own command names and drop
 * the student field or column, since the student is already known. The overrides at the end supply
 * the grid columns, sort and labels, and the field lists that the edit form builds on.
 */
#pragma warning disable 1591     // disable warnings for undocumented generated code

namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Data.Linq;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Data;

    /// <summary>
    /// The last type argument, System.Guid, is the same type as the CollegeAdmissionExamID primary
    /// key below.
    /// </summary>
    public class CollegeAdmissionExamView : CrudViewBaseSimple<CollegeAdmissionExam, CollegeAdmissionExam.Full, CollegeAdmissionExam.App, Galsanex.Platform.Application.Data.tw_CollegeAdmissionExam, System.Guid>
    {
        /// <summary>
        /// Filled with a new Guid when a record is created; hidden and disabled, so users never
        /// type or change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("College Admission Exam")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid CollegeAdmissionExamID { get; set; }

        /// <summary>
        /// Chosen through a search-mode student picklist; the foreign key attribute links it to
        /// Student and names StudentIdentification and StudentTitle as the related display fields.
        /// </summary>
        [PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
        [IsRequired]
        [NiceName("Student")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid StudentID { get; set; }

        /// <summary>
        /// Not virtual and not required. It is the grid's initial sort key and is added to the edit
        /// form's extra data fields, but the per-student grid removes its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Student")]
        public string StudentTitle { get; set; }

        [IsRequired]
        [NiceName("Test Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual System.String TestName { get; set; }

        [NiceName("Sub Test Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual System.String SubTestName { get; set; }

        /// <summary>
        /// Kept as a string of up to 50 characters rather than a DateTime; the display attribute
        /// shows only the localized date part.
        /// </summary>
        [IsRequired]
        [NiceName("Test Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [ManagedDate]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.LocalizedDateOnly)]
        public virtual System.String TestDate { get; set; }

        /// <summary>
        /// Also free text of up to 50 characters, so sorting compares text, not numbers.
        /// </summary>
        [IsRequired]
        [NiceName("Score")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual System.String Score { get; set; }

        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual System.String Note { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are disabled. They
        /// reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state for one student's exams: rows come from GetByStudentID on the App type,
        /// matched on StudentID. Its FORSTUDENTFORM layout command ties it to ForStudentForm below.
        /// </summary>
        public virtual StateConfiguration ForStudent 
        {
        	get 
            {
	        	var container = RunAdjustment(Grid);
                container.Command = "FORSTUDENT";
	        	container.LayoutCommand = "FORSTUDENTFORM";
				container.Method = MethodConfiguration.MethodInvoke(typeof(CollegeAdmissionExam.App), "GetByStudentID");
				container.OperatingOnTypeMatchPropertyName = "StudentID";
	            return container;
            }
        }

        public virtual LayoutConfiguration ForStudentForm 
        {
        	get 
            {
	        	var container = RunAdjustment(GridForm);
                container.LayoutCommand = "FORSTUDENTFORM";
                // Adjusts every grid item in the layout. It drops the StudentTitle column, points
                // Delete and double-click at the per-student actions, inserts an EditForStudent
                // menu entry after Edit, then retitles the original Edit entry; the new entry is
                // not matched because its name differs.
                container.Items.ChangeBy(a => a is GridConfiguration, a => {
                    var b = a as GridConfiguration;
                    b.ColumnSetup.RemoveBy("StudentTitle");
                    b.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForStudent"; x.Title = "Remove"; return x; });
                    b.DoubleClickPropertyName = "EditForStudent";
                    b.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForStudent", Title = "Edit " });
                    b.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return b;
                });
				// The New button opens the per-student add state instead of the plain one.
				container.TopToolbar.ChangePropertyName("New", "NewForStudent");

                // A sort already on the container is kept; the default grid sort is applied only
                // when none is set.
                if (container.InitialSort == null)
                    AdjustGridSort(container);
				container.TopToolbar.ChangePropertyName("Delete", "DeleteForStudent");
                container.Label = LabelConfiguration.TextOnly("College Admission Exams");
                // The bottom toolbar can be null here, so removing the Tree entry is guarded.
                if (container.BottomToolbar != null)
                    container.BottomToolbar.RemoveBy("Tree");

                container.FocusPropertyName = FirstFocusableField(container.Items);

                return container;
            }
        }

        [TemplateField]
        public string NewForStudentTemplate
        {
            get 
            {
                // Handlebars-style template: the with block reads StudentIdentification from the
                // __view object to name the student in the header.
                return "<div class='tw-info-header'>Add College Admission Exam to Student <b>{{#with __view}}{{StudentIdentification}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state reached from the per-student grid; it shows only an icon, with no text.
        /// </summary>
        public virtual StateConfiguration NewForStudent 
        {
        	get 
            {
	        	var container = RunAdjustment(New);
                container.Command = "NEWFORSTUDENT";
                container.LayoutCommand = "NEWFORSTUDENTFORM";
				container.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
	            return container;
            }
        }

        public virtual LayoutConfiguration NewForStudentForm 
        {
        	get 
            {
	        	var container = RunAdjustment(NewForm);
                var titleMap = new ParameterMap("CollegeAdmissionExamTitle", "CollegeAdmissionExamTitle");
                container.LayoutCommand = "NEWFORSTUDENTFORM";
                // The student field is removed, and the header template inserted at position 0
                // shows which student the record is for.
                container.Items.RemoveBy("StudentID");
                container.Label.Text = "Add College Admission Exam to Student";
                container.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForStudentTemplate"));
                // Any item for CollegeAdmissionExamID is swapped for a horizontal fieldset that
                // holds that field at anchor size 95.
                container.Items.ReplaceBy(x => x.PropertyName == "CollegeAdmissionExamID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing College Admission Exam or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("CollegeAdmissionExamID").WithSize(SizeConfiguration.Anchor95) }
                    });

                // Renames the save-and-continue button to save-and-new and makes Enter trigger it,
                // so several exams can be entered in a row.
                container.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                container.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is computed after all item edits, so it reflects the final list, including
                // the inserted template field.
                container.FocusPropertyName = FirstFocusableField(container.Items);

                return container;
            }
        }

        public virtual StateConfiguration EditForStudent 
        {
        	get 
            {
	        	// Edit state reached from the per-student grid's double-click and its
	        	// EditForStudent menu entry.
	        	var container = RunAdjustment(Edit);
                container.Command = "EDITFORSTUDENT";
                container.LayoutCommand = "EDITFORSTUDENTFORM";
				container.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
	            return container;
            }
        }

        public virtual LayoutConfiguration EditForStudentForm 
        {
        	get 
            {
	        	var container = RunAdjustment(EditForm);
                container.LayoutCommand = "EDITFORSTUDENTFORM";
                container.Items.RemoveBy("StudentID");
                // Unlike the other forms, focus is marked on the items themselves rather than
                // assigned to FocusPropertyName.
                MarkFirstFocusField(container.Items);

                return container;
            }
        }

        public virtual ActionConfiguration DeleteForStudent 
        {
        	get 
            {
	        	// Delete action used by the per-student grid's menu and toolbar, relabelled
	        	// "Remove".
	        	var container = RunAdjustment(Delete);
                container.Command = "DELETEFORSTUDENT";
                container.Label.Text = "Remove";
	            return container;
            }
        }


        /// <summary>
        /// Eight columns. Both ID columns get width 0, so they are present in the data without
        /// taking visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new Galsanex.Common.Admin.Views.FastColumnList();
                columns.Add("CollegeAdmissionExamID", 0);
                columns.Add("StudentTitle", 120);
                columns.Add("StudentID", 0);
                columns.Add("TestName", 120);
                columns.Add("SubTestName", 120);
                columns.Add("TestDate", 120);
                columns.Add("Score", 120);
                columns.Add("Note", 120);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "College Admission Exams";
            }
        }

        /// <summary>
        /// Rows start sorted by student title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "StudentTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit College Admission Exam";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An override list, when set, takes the place of the adjusted new-form fields.
                // Either way the modifiable fieldset for the record ID is appended at the end.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(GetModifiableFieldset("CollegeAdmissionExamID"));
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and adds each audit field and
                // StudentTitle only when absent. With the current {"CollegeAdmissionExamID"} the
                // result is six names: the ID, Created, CreatedBy, Modified, ModifiedBy,
                // StudentTitle.
                string[] fields = NewFormAdditionalDataFields;

                var flds = fields.ToList();
                if (!flds.Contains("Created")) flds.Add("Created");
                if (!flds.Contains("CreatedBy")) flds.Add("CreatedBy");
                if (!flds.Contains("Modified")) flds.Add("Modified");
                if (!flds.Contains("ModifiedBy")) flds.Add("ModifiedBy");
                if (!flds.Contains("StudentTitle")) flds.Add("StudentTitle");
                fields = flds.ToArray();

                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add College Admission Exam";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is built on every read, so callers such as EditFormFields can add to
                // it without affecting later reads.
                return new List<LayoutFieldConfiguration>
				{
					 FieldConfiguration.Auto("StudentID"),
					 FieldConfiguration.Auto("TestName"),
					 FieldConfiguration.Auto("SubTestName"),
					 FieldConfiguration.Auto("TestDate"),
					 FieldConfiguration.Auto("Score"),
					 FieldConfiguration.Auto("Note")
				};
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // The record ID travels with new-form data even though no visible field shows it.
                return new string[] { "CollegeAdmissionExamID"};
            }
        }
    }

}
