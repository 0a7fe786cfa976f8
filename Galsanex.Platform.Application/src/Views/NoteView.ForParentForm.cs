/*
 * Configures how notes appear when listed under a single parent record: the FORPARENT grid fetched
 * through Note.App.GetByParentID, its layout, new and edit variants with their forms, and links
 * that open the full note editor. Parent columns, data fields and form fields are stripped from
 * these layouts. Editing is split in two: EditNote opens NoteView's own EDIT in a window, while
 * EditForParent edits through the EDITFORPARENTFORM layout labelled Edit Active. These getters
 * take the base Grid, GridForm, New, NewForm, Edit, EditForm and Delete directly, without
 * RunAdjustment.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application.Views
{
        public partial class NoteView
        {
            /// <summary>
            /// Reuses the base grid state, gives it FORPARENT commands and binds the data method
            /// GetByParentID on Note.App by name.
            /// </summary>
            public virtual StateConfiguration ForParent
            {
                get
                {
                    var state = Grid;
                    state.Command = "FORPARENT";
                    state.LayoutCommand = "FORPARENTFORM";

                    state.Method = MethodConfiguration.MethodInvoke(typeof(Note.App), "GetByParentID");

                    return state;
                }
            }

            /// <summary>
            /// The order of the toolbar steps matters: EditNote is inserted before the item named
            /// Edit, and only then is Edit renamed to EditForParent; swapping them would leave no
            /// Edit item for InsertBefore to find.
            /// </summary>
            public virtual LayoutConfiguration ForParentForm
            {
                get
                {
                    LayoutConfiguration submit = GridForm;
                    submit.LayoutCommand = "FORPARENTFORM";

                    var grid = submit.Items;
                    grid.ChangeBy(
                        a => a is GridConfiguration,
                        a =>
                        {
                            var grid2 = a as GridConfiguration;

                            // The three parent columns are removed from the grid here and the
                            // matching data fields further down, so the layout neither shows nor
                            // lists them.
                            grid2.ColumnSetup.RemoveBy("ParentID");
                            grid2.ColumnSetup.RemoveBy("ParentTitle");
                            grid2.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                            // Double-click opens the full note editor rather than the Edit Active
                            // form.
                            grid2.DoubleClickPropertyName = "EditNote";

                            // The new Edit Note menu item goes after Edit; the next step only
                            // retitles Edit and keeps its PropertyName, so the position of
                            // EditNote is unaffected.
                            grid2.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                            {
                                PropertyName = "EditNote",
                                Title = "Edit Note"
                            });

                            grid2.ContextMenu.ChangeBy(x=> x.PropertyName == "Edit", x => { 
                                x.Title = "Edit Relationship to Note";
                                return x;
                            });
                            
                            return grid2;
                        });

                    // Unlike ForNoteTypeForm, grid sort defaults are applied here even when an
                    // initial sort already exists.
                    AdjustGridSort(submit);

                    var cols = submit.DataFields;
                    cols.Remove("ParentID");
                    cols.Remove("ParentTitle");
                    cols.Remove("ParentSystemClassTitle");

                    submit.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditNote"));

                    submit.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                    submit.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                    // NewForParent becomes the first toolbar item, and the parent-editor button is
                    // then taken out.
                    submit.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));

                    submit.TopToolbar.RemoveBy("EditParentDynamic");

                    submit.Label = LabelConfiguration.TextOnly("Notes");

                    submit.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(submit.TopToolbar);

                    // The bottom toolbar may be null; Tree is removed only when it exists.
                    if (submit.BottomToolbar != null)
                        submit.BottomToolbar.RemoveBy("Tree");

                    return submit;
                }
            }

            /// <summary>
            /// Icon-only add button with the NEWFORPARENT commands.
            /// </summary>
            public virtual StateConfiguration NewForParent
            {
                get
                {
                    var state = New;
                    state.Command = "NEWFORPARENT";
                    state.LayoutCommand = "NEWFORPARENTFORM";

                    state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                    return state;
                }
            }

            /// <summary>
            /// New-note form for a parent context: both parent fields are removed, a NoteID item is
            /// replaced by a find-or-create fieldset, and focus is set to NoteID by name.
            /// </summary>
            public virtual LayoutConfiguration NewForParentForm
            {
                get
                {
                    LayoutConfiguration submit = NewForm;
                    ParameterMap parameterMap = new ParameterMap("NoteTitle", "NoteTitle");
                    submit.LayoutCommand = "NEWFORPARENTFORM";
                    submit.Items.RemoveBy("ParentID");
                    submit.Items.RemoveBy("ParentSystemClassID");

                    var newItems = submit.Items;
                    newItems.ReplaceBy(x => x.PropertyName == "NoteID", new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Note or create a new one..."),
                        Layout = FieldSetLayout.Normal,
                        Items = new List<LayoutFieldConfiguration>(new[] {
                                FieldConfiguration.Auto("NoteID").WithSize(SizeConfiguration.Anchor95)
                            })
                    });

                    submit.FocusPropertyName = "NoteID";

                    return submit;
                }
            }

            /// <summary>
            /// Edit state for the parent context, labelled Edit Active with the edit-relation icon;
            /// EditButtonLabel below returns the same text and icon.
            /// </summary>
            public virtual StateConfiguration EditForParent
            {
                get
                {
                    var state = Edit;
                    state.Command = "EDITFORPARENT";
                    state.LayoutCommand = "EDITFORPARENTFORM";

                    state.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");

                    return state;
                }
            }

            /// <summary>
            /// Overrides the base edit button label with the same text and icon as EditForParent.
            /// </summary>
            public override LabelConfiguration EditButtonLabel
            {
                get
                {
                    return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                }
            }

            /// <summary>
            /// Removes both parent fields, then marks the first remaining focusable field.
            /// </summary>
            public virtual LayoutConfiguration EditForParentForm
            {
                get
                {
                    LayoutConfiguration submit = EditForm;
                    submit.LayoutCommand = "EDITFORPARENTFORM";
                    submit.Items.RemoveBy("ParentID");
                    submit.Items.RemoveBy("ParentSystemClassID");

                    MarkFirstFocusField(submit.Items);

                    return submit;
                }
            }

            /// <summary>
            /// Opens this same NoteView in a window with the EDIT command;
            /// SelectionConfiguration.RequiredAndEnableOn ties the link to a selected row.
            /// </summary>
            public virtual ViewLinkConfiguration EditNote
            {
                get
                {
                    var view = new ViewLinkConfiguration();
                    view.ViewName = typeof(NoteView);
                    view.Command = "EDIT";
                    view.Label = LabelConfiguration.TextAndIcon("Edit Note", "tw-icon-edit");
                    view.Launch = LaunchConfiguration.Window;
                    view.Selection = SelectionConfiguration.RequiredAndEnableOn();

                    return view;
                }
            }

            /// <summary>
            /// Opens NoteView in a window with the NEW command.
            /// </summary>
            public virtual ViewLinkConfiguration NewNote
            {
                get
                {
                    var view = new ViewLinkConfiguration();
                    view.ViewName = typeof(NoteView);
                    view.Command = "NEW";
                    view.Label = LabelConfiguration.TextAndIcon("Create New Note", "tw-icon-addnew");
                    view.Launch = LaunchConfiguration.Window;

                    view.IgnoreParameters = new List<string>(new[] { "*" }); // it's a new note, don't want a bunch of extra parameters

                    return view;
                }
            }

            /// <summary>
            /// Base delete with its own DELETEFORPARENT command and its label text cleared.
            /// </summary>
            public ActionConfiguration DeleteForParent
            {
                get
                {
                    var delete = Delete;
                    delete.Command = "DELETEFORPARENT";
                    delete.Label.Text = null;
                    return delete;
                }
            }
        }
}
