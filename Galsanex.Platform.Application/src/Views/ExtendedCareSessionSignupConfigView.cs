/*
 * Completes the view in three ways. It names its base class, CrudViewBaseSimple, with the record
 * type, its Full and App types, the tw_ data table type and a Guid key. It adds the rate, billing,
 * check-in and cancellation-fee properties. It adds a second session-scoped flow: the
 * ForExtendedCareSessionSubView grid opens NewSignUpConfiguration and EditSignUpConfiguration,
 * whose forms are built from scratch instead of from the base new and edit forms. Both forms save
 * through SaveNewWithMeta, which invokes App.UpdateToMeta, and the edit state loads its record
 * through App.GetDynamic. Each form keeps its carried values in DataFields apart from the visible
 * Items, so adding a property means updating both lists in both forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Microsoft.VisualBasic;

namespace Galsanex.Platform.Application.Views
{
    public partial class ExtendedCareSessionSignupConfigView : CrudViewBaseSimple<
        ExtendedCareSessionSignupConfig,
        ExtendedCareSessionSignupConfig.Full,
        ExtendedCareSessionSignupConfig.App,
        Galsanex.Platform.Application.Data.tw_ExtendedCareSessionSignupConfig,
        Guid>
    {

        #region "Remote Fields"


        #endregion

        #region "Local Fields"
        /// <summary>
        /// Unit of the regular rate, chosen from ExtendedCarePerTypePicklist. The subview forms
        /// show it in one row with RatePerValue and CheckoutRoundingMinutes.
        /// </summary>
        [DataField]
        [NiceName("Rate Per Type", "Charge per Minutes, Hours, or Session")]
        [ExtendedCarePerTypePicklist]
        public string RatePerType { get; set; }

        /// <summary>
        /// Nullable, so a config can leave the rate unset; the fee properties are non-nullable
        /// decimals and read 0 when unset.
        /// </summary>
        [DataField]
        [NiceName("Rate Per Value", "How much to charge per specified Type")]
        public decimal? RatePerValue { get; set; }

        /// <summary>
        /// Plain int, so an unset value reads as 0.
        /// </summary>
        [DataField]
        [NiceName("Checkout Rounding Minutes", "How many minutes to round up to")]
        public int CheckoutRoundingMinutes { get; set; }

        /// <summary>
        /// Holds the key of a begin-time picklist entry (PrimaryKey mode), not a time value.
        /// BillingEndTime uses a separate end-time picklist, and both sit in one row with
        /// BillingMinimumMinutesPerSession.
        /// </summary>
        [DataField]
        [NiceName("Billing Begin Time", "What time to use when calculating Billing")]
        [PicklistField(Mode = PicklistMode.PrimaryKey, PicklistName = typeof(ExtendedCareBillingTimePicklistBegin))]
        public string BillingBeginTime { get; set; }

        [DataField]
        [NiceName("Billing End Time", "What time to use when calculating Billing")]
        [PicklistField(Mode = PicklistMode.PrimaryKey, PicklistName = typeof(ExtendedCareBillingTimePicklistEnd))]
        public string BillingEndTime { get; set; }

        /// <summary>
        /// Minute floor for the charge on a signup; for example, with 60 here, a 25-minute stay is
        /// billed as 60 minutes, per the label text.
        /// </summary>
        [DataField]
        [NiceName("Billing Minimum Minutes Per Session", "Minimum minutes charged per signup. If a participant attends for a shorter amount of time, they will be charged based on this value.")]
        public int BillingMinimumMinutesPerSession { get; set; }

        /// <summary>
        /// Listed in both subview forms' DataFields.
        /// </summary>
        [DataField]
        [NiceName("Auto Check-In At Occurrence Begin Time", "If True, checkin time will always default to the occurrence begin time regardless of when the button is pressed.")]
        public bool AutoCheckInAtOccurrenceBeginTime { get; set; }

        [DataField]
        [NiceName("Auto Check-Out At Occurrence End Time", "If True, checkin time will always default to the occurrence end time regardless of when the button is pressed.")]
        public bool AutoCheckOutAtOccurrenceEndTime { get; set; }

        /// <summary>
        /// Shown beside AllowEndUserSignup in one row of both subview forms.
        /// </summary>
        [DataField]
        [NiceName("Allow On Site Signup")]
        public bool AllowOnSiteSignup { get; set; }

        [DataField]
        [NiceName("Allow End User Signup", "Allow Parents to signup using the portal")]
        public bool AllowEndUserSignup { get; set; }

        /// <summary>
        /// This property allows us to set a minimum amount of occurrences required signed up for. If they drop below, we lose this rate and must 
        /// use the default rate provided in the SignupConfiguration.
        /// </summary>
        /// <remarks>This property allows us to set a minimum amount of occurrences required signed up for. If they drop below, we lose this rate and must 
        /// use the default rate provided in the SignupConfiguration.</remarks>
        [DataField]
        [NiceName("Minimum Occurrences Required", "Minimum number of occurrences required in order to qualify for the rate provided by this signup configuration. Droping below will cause the default singupconfig rates to be used.")]
        public int MinimumOccurrencesRequired { get; set; }

        /// <summary>
        /// Fee occurred when a user cancels their juvenille signup before the time specified in the OptOutCutoffMinutes
        /// </summary>
        /// <remarks>Fee occurred when a user cancels their juvenille signup before the time specified in the OptOutCutoffMinutes</remarks>
        [DataField]
        [NiceName("Opt Out Fee", "Fee applied if Participant cancels a signup before the OptOutCutOffMinutes Threshold")]
        public decimal OptOutFee { get; set; }

        /// <summary>
        /// The cut off minutes before an occurance begins that a signup can be submitted without fees being generated. In addition,
        /// cancellations must occur before this value in order to not incur the OptOutFee.
        /// </summary>
        /// <remarks>The cut off minutes before an occurance begins that a signup can be submitted without fees being generated. In addition,
        /// cancellations must occur before this value in order to not incur the OptOutFee.</remarks>
        [DataField]
        [NiceName("Opt Out Cut Off Minutes", "Number of minutes before the occurrance start that a cancellation qualifies for the OptOutFee")]
        public int OptOutCutOffMinutes { get; set; }

        /// <summary>
        /// One of three fee and cutoff pairs (opt-out, early, last-minute). Both subview forms
        /// group these pairs with MinimumOccurrencesRequired in the collapsed "Additional Fees"
        /// fieldset.
        /// </summary>
        [DataField]
        [NiceName("Early Cancellation Fee", "Fee applied if Participant cancels a signup between the OptOutCutOffMinutes and EarlyCancellationCutOffMinutes Thresholds")]
        public decimal EarlyCancellationFee { get; set; }

        [DataField]
        [NiceName("Early Cancellation Cut Off Minutes", "Number of minutes before the occurrance start that a cancellation qualifies for the EarlyCancellationFee")]
        public int EarlyCancellationCutOffMinutes { get; set; }

        [DataField]
        [NiceName("Last Minute Cancellation Fee", "Fee applied if Participant cancels a signup between the EarlyCancellationCutOffMinutes and EarlyCancellationCutOffMinutes Thresholds")]
        public decimal LastMinuteCancellationFee { get; set; }

        [DataField]
        [NiceName("Last Minute Cancellation Cut Off Minutes", "Number of minutes before the occurrance start that a cancellation qualifies for the LastMinuteCancellationFee")]
        public int LastMinuteCancellationCutOffMinutes { get; set; }

        /// <summary>
        /// Shown beside SignupCutOffMinutes, outside the Additional Fees fieldset.
        /// </summary>
        [DataField]
        [NiceName("No Show Fee", "Fee charged in the event of a participant not showing up")]
        public decimal NoShowFee { get; set; }

        /// <summary>
        /// Plain int, so an unset value reads as 0.
        /// </summary>
        [DataField]
        [NiceName("Signup Cuttoff Minutes", "Time in minutes before the start of an occurrence where users are no longer allowed to signup for the occurrence")]
        public int SignupCutOffMinutes { get; set; }

        /// <summary>
        /// Filled by the ByDay checkbox group, whose item values run from "0" for Sunday to "6" for
        /// Saturday, the same numbering as System.DayOfWeek. New records start with an empty
        /// string.
        /// </summary>
        [DataField]
        [NiceName("By Day")]
        [DoNotEncode]
        [NewValue("")]
        public string ByDay { get; set; }

        /// <summary>
        /// Overtime counterpart of RatePerType, using the same picklist attribute. The three
        /// overtime properties get their own row just after the regular rate row.
        /// </summary>
        [DataField]
        [NiceName("Overtime Rate Per Type", "Charge per Minutes, Hours, or Session")]
        [ExtendedCarePerTypePicklist]
        public string OvertimeRatePerType { get; set; }

        /// <summary>
        /// Nullable like RatePerValue, so the overtime rate can stay unset.
        /// </summary>
        [DataField]
        [NiceName("Overtime Rate Per Value", "How much to charge per specified Type")]
        public decimal? OvertimeRatePerValue { get; set; }

        [DataField]
        [NiceName("Overtime Checkout Rounding Minutes", "How many minutes to round up to")]
        public int OvertimeCheckoutRoundingMinutes { get; set; }

        #endregion


        #region "StateConfigurations"


        /// <summary>
        /// Works like ForExtendedCareSession in the other half of the class, with the same loader
        /// and parent match. It differs only in its mixed-case command and its layout,
        /// ForExtendedCareSessionSubViewForm.
        /// </summary>
        public StateConfiguration ForExtendedCareSessionSubView
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "ForExtendedCareSessionSubView";
                state.LayoutCommand = "ForExtendedCareSessionSubViewForm";
                state.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionSignupConfig.App), "GetByExtendedCareSessionID");
                state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                return state;

            }
        }

        /// <summary>
        /// New state for the subview grid; it opens the hand-built NewSignUpConfigurationForm with
        /// a "New Config" label and the add icon.
        /// </summary>
        public StateConfiguration NewSignUpConfiguration
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NewSignUpConfiguration";
                state.LayoutCommand = "NewSignUpConfigurationForm";
                state.Label = LabelConfiguration.TextAndIcon("New Config", "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Edit state that loads the selected record through App.GetDynamic and opens
        /// EditSignUpConfigurationForm.
        /// </summary>
        public StateConfiguration EditSignUpConfiguration
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EditSignUpConfiguration";
                state.LayoutCommand = "EditSignUpConfigurationForm";
                state.Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit");
                state.Method = Galsanex.Common.Admin.Views.MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionSignupConfig.App), "GetDynamic");
                return state;
            }
        }

        /// <summary>
        /// Save action shared by both subview forms. It starts from the inherited SaveNewAndClose
        /// action and replaces its command and method with App.UpdateToMeta. It also marks the save
        /// as a data change, requires a selection (auto-selecting the first) and sets a new
        /// DirtyConfiguration. The edit form relabels it "Save and Back".
        /// </summary>
        public ActionConfiguration SaveNewWithMeta
        {
            get
            {
                var action = SaveNewAndClose;
                action.Command = "SaveNewWithMeta";
                action.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionSignupConfig.App), "UpdateToMeta");
                action.Label = LabelConfiguration.TextAndIcon("Add Signup Configuration to Session", "tw-icon-addnew");
                action.CausesDataChange = true;
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                action.Dirty = new DirtyConfiguration();
                return action;
            }
        }

        #endregion


        #region "LayoutConfiguration"


        /// <summary>
        /// Subview grid layout modelled on ForExtendedCareSessionForm, with three differences.
        /// Double-click and the added context item open EditSignUpConfiguration, the base Edit
        /// context item keeps its title, and the toolbar's New and Edit items go to the
        /// SignUpConfiguration states.
        /// </summary>
        public LayoutConfiguration ForExtendedCareSessionSubViewForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "ForExtendedCareSessionSubViewForm";
                layout.Items.ChangeBy(
                    a => (a as GridConfiguration) != null,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("ExtendedCareSessionTitle");
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                // Delete still goes to DeleteForExtendedCareSession from the other
                                // half of the class, so both session-scoped grids share one delete
                                // action.
                                x.PropertyName = "DeleteForExtendedCareSession";
                                x.Title = "Remove";
                                return x;
                            });
                        grid.DoubleClickPropertyName = "EditSignUpConfiguration";
                        grid.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration { PropertyName = "EditSignUpConfiguration", Title = "Edit " });
                        return grid;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewSignUpConfiguration");
                // A default sort is applied only when the layout has no InitialSort.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                // The toolbar Edit button goes to the same custom edit state as double-click.
                layout.TopToolbar.ChangePropertyName("Edit", "EditSignUpConfiguration");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSession");
                layout.Label = LabelConfiguration.TextOnly("Extended Care Session Signup Configs");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);


                return layout;

            }
        }



        /// <summary>
        /// Built on a fresh FormConfiguration, so nothing from the base new form or its adjustments
        /// carries over; every carried value and visible item is listed below.
        /// </summary>
        public LayoutConfiguration NewSignUpConfigurationForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "NewSignUpConfigurationForm";
                form.Label = LabelConfiguration.TextOnly("Add Signup Configuration to Session");
                // All 30 names the form carries, whether shown or not: the key, ParentView,
                // SystemClassID and every editable property. It is the same set as the edit form's
                // list.
                form.DataFields = new List<String>
                {
                    "ExtendedCareSessionSignupConfigID",
                    "ParentView",
                    "SystemClassID",
                    "SignupModelCode",
                    "ByDay",
                    "RatePerValue",
                    "RatePerType",
                    "CheckoutRoundingMinutes",
                    "BillingBeginTime",
                    "BillingEndTime",
                    "BillingMinimumMinutesPerSession",
                    "AutoCheckInAtOccurrenceBeginTime",
                    "AutoCheckOutAtOccurrenceEndTime",
                    "AllowOnSiteSignup",
                    "AllowEndUserSignup",
                    "MinimumOccurrencesRequired",
                    "OptOutFee",
                    "OptOutCutOffMinutes",
                    "EarlyCancellationFee",
                    "EarlyCancellationCutOffMinutes",
                    "LastMinuteCancellationFee",
                    "LastMinuteCancellationCutOffMinutes",
                    "NoShowFee",
                    "Title",
                    "Description",
                    "SignupCutOffMinutes",
                    "Order",
                    "OvertimeRatePerValue",
                    "OvertimeRatePerType",
                    "OvertimeCheckoutRoundingMinutes"
                };
                // Only two toolbar actions: saving through UpdateToMeta, and closing.
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("SaveNewWithMeta"),
                    ToolbarItemConfiguration.Action("Close")
                };
                // Title, Description and Order come first as auto fields; the remaining fields
                // follow in grouped rows.
                form.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("Order")
                };

                // SignupModelCode appears as a radio group over the config picklist's items,
                // fetched with a null argument each time the form is built.
                form.Items.Add(new RadioGroupConfiguration
                {
                    PropertyName = "SignupModelCode",
                    Items = new ExtendedCareSessionSignupConfig.ExtendedCareSessionSignupConfigPickList().GetItems(null).ToList()
                });
                // The ByDay checkboxes carry a data-awareness rule that compares SignupModelCode
                // with "Selected Days" for equality, so that literal must match a picklist key
                // exactly.
                form.Items.Add(FieldConfiguration.CheckboxGroup("ByDay", null, new CheckboxGroupConfiguration
                {
                    Items = new List<PickListItem>
                    {
                      new PickListItem("Mon","1"),
                      new PickListItem("Tue","2"),
                      new PickListItem("Wed","3"),
                      new PickListItem("Thur","4"),
                      new PickListItem("Fri","5"),
                      new PickListItem("Sat","6"),
                      new PickListItem("Sun","0"),
                    }
                }).WithDataAwareness(
                    new DataAwareChangeConfiguration
                    {
                        Type = DataAwareChangeTypeEnum.Equals,
                        PropertyName = "SignupModelCode",
                        Value = "Selected Days"
                    }
                )
                );
                // Regular rate row: unit, amount and rounding minutes at full width.
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("RatePerType"),
                    FieldConfiguration.Auto("RatePerValue"),
                    FieldConfiguration.Auto("CheckoutRoundingMinutes")
                }));
                // Overtime rate row, laid out the same way as the regular rate row.
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("OvertimeRatePerType"),
                    FieldConfiguration.Auto("OvertimeRatePerValue"),
                    FieldConfiguration.Auto("OvertimeCheckoutRoundingMinutes")
                }));
                // Billing window row: begin and end time keys plus the minimum minutes per
                // session.
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("BillingBeginTime"),
                    FieldConfiguration.Auto("BillingEndTime"),
                    FieldConfiguration.Auto("BillingMinimumMinutesPerSession")
                }));
                // Signup channel row: on-site and end-user signup flags.
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("AllowOnSiteSignup"),
                    FieldConfiguration.Auto("AllowEndUserSignup")
                }));
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("NoShowFee"),
                    FieldConfiguration.Auto("SignupCutOffMinutes")
                }));
                // Starts collapsed and can be expanded; it holds the minimum occurrences field and
                // the three fee and cutoff pairs.
                form.Items.Add(new FieldSetConfiguration
                {
                    Collapsed = true,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Additional Fees"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("MinimumOccurrencesRequired"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("OptOutFee"),
                            FieldConfiguration.Auto("OptOutCutOffMinutes")
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("EarlyCancellationFee"),
                            FieldConfiguration.Auto("EarlyCancellationCutOffMinutes")
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("LastMinuteCancellationFee"),
                            FieldConfiguration.Auto("LastMinuteCancellationCutOffMinutes")
                        })
                    }
                });
                return form;

            }
        }



        /// <summary>
        /// Edit form with the same items as NewSignUpConfigurationForm except for its label and the
        /// "Save and Back" text on the save button. A field change made to one of these forms
        /// usually needs the same change in the other.
        /// </summary>
        public LayoutConfiguration EditSignUpConfigurationForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "EditSignUpConfigurationForm";
                form.Label = LabelConfiguration.TextOnly("Edit Signup Configuration for Session");
                // The same 30 names as the new form's DataFields, in a different order (ByDay and
                // Order are moved).
                form.DataFields = new List<String> {
                   "ExtendedCareSessionSignupConfigID",
                   "ParentView",
                   "SystemClassID",
                   "SignupModelCode",
                   "RatePerValue",
                   "RatePerType",
                    "CheckoutRoundingMinutes",
                   "BillingBeginTime",
                   "BillingEndTime",
                   "BillingMinimumMinutesPerSession",
                   "AutoCheckInAtOccurrenceBeginTime",
                   "AutoCheckOutAtOccurrenceEndTime",
                   "AllowOnSiteSignup",
                   "AllowEndUserSignup",
                   "MinimumOccurrencesRequired",
                   "OptOutFee",
                   "OptOutCutOffMinutes",
                   "EarlyCancellationFee",
                   "EarlyCancellationCutOffMinutes",
                   "LastMinuteCancellationFee",
                   "LastMinuteCancellationCutOffMinutes",
                   "NoShowFee",
                   "Title",
                   "Description",
                   "SignupCutOffMinutes",
                   "ByDay",
                   "OvertimeRatePerValue",
                    "OvertimeRatePerType",
                    "OvertimeCheckoutRoundingMinutes",
                    "Order"
                    };
                // The save action is the same SaveNewWithMeta used by the new form, only with a
                // different label and icon.
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("SaveNewWithMeta", LabelConfiguration.TextAndIcon("Save and Back","tw-icon-saveandclose")),
                    ToolbarItemConfiguration.Action("Close")
                };
                form.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("Order")
                };
                // Same radio group over the config picklist as the new form.
                form.Items.Add(new RadioGroupConfiguration
                {
                    PropertyName = "SignupModelCode",
                    Items = new ExtendedCareSessionSignupConfig.ExtendedCareSessionSignupConfigPickList().GetItems(null).ToList()
                });

                // Same day checkboxes and "Selected Days" rule as the new form.
                form.Items.Add(FieldConfiguration.CheckboxGroup("ByDay", null, new CheckboxGroupConfiguration
                {
                    Items = new List<PickListItem>
                    {
                      new PickListItem("Mon","1"),
                      new PickListItem("Tue","2"),
                      new PickListItem("Wed","3"),
                      new PickListItem("Thur","4"),
                      new PickListItem("Fri","5"),
                      new PickListItem("Sat","6"),
                      new PickListItem("Sun","0"),
                    }
                }).WithDataAwareness(
                    new DataAwareChangeConfiguration
                    {
                        Type = DataAwareChangeTypeEnum.Equals,
                        PropertyName = "SignupModelCode",
                        Value = "Selected Days"
                    }
                )
                );

                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("RatePerType"),
                    FieldConfiguration.Auto("RatePerValue"),
                    FieldConfiguration.Auto("CheckoutRoundingMinutes")
                }));
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("OvertimeRatePerType"),
                    FieldConfiguration.Auto("OvertimeRatePerValue"),
                    FieldConfiguration.Auto("OvertimeCheckoutRoundingMinutes")
                }));
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("BillingBeginTime"),
                    FieldConfiguration.Auto("BillingEndTime"),
                    FieldConfiguration.Auto("BillingMinimumMinutesPerSession")
                }));
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("AllowOnSiteSignup"),
                    FieldConfiguration.Auto("AllowEndUserSignup")
                }));
                form.Items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("NoShowFee"),
                    FieldConfiguration.Auto("SignupCutOffMinutes")
                }));
                // Same collapsed Additional Fees fieldset as the new form.
                form.Items.Add(new FieldSetConfiguration
                {
                    Collapsed = true,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Additional Fees"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("MinimumOccurrencesRequired"),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("OptOutFee"),
                            FieldConfiguration.Auto("OptOutCutOffMinutes")
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("EarlyCancellationFee"),
                            FieldConfiguration.Auto("EarlyCancellationCutOffMinutes")
                        }),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("LastMinuteCancellationFee"),
                            FieldConfiguration.Auto("LastMinuteCancellationCutOffMinutes")
                        })
                    }
                });
                return form;

            }
        }


        #endregion


        #region "TemplateFields"


        /// <summary>
        /// Header markup in the same Handlebars-style form as NewForExtendedCareSessionTemplate,
        /// reading Title from the __view context.
        /// </summary>
        [TemplateField()]
        public String NewSignUpConfigurationTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Signup Configuration to Session <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        #endregion


        #region "HookAdjustmentMethods"

        /// <summary>
        /// Calls ChangeTabTitle with the MetaDataValueView type and "Signup Configuration Values",
        /// which targets the "Custom Form Fields" subview that EditFormFields adds, and returns the
        /// resulting list.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {

            return Fields.ChangeTabTitle(typeof(MetaDataValueView), "Signup Configuration Values");
        }


        #endregion
    }
}
