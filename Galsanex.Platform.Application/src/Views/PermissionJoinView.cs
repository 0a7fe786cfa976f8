/*
 * Adds permission display fields and a compact grid form in which each row shows a permission
 * summary, a UIValue picklist and its own Save button. Rows are loaded through
 * PermissionJoin.App.GetDifferenceList and saved through SaveForUI. ParentsRoleAccess and RoleText
 * both read RoleJoinDescription from the current TransformObject when it is a PermissionJoin.Full.
 * The first gives a one-word access verdict and the second an HTML breakdown by role, and
 * PermissionTemplate places the verdict beside the permission names. ChangeForPermissionForm can
 * replace a layout's items with a simple ParentID and Deny grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SortDirection = Galsanex.Common.Lib.Linq.SortDirection;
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
        /// Searchable text fields; PermissionableName and PermissionCode are also sortable, and all
        /// but Description appear in PermissionTemplate.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        public string PermissionableName { get; set; }

        [DataField]
        [Searchable]
        public string PermissionableFriendlyName { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        public string PermissionCode { get; set; }


        [DataField]
        [Searchable]
        public string PermissionFriendlyName { get; set; }

        [DataField]
        [Searchable]
        public string Description { get; set; }

        /// <summary>
        /// Value picked in each row's picklist, with options from PermissionJoinOptionsPickList.
        /// </summary>
        [DataField]
        [Sortable]
        [PermissionJoinOptionsPickList(false)]
        public string UIValue { get; set; }

        /// <summary>
        /// Summarises RoleJoinDescription into one word, with Deny taking precedence over Allow and
        /// other values ignored. For example {A: Allow, B: Deny} gives Deny and {A: Allow} gives
        /// Allow. A null or empty map, or a TransformObject that is not a Full, gives None.
        /// </summary>
        [DataField]
        public string ParentsRoleAccess
        {
            get
            {
                PermissionJoin.Full self = TransformObject as PermissionJoin.Full;
                if (self != null)
                {
                    string ret = "None";

                    var desc = self.RoleJoinDescription;
                    if (desc != null && desc.Count > 0)
                    {
                        //If any role denies, then appear to deny
                        bool deny = false;
                        bool allow = false;
                        // The loop scans every key without stopping at the first Deny; the result
                        // is the same because deny is tested first afterwards.
                        foreach (string key in desc.Keys)
                        {
                            if (desc[key] == "Allow")
                                allow = true;
                            else if (desc[key] == "Deny")
                                deny = true;
                        }
                        if (deny)
                            ret = "Deny";
                        else if (allow)
                            ret = "Allow";
                    }
                    return ret;
                }
                else
                    return "None";
            }
        }

        /// <summary>
        /// Builds an HTML popup listing each entry of RoleJoinDescription as key and value,
        /// coloured by value. With no entries it shows a note instead, and without a Full
        /// TransformObject it returns an empty string rather than None.
        /// </summary>
        public string RoleText
        {
            get
            {
                PermissionJoin.Full self = TransformObject as PermissionJoin.Full;
                if (self != null)
                {
                    var desc = self.RoleJoinDescription;
                    var containerTemplate = "<div style='width: 200'><div style='font-size:1.1em'>Permissions from roles for this user:</div><br/>{0}</div>"; //0 = content for = ul li list of roles
                    var itemTemplate = "{0}: <div style='color:{2}; display: inline; cursor: pointer'>{1}</div>"; //0 = title, 1 = permission, 2 = colors -> #000000 (other), #0F0 (allow), #FF2222 (deny)
                    bool first = true;
                    string personItems = "";
                    if (desc != null && desc.Count > 0)
                    {
                        foreach (string key in desc.Keys)
                        {
                            string name = desc[key];
                            string color = "#000000";
                            if (name == "Allow")
                                color = "#0F0";
                            else if (name == "Deny")
                                color = "#FF2222";
                            // The first flag keeps the separator off the front, so two entries
                            // give "A: ...,<br/>B: ...".
                            if (first)
                                first = false;
                            else
                                personItems += ",<br/>";
                            personItems += String.Format(itemTemplate, key, desc[key], color);
                        }
                    }
                    else
                    {
                        //We need content
                        personItems = "<small>This permission belongs to no roles that the user also belongs to.</small>";
                    }
                    return string.Format(containerTemplate, personItems);
                }
                else
                    return "";
            }

        }

        public override ActionConfiguration Save
        {
            get
            {
                var ret = base.Save;
                // Save needs a selected row, since each row of the inline list carries its own
                // Save button.
                ret.Selection = SelectionConfiguration.IsRequired();

                return ret;
            }
        }

        [TemplateField]
        public string PermissionTemplate
        {
            // Handlebars-style template that floats ParentsRoleAccess right beside the friendly
            // names, with the name and code in small text below.
            get { return @"<span style=""float:right"">{{ParentsRoleAccess}}</span>
							{{PermissionFriendlyName}}<br/>
							{{PermissionableFriendlyName}}<br/>
							<small>({{PermissionableName}} : {{PermissionCode}})</small>
				"; }
            // Assignments are accepted and discarded; the getter always returns the fixed
            // template.
            set { }
        }

        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                // Grid rows come from GetDifferenceList; ForPermission replaces this with
                // GetByPermissionID.
                return MethodConfiguration.MethodInvoke(typeof(PermissionJoin.App), nameof(PermissionJoin.App.GetDifferenceList));
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                // DataFields names the values loaded for each row, including the computed
                // ParentsRoleAccess and the UIValue edited in the picklist.
                var ret = new FormConfiguration()
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string>
                    {
                        nameof(UIValue),
                        nameof(ParentsRoleAccess),
                        nameof(PermissionJoin.PermissionJoinID),
                        nameof(PermissionJoin.PermissionID),
                        nameof(PermissionJoin.ParentID),
                        nameof(PermissionableName),
                        nameof(PermissionCode),
                        nameof(PermissionableFriendlyName),
                        nameof(PermissionFriendlyName)
                    },
                    Label = LabelConfiguration.TextOnly("Applied Permissions"),
                    InitialSort = new SortBy() { PropertyName = nameof(PermissionableName) },
                    Size = SizeConfiguration.Anchor95AndHeight(500),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Search
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        new PagingConfiguration()
                        {
                            // Pages start at 10 rows, with 10 or 25 to choose from.
                            UsePaging = true,
                            InitialPageSize = 10,
                            PageSizes = new List<int>() { 10, 25 }
                        },
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new InlineListConfiguration()
                        {
                            // Each row is one horizontal container: template summary, hidden
                            // PermissionID, a UIValue picklist 100 wide, and the Save button.
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField(nameof(PermissionTemplate)),
                                    FieldConfiguration.Hidden(nameof(PermissionJoin.Full.PermissionID)),
                                    FieldConfiguration.Picklist(nameof(UIValue))
                                        .WithSize(SizeConfiguration.WidthValue(100)),
                                    FieldConfiguration.Button(nameof(Save))
                                })
                            }
                        }

                    }
                };
                return ret;
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(PermissionJoin.App), nameof(PermissionJoin.App.SaveForUI));
            }
        }

        /// <summary>
        /// Mutates and returns the layout passed in. Any earlier items are discarded and replaced
        /// by one grid with ParentID (200) and Deny (100) columns, sorted by PermissionJoinID
        /// ascending.
        /// </summary>
        public LayoutConfiguration ChangeForPermissionForm(LayoutConfiguration layout)
        {
            layout.InitialSort = new SortBy() { PropertyName = nameof(PermissionJoin.Full.PermissionJoinID), Direction = SortDirection.Ascending };
            layout.Items = new List<LayoutFieldConfiguration>()
			{
				new GridConfiguration()
				{
					ColumnSetup = new List<GridColumnConfiguration>()
					{
						GridColumnConfiguration.Simple("ParentID",200),
						GridColumnConfiguration.Simple("Deny", 100)
					}
				}
			};

            return layout;
        }
    }
}
