/*
 * Shows a record's created and modified audit details in a popup window. The VIEW state's lambda
 * reads raw timestamps, user GUIDs and the record ID from the request parameters. It resolves user
 * names through PermissionHelper's cached lookup and returns an anonymous object whose property
 * names match the DataField properties. The VIEWFORM layout binds those fields, shows them through
 * two templates plus an ID textbox, and closes through the Close action. The state and the layout
 * are tied together by the shared VIEWFORM layout command.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class IModifiableViewer : ViewConfiguration
    {
        #region interface IMOdifiable

        /// <summary>
        /// These hold the display strings built by the VIEW method, not the raw DateTime and Guid
        /// values.
        /// </summary>
        [DataField]
        public string CreatedBy { get; set; }
        [DataField]
        public string Created { get; set; }
        [DataField]
        public string ModifiedBy { get; set; }
        [DataField]
        public string Modified { get; set; }
        [DataField]
        public Guid ID { get; set; }
        #endregion
        #region Templates

        [TemplateField]
        public string CreatedTemplate
        {
            // Shows "Never" when Created is empty. Otherwise it shows the formatted timestamp
            // followed by "by" and the creator's user name.
            get { return "{{#empty Created}}Never{{/empty}}{{#notEmpty Created}}{{Created}} by {{CreatedBy}}.{{/notEmpty}}"; }
        }
        [TemplateField]
        public string ModifiedTemplate
        {
            get { return "{{#empty Modified}}Never{{/empty}}{{#notEmpty Modified}}{{Modified}} by {{ModifiedBy}}.{{/notEmpty}}"; }
        }
        #endregion
        #region Metadata.
        public StateConfiguration View
        {
            get
            {
                return new StateConfiguration
                {
                    Command = StateEnum.VIEW.ToString(),
                    LayoutCommand = StateEnum.VIEWFORM.ToString(),
                    Launch = LaunchConfiguration.Window,
                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Everything is read as nullable, so a missing value can be shown as
                            // blank or "None" below.
                            var Created = p.GetValueOr<DateTime?>("Created");
                            var Modified = p.GetValueOr<DateTime?>("Modified");
                            Guid? CreatedBy = p.GetValueOr<Guid?>("CreatedBy");
                            Guid? ModifiedBy = p.GetValueOr<Guid?>("ModifiedBy");
                            Guid? ID = p.GetValueOr<Guid?>("ID");
                            var zone = ClientSettings.TimeZone;
                            var MembershipUser_CreatedBy = CreatedBy.HasValue ? PermissionHelper.GetCachedUser(CreatedBy.Value.ToString()) : null;
                            // When the modifier equals the creator, the user already fetched is
                            // reused instead of looked up again. With no ModifiedBy, the result is
                            // null.
                            var MembershipUser_ModifiedBy = ModifiedBy.HasValue ? CreatedBy == ModifiedBy ? MembershipUser_CreatedBy : PermissionHelper.GetCachedUser(ModifiedBy.Value.ToString()) : null;
                            // Each timestamp is the short date and short time joined by a space,
                            // or an empty string so the template shows "Never". Each user name
                            // falls back to "Unknown user" when the GUID is present but the lookup
                            // finds no one, and to "None" when there is no GUID.
                            return new
                            {
                                Created = Created.HasValue ? Created.Value.ToShortDateString() + " " + Created.Value.ToShortTimeString() : "",
                                Modified = Modified.HasValue ?
                                           Modified.Value.ToShortDateString() + " " + Modified.Value.ToShortTimeString() : "",
                                CreatedBy = MembershipUser_CreatedBy != null ? MembershipUser_CreatedBy.UserName : CreatedBy.HasValue ? "Unknown user" : "None",
                                ModifiedBy = MembershipUser_ModifiedBy != null ? MembershipUser_ModifiedBy.UserName : ModifiedBy.HasValue ? "Unknown user" : "None",
                                ID = ID,
                            };
                        }
                    )
                };
            }
        }
        #endregion
        #region Actions
        public ActionConfiguration Close
        {
            get
            {
                // The toolbar of ViewForm refers to this property by its name, "Close".
                return new ActionConfiguration
                {
                    Command = ActionEnum.CLOSE.ToString(),
                    Label = LabelConfiguration.TextOnly("Close"),
                    Close = true
                };
            }
        }
        #endregion
        #region Layouts
        public LayoutConfiguration ViewForm
        {
            get
            {
                // This is a 600 by 250 form. Its DataFields names must match the properties
                // returned by the VIEW method so the values bind.
                return new FormConfiguration
                {
                    LayoutCommand = StateEnum.VIEWFORM.ToString(),
                    Size = new SizeConfiguration
                    {
                        Width = 600,
                        Height = 250
                    },
                    Label = LabelConfiguration.TextOnly("Created and Modified Information"),
                    DataFields = new List<string> { "Created", "CreatedBy", "Modified", "ModifiedBy", "ID" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close").WithESC() },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Fieldset("Created", new FieldSetConfiguration
                        {
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("CreatedTemplate")
                            }
                        }),
                        ContainerConfiguration.Fieldset("Modified", new FieldSetConfiguration
                        {
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("ModifiedTemplate")
                            }
                        }),
                        FieldConfiguration.TextBox("ID", "Record ID")
                    }
                };
            }
        }
        #endregion
    }
}
