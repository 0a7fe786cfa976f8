/*
 * Defines the admin CRUD view for integration sync log records on top of CrudViewBaseSimple, with
 * the columns declared as attributed properties and the grid and form layout as overridden
 * properties. The add form holds only IntegrationCode. The edit form reuses those items and
 * appends a tab with the integration data subview and the GetModifiableTab item. The data-field
 * arrays carry the key on add, and the key plus the four audit columns on edit. Columns are
 * referenced throughout by string name, so those strings must match the property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public  class IntegrationSyncLogView : CrudViewBaseSimple<IntegrationSyncLog, IntegrationSyncLog.Full, IntegrationSyncLog.App, Data.tw_IntegrationSyncLog, Guid>
    {
        /// <summary>
        /// Record key. Its name is repeated as a string literal in GridColumns, GetModifiableTab
        /// and NewFormAdditionalDataFields, so a rename must update those strings too.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Integration Sync Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid IntegrationSyncLogID { get; set; }


        /// <summary>
        /// Required code of at most 50 characters. It is the grid's initial sort column and the
        /// only field on the add form.
        /// </summary>
        [IsRequired]
        [NiceName("Integration Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string IntegrationCode { get; set; }


        /// <summary>
        /// Audit timestamp. It is not in NewFormFields and reaches the edit form's data only
        /// through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NonNullableDateTime)]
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
        [NewValue(NewValue.SpecialValue.NonNullableDateTime)]
        public virtual DateTime Modified { get; set; }


        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Tells what the columns are in the Grid, and their widths
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The key is listed with width 0 and IntegrationCode with 120. None of the audit
                // columns appear in the grid.
                return new FastColumnList()
                           {
                               {
                                   "IntegrationSyncLogID",
                                   0
                               },
                               {
                                   "IntegrationCode",
                                   120
                               },

                           };
            }
        }


        public override string GridLabelText
        {
            get
            {
                return "Integration Sync Logs";
            }
        }


        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                        {
                            PropertyName = "IntegrationCode",
                            Direction = SortDirection.Ascending
                        };
            }
        }


        public override string EditFormTitle
        {
            get
            {
                return "Edit Integration Sync Log";
            }
        }


        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is non-null, otherwise the adjusted
                // NewFormFields, so the edit form shows the add form's items first and the tab
                // after them.
                var M = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab links this record to IntegrationDataView through the
                // FORINTEGRATIONSYNCLOG string. It ends with the item that GetModifiableTab builds
                // for the key name.
                M.Add(new TabConfiguration
                      {
                          Size = SizeConfiguration.Anchor95AndHeight(400),
                          Items = new List<LayoutFieldConfiguration>
                                        {
                                            SubviewConfiguration.SimpleAsFit("Integration Datas", typeof(IntegrationDataView), "FORINTEGRATIONSYNCLOG"),
                                            GetModifiableTab("IntegrationSyncLogID"),
                                        }
                      });
                return M;
            }
        }


        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Each audit name is appended only if it is absent, which keeps the base order and
                // avoids duplicates. With the base array {IntegrationSyncLogID}, the result is
                // {IntegrationSyncLogID, Created, CreatedBy, Modified, ModifiedBy}.
                var m = NewFormAdditionalDataFields;

                var list = m.ToList();
                if (!list.Contains("Created"))
                    list.Add("Created");
                if (!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if (!list.Contains("Modified"))
                    list.Add("Modified");
                if (!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                m = list.ToArray();
                return m;
            }
        }


        public override string NewFormTitle
        {
            get
            {
                return "Add Integration Sync Log";
            }
        }


        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                           {
                               FieldConfiguration.Auto("IntegrationCode"),
                           };
            }
        }


        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key travels with the add form's visible fields.
                // EditFormAdditionalDataFields starts from this array and extends it.
                return new[] { "IntegrationSyncLogID" };
            }
        }
    }
}
