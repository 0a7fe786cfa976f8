/*
 * Builds ready-made form and layout configurations for common admin screens: an editable list
 * form, a collapsed system-information fieldset, and the two fieldsets for entering a recurring
 * event. Every method creates new containers on each call, so a caller can change the result
 * without touching other forms. In the recurrence items the Frequency property links several
 * fields: its value chooses the unit label after the interval and decides whether the weekday
 * checkboxes appear.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views.Library
{
    public static class FormConfigurationLibrary
    {
        /// <summary>
        /// Wraps the caller's fields in one inline list at anchor size 95, inside a transactional
        /// form with New, Delete and BigSave toolbar actions and the EDITABLELIST layout command.
        /// </summary>
        public static FormConfiguration BasicEditableList(List<string> datafields, List<LayoutFieldConfiguration> items, string click_template)
        {
            return new FormConfiguration()
            {
                LayoutCommand = "EDITABLELIST",
                DataFields = datafields,
                IsTransactional = true,
                TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("New"), ToolbarItemConfiguration.Action("Delete"), ToolbarItemConfiguration.Action("BigSave")
                },
                Items = new List<LayoutFieldConfiguration>() {
                    new InlineListConfiguration()
                    {
                      // The caller's items are copied into a new list and Save is appended to that
                      // copy, so the list passed in stays unchanged; the item objects themselves
                      // are shared, not cloned.
                      ShowTemplateUntilClicked=click_template, Size=SizeConfiguration.AnchorValue(95),  Items=new List<LayoutFieldConfiguration>(items)
                      {
                        FieldConfiguration.Button("Save")
                      }
                    }
                }
            };
        }

        public static FormConfiguration BasicEditableList(List<string> datafields, List<LayoutFieldConfiguration> items)
        {
            // A null click template is stored as ShowTemplateUntilClicked unchanged.
            return BasicEditableList(datafields, items, null);
        }

        /// <summary>
        /// Public and mutable, and read on each call below, so changing it affects only fieldsets
        /// built afterwards.
        /// </summary>
        public static string SystemInformationTitle = "System";
        public static FieldSetConfiguration EditFormSystemInformationFieldset(string primary_key_property_name, string title_property_name)
        {
            // The view-permission button gets the primary key as ParentID, plus the title as
            // ParentTitle only when a title property name is given. The modification button gets
            // its own map that sends the same key as ID.
            var pmapview = new ParameterMap(primary_key_property_name, "ParentID");
            if (!String.IsNullOrEmpty(title_property_name)) pmapview.AddTo(title_property_name, "ParentTitle");
            return new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                Label = LabelConfiguration.TextOnly(FormConfigurationLibrary.SystemInformationTitle),
                Layout = FieldSetLayout.Column,
                CssClass = "tw-system-info-fieldset",
                Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Button("ViewModificationData").WithMap(new ParameterMap(primary_key_property_name, "ID")).WithCssClass("tw-view-modification-button").WithCssClass("tw-view-modification-button-wrapper"),
                        FieldConfiguration.Button("ViewObjectPermission").WithMap(pmapview).WithCssClass("tw-view-object-permission-button").WithCssClass("tw-view-object-permission-button-wrapper")
                    }
            };
        }

        /// <summary>
        /// Returns two fieldsets. The first places BeginDate, BeginTime and EndTime in one
        /// horizontal row. The second holds the repeat rule and the UntilDateTime picker.
        /// </summary>
        public static List<LayoutFieldConfiguration> GetRecurrenceFormItems()
        {
            List<LayoutFieldConfiguration> items = new List<LayoutFieldConfiguration>()
            {
                new FieldSetConfiguration()
                {
                    Label=LabelConfiguration.TextOnly("First Instance of Event"),
                    Items=new List<LayoutFieldConfiguration>() {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.DatePicker("BeginDate","Starts On:",new DatePickerConfiguration()),
                            FieldConfiguration.TimeField("BeginTime","From:",new TimeFieldConfiguration()),
                            FieldConfiguration.TimeField("EndTime","To:",new TimeFieldConfiguration())
                            }
                        )
                    }
                }
            };
            // In the interpolated verbatim template, each {{{{ becomes {{ in the output, which
            // gives tags such as {{#equal Frequency 'day'}}. These tags match the picklist values
            // day, week, month and year to show the unit word. The ByDay group is shown only when
            // Frequency equals week, and it stores 1 for Monday through 7 for Sunday.
            items.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Repeats..."),
                Items = new List<LayoutFieldConfiguration>() {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Picklist("Frequency").WithItems( new List<PickListItem>() {
                            new PickListItem("Daily","day"),
                            new PickListItem("Weekly","week"),
                            new PickListItem("Monthly","month"),
                            new PickListItem("Yearly","year")
                        }).WithCssClass("tw-shorter-picklist"),
                        FieldConfiguration.TemplateField($@"<div class=""x-form-item-label"">every</div>").WithCssClass("tw-width-auto"),
                        FieldConfiguration.NumberField("Interval","",new NumberFieldConfiguration() { AllowDecimals=false, AllowNegatives=false}),
                        FieldConfiguration.TemplateField($@"{{{{#equal Frequency 'day'}}}}day(s){{{{/equal}}}}{{{{#equal Frequency 'month'}}}}<div class=""x-form-item-label"">month(s)</div>{{{{/equal}}}}{{{{#equal Frequency 'week'}}}}<div class=""x-form-item-label"">week(s)</div>{{{{/equal}}}}{{{{#equal Frequency 'year'}}}}<div class=""x-form-item-label"">year(s)</div>{{{{/equal}}}}").WithDataAwareness(new DataAwareChangeConfiguration(){ Type=DataAwareChangeTypeEnum.ChangeTitle,  PropertyName="Frequency" })
                    }).WithCssClass("tw-row-donate-every-label-fix"),
                    FieldConfiguration.CheckboxGroup("ByDay","", new CheckboxGroupConfiguration() {Items=new List<PickListItem>() { new PickListItem("Mon","1"),new PickListItem("Tue","2"),new PickListItem("Wed","3"),new PickListItem("Thur","4"),new PickListItem("Fri","5"), new PickListItem("Sat", "6"),new PickListItem("Sun","7")}} ).WithDataAwareness(new DataAwareChangeConfiguration() { Type=DataAwareChangeTypeEnum.Show, PropertyName="Frequency",Value="week"}),
                    FieldConfiguration.DatePicker("UntilDateTime","Repeats Until:", new DatePickerConfiguration())
                }
            });
            // A fresh list is returned on each call, so a caller can add or reorder fieldsets
            // without affecting other forms.
            return items;
        }
    }
}
