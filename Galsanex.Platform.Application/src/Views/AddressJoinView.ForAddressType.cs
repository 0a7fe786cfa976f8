/*
 * Mirrors the Address-scoped join views for AddressType. It adds a grid state that fetches through
 * AddressJoin.App.GetByAddressTypeID and matches on AddressTypeID, its layout, a new-record state
 * and form, a remove action, and links into AddressTypeView. Every state and layout is built from
 * the base configuration through RunAdjustment, and then its Command and LayoutCommand strings are
 * replaced. FORADDRESSTYPE pairs with FORADDRESSTYPEFORM, and NEWFORADDRESSTYPE pairs with
 * NEWFORADDRESSTYPEFORM. Toolbar and menu entries name DeleteForAddressType and
 * EditForAddressTypeForm as strings, so those must match the property names below.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Platform.Application;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;



namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView
    {
        public virtual StateConfiguration ForAddressType
        {
            get
            {
                // The base grid is adjusted first. The command, the layout link, the fetch method
                // and the match property are then overwritten.
                var s = RunAdjustment(Grid);
                s.Command = "FORADDRESSTYPE";
                s.LayoutCommand = "FORADDRESSTYPEFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "GetByAddressTypeID");
                // Rows are tied to the surrounding AddressType through the AddressTypeID property.
                s.OperatingOnTypeMatchPropertyName = "AddressTypeID";
                
                // AddressType is appended only to an existing operating-on list, and only if that
                // list does not already contain it.
                var ot = s.OperatingOnTypes ?? new List<Type>();
                if(!ot.Contains(typeof(AddressType))) ot.Add(typeof(AddressType));

                return s;
            }
        }

		public virtual LayoutConfiguration ForAddressTypeForm
		{
			get
			{
				var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORADDRESSTYPEFORM";

                // Each grid item loses the AddressTypeTitle column, since all rows belong to one
                // type. Its Delete menu entry becomes DeleteForAddressType titled Remove, and a
                // double-click runs EditParentDynamic.
                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var gc = a as GridConfiguration;
                        gc.ColumnSetup.RemoveBy("AddressTypeTitle");
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                            {
                                x.PropertyName = "DeleteForAddressType";
                                x.Title = "Remove";
                                return x;
                            });
                        gc.DoubleClickPropertyName = "EditParentDynamic";
                        return gc;
                    });

                // AdjustGridSort runs only if no initial sort came from the base layout.
                if (l.InitialSort == null) AdjustGridSort(l);

                // The EditForAddressTypeForm link goes just before Edit. The toolbar Delete is
                // then renamed to the type-scoped remove action.
                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAddressTypeForm"));
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForAddressType");
                l.Label = LabelConfiguration.TextOnly("Address Joins");
                // The null check guards layouts that have no bottom toolbar.
                if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");

				// Focus is chosen after the items are final.
				l.FocusPropertyName = FirstFocusableField(l.Items);

				return l;
			}
		}

        [TemplateField]
        public string NewForAddressTypeTemplate
        {
            get
            {
                // The header renders the Title found under __view in bold inside the info-header
                // div.
                return "<div class='tw-info-header'>" +
                       " <b>{{#with __view}}{{Title}}{{/with}}</b>" + 
                       "</div>";
            }
        }

		public virtual StateConfiguration NewForAddressType
		{
			get
			{
				var s = RunAdjustment(New);
                s.Command = "NEWFORADDRESSTYPE";
                s.LayoutCommand = "NEWFORADDRESSTYPEFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
			}
		}

		public virtual LayoutConfiguration NewForAddressTypeForm
		{
			get
			{
				var l = RunAdjustment(NewForm);
                ParameterMap parameterMap = new ParameterMap("AddressJoinTitle", "AddressJoinTitle");
                l.LayoutCommand = "NEWFORADDRESSTYPEFORM";
				
                // AddressTypeID is not offered as an input on this form.
                l.Items.RemoveBy("AddressTypeID");

                l.Label.Text = "Add {0} to {1}";

                // The template header is placed first, at index 0.
                l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAddressTypeTemplate"));

                // AddressJoinID is wrapped in a labelled single-column field set at the 95% anchor
                // width.
                l.Items.ReplaceBy(x => x.PropertyName == "AddressJoinID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Address Join or create a new one..."),
                            Layout = FieldSetLayout.Column,
                            Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("AddressJoinID")
                                        .WithSize(SizeConfiguration.Anchor95)
                                }
                        }
                    );

                // The button renamed to SaveNewAndNew also becomes the Enter-key action.
                l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                l.TopToolbar.SetEnter("SaveNewAndNew");

				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		public virtual ActionConfiguration DeleteForAddressType
		{
			get
			{
				// Building on Delete keeps its Removing... mask. The command and label text are
				// replaced.
				var a = RunAdjustment(Delete);
                a.Command = "DELETEFORADDRESSTYPE";
                a.Label.Text = "Remove";
                return a;
			}
		}

		public virtual ViewLinkConfiguration EditForAddressTypeForm
		{
			get
			{
                // Opens AddressTypeView in EDIT mode in a window, enabled only when a row is
                // selected.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AddressTypeView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Address Type", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
			}
		}

        public virtual ViewLinkConfiguration NewAddressTypeForAddressType
		{
			get
			{
				// The NEW launch lists "*" as the ignored parameter.
				return new ViewLinkConfiguration
				{
				    ViewName = typeof(AddressTypeView),
				    Command = "NEW",
				    Label = LabelConfiguration.TextAndIcon("Create New Address Type", "tw-icon-edit"),
				    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
				};
			}
		}
    }
}
