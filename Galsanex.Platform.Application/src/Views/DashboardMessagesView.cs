/*
 * Configures an admin view that shows the current user's system messages in a dashboard widget and
 * lets the user dismiss each one. The List state loads rows through SystemMessage.App's
 * GetDashboardMessagesForCurrentUser and renders them with the ListForm layout. The two are linked
 * by the shared "LISTFORM" layout command string. Each row carries the four DataField properties
 * and a Dismiss button bound to the Acknowledge action, which calls AcknowledgeMessage on the
 * selected message.
 */
using System;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
    public class DashboardMessagesView : Galsanex.Common.Admin.Views.ViewConfiguration
    {
        /// <summary>
        /// The DataField properties name the values each row holds. ListForm lists them by nameof,
        /// so renaming one here also updates that list.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField]
        public System.Guid SystemMessageID { get; set; }

        [Galsanex.Common.Admin.Views.DataField]
        public string Title { get; set; }

        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public string Message { get; set; }

        [Galsanex.Common.Admin.Views.DataField]
        public System.DateTime ScheduledDate { get; set; }

        /// <summary>
        /// Its LayoutCommand must stay equal to ListForm's, because that string is the only link
        /// between this state and the form.
        /// </summary>
        public StateConfiguration List => new StateConfiguration
        {
            Command = "LIST",
            LayoutCommand = "LISTFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(SystemMessage.App), "GetDashboardMessagesForCurrentUser"),
            OperatingOnTypes = new List<System.Type>
            {
                typeof(SystemMessage)
            }
        };

        /// <summary>
        /// Requires a selected row, so it acts on one message at a time. Its CausesDataChange flag
        /// is paired with ListenForDataChanges on ListForm.
        /// </summary>
        public ActionConfiguration Acknowledge => new ActionConfiguration
        {
            Command = "ACKNOWLEDGE",
            Method = MethodConfiguration.MethodInvoke(typeof(SystemMessage.App), "AcknowledgeMessage"),
            Label = LabelConfiguration.Html("<i class=\"icon-times red\"></i> Dismiss"),
            Selection = SelectionConfiguration.IsRequired(),
            CausesDataChange = true,
            OperatingOnTypes = new List<System.Type>
            {
                typeof(SystemMessage)
            }
        };

        /// <summary>
        /// The {{Title}} and {{Message}} placeholders in the row template are filled from the
        /// DataFields of the same names. The button refers to the action by nameof(Acknowledge), so
        /// it follows a rename of that property. When no rows come back, EmptyTemplate's text is
        /// shown instead.
        /// </summary>
        public LayoutConfiguration ListForm => new FormConfiguration
        {
            LayoutCommand = "LISTFORM",
            DataFields = new List<string>
            {
                nameof(SystemMessageID),
                nameof(Title),
                nameof(Message),
                nameof(ScheduledDate)
            },
            ListenForDataChanges = true,
            CssClass = "tw-sys-msgs-dashboard-widget-wrapper",
            Items = new List<LayoutFieldConfiguration>
            {
                new BoxFormConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Important Messages"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<div style='font-weight: bold; color: violet'>Remove messages after reading them by clicking the 'Dismiss' button</div>"),
                        new InlineListConfiguration
                        {
                            EmptyTemplate = "No messages at this time.",
                            CssClass = "tw-sys-msgs-dashboard-content-wrapper",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Button(nameof(Acknowledge)).WithCssClass("tw-sys-msgs-dashboard-btn-acknowledge"),
                                FieldConfiguration.TemplateField("<div class=\"tw-sys-msgs-dashboard-title\"><h5>{{Title}}</h5><p class=\"tw-sys-msgs-dashboard-message\">{{Message}}</p></div>").WithCssClass("tw-sys-msgs-dashboard-content"),
                                FieldConfiguration.TemplateField("<hr/>")
                            }
                        }
                    }
                }
            }
        };
    }
}
