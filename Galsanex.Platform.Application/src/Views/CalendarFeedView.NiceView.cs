/*
 * Defines the public, non-admin calendar feed pages. The FEEDS state loads public feeds through
 * GetPublic and renders them with FeedsForm. That form embeds the PERSONALIZEMYFEED state as a
 * subview, which loads the current user's feed through GetPersonalFeedForLoggedInUser and renders
 * it with PersonalizeMyFeedForm. On that form, the user ticks calendars into IncludeCalendars and
 * runs UpdatePersonalizedFeed, which turns the ticked calendar ids into Guids and saves them with
 * the title for the current user. Each state's LayoutCommand must match the LayoutCommand of its
 * form, or the state and its layout are not paired.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.Data;
using System.Linq;
using Newtonsoft.Json;
using System.Web.Script;
using System.Web.Script.Serialization;
using System.Web;

namespace Galsanex.Platform.Application.Views
{
    public partial class CalendarFeedView
    {
        /// <summary>
        /// Inherits every base field (Title, AccessUrl, RssAccessUrl, LoggedIn and the rest) and
        /// adds the three data fields that only the personalize form needs.
        /// </summary>
        [PublicView]
        public class NiceView : CalendarFeedView
        {
            /// <summary>
            /// Source list for the checkbox group on PersonalizeMyFeedForm, which reads each item's
            /// Title as the label and its CalendarID as the value.
            /// </summary>
            [DataField]
            public List<Calendar> Calendars { get; set; }
            /// <summary>
            /// Holds the ticked calendars as a raw JSON object string, which UpdatePersonalizedFeed
            /// parses itself rather than receiving a typed list.
            /// </summary>
            [DataField]
            [DoNotEncode] // the checkbox values forces the list to stay as a json dictionary of key:value pairs
            public string IncludeCalendars { get; set; }
            /// <summary>
            /// Both forms' data-aware rules compare this field with true: it disables the
            /// personalize subview and container and enables the "no public feeds" notice.
            /// </summary>
            [DataField]
            public string NoPublicFeeds { get; set; }
            public StateConfiguration PublicFeeds
            {
                get
                {
                    // Matches FeedsForm through "FEEDSFORM".
                    var state = new StateConfiguration();
                    state.Command = "FEEDS";
                    state.LayoutCommand = "FEEDSFORM";
                    state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeed.App), "GetPublic");
                    return state;
                }
            }
            public StateConfiguration PersonalizeMyFeed
            {
                get
                {
                    // Matches PersonalizeMyFeedForm through "PERSONALIZEMYFEEDFORM"; FeedsForm
                    // also reaches this state by its "PERSONALIZEMYFEED" command.
                    var state = new StateConfiguration();
                    state.Command = "PERSONALIZEMYFEED";
                    state.LayoutCommand = "PERSONALIZEMYFEEDFORM";
                    state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeed.App), "GetPersonalFeedForLoggedInUser");
                    return state;
                }
            }
            public ActionConfiguration UpdatePersonalizedFeed
            {
                get
                {
                    // Appears as the button on PersonalizeMyFeedForm and needs a selected record,
                    // which is picked automatically. ResetDirty clears the form's unsaved-changes
                    // flag after the action runs.
                    var action = new ActionConfiguration();
                    action.Command = "UPDATEPERSONALIZEDFEED";
                    action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    action.Label = LabelConfiguration.TextAndIcon("Update Personalized Feed", "tw-icon-save");
                    action.ResetDirty = true;
                    action.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing IncludeCalendars gives null, so the update still runs, but
                        // with an empty list.
                        string includecalendars = p.GetValueOr<string>("IncludeCalendars", null);
                        List<Guid> realIncludeCalendars = new List<Guid>();
                        // Title is read from the same parameters and passed through even when
                        // null.
                        string title = p.GetValueOr<string>("Title", null);
                        if (includecalendars != null)
                        {
                            JavaScriptSerializer ser = new JavaScriptSerializer();

                            // Deserializes the checkbox JSON into a ParameterDictionary so that
                            // its keys can be enumerated.
                            var dict = ser.Deserialize<ParameterDictionary>(includecalendars);
                            // Only the keys are used, and the values are ignored. For example, an
                            // object with two calendar-id keys yields a list of two Guids. A key
                            // that is not a valid Guid string makes the Guid constructor throw a
                            // FormatException.
                            realIncludeCalendars = dict.Keys.Select(x => new Guid(x)).ToList();

                        }

                        // The update's return value becomes the action's result.
                        return CalendarFeed.App.UpdatePersonalizedFeedForCurrentUser(title, realIncludeCalendars);
                    });
                    
                    return action;
                }
            }

            /// <summary>
            /// Used when a public visitor opens the FEEDS state. DataFields lists the record values
            /// available to the templates, including LoggedIn, which the data-aware rule on the
            /// personalized fieldset checks before enabling it.
            /// </summary>
            public LayoutConfiguration FeedsForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FEEDSFORM",
                        DataFields = new List<string> { "Title", "Description", "AccessUrl", "RssAccessUrl", "LoggedIn" },
                        Label = LabelConfiguration.TextOnly("Feed Links for Google Calendar, iCal, and Outlook"),
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action("Close")
                        },
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<p>Below you will find your options for calendar feeds. If your school has set up public feeds, you will find those feeds under \"Public Feeds\". These calendars are available to anyone.<br /><em>Note: If you are logged in to the JalmeVo portal, you may also see a section for \"Personalized Feeds\". Follow the instructions in that section to personalize your calendar feed.</em></p>"),
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Public Feeds"),
                                CssClass = "tw-public-feed-wrapper",
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    new InlineListConfiguration()
                                    {
                                        // EmptyTemplate is shown when no records are returned.
                                        // Otherwise, the inner items repeat once per feed, with
                                        // AccessUrlTemplate filling in that feed's links from its
                                        // AccessUrl.
                                        EmptyTemplate = "<div style='margin-bottom: 20px;'>There are no public feeds available at this moment.</div>",
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                             FieldConfiguration.TemplateField("<h3>{{Title}}</h3><p>{{Description}}</p>"),
                                             FieldConfiguration.TemplateField(AccessUrlTemplate),
                                             FieldConfiguration.TemplateField("<button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#docalendarfeedhelp'> <span class='icon-question-circle orange'></span> Help! I clicked the Google button and added the feed but my Google calendar is still not displaying the events from the feed! [+/-] <span class='icon-caret-down'></span></button>" +
                                            "<div class='tw-assessment-note alert alert-info collapse' id='docalendarfeedhelp' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> <span class='text-danger'>Important:</span> The Google crawler takes some time to index the feed so it may be a while before the events start showing up on your calendar; unfortunately, we have no control over that because that is handled by Google. If you want to speed up the process, try manually adding the calendar feed .ics file by highlighting the feed URL below and copying it (see here: <a href='https://assets.example/Help/calendar-feed-help1.png' style='font-style: underline; color: blue;' target='_blank'>example</a>). Then, from your Google Calendar, look on the left for the section titled \"Other calendars\" and click on the drop-down arrow (see here: <a href='https://assets.example/Help/calendar-feed-help2.png' style='font-style: underline; color: blue;' target='_blank'>example</a>. Select \"Add by URL\" and paste the URL in there (see here: <a href='https://assets.example/Help/calendar-feed-help3.png' style='font-style: underline; color: blue;' target='_blank'>example</a>).</div>"),
                                             FieldConfiguration.TemplateField("<hr/>")
                                        }
                                    }
                                }
                            },
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Manage your Personalized Feed"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    SubviewConfiguration.Simple("null", typeof(CalendarFeedView.NiceView), "PERSONALIZEMYFEED").WithDataAwareness(
                                        new DataAwareChangeConfiguration { PropertyName="NoPublicFeeds", Value=true, Type=DataAwareChangeTypeEnum.Disable })                                        
                                }
                            }.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LoggedIn", Value = true, Type = DataAwareChangeTypeEnum.Enable })
                        }
                    };
                }
            }
            /// <summary>
            /// The notice field is enabled, and the container that holds the button, title,
            /// checkboxes and links is disabled, under the same condition (NoPublicFeeds equal to
            /// true). Otherwise, the notice stays disabled and the editable container is in use.
            /// </summary>
            public LayoutConfiguration PersonalizeMyFeedForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "PERSONALIZEMYFEEDFORM",
                        DataFields = new List<string> { "Title", "IncludeCalendars", "AccessUrl", "RssAccessUrl", "Calendars", "NoPublicFeeds" },
                        CssClass = "tw-personalized-feed-wrapper",
                        EmptyDatasetText = "There are no public feeds available.",
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("There are no public feeds to personalize").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "NoPublicFeeds", Value = true, Type = DataAwareChangeTypeEnum.Enable }),
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                new Fast.Horizontal(new Fast.Fields.Horizontal
                                {
                                    FieldConfiguration.Button("UpdatePersonalizedFeed"),
                                }),

                                FieldConfiguration.Auto("Title"),
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Include These Calendars in My Feed: " + "<br /><span style='font-style: italic; font-size: 13px'><strong>Instructions:</strong> Check the boxes next to the calendars you want to add to your feed. Then, click the \"Update Personalized Feed\" button. This will update your feed and make it ready for you to either add it to Google Calendar or download it for iCalendar.</span>"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new CheckboxGroupConfiguration
                                        {
                                            // Checked values are stored into IncludeCalendars.
                                            // UpdatePersonalizedFeed treats each key of that JSON
                                            // as a CalendarID, which is why the value property
                                            // here is CalendarID.
                                            PropertyName = "IncludeCalendars",
                                            GetItemsFromPropertyName = "Calendars",
                                            GetItemsTextPropertyName = "Title",
                                            GetItemsValuePropertyName = "CalendarID"
                                        }
                                    }
                                },
                                FieldConfiguration.Auto("AccessUrl").WithTemplate(AccessUrlTemplate).WithCssClass("tw-personalized-feed-access-url-positioning-wrapper")
                            }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName ="NoPublicFeeds", Value = true, Type = DataAwareChangeTypeEnum.Disable })
                        }
                    };
                }
            }
        }
    }
}
