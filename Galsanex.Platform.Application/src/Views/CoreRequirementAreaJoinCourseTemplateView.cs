/*
 * The hand-written half of the partial view adds unbound data fields for core requirement and
 * program context, a mass-add flow, and layout adjustments. The mass-add flow has three parts.
 * MassAdd loads the area through CoreRequirementArea.App GetFull, mapping CoreRequirementAreaID
 * onto PrimaryKeyID. MassAddForm shows a CourseTemplateView grid bound to CourseTemplates.
 * DoMassAdd reads that list back and creates one join per checked template. Each Change method
 * takes a layout whose name matches a generated layout property, edits that same object in place,
 * and returns it.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;

    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;

    public partial class CoreRequirementAreaJoinCourseTemplateView : CrudViewBaseSimple<CoreRequirementAreaJoinCourseTemplate, CoreRequirementAreaJoinCourseTemplate.Full, CoreRequirementAreaJoinCourseTemplate.App, tw_CoreRequirementAreaJoinCourseTemplate, Guid>
    {
        /// <summary>
        /// Bound to the mass-add subview by the property name "CourseTemplates", and read back by
        /// DoMassAdd under the same key; only entries with Include set are added.
        /// </summary>
        [DataField]
        public List<CourseTemplate.Full> CourseTemplates { get; set; }

        [DataField, NiceName("Core Requirement"), Sortable, Searchable]
        public string CoreRequirementTitle { get; set; }

        [DataField, PicklistField(PicklistName = typeof(CoreRequirement.CoreRequirementPickList), Mode = PicklistMode.Dependent), NiceName("Choose a Core Requirement")]
        public Guid? CoreRequirementID { get; set; }

        /// <summary>
        /// DynamicPropertyName ties this picklist to CoreRequirementID, so its choices follow the
        /// chosen core requirement. The generated CoreRequirementAreaID picklist depends on this
        /// field in the same way.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(CoreRequirementJoinsForCoreRequirementPickList), Mode = PicklistMode.Dependent, DynamicPropertyName = "CoreRequirementID"), NiceName("Choose the Core Requirement Program or Program Group to add the Course to")]
        public Guid? CoreRequirementJoinID { get; set; }


        [DataField, NiceName("Description")]
        public string CoreRequirementJoinDescription
        {
            // Reads the transform object rather than the CaptureType, ProgramTitle and
            // ProgramGroupTitle properties below. For example, CaptureType "Program" with
            // ProgramTitle "Biology" gives "Program: Biology". The comparison is exact and
            // case-sensitive, so any other or missing type gives an empty string.
            get
            {
                var type = GetFromTransformObject<string>("CaptureType");
                if (type == "Program")
                    return string.Format("Program: {0}", GetFromTransformObject<string>("ProgramTitle"));
                else if (type == "Program Group")
                    return string.Format("Program Group: {0}", GetFromTransformObject<string>("ProgramGroupTitle"));
                return "";
            }
        }

        [DataField, Searchable]
        public string CaptureType { get; set; }

        [DataField, Searchable]
        public string ProgramTitle { get; set; }

        [DataField, Searchable]
        public string ProgramGroupTitle { get; set; }


        public StateConfiguration MassAdd
        {
            get
            {
                // The area's key is passed as PrimaryKeyID, the parameter GetFull receives, so the
                // form opens on that area's data.
                return new StateConfiguration
                {
                    Command = "MASSADD",
                    LayoutCommand = "MASSADDFORM",
                    Label = LabelConfiguration.TextAndIcon("Mass Add", "tw-icon-addnew"),
                    Method = MethodConfiguration.MethodInvoke(typeof(CoreRequirementArea.App), "GetFull"),
                    ParameterMapping = new ParameterMap("CoreRequirementAreaID", "PrimaryKeyID")
                };
            }
        }

        public ActionConfiguration DoMassAdd
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOMASSADD",
                    Label = LabelConfiguration.TextAndIcon("Add Checked", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(CoreRequirementAreaJoinCourseTemplate) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Per-template failures only add text to Message; the returned collection
                        // is still the Success value.
                        var result = ValidationResultCollection.Success;

                        // A missing key yields null, and a null or empty list skips all work, so
                        // nothing is added and the result carries no message.
                        var courseTemplates = p.GetValueOr("CourseTemplates", (List<CourseTemplate.Full>)null);
                        var coreRequirementAreaID = p.GetValueOr("CoreRequirementAreaID", (Guid?)null);

                        if (courseTemplates != null && courseTemplates.Count > 0)
                        {
                            var errors = "";
                            foreach (var ct in courseTemplates)
                            {
                                if (ct.Include)
                                {
                                    var res = CoreRequirementAreaJoinCourseTemplate.App.AddTo(coreRequirementAreaID.Value, ct.CourseTemplateID);
                                    // Only the first entry of ExceptionsWarningsAndFatals is
                                    // reported for each failed template, and the loop continues
                                    // with the rest. Two failures with messages A and B give "Some
                                    // course templates could not be added:<br/>A<br/>B<br/>".
                                    if (!res.WasSuccessful)
                                    {
                                        errors += res.ExceptionsWarningsAndFatals[0].Message + "<br/>";
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(errors))
                            {
                                result.Message = "Some course templates could not be added:<br/>" + errors;
                            }
                        }


                        return result;
                    })
                };
            }
        }

        public LayoutConfiguration MassAddForm
        {
            get
            {
                // The template field shows "{{Description}}", which is why "Description" is among
                // the DataFields. IgnoreDirty is set on this form. The subview opens
                // CourseTemplateView with command FORCOREREQUIREMENTAREASELECT and layout
                // BAREGRIDFORM, and WithPropertyName writes its rows into CourseTemplates.
                return new FormConfiguration
                {
                    LayoutCommand = "MASSADDFORM",
                    DataFields = new List<string> { "CoreRequirementAreaID", "CoreRequirementTitle", "Description", "CaptureType", "ProgramTitle", "ProgramGroupTitle", "ProgramID", "ProgramGroupID", "CourseTemplates" },
                    UseForceListForSubViewProperties = true,
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("DoMassAdd"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration> 
                    {
                        FieldConfiguration.TemplateField("{{Description}}"),
                        SubviewConfiguration.Simple("Find Course Templates", typeof(CourseTemplateView), "FORCOREREQUIREMENTAREASELECT", "BAREGRIDFORM").WithPropertyName("CourseTemplates")
                    }
                };
            }
        }

        #region Create View Additions Here

        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                // New records are created through
                // CoreRequirementAreaJoinCourseTemplate.App.NewFull.
                return MethodConfiguration.MethodInvoke(typeof(CoreRequirementAreaJoinCourseTemplate.App), nameof(CoreRequirementAreaJoinCourseTemplate.App.NewFull));
            }
        }

        public LayoutConfiguration ChangeForCourseTemplateForm(LayoutConfiguration layout)
        {
            // These names are added so the description getter's inputs and the core requirement
            // title reach the client alongside the grid rows.
            layout.DataFields.AddRange(new string[] { nameof(CoreRequirementTitle), nameof(CoreRequirementJoinDescription),
                nameof(CaptureType), nameof(ProgramTitle), nameof(ProgramGroupTitle) });
            var grid = layout.Items.GetFirstGrid();
            // Replaces the grid's column set outright rather than editing it, so columns from the
            // generated GridColumns are gone. The zero-width first column keeps the key in the
            // grid without showing it.
            grid.ColumnSetup = new List<GridColumnConfiguration>
            {
                GridColumnConfiguration.Simple("CoreRequirementAreaJoinCourseID", 0),
                GridColumnConfiguration.Simple("CoreRequirementAreaTitle", 100),
                GridColumnConfiguration.Simple(nameof(CoreRequirementJoinDescription), 100),
                GridColumnConfiguration.Simple(nameof(CoreRequirementTitle), 100),
            };

            return layout;
        }
        
        public LayoutConfiguration ChangeNewForCourseTemplateForm(LayoutConfiguration layout)
        {
            // Focus starts on the core requirement picker, the first link of the chain below.
            layout.FocusPropertyName = nameof(CoreRequirementID);
            layout.DataFields.Add(nameof(CoreRequirementID));

            // Replaces every item, leaving three cascading pickers. Each later picker is tied to
            // the one before it through PropertyName, with Value "null" and SettingTheField. The
            // course template picker is not listed because the generated NewForCourseTemplateForm
            // already removed CourseTemplateID.
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("CoreRequirementID"),
                FieldConfiguration.Auto("CoreRequirementJoinID").WithDataAwareness(new DataAwareChangeConfiguration 
                {
                    PropertyName = "CoreRequirementID",
                    Value = "null",
                    Type = DataAwareChangeTypeEnum.SettingTheField
                 }),
                FieldConfiguration.Auto("CoreRequirementAreaID").WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "CoreRequirementJoinID",
                    Value = "null",
                    Type = DataAwareChangeTypeEnum.SettingTheField
                })
            };

            return layout;
        }

        public LayoutConfiguration ChangeForCoreRequirementAreaForm(LayoutConfiguration layout)
        {
            // The generated ForCoreRequirementAreaForm renamed the toolbar's New entry to
            // NewForCoreRequirementArea; this points that entry at MassAdd instead.
            layout.TopToolbar.ChangePropertyName("NewForCoreRequirementArea", "MassAdd");

            return layout;
        }
        
        public LayoutConfiguration ChangeNewForCoreRequirementAreaForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Add Course Template to Core Requirement Area");
            // These fields feed the templates below; CoreRequirementJoinDescription also needs
            // CaptureType, ProgramTitle and ProgramGroupTitle to build its text.
            layout.DataFields.AddRange(new string[] { nameof(CoreRequirementJoinDescription), nameof(CoreRequirementTitle),
                nameof(ProgramTitle), nameof(ProgramGroupTitle), nameof(CaptureType),
                nameof(CoreRequirementAreaTitle)});
            // The area and requirement values are displayed through templates, and
            // CourseTemplateID is the only plain Auto field left for input.
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.Auto("CoreRequirementTitle").WithTemplate("{{CoreRequirementTitle}}"),
                FieldConfiguration.Auto("CoreRequirementJoinDescription").WithTemplate("{{CoreRequirementJoinDescription}}"),
                FieldConfiguration.Auto("CoreRequirementAreaTitle").WithTemplate("{{CoreRequirementAreaTitle}}"),
                FieldConfiguration.Auto("CourseTemplateID")
            };

            return layout;
        }
 
        #endregion
    }
}
