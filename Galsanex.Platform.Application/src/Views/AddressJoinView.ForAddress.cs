/*
 * Adds the Address-scoped variants of the join view: a grid state that fetches joins through
 * AddressJoin.App.GetByAddressID and matches them on AddressID, its grid layout, a new-record
 * state and form, a remove action, and two links into AddressView. Each state or layout starts
 * from the matching base configuration passed through RunAdjustment and then overwrites its
 * command names. The Command/LayoutCommand pairs (FORADDRESS with FORADDRESSFORM, NEWFORADDRESS
 * with NEWFORADDRESSFORM) must stay in step with the property names below. Toolbar and
 * context-menu entries point at sibling properties by name, such as DeleteForAddress and
 * EditForAddressForm, so renaming a property means changing those strings too.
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
        public virtual StateConfiguration ForAddress
        {
            get
            {
                // RunAdjustment(Grid) supplies the base grid state. Only the command, the layout
                // link, the fetch method and the match property are changed here.
                var s = RunAdjustment(Grid);
                s.Command = "FORADDRESS";
                s.LayoutCommand = "FORADDRESSFORM";
                s.Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "GetByAddressID");
                // Rows are tied to the surrounding Address by comparing its AddressID value.
                s.OperatingOnTypeMatchPropertyName = "AddressID";
                
                // When the state already carries an operating-on list, Address is appended to it.
                // The Contains check stops a second Address entry.
                var ot = s.OperatingOnTypes ?? new List<Type>();
                if(!ot.Contains(typeof(Address))) ot.Add(typeof(Address));

                return s;
            }
        }

		public virtual LayoutConfiguration ForAddressForm
		{
			get
			{
				var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORADDRESSFORM";

                // Only grid items are changed. The address title column is dropped because the
                // rows are already limited to one address. The context-menu Delete entry becomes
                // the DeleteForAddress action titled Remove, and a double-click opens
                // EditParentDynamic.
                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var gc = a as GridConfiguration;
                        gc.ColumnSetup.RemoveBy("AddressTitle");
                        gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                            {
                                x.PropertyName = "DeleteForAddress";
                                x.Title = "Remove";
                                return x;
                            });
                        gc.DoubleClickPropertyName = "EditParentDynamic";
                        return gc;
                    });

                // The base sort is applied only when the layout arrives without an initial sort.
                if (l.InitialSort == null) AdjustGridSort(l);

                // The EditForAddressForm link goes ahead of Edit. Delete is then swapped for the
                // DeleteForAddress action defined below.
                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAddressForm"));
				l.TopToolbar.ChangePropertyName("Delete", "DeleteForAddress");
                l.Label = LabelConfiguration.TextOnly("Using this Address");
                // BottomToolbar may be null, so it is checked before the Tree entry is removed.
                if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");

				// Focus is worked out after every item change, so it names a field that is still
				// in the layout.
				l.FocusPropertyName = FirstFocusableField(l.Items);

				return l;
			}
		}

        [TemplateField]
        public string NewForAddressTemplate
        {
            get
            {
                return "<div class='tw-info-header'>" +
                       " <b>{{#with __view}}{{null}}{{/with}}</b>" + 
                       "</div>";
            }
        }

		public virtual StateConfiguration NewForAddress
		{
			get
			{
				var s = RunAdjustment(New);
                s.Command = "NEWFORADDRESS";
                s.LayoutCommand = "NEWFORADDRESSFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
			}
		}

		public virtual LayoutConfiguration NewForAddressForm
		{
			get
			{
				var l = RunAdjustment(NewForm);
                ParameterMap parameterMap = new ParameterMap("AddressJoinTitle", "AddressJoinTitle");
                l.LayoutCommand = "NEWFORADDRESSFORM";
				
                // AddressID is not offered as an input on this form.
                l.Items.RemoveBy("AddressID");

                // The label keeps the {0} and {1} placeholders as literal text.
                l.Label.Text = "Add {0} to {1}";

                // The template header goes to index 0, ahead of every remaining field.
                l.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAddressTemplate"));

                // The bare AddressJoinID field is replaced by a one-column field set that holds
                // the same field at the 95% anchor width.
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


                // Save-and-continue becomes save-and-new, and the Enter key is bound to that same
                // action.
                l.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                l.TopToolbar.SetEnter("SaveNewAndNew");

				l.FocusPropertyName = FirstFocusableField(l.Items);
				return l;
			}
		}

		public virtual ActionConfiguration DeleteForAddress
		{
			get
			{
				// Starting from Delete keeps the Removing... mask set by the Delete override. Only
				// the command and the label text change.
				var a = RunAdjustment(Delete);
                a.Command = "DELETEFORADDRESS";
                a.Label.Text = "Remove";
                return a;
			}
		}

		public virtual ViewLinkConfiguration EditForAddressForm
		{
			get
			{
                // Opens AddressView in EDIT mode in a window. The button needs a selected row
                // before it is enabled.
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

        public virtual ViewLinkConfiguration NewAddressForAddress
		{
			get
			{
				// The "*" entry in IgnoreParameters covers every parameter name for the NEW
				// launch.
				return new ViewLinkConfiguration
				{
				    ViewName = typeof(AddressView),
				    Command = "NEW",
				    Label = LabelConfiguration.TextAndIcon("Create New Address", "tw-icon-edit"),
				    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
				};
			}
		}
    }
}
