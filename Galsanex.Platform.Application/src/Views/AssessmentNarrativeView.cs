/*
 * Configures the grid, add, edit and remove screens for assessment narrative records on top of
 * CrudViewBaseSimple. It does this by overriding the base class's adjustment hooks and by
 * declaring attributed properties that serve as the record's fields. Two families of scoped
 * screens are derived from the base Grid, GridForm, New, NewForm, Edit, EditForm and Delete
 * configurations: one filtered by narrative type, the other by registration join assessment
 * period. Each scoped state names its form through a LayoutCommand string that the form also
 * assigns to itself. Each scoped form renames toolbar and context menu entries to the names of the
 * scoped New, Edit and Delete members of its own family. These links are plain strings equal to
 * member names or command texts, so a rename has to be made on both sides.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Data = Galsanex.Platform.Application.Data;

    /// <summary>
    /// The generic arguments tie the view to the AssessmentNarrative model types, the
    /// tw_AssessmentNarrative data row and a Guid key. The App type named here is the one whose
    /// GetBy methods the scoped grids invoke.
    /// </summary>
    public class AssessmentNarrativeView : CrudViewBaseSimple<AssessmentNarrative, AssessmentNarrative.Full, AssessmentNarrative.App, Data.tw_AssessmentNarrative, System.Guid>
    {
        /// <summary>
        /// Appends a Created column and a Modified column, 100 wide each, after the columns passed
        /// in. The list given by GridColumns therefore has no audit columns of its own.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns
                .AddTo(GridColumnConfiguration.Simple(nameof(Created), 100))
                .AddTo(GridColumnConfiguration.Simple(nameof(Modified), 100));
        }

        /// <summary>
        /// Gives the grid form a newest-first sort on Created. It also takes the New button off the
        /// top toolbar and calls Cleanup on that toolbar.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.InitialSort = new SortBy { PropertyName = nameof(Created), Direction = SortDirection.Descending };

            layout.TopToolbar.RemoveBy("New").Cleanup();

            return layout;
        }

        /// <summary>
        /// Adds NarrativeText to the data fields the edit form loads, on top of the names passed
        /// in.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo(nameof(NarrativeText));
        }

        public override LayoutConfiguration EditForm
        {
            get
            {
                // The cast requires base.EditForm to be a FormConfiguration. Because it uses as,
                // any other type yields null, and setting LabelWidth on the next line then throws
                // a NullReferenceException.
                var result = base.EditForm as FormConfiguration;

                result.LabelWidth = 75;

                // 265 * 3 gives a width of 795, and the height is 800.
                result.Size = SizeConfiguration.Box(265 * 3, 800);

                return result;
            }
        }

        /// <summary>
        /// Arranges the add form's fields into rows. The first pass moves the named pair into one
        /// horizontal row, and the second gives NarrativeText a row of its own. EditFormFields
        /// calls this method too when no override is set, so the add and edit forms share this
        /// layout.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var step1 = Fields
                .MoveIntoHorizontal(new Fast.Fields.Horizontal { "RegistrationID", nameof(AssessmentNarrativeTypeID) });

            var step2 = step1
                .MoveIntoHorizontal(new Fast.Fields.Horizontal { nameof(NarrativeText) });

            return step2;
        }

        /// <summary>
        /// Primary key of the record. It is hidden and disabled in forms and reaches them only as
        /// data, through NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.CurrentUser)]
        [IsRequired]
        [NiceName("Assessment Narrative")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid AssessmentNarrativeID { get; set; }

        /// <summary>
        /// Key of the parent period, picked from the registration picklist.
        /// RegistrationJoinAssessmentPeriodTitle carries its display text, and the period-scoped
        /// screens filter on this property and drop it from their forms.
        /// </summary>
        [PicklistField(PicklistName = typeof(Registration.RegistrationPickList), Mode = PicklistMode.Required)]
        [ForeignKey(typeof(Registration), "RegistrationID", "RegistrationJoinAssessmentPeriodTitle", "Registration Join Assessment Period")]
        [IsRequired]
        [NiceName("Registration Join Assessment Period")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid RegistrationJoinAssessmentPeriodID { get; set; }

        /// <summary>
        /// Display companion of RegistrationJoinAssessmentPeriodID. GridInitialSort sorts on it,
        /// and the period-scoped grid removes its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Registration Join Assessment Period")]
        public string RegistrationJoinAssessmentPeriodTitle { get; set; }

        /// <summary>
        /// Body of the narrative, edited as HTML in a text area. A new record starts with an empty
        /// string, and spaces are kept as typed.
        /// </summary>
        [NiceName("Narrative Text")]
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        [DoNotRemoveSpaces]
        [IsHtmlEditor]
        public virtual string NarrativeText { get; set; }

        /// <summary>
        /// Narrative type key, picked from its picklist. A new record takes its starting value from
        /// the user's preference. The type-scoped screens filter on this property and remove it
        /// from their add and edit forms.
        /// </summary>
        [PicklistField(PicklistName = typeof(AssessmentNarrativeType.AssessmentNarrativeTypePickList), Mode = PicklistMode.Required)]
        [ForeignKey(typeof(AssessmentNarrativeType), "Title", "AssessmentNarrativeTypeTitle", "Assessment Narrative Type")]
        [IsRequired]
        [NiceName("Assessment Narrative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.UserPreference)]
        public virtual Guid AssessmentNarrativeTypeID { get; set; }

        /// <summary>
        /// Display text for AssessmentNarrativeTypeID. It is a 120-wide column in GridColumns and
        /// is removed from the type-scoped grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Assessment Narrative Type")]
        public string AssessmentNarrativeTypeTitle { get; set; }

        /// <summary>
        /// Filled with the current date and time on a new record and read-only in forms.
        /// AdjustGridForm sorts on it descending.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeDisplay)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record can exist with no creator stored. The edit form loads it through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Filled with the current date and time on a new record, read-only, and shown as a
        /// 100-wide column added by AdjustGridColumns.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeDisplay)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable like CreatedBy, and loaded on the edit form through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state scoped to one narrative type. Its rows come from
        /// App.GetByAssessmentNarrativeTypeID, and OperatingOnTypeMatchPropertyName names
        /// AssessmentNarrativeTypeID as the matched property. Its LayoutCommand is the same string
        /// that ForAssessmentNarrativeTypeForm assigns to itself.
        /// </summary>
        public virtual StateConfiguration ForAssessmentNarrativeType =>
            RunAdjustment(Grid)
            .WithCommand("FORASSESSMENTNARRATIVETYPE")
            .But(d =>
            {
                d.LayoutCommand = "FORASSESSMENTNARRATIVETYPEFORM";
                d.Method = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), nameof(AssessmentNarrative.App.GetByAssessmentNarrativeTypeID));
                d.OperatingOnTypeMatchPropertyName = nameof(AssessmentNarrativeTypeID);
            });

        /// <summary>
        /// Builds the type-scoped grid layout from GridForm. Inside every GridConfiguration item it
        /// removes the type title column, points the context menu and double click at the
        /// type-scoped members, and renames toolbar buttons the same way.
        /// </summary>
        public virtual LayoutConfiguration ForAssessmentNarrativeTypeForm =>
            RunAdjustment(GridForm)
            .But(res =>
            {
                res.LayoutCommand = "FORASSESSMENTNARRATIVETYPEFORM";
                res.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        {
                            grid.ColumnSetup.RemoveBy(nameof(AssessmentNarrativeTypeTitle));
                            // The Delete entry is renamed here, so later lookups for Delete no
                            // longer match it. From now on it calls
                            // DeleteForAssessmentNarrativeType and reads Remove.
                            grid.ContextMenu.ChangeBy(
                                x => x.PropertyName == "Delete",
                                x =>
                                {
                                    x.PropertyName = "DeleteForAssessmentNarrativeType";
                                    x.Title = "Remove";
                                    return x;
                                });
                            grid.DoubleClickPropertyName = "EditForAssessmentNarrativeType";
                            // The inserted entry's PropertyName is EditForAssessmentNarrativeType,
                            // not Edit. The ChangeBy that follows therefore retitles only the
                            // original Edit entry.
                            grid.ContextMenu.InsertAfter(
                                x => x.PropertyName == "Edit",
                                new ContextMenuConfiguration
                                {
                                    PropertyName = "EditForAssessmentNarrativeType",
                                    Title = "Edit "
                                });
                            grid.ContextMenu.ChangeBy(
                                x => x.PropertyName == "Edit",
                                x =>
                                {
                                    x.Title = "Edit Relationship to ";
                                    return x;
                                });
                        }
                        return grid;
                    });

                res.TopToolbar.ChangePropertyName("New", "NewForAssessmentNarrativeType");
                // AdjustGridSort runs only when no initial sort came through from GridForm, so an
                // existing sort is kept.
                if (res.InitialSort == null)
                {
                    AdjustGridSort(res);
                }

                res.TopToolbar.ChangePropertyName("Delete", "DeleteForAssessmentNarrativeType");

                res.Label = LabelConfiguration.TextOnly("Assessment Narratives");

                // BottomToolbar may be null here, so the Tree button is removed only when a bottom
                // toolbar exists.
                if (res.BottomToolbar != null)
                {
                    res.BottomToolbar.RemoveBy("Tree");
                }

                // Set last so that the focus target is chosen from the items as they stand after
                // the grid changes above.
                res.FocusPropertyName = FirstFocusableField(res.Items);
            });

        /// <summary>
        /// Header for the type-scoped add form. The Handlebars-style block reads Title from the
        /// __view object.
        /// </summary>
        [TemplateField]
        public string NewForAssessmentNarrativeTypeTemplate => @"<div class='tw-info-header'>Add Assessment Narrative to Assessment Narrative Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// Add state for the type-scoped screens. Its LayoutCommand is the string
        /// NewForAssessmentNarrativeTypeForm assigns to itself, and its label has no text, only the
        /// add icon.
        /// </summary>
        public virtual StateConfiguration NewForAssessmentNarrativeType =>
            RunAdjustment(New)
            .But(state =>
            {
                state.Command = "NEWFORASSESSMENTNARRATIVETYPE";
                state.LayoutCommand = "NEWFORASSESSMENTNARRATIVETYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            });

        public virtual LayoutConfiguration NewForAssessmentNarrativeTypeForm =>
            RunAdjustment(NewForm)
            .But(res =>
            {
                var parameterMap = new ParameterMap("AssessmentNarrativeTitle", "AssessmentNarrativeTitle");
                res.LayoutCommand = "NEWFORASSESSMENTNARRATIVETYPEFORM";
                // The type key is removed from this form, so the user does not pick it here.
                res.Items.RemoveBy(nameof(AssessmentNarrativeTypeID));
                res.Label.Text = "Add Assessment Narrative to Assessment Narrative Type";
                // Inserting at index 0 places the header template above every other item.
                res.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForAssessmentNarrativeTypeTemplate)));
                // The primary key field is swapped for a horizontal fieldset. The fieldset holds
                // the same field sized Anchor95, under a label that invites the user to find or
                // create a narrative.
                res.Items.ReplaceBy(
                    x => x.PropertyName == nameof(AssessmentNarrativeID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Assessment Narrative or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto(nameof(AssessmentNarrativeID))
                                    .WithSize(SizeConfiguration.Anchor95)
                            }
                    });
                // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is then bound to
                // that renamed button.
                res.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                res.TopToolbar.SetEnter("SaveNewAndNew");

                // This runs after the insert and the replace above, so the first focusable field
                // is looked up in the final item list.
                res.FocusPropertyName = FirstFocusableField(res.Items);
            });

        /// <summary>
        /// Edit state for the type-scoped screens. Its LayoutCommand is the string
        /// EditForAssessmentNarrativeTypeForm assigns to itself, and the label shows only the edit
        /// icon.
        /// </summary>
        public virtual StateConfiguration EditForAssessmentNarrativeType =>
            RunAdjustment(Edit)
            .But(state =>
            {
                state.Command = "EDITFORASSESSMENTNARRATIVETYPE";
                state.LayoutCommand = "EDITFORASSESSMENTNARRATIVETYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
            });

        /// <summary>
        /// Drops the type key from the scoped edit form. Focus is then marked on the items as they
        /// stand after that removal.
        /// </summary>
        public virtual LayoutConfiguration EditForAssessmentNarrativeTypeForm =>
            RunAdjustment(EditForm)
            .But(res =>
            {
                res.LayoutCommand = "EDITFORASSESSMENTNARRATIVETYPEFORM";
                res.Items.RemoveBy(nameof(AssessmentNarrativeTypeID));
                MarkFirstFocusField(res.Items);
            });

        /// <summary>
        /// Same as Delete except for its command text and the Remove label. The type-scoped grid's
        /// toolbar and context menu point at this member.
        /// </summary>
        public virtual ActionConfiguration DeleteForAssessmentNarrativeType =>
            RunAdjustment(Delete)
            .But(res =>
            {
                res.Command = "DELETEFORASSESSMENTNARRATIVETYPE";
                res.Label.Text = "Remove";
            });

        /// <summary>
        /// Same pattern as ForAssessmentNarrativeType, but scoped by
        /// RegistrationJoinAssessmentPeriodID. Its rows come from
        /// App.GetByRegistrationJoinAssessmentPeriodID.
        /// </summary>
        public virtual StateConfiguration ForRegistrationJoinAssessmentPeriod =>
            RunAdjustment(Grid)
            .WithCommand("FORREGISTRATIONJOINASSESSMENTPERIOD")
            .But(d =>
            {
                d.LayoutCommand = "FORREGISTRATIONJOINASSESSMENTPERIODFORM";
                d.Method = MethodConfiguration.MethodInvoke(typeof(AssessmentNarrative.App), nameof(AssessmentNarrative.App.GetByRegistrationJoinAssessmentPeriodID));
                d.OperatingOnTypeMatchPropertyName = nameof(RegistrationJoinAssessmentPeriodID);
            });

        /// <summary>
        /// Mirror of ForAssessmentNarrativeTypeForm for the period. The period title column is
        /// removed, and Delete, double click and the extra edit entry point at the period-scoped
        /// members.
        /// </summary>
        public virtual LayoutConfiguration ForRegistrationJoinAssessmentPeriodForm =>
            RunAdjustment(GridForm)
            .But(res =>
            {
                res.LayoutCommand = "FORREGISTRATIONJOINASSESSMENTPERIODFORM";
                res.Items.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        {
                            grid.ColumnSetup.RemoveBy(nameof(RegistrationJoinAssessmentPeriodTitle));
                            grid.ContextMenu.ChangeBy(
                                x => x.PropertyName == "Delete",
                                x =>
                                {
                                    x.PropertyName = "DeleteForRegistrationJoinAssessmentPeriod";
                                    x.Title = "Remove";
                                    return x;
                                });
                            grid.DoubleClickPropertyName = "EditForRegistrationJoinAssessmentPeriod";
                            grid.ContextMenu.InsertAfter(
                                x => x.PropertyName == "Edit",
                                new ContextMenuConfiguration
                                {
                                    PropertyName = "EditForRegistrationJoinAssessmentPeriod",
                                    Title = "Edit "
                                });
                            // Matches only the original Edit entry, because the entry just
                            // inserted has a different PropertyName.
                            grid.ContextMenu.ChangeBy(
                                x => x.PropertyName == "Edit",
                                x =>
                                {
                                    x.Title = "Edit Relationship to ";
                                    return x;
                                });
                        }
                        return grid;
                    });

                res.TopToolbar.ChangePropertyName("New", "NewForRegistrationJoinAssessmentPeriod");
                // As in the type-scoped form, AdjustGridSort is applied only when no sort is
                // already set.
                if (res.InitialSort == null)
                {
                    AdjustGridSort(res);
                }

                res.TopToolbar.ChangePropertyName("Delete", "DeleteForRegistrationJoinAssessmentPeriod");

                res.Label = LabelConfiguration.TextOnly("Assessment Narratives");

                if (res.BottomToolbar != null)
                {
                    res.BottomToolbar.RemoveBy("Tree");
                }

                res.FocusPropertyName = FirstFocusableField(res.Items);
            });

        /// <summary>
        /// Header for the period-scoped add form. It reads RegistrationID from the __view object.
        /// </summary>
        [TemplateField]
        public string NewForRegistrationJoinAssessmentPeriodTemplate => @"<div class='tw-info-header'>Add Assessment Narrative to Registration Join Assessment Period <b>{{#with __view}}{{RegistrationID}}{{/with}}</b></div>";

        /// <summary>
        /// Add state for the period-scoped screens, paired with
        /// NewForRegistrationJoinAssessmentPeriodForm by its LayoutCommand string.
        /// </summary>
        public virtual StateConfiguration NewForRegistrationJoinAssessmentPeriod =>
            RunAdjustment(New)
            .But(state =>
            {
                state.Command = "NEWFORREGISTRATIONJOINASSESSMENTPERIOD";
                state.LayoutCommand = "NEWFORREGISTRATIONJOINASSESSMENTPERIODFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
            });

        /// <summary>
        /// Mirror of NewForAssessmentNarrativeTypeForm, with the period key removed instead of the
        /// type key. Focus is again chosen only after all item changes.
        /// </summary>
        public virtual LayoutConfiguration NewForRegistrationJoinAssessmentPeriodForm =>
            RunAdjustment(NewForm)
            .But(res =>
            {
                var parameterMap = new ParameterMap("AssessmentNarrativeTitle", "AssessmentNarrativeTitle");
                res.LayoutCommand = "NEWFORREGISTRATIONJOINASSESSMENTPERIODFORM";
                res.Items.RemoveBy(nameof(RegistrationJoinAssessmentPeriodID));
                res.Label.Text = "Add Assessment Narrative to Registration Join Assessment Period";
                res.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForRegistrationJoinAssessmentPeriodTemplate)));
                res.Items.ReplaceBy(
                    x => x.PropertyName == nameof(AssessmentNarrativeID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Assessment Narrative or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto(nameof(AssessmentNarrativeID))
                                    .WithSize(SizeConfiguration.Anchor95)
                            }
                    });
                res.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                res.TopToolbar.SetEnter("SaveNewAndNew");

                res.FocusPropertyName = FirstFocusableField(res.Items);
            });

        /// <summary>
        /// Edit state for the period-scoped screens, paired by LayoutCommand with
        /// EditForRegistrationJoinAssessmentPeriodForm.
        /// </summary>
        public virtual StateConfiguration EditForRegistrationJoinAssessmentPeriod =>
            RunAdjustment(Edit)
            .But(state =>
            {
                state.Command = "EDITFORREGISTRATIONJOINASSESSMENTPERIOD";
                state.LayoutCommand = "EDITFORREGISTRATIONJOINASSESSMENTPERIODFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
            });

        /// <summary>
        /// Removes the period key from the edit form before marking the first focus field.
        /// </summary>
        public virtual LayoutConfiguration EditForRegistrationJoinAssessmentPeriodForm =>
            RunAdjustment(EditForm)
            .But(res =>
            {
                res.LayoutCommand = "EDITFORREGISTRATIONJOINASSESSMENTPERIODFORM";
                res.Items.RemoveBy(nameof(RegistrationJoinAssessmentPeriodID));
                MarkFirstFocusField(res.Items);
            });

        /// <summary>
        /// Period-scoped delete action that the period grid's toolbar and context menu point at. It
        /// is labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForRegistrationJoinAssessmentPeriod =>
            RunAdjustment(Delete)
            .But(res =>
            {
                res.Command = "DELETEFORREGISTRATIONJOINASSESSMENTPERIOD";
                res.Label.Text = "Remove";
            });

        /// <summary>
        /// Base column set. The two ID columns get width 0, and the type title and narrative text
        /// get 120 each. Created and Modified are added by AdjustGridColumns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var aux = new FastColumnList
                {
                    { nameof(AssessmentNarrativeID), 0},
                    { nameof(AssessmentNarrativeTypeTitle), 120},
                    { nameof(AssessmentNarrativeTypeID), 0},
                    { nameof(NarrativeText), 120}
                };
                return aux;
            }
        }

        public override string GridLabelText => "Assessment Narratives";
        /// <summary>
        /// The default sort is by period title, ascending. AdjustGridForm sets its own
        /// Created-descending sort on the grid form, and the scoped forms call AdjustGridSort only
        /// when InitialSort is null.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(RegistrationJoinAssessmentPeriodTitle), Direction = SortDirection.Ascending };
        public override string EditFormTitle => "Edit Assessment Narrative";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is set, otherwise from the row layout
                // that AdjustNewFormItems gives the add form. NewFormFields builds a fresh list on
                // each read, so in the second case appending below leaves the add form's own
                // fields untouched.
                var preliminary = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Appends the modifiable fieldset for the primary key after all other edit fields.
                preliminary.Add(GetModifiableFieldset(nameof(AssessmentNarrativeID)));
                return preliminary;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copies NewFormAdditionalDataFields into a list and appends each audit and title
                // field only if it is absent, keeping their order. With the single entry
                // AssessmentNarrativeID, the result is AssessmentNarrativeID, Created, CreatedBy,
                // Modified, ModifiedBy, RegistrationJoinAssessmentPeriodTitle,
                // AssessmentNarrativeTypeTitle: seven entries with no duplicates.
                var aux = NewFormAdditionalDataFields;
                var lst = aux.ToList();

                if (!lst.Contains(nameof(Created)))
                {
                    lst.Add(nameof(Created));
                }

                if (!lst.Contains(nameof(CreatedBy)))
                {
                    lst.Add(nameof(CreatedBy));
                }

                if (!lst.Contains(nameof(Modified)))
                {
                    lst.Add(nameof(Modified));
                }

                if (!lst.Contains(nameof(ModifiedBy)))
                {
                    lst.Add(nameof(ModifiedBy));
                }

                if (!lst.Contains(nameof(RegistrationJoinAssessmentPeriodTitle)))
                {
                    lst.Add(nameof(RegistrationJoinAssessmentPeriodTitle));
                }

                if (!lst.Contains(nameof(AssessmentNarrativeTypeTitle)))
                {
                    lst.Add(nameof(AssessmentNarrativeTypeTitle));
                }
                aux = lst.ToArray();
                return aux;
            }
        }

        public override string NewFormTitle => "Add Assessment Narrative";

        /// <summary>
        /// The add form's three fields, which AdjustNewFormItems arranges into rows. A new list is
        /// returned on every read.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto(nameof(RegistrationJoinAssessmentPeriodID)),
                FieldConfiguration.Auto(nameof(NarrativeText)),
                FieldConfiguration.Auto(nameof(AssessmentNarrativeTypeID))
            };

        /// <summary>
        /// Only the primary key is loaded as extra data for the add form.
        /// EditFormAdditionalDataFields builds on this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(AssessmentNarrativeID) };
    }
}
