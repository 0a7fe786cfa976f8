/*
 * Configures the export map CRUD view's grid and its add and edit forms by overriding base-class
 * properties. The grid lists title, datasource, system class, owner and visibility, sorted by
 * title ascending. The edit form starts from the new-form fields, or from OverrideNewFormItems
 * when that is set, and appends a tab with the map's column subview and a modification tab keyed
 * by ExportMapID. The edit form's extra data fields are the new form's extra data fields plus the
 * audit and title fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
namespace Galsanex.Platform.Application.Views
{
    public partial class ExportMapView
    {
        public override List<GridColumnConfiguration> GridColumns {
            get {
                // The ID columns are listed with width 0, while the display columns get widths
                // such as 240 for Title and 72 for IsPublic.
                var availCols = new FastColumnList {
					{"Title",240},
					{"ExportMapID", 0},
					{"DatasourceID",120},
					{"SystemClassTitle",120},
					{"SystemClassID", 0},
					{"UserTitle",120},
					{"UserID", 0},
					{"IsPublic",72}
				};

                return availCols;
            }
        }
        public override string GridLabelText {
            get {
                return "Export Maps";
            }
        }
        public override SortBy GridInitialSort {
            get {
                return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending };
            }
        }
        public override string EditFormTitle {
            get {
                // The {{Title}} placeholder uses the same double-brace template syntax as the
                // other templates in this view.
                return "Edit Export Map: {{Title}}";
            }
        }
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				// The tab added below goes after every field of this list, so it always renders
				// after the new-form fields.
				var editFormFields = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// The subview runs ExportMapColumnView's FOREXPORTMAP command, and the
				// modification tab is tied to ExportMapID.
				editFormFields.Add(
					new TabConfiguration {
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>
						{
							SubviewConfiguration.SimpleAsFit(
								"Export Map Columns",
								typeof(ExportMapColumnView), "FOREXPORTMAP"
							),
							GetModifiableTab("ExportMapID")
						}
					}
				);

				return editFormFields;
			}
		}
		public override string[] EditFormAdditionalDataFields {
			get {
				var v = NewFormAdditionalDataFields;
				// The array is copied to a list so that names can be appended, and each name is
				// added only when it is absent, so nothing is duplicated. Example: the new form
				// gives {"ExportMapID"}, and the result is ExportMapID, Created, CreatedBy,
				// Modified, ModifiedBy, SystemClassTitle and UserTitle, seven entries.
				var newFormAdditionalDataFields = v.ToList();

				if (!newFormAdditionalDataFields.Contains("Created"))
					newFormAdditionalDataFields.Add("Created");

				if(!newFormAdditionalDataFields.Contains("CreatedBy"))
					newFormAdditionalDataFields.Add("CreatedBy");

				if(!newFormAdditionalDataFields.Contains("Modified"))
					newFormAdditionalDataFields.Add("Modified");

				if(!newFormAdditionalDataFields.Contains("ModifiedBy"))
					newFormAdditionalDataFields.Add("ModifiedBy");

				if(!newFormAdditionalDataFields.Contains("SystemClassTitle"))
					newFormAdditionalDataFields.Add("SystemClassTitle");

				if(!newFormAdditionalDataFields.Contains("UserTitle"))
					newFormAdditionalDataFields.Add("UserTitle");

				v = newFormAdditionalDataFields.ToArray();
				
				return v;
			}
		}
		public override string NewFormTitle {
            get {
                return "Add Export Map";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                // A fresh list is built on every get, so EditFormFields can append to it without
                // changing a shared list.
                return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("DatasourceID"),
					FieldConfiguration.Auto("SystemClassID"),
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("UserID"),
					FieldConfiguration.Auto("IsPublic")
				};
            }
        }
        public override string[] NewFormAdditionalDataFields {
            get {
                // ExportMapID is carried as data although no new-form field shows it.
                return new string[] { "ExportMapID" };
            }
        }
	}
}
