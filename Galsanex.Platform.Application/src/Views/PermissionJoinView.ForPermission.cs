/*
 * Specialises the PermissionJoin states and layouts for a screen scoped to one Permission. Most
 * properties start from a base configuration passed through RunAdjustment and then rewrite its
 * commands. The FORPERMISSION state names FORPERMISSIONFORM as its layout command, which is the
 * value ForPermissionForm sets, and NEWFORPERMISSION pairs with NEWFORPERMISSIONFORM the same way.
 * In the scoped layout, NewForPermission and DeleteForPermission replace the generic New and
 * Delete entries, and EditForPermissionForm is added to open PermissionView in a window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel.DataAnnotations;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using Galsanex;
using static Galsanex.Common.Admin.Views.Extensions;

namespace Galsanex.Platform.Application.Views
{
    public partial class PermissionJoinView
    {

        /// <summary>
        /// Header placed at the top of NewForPermissionForm; the {{#with __view}} block reads
        /// PermissionCode from the __view object in the template data.
        /// </summary>
        [TemplateField]
        public string NewForPermissionTemplate
        {
            get { return "<div class='tw-info-header'> <b>{{#with __view}}{{PermissionCode}}{{/with}}</b></div>"; }
        }


        public virtual StateConfiguration ForPermission
        {
            get
            {
                var grid = RunAdjustment(Grid);
                // LayoutCommand repeats the value ForPermissionForm sets, which is how this state
                // and that layout line up.
                grid.Command = "FORPERMISSION";
                grid.LayoutCommand = "FORPERMISSIONFORM";
                // Rows come from GetByPermissionID rather than the GetDifferenceList used by the
                // plain grid, and PermissionID is the property matched against the Permission
                // being operated on.
                grid.Method = MethodConfiguration.MethodInvoke(typeof(PermissionJoin.App), nameof(PermissionJoin.App.GetByPermissionID));

                grid.OperatingOnTypeMatchPropertyName = nameof(Permission.PermissionID);

                var types = grid.OperatingOnTypes != null ? grid.OperatingOnTypes : new List<Type>();
                if (!types.Contains(typeof(Permission)))
                    types.Add(typeof(Permission));
                return grid;
            }
        }

        public virtual LayoutConfiguration ForPermissionForm
        {
            get
            {
                var gridForm = RunAdjustment(GridForm);

                gridForm.LayoutCommand = "FORPERMISSIONFORM";

                // The lambda runs for GridConfiguration items and returns the same grid after
                // editing its columns and context menu.
                gridForm.Items.ChangeBy(c => c is GridConfiguration, c =>
                {
                    var grid = c as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(PermissionTitle)); //We need to remove this
                    // The Delete menu entry is repointed at DeleteForPermission, so it carries the
                    // DELETEFORPERMISSION command and the Remove label.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                    {
                        x.PropertyName = "DeleteForPermission";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForPermissionForm);
                    // The new entry is inserted before Edit is retitled, and its PropertyName is
                    // EditForPermissionForm, so the ChangeBy on Edit that follows leaves it alone;
                    // double-click uses the same property.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration
                    {
                        PropertyName = nameof(EditForPermissionForm),
                        Title = "Edit "
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // New is renamed to NewForPermission so the toolbar button runs the
                // NEWFORPERMISSION state defined below.
                gridForm.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForPermission));

                // An initial sort already on the form is kept; AdjustGridSort runs only when none
                // is set.
                if (gridForm.InitialSort == null)
                    AdjustGridSort(gridForm);

                gridForm.TopToolbar.InsertBefore(x => x.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditForPermissionForm)));

                gridForm.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForPermission));

                gridForm.Label = LabelConfiguration.TextOnly("Using this Permission");

                // The null check guards the Tree removal on forms that have no bottom toolbar.
                if (gridForm.BottomToolbar != null)
                    gridForm.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last so it reflects the items after every change above.
                gridForm.FocusPropertyName = FirstFocusableField(gridForm.Items);
                return gridForm;
            }
        }

        public virtual StateConfiguration NewForPermission
        {
            get
            {
                var newc = RunAdjustment(New);
                newc.Command = "NEWFORPERMISSION";
                newc.LayoutCommand = "NEWFORPERMISSIONFORM";
                newc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newc;
            }
        }

        public virtual LayoutConfiguration NewForPermissionForm
        {
            get
            {
                var newZed = RunAdjustment(NewForm);
                var paramMap = new ParameterMap("PermissionJoinTitle", "PermissionJoinTitle");
                newZed.LayoutCommand = "NEWFORPERMISSIONFORM";
                // PermissionID is dropped from the new form, and the header template showing the
                // current PermissionCode takes slot 0.
                newZed.Items.RemoveBy(nameof(PermissionID));
                newZed.Label.Text = "Add {0} to {1}";
                newZed.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPermissionTemplate"));
                // The PermissionJoinID field is replaced by a two-column fieldset that holds the
                // same field sized with Anchor95.
                newZed.Items.ReplaceBy(x => x.PropertyName == nameof(PermissionJoinID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Permission Join or create a new one..."),
                        Layout = FieldSetLayout.Columns2,
                        Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto(nameof(PermissionJoinID)).WithSize(SizeConfiguration.Anchor95)
						}
                    });
                // The rename must come before SetEnter, because Enter is bound by the new name
                // SaveNewAndNew.
                newZed.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                newZed.TopToolbar.SetEnter("SaveNewAndNew");
                newZed.FocusPropertyName = FirstFocusableField(newZed.Items);
                return newZed;
            }
        }

        public virtual ActionConfiguration DeleteForPermission
        {
            get
            {
                // Starts from this view's Delete override, the one that adds the Removing... mask,
                // then gives it its own command and label.
                var forType = RunAdjustment(Delete);
                forType.Command = "DELETEFORPERMISSION";
                forType.Label.Text = "Remove";
                return forType;
            }
        }

        public virtual ViewLinkConfiguration EditForPermissionForm
        {
            get
            {
                // Opens PermissionView with the EDIT command in its own window, and requires a
                // selected row.
                var forPermission = new ViewLinkConfiguration();
                forPermission.ViewName = typeof(PermissionView);
                forPermission.Command = "EDIT";
                forPermission.Label = LabelConfiguration.TextAndIcon("Edit Permission", "tw-icon-edit");
                forPermission.Launch = LaunchConfiguration.Window;
                forPermission.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return forPermission;
            }
        }

        public virtual ViewLinkConfiguration NewPermissionForPermission
        {
            get
            {
                // Unlike the edit link, this one sets no selection rule and lists the '*' wildcard
                // in IgnoreParameters.
                var forPermission = new ViewLinkConfiguration();
                forPermission.ViewName = typeof(PermissionView);
                forPermission.Command = "NEW";
                forPermission.Label = LabelConfiguration.TextAndIcon("Create New Permission", "tw-icon-edit");
                forPermission.Launch = LaunchConfiguration.Window;
                forPermission.IgnoreParameters = new List<string>() { "*" };
                return forPermission;
            }
        }

    }
}
