/*
 * Turns the lead view into a re-enrollment prospect view by overriding the grid and save methods,
 * export, send-email links and layouts of LeadView. ThingName and IsReenrollmentLead are constants
 * whose setters discard values. NewForm and EditForm add IsReenrollmentLead to their data fields.
 * The layouts start from the base layout and edit it: GridForm swaps toolbar entries, matched by
 * property-name strings, for the re-enrollment variants declared here, and EditForm points
 * embedded LeadView subviews at this class.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    public class ReenrollLeadView : LeadView
    {
        /// <summary>The name of the view property the expression reads: Key(v => v.IsReenrollmentLead) gives "IsReenrollmentLead".</summary>
        string Key<TValue>(System.Linq.Expressions.Expression<System.Func<ReenrollLeadView, TValue>> property) => Galsanex.Common.Lib.Extension.PropertyName(property);

        [DataField]
        public override string ThingName
        {
            get { return "Reenrollment Prospect"; }
            set { }
        }

        [DataField]
        public bool IsReenrollmentLead
        {
            get { return true; }
            set { }
        }

        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                // Grid rows come from SearchReenrollmentLeadsOnly on Lead.App.
                return MethodConfiguration.MethodInvoke(typeof (Lead.App), "SearchReenrollmentLeadsOnly");
            }
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                // Saving a new record calls StartNewLeadForReenroll on Lead.App.
                return MethodConfiguration.MethodInvoke(typeof (Lead.App), "StartNewLeadForReenroll");
            }
        }

        #region Actions

        public override ViewLinkConfiguration Export
        {
            get
            {
                // Both datasources in the list are re-enrollment queries. The final argument is a
                // separate ReenrollLeadStandardQuery instance, not one taken from the list.
                return ExportMapView.CreateFor(
                    "Export",
                    "LeadID",
                        LabelConfiguration.TextAndIcon("Export Lead Data", "tw-icon-export"),
                    "LeadExport",
                        new List<IGalsanexDatasource>()
                        {
                            new ReenrollLeadStandardQuery(),
                            new ReenrollLeadJoinPersonStandardQuery()
                        },
                        new ReenrollLeadStandardQuery());
            }
        }

        /// <summary>
        /// GridForm puts this name in place of "LeadSendEmailView". It opens in a window, is
        /// enabled for multiple selected rows, and leaves MetaDataGroupID out of the parameters.
        /// </summary>
        public ViewLinkConfiguration ReenrollLeadSendEmailView
        {
            get
            {
                var config = new ViewLinkConfiguration();
                config.Command = "MAIN";
                config.ViewName = typeof (ReenrollLeadSendEmailView);
                config.Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail");
                config.Launch = LaunchConfiguration.Window;
                config.IgnoreParameters = new List<string>() {"MetaDataGroupID"};
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                return config;
            }
        }

        /// <summary>
        /// Same target and parameters as ReenrollLeadSendEmailView, but its selection rule requires
        /// a record and auto-selects the first one.
        /// </summary>
        public override ViewLinkConfiguration LeadSendEmailViewFromEdit
        {
            get
            {
                var config = new ViewLinkConfiguration();
                config.Command = "MAIN";
                config.ViewName = typeof(ReenrollLeadSendEmailView);
                config.Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail");
                config.Launch = LaunchConfiguration.Window;
                config.IgnoreParameters = new List<string>() { "MetaDataGroupID" };
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                return config;
            }
        }

        #region Advanced

        /// <summary>
        /// GridForm puts this name in place of "BulkAddRequiredSignaturesForLeads". It opens
        /// MultiPartFormInstanceJoinPersonView with its own command and requires a selection,
        /// allowing several rows.
        /// </summary>
        public ViewLinkConfiguration ReenrollBulkAddRequiredSignaturesForLeads
        {
            get
            {
                var config = new ViewLinkConfiguration();
                config.ViewName = typeof(MultiPartFormInstanceJoinPersonView);
                config.Command = "REENROLLBULKADDREQUIREDSIGNATURESFORLEADS";
                config.Label = LabelConfiguration.TextAndIcon("Add Required Signatures to Contracts", "tw-icon-advanced");
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                return config;
            }
        }

        #endregion

        #endregion

        #region Layouts

        public override LayoutConfiguration GridForm
        {
            get
            {
                // The base layout is changed in place rather than built anew.
                var layout = base.GridForm;
                layout.Label = LabelConfiguration.TextOnly("Re-enrollment Leads");
                // Only grouped action buttons are edited. In each one the email entry is replaced,
                // "MailMerge" is removed and the signatures entry is replaced, all matched by
                // string.
                foreach (var cgf in layout.TopToolbar)
                {
                    if (cgf.Type == ToolbarItemType.GroupedActionButton)
                    {
                        cgf.GroupedActionPropertyNames.ReplaceBy(x => x == "LeadSendEmailView",
                            "ReenrollLeadSendEmailView");
                        cgf.GroupedActionPropertyNames.Remove("MailMerge");
                        cgf.GroupedActionPropertyNames.ReplaceBy(x => x == "BulkAddRequiredSignaturesForLeads",
                            "ReenrollBulkAddRequiredSignaturesForLeads");
                    }

                }

                // A picklist item bound to InitialLeadsWorkflowConfigurationsPickList is
                // retargeted to the re-enrollment picklist. The lambda changes the item and
                // returns that same item.
                layout.TopToolbar.ChangeBy(x => (x.Type == ToolbarItemType.Picklist
                                                 && x.PicklistName == typeof (InitialLeadsWorkflowConfigurationsPickList)
                    ),
                    x =>
                    {
                        x.PicklistName = typeof (ReenrollmentWorkflowConfigurationsPickList);
                        return x;
                    });

                return layout;
            }
        }

        public override LayoutConfiguration NewForm
        {
            get
            {
                var layout = base.NewForm; // has to be the base.*
                layout.DataFields.Add(this.Key(v => v.IsReenrollmentLead));
                return layout;
            }
        }

        public override LayoutConfiguration EditForm
        {
            get
            {
                var layout = base.EditForm; // has to be the base.*
                layout.DataFields.Add(this.Key(v => v.IsReenrollmentLead));
                layout.Label = LabelConfiguration.TextOnly("Edit Re-enrollment Prospect");
                // Only subviews whose ViewName is exactly LeadView are redirected, so embedded
                // sections pick up this class's overrides; other items are left as they are.
                foreach (LayoutFieldConfiguration item in layout.Items)
                {
                    var sub = item as SubviewConfiguration;
                    if (sub != null && sub.ViewName == typeof (LeadView)) sub.ViewName = typeof (ReenrollLeadView);
                }

                return layout;
            }
        }



        #endregion
    }
}
