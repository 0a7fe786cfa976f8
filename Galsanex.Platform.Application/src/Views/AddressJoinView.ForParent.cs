/*
 * Adds the parent-scoped join views, where the joins belong to one parent item of any system
 * class. There is a grid state backed by AddressJoin.App.GetByParentID, its layout, new and edit
 * states with their forms, and remove and address links. These getters read Grid, GridForm, New,
 * NewForm, Edit and EditForm directly rather than through RunAdjustment, and then rename their
 * commands to the FORPARENT family. The layout removes the parent columns and data fields, because
 * every row shares the same parent, and turns the toolbar toward editing and creating addresses.
 * Toolbar names set here (NewForParent, EditAddress, EditForParent, DeleteForParent) are the
 * strings other adjustments look up.
 */
using System;
using System.Collections.Generic;

using Galsanex.Platform.Application;

using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView
    {
        public virtual StateConfiguration ForParent
        {
            get
            {
                // The base grid state is reused, and only its command, layout link and fetch
                // method are replaced.
                var s = Grid;
                s.Command = "FORPARENT";
                s.LayoutCommand = "FORPARENTFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "GetByParentID");
                return s;
            }
        }

        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var l = GridForm;
                l.LayoutCommand = "FORPARENTFORM";

                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var gc = a as GridConfiguration;

                    // All three parent columns go, because the view is already filtered to one
                    // parent.
                    gc.ColumnSetup.RemoveBy("ParentID");
                    gc.ColumnSetup.RemoveBy("ParentTitle");
                    gc.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                    // A double-click opens the EditAddress link defined below, instead of the
                    // relationship editor.
                    gc.DoubleClickPropertyName = "EditAddress";

                    // The Edit Address entry is inserted right after Edit before Edit is retitled.
                    // The ChangeBy match on "Edit" therefore still finds only the original entry.
                    gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration
                        {
                            PropertyName = "EditAddress",
                            Title = "Edit Address"
                        });

                    gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Address";
                        return x;
                    });

                    return gc;
                });

                // Unlike the Address-scoped layouts, the sort is adjusted unconditionally.
                AdjustGridSort(l);

                // The parent data fields are removed to match the removed columns.
                var df = l.DataFields;
                df.Remove("ParentID");
                df.Remove("ParentTitle");
                df.Remove("ParentSystemClassTitle");

                // The order matters. EditAddress is inserted before Edit while that entry is still
                // named Edit. The renames follow, then NewForParent goes to the front,
                // EditParentDynamic is removed, and CleanupToolbarList tidies the result.
                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditAddress"));
                l.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                l.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                l.TopToolbar.RemoveBy("EditParentDynamic");
                l.Label = LabelConfiguration.TextOnly("Address Joins");
                l.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(l.TopToolbar);

                // The null check guards layouts that have no bottom toolbar.
                if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");

                return l;
            }
        }

		public virtual StateConfiguration NewForParent
		{
			get
			{
				var s = New;
                s.Command = "NEWFORPARENT";
                s.LayoutCommand = "NEWFORPARENTFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
			}
		}

		public virtual LayoutConfiguration NewForParentForm
		{
			get
			{
				var l = NewForm;
				ParameterMap parameterMap = new ParameterMap("AddressTitle", "AddressTitle");
                l.LayoutCommand = "NEWFORPARENTFORM";
				
                // The parent and its class are not offered as inputs on this form.
                l.Items.RemoveBy("ParentID");
                l.Items.RemoveBy("ParentSystemClassID");


                // AddressID is wrapped in a labelled single-column field set at the 95% anchor
                // width.
                l.Items.ReplaceBy(x => x.PropertyName == "AddressID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Address or create a new one..."),
                            Layout = FieldSetLayout.Column,
                            Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("AddressID")
                                        .WithSize(SizeConfiguration.Anchor95)
                                }
                        }
                    );

				// Focus is set to AddressID by name, so that field must stay in the layout.
				l.FocusPropertyName = "AddressID";
				return l;
			}
		}

		public virtual StateConfiguration EditForParent
		{
			get
			{
				var s = Edit;
                s.Command = "EDITFORPARENT";
                s.LayoutCommand = "EDITFORPARENTFORM";
                // The relationship editor shows only the edit-relation icon, matching
                // EditButtonLabel below.
                s.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return s;
			}
		}

		public virtual LayoutConfiguration EditForParentForm
		{
			get
			{
				var l = EditForm;
                l.LayoutCommand = "EDITFORPARENTFORM";
				
                // The parent fields are not offered as inputs when editing a relationship.
                l.Items.RemoveBy("ParentID");
                l.Items.RemoveBy("ParentSystemClassID");
				
                // Focus is marked after the removals, so it cannot land on a removed field.
                MarkFirstFocusField(l.Items);
				return l;
			}
		}

        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }

        public virtual ViewLinkConfiguration EditAddress
		{
			get
			{
                // Opens the linked Address in AddressView EDIT mode in a window, once a row is
                // selected.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AddressView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Address", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
			}
		}

        public virtual ViewLinkConfiguration NewAddress
		{
			get
			{
				// The "*" entry in IgnoreParameters covers every parameter name for the NEW
				// launch.
				return new ViewLinkConfiguration
				{
                    ViewName = typeof(AddressView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Address", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
				};
			}
		}

        public ActionConfiguration DeleteForParent
		{
			get
			{
				// Delete already carries the Removing... mask. Only the command and the label
				// change here.
				var a = Delete;
                a.Command = "DELETEFORPARENT";
                a.Label.Text = "Remove";
                return a;
			}
        }
    }
}
