/*
 * Sets the grid, edit and new form defaults NoteView gives its CRUD base: column list and widths,
 * label, initial sort, top toolbar, and the field and data-field lists of the new and edit forms.
 * It also defines EditParentDynamic, which opens whichever editor fits a row's parent by reading
 * per-row values computed in NoteView.cs. The edit form's lists are built from the new form's
 * lists, so changes to NewFormAdditionalDataFields or AdjustNewFormItems carry into the edit form.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView
    {

        #region Overrides for ViewFast
        /// <summary>
        /// Entries with width 0 get no visible width; among them EditorViewType,
        /// MapParentIDToOnEdit and EditParentCommand are the per-row values that EditParentDynamic
        /// reads.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("NoteID", 0);
                columns.Add("ParentID", 0);
                columns.Add("ParentTitle", 200);
                columns.Add("EditorViewType", 0);
                columns.Add("MapParentIDToOnEdit", 0);
                columns.Add("EditParentCommand", 0);
                columns.Add("ParentSystemClassID", 0);
                columns.Add("ParentSystemClassTitle", 100);
                columns.Add("IsDefault", 81);
                columns.Add("NoteTypeTitle", 120);
                columns.Add("NoteTypeID", 0);
                columns.Add("NoteText", 120);
                columns.Add("Sticky", 54);
                columns.Add("Active", 54);

                return columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Notes"; }
        }

        /// <summary>
        /// Default order groups rows by parent class ID, smallest first.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Adds an Active/Inactive picklist filter, 120 wide, after the separator in the base
        /// toolbar.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var tt = base.GridTopToolbar();
            tt.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                                ToolbarItemConfiguration.Picklist(typeof(Common.Admin.Views.ActiveColumnFilter), "Active", Common.Admin.Views.PrimitiveType.Boolean, "By Active Status", 120));

            tt.RemoveBy("New").Cleanup(); // don't allow generic adding new at this level, require using FORPARENT

            return tt;
        }
        #endregion

        /// <summary>
        /// Each read takes the base Edit state and redirects it: the view comes from the row's
        /// EditorViewType, the command from EditParentCommand (always EDIT), and ParentID is sent
        /// under the name held in MapParentIDToOnEdit. For a parent type whose first key is
        /// OrderID, the editor opens with OrderID set to the row's ParentID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var result = Edit;

                result.Command = "EDITPARENTDYNAMIC";
                result.GetViewNameFromPropertyName = "EditorViewType";
                result.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                result.GetCommandFromPropertyName = "EditParentCommand";
                result.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");

                return result;
            }
        }

        #region Overrides for ViewCrud
        public override string EditFormTitle
        {
            get
            {
                return "Edit Note";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems, or else from AdjustNewFormItems applied to
        /// NewFormFields, drops the two parent fields and appends the modifiable fieldset for
        /// NoteID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var e = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                e.RemoveBy("ParentID");
                e.RemoveBy("ParentSystemClassID");

                e.Add(GetModifiableFieldset("NoteID"));
                return e;
            }
        }

        /// <summary>
        /// Extends NewFormAdditionalDataFields with audit, parent and title fields, each added only
        /// if absent, so no name appears twice; with the base list of just NoteID the result has 10
        /// names.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copied to a list because the array from NewFormAdditionalDataFields has a fixed
                // size.
                var primary = NewFormAdditionalDataFields;

                // always include these:
                var list = primary.ToList();

                if (!list.Contains("Created"))
                    list.Add("Created");

                if (!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");

                if (!list.Contains("Modified"))
                    list.Add("Modified");

                if (!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                if (!list.Contains("ParentID"))
                    list.Add("ParentID");

                if (!list.Contains("ParentSystemClassID"))
                    list.Add("ParentSystemClassID");

                if (!list.Contains("ParentTitle"))
                    list.Add("ParentTitle");

                if (!list.Contains("ParentSystemClassTitle"))
                    list.Add("ParentSystemClassTitle");

                if (!list.Contains("NoteTypeTitle"))
                    list.Add("NoteTypeTitle");

                primary = list.ToArray();
                return primary;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Note";
            }
        }

        /// <summary>
        /// Default new-form fields, parent fields included; AdjustNewFormItems in NoteView.cs
        /// returns its own list in place of this one.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() 
            { 
                FieldConfiguration.Auto("ParentID"),
                FieldConfiguration.Auto("ParentSystemClassID"),
                FieldConfiguration.Auto("IsDefault"),
                FieldConfiguration.Auto("NoteTypeID"),
                FieldConfiguration.Auto("NoteText"), 
                FieldConfiguration.Auto("Sticky"),
                FieldConfiguration.Auto("Active"),
                FieldConfiguration.Auto("IsPrivate"),
                FieldConfiguration.Auto("PrivateRoleName"),
            };
            }
        }

        /// <summary>
        /// Only NoteID, which EditFormAdditionalDataFields extends.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "NoteID" };
            }
        }
        #endregion

    }
}
