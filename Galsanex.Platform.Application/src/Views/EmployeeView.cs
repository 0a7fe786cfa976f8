/*
 * Base half of EmployeeView: it ties the view to the Employee entity types through
 * CrudViewBaseSimple and overrides its Adjust* hooks. The grid gains export, send-email and
 * mail-merge links, and the edit form gains custom metadata fields. OverrideNewFormItems supplies
 * the row layout that EditFormFields in the other half also starts from. AdjustEditForm expects
 * the tab container that EditFormFields appends.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class EmployeeView :
          CrudViewBaseSimple<Employee, Employee.Full, Employee.App, tw_Employee, Guid>
    { 


        [DataField]
        [NiceName("Name")]
        [Searchable]
        [Sortable]
        public string PersonNiceTitle { get; set; }

        /// <summary>
        /// Read from the EmployeeSystemMetaDataGroupID client setting on each get, and the empty
        /// setter ignores assigned values. AdjustEditForm maps it to MetaDataGroupID for the custom
        /// fields subview.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID { get { return ClientSettings.EmployeeSystemMetaDataGroupID.GetValue(); } set { } }

        public ViewLinkConfiguration Export { get {
                // A new ExportMapView link with new EmployeesQuery instances is built on every
                // get. AdjustGridForm refers to it by the name "Export".
                return ExportMapView.CreateFor("Export", "EmployeeID", LabelConfiguration.TextAndIcon("Export Employee Data", "tw-icon-export"), "EmployeeExport", new List<Datasources.IGalsanexDatasource>() { new Datasources.EmployeesQuery() }, new Datasources.EmployeesQuery());
            }
        }

        /// <summary>
        /// Opens EmployeeSendEmailView in a window. It needs at least one selected row and allows
        /// several.
        /// </summary>
        public ViewLinkConfiguration EmployeeSendEmailView { get { return new ViewLinkConfiguration() { Command = "MAIN", ViewName = typeof(EmployeeSendEmailView), Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti() }; } }
        

        public ViewLinkConfiguration MailMerge { get { return new EmployeeMailMerge().CreateFor("MailMerge", "EmployeeID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export")); } }

        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            // Adds PersonNiceTitle to the data fields the grid loads.
            return DataFields.AddTo("PersonNiceTitle");
        }

        // Adding toolbar items can be done here.
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Export"));
            // Groups the send-email and mail-merge links, named by their property names, under one
            // "Communicate" button.
            layout.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), "EmployeeSendEmailView", "MailMerge"));
            // The label says that deleting removes the employee record, not the person.
            layout.TopToolbar.ChangeBy("Delete", x => x.WithLabel(LabelConfiguration.TextAndIcon("Remove Employee Record<br />(Not Person)", "tw-icon-delete")));
            // The whole bottom toolbar is replaced with paging sized by the
            // RecordsPerPageEmployeesTable setting.
            layout.BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPageEmployeesTable.GetValue()) };
            return layout;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            var layouts = layout.Items;

            // Loads the metadata group id and the SystemMetaDatas values the subview below binds
            // to.
            layout.DataFields.Add("SystemMetaDataGroupID");
            layout.DataFields.Add("SystemMetaDatas");



            // Puts a collapsed custom-fields fieldset before the first tab container, the one
            // EditFormFields appends. Its subview maps EmployeeID→ParentID and
            // SystemMetaDataGroupID→MetaDataGroupID.
            layouts.InsertBefore(x => x is TabConfiguration,
                new FieldSetConfiguration()
                {
                    Collapsed = true,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Custom Fields (From Client Settings)"),
                    Items = new List<LayoutFieldConfiguration>() { SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY").WithMap("EmployeeID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID").WithPropertyName("SystemMetaDatas") }
                });


            // In the tab built by EditFormFields, Notes sits at index 0. Index 1 places the custom
            // form fields subview after Notes and before the modifiable tab.
            var firstTabs = layouts.GetFirstTabs();

            firstTabs.Items.InsertAt(1,
                SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT").WithMap("EmployeeID", "ParentID", "SystemClassID", "ParentSystemClassID")
                );

            return layout;
        }


        // Adding new items can be done here.
        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            // The new form also loads PersonTitle, the picklist's display text.
            return DataFields.AddTo("PersonTitle");
        }

        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // Five full-width horizontal rows, built as a new list on every get.
                // EditFormFields relies on this when it appends its tab.
                return new List<LayoutFieldConfiguration>
                {
             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                             {
                                FieldConfiguration.Auto("PersonID"),
                                FieldConfiguration.Auto("EmailAddressID")
                             }
                             ),
             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                             {
                                FieldConfiguration.Auto("EmployeeIdentification"),                                
                                FieldConfiguration.Auto("ApplicationRoleTypeID"),
                                FieldConfiguration.Auto("StartDate")
                             }
                             ),
             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                             {
                                FieldConfiguration.Auto("Title"),
                                FieldConfiguration.Auto("Position")
                             }
                             ),
             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                             {
                                FieldConfiguration.Auto("LeftDate"),
                                FieldConfiguration.Auto("LeftReason")
                             }
                             ),
             ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                             {
                                FieldConfiguration.Auto("ShowInDirectory"),
                                FieldConfiguration.Auto("Active")
                             }
                             )
         };
            }
        }



    }
}
