/*
 * Builds the configuration objects that the base CRUD view uses to list, add, edit and show health
 * info records for one person. The per-person states load a full record by PersonID through
 * HealthInfo.App and split its permissions into three typed lists. They also set HasInfo, which
 * the matching forms use to switch between an add prompt and the QuickViewTemplate markup. Client
 * settings read at runtime remove blood type and whole feature tabs from the new and edit forms.
 * Many getters start from another getter's result and change it, so each read yields its own
 * object to adjust. The nested NiceView clears SecureWith on its states and save actions and adds
 * portal, student and MPF layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to the HealthInfo entity, its Full and App types, the
    /// tw_HealthInfo data row and a Guid key. States and layouts are paired by their command
    /// strings: for example, ForPersonManaged sets LayoutCommand "FORPERSONMANAGEDFORM", which is
    /// the LayoutCommand of ForPersonManagedForm.
    /// </summary>
    public class HealthInfoView : CrudViewBaseSimple<HealthInfo, HealthInfo.Full, HealthInfo.App, Data.tw_HealthInfo, System.Guid>
    {
        /// <summary>
        /// Set to true by ForPersonManaged when a record is found. When none exists, that state
        /// instead returns an anonymous object whose only member is HasInfo = false. The person
        /// forms compare this value to the string "false" to decide which items to show.
        /// </summary>
        public bool HasInfo { get; set; }

        /// <summary>
        /// The value is always read from the HealthInfoSystemMetaDataGroupID client setting, and
        /// the empty setter discards any posted value. ChangeEditForPersonForm shows the custom
        /// data fieldset only when this is not "null".
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID { get => HealthInfoSystemMetaDataGroupID.GetValue(); set { } }
        /// <summary>
        /// Filled into the label of the EditForPerson button through {{Firstname}} and listed among
        /// ForPersonManagedForm's data fields.
        /// </summary>
        [DataField]
        public string Firstname { get; set; }
        [DataField]
        public List<HealthConditionJoinHealthInfo.Full> Conditions { get; set; }
        [DataField]
        public List<HealthCareProvider.Full> Providers { get; set; }
        [DataField]
        public List<HealthMedicationCategoryJoinHealthInfo.Full> Medications { get; set; }
        /// <summary>
        /// Holds every permission of the record. ForPersonManaged copies its entries into the three
        /// lists below by their Type, and the quick view template reads only those three lists.
        /// </summary>
        [DataField]
        public List<HealthPermissionJoinHealthInfo.Full> Permissions { get; set; }
        /// <summary>
        /// Holds the "Emergency Care" permissions in Order sequence. Like the two lists after it,
        /// it is filled only by ForPersonManaged, and only when Permissions is not null.
        /// </summary>
        [DataField]
        public List<HealthPermissionJoinHealthInfo.Full> EmergencyCarePermissions { get; set; }
        [DataField]
        public List<HealthPermissionJoinHealthInfo.Full> MedicalPermissions { get; set; }
        [DataField]
        public List<HealthPermissionJoinHealthInfo.Full> OtherPermissions { get; set; }
        [DataField]
        public List<HealthVaccinationJoinHealthInfo.Full> Vaccinations { get; set; }



        /// <summary>
        /// Copies the managed per-person state, including its VIEW security, and changes only the
        /// command and the layout. The layout it points to, ForPortalForm, is read-only.
        /// </summary>
        public StateConfiguration ForPortal
        {
            get
            {
                var config = ForPersonManaged;
                config.Command = "ForPortal";
                config.LayoutCommand = "ForPortalForm";
                return config;
            }
        }

        /// <summary>
        /// Same as ForPortal but under its own command name. Security is removed only when the
        /// PortalShowHealthInfoToTeachers setting is true; otherwise the VIEW check from
        /// ForPersonManaged stays in place.
        /// </summary>
        public StateConfiguration ForPortalNoSecureWith
        {
            get
            {
                var config = ForPersonManaged;
                config.Command = "ForPortalNoSecureWith";
                config.LayoutCommand = "ForPortalForm";
                if (PortalShowHealthInfoToTeachers.GetValue()) config.SecureWith = null; //no Secure As
                return config;
            }
        }


        /// <summary>
        /// Builds a new StateConfiguration on every read. ForPortal and ForPortalNoSecureWith can
        /// therefore change their copy without affecting each other or this state.
        /// </summary>
        public StateConfiguration ForPersonManaged
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORPERSONMANAGED",
                    SecureWith = new ViewSecurity(typeof(HealthInfo), "VIEW"),
                    OperatingOnTypes = new List<Type> { typeof(HealthInfo) },
                    LayoutCommand = "FORPERSONMANAGEDFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // PersonID arrives as a request parameter and defaults to null when
                        // absent. A missing or null value stops the call with an exception before
                        // any lookup is made.
                        var personID = p.GetValueOr<Guid?>("PersonID",null);
                        if (personID == null) throw new Exception("A PersonID is required!");

                        // Loads the full record together with its joined lists. A null result
                        // means the person has no health info yet.
                        var item = HealthInfo.App.GetFullForPerson(personID.Value);

                        if (item == null)
                        {
                            // The anonymous object carries only HasInfo. The form therefore
                            // renders its "does not have Health Info" items, and every other data
                            // field is missing.
                            return new { HasInfo = false };
                        }

                        // If Permissions is null, the three split lists stay as loaded, and the
                        // template's notEmpty blocks skip them.
                        if (item.Permissions != null)
                        {
                            // Type is matched exactly and with case. A permission whose Type is
                            // not "Emergency Care", "Medications" or "Other" appears in none of
                            // the three lists. Example: "Other" entries with Order 3 and 1 end up
                            // in OtherPermissions as 1, then 3.
                            item.EmergencyCarePermissions = item.Permissions.Where(x => x.Type == "Emergency Care").OrderBy(x => x.Order).ToList();
                            item.MedicalPermissions = item.Permissions.Where(x => x.Type == "Medications").OrderBy(x => x.Order).ToList();
                            item.OtherPermissions = item.Permissions.Where(x => x.Type == "Other").OrderBy(x => x.Order).ToList();
                        }
                        // Marks the loaded record so the form shows the edit button and the quick
                        // view instead of the add prompt.
                        item.HasInfo = true;

                        return item;
                    })
                };
            }
        }

        /// <summary>
        /// Starts from the SaveNewAndContinue action and, after a successful save, switches to the
        /// EDITFORPERSON state, so the new record opens for editing. ChangeNewForPersonForm puts
        /// this action in place of SaveNewAndNew on the toolbar.
        /// </summary>
        public ActionConfiguration SaveAndForPerson
        {
            get
            {
                var action = SaveNewAndContinue;
                action.Command = "SAVEANDFORPERSON";
                action.OnSuccessChangeToCommand = "EDITFORPERSON";
                return action;
            }
        }


        /// <summary>
        /// Keeps the data fields and other settings of ForPersonManagedForm but replaces all of its
        /// items. The portal view therefore has no add or edit buttons, only the empty-state text
        /// or the quick view.
        /// </summary>
        public LayoutConfiguration ForPortalForm
        {
            get
            {
                var layout = ForPersonManagedForm;
                layout.LayoutCommand = "ForPortalForm";
                // The two items use the opposite conditions on HasInfo, so only one of them is
                // visible at a time.
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        FieldConfiguration.TemplateField("This person does not have Health Info yet.")
                    }).WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "HasInfo",
                        Type = DataAwareChangeTypeEnum.ShowIfValue,
                        Value = "false"
                    }),
                    FieldConfiguration.TemplateField("QuickViewTemplate").WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "HasInfo",
                        Type = DataAwareChangeTypeEnum.ShowIfNotValue,
                        Value = "false"
                    }),
                };
                return layout;
            }
        }

        /// <summary>
        /// Has three items driven by HasInfo. When it equals "false", a prompt and the NewForPerson
        /// button appear; otherwise the EditForPerson button and the quick view appear.
        /// ListenForDataChanges is set so that these data-aware items can react to data changes.
        /// The edit button requires a selection and selects the first record on its own, because
        /// this form has no grid to pick from.
        /// </summary>
        public LayoutConfiguration ForPersonManagedForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "FORPERSONMANAGEDFORM",
                    DataFields = new List<string> { "HealthInfoID", "PersonID", "PersonTitle", "MetaData", "Conditions", "EmergencyCarePermissions", "MedicalPermissions", "OtherPermissions", "Vaccinations", "Medications", "Providers",
                        "HealthInsuranceCompany", "HealthInsurancePolicyNumber", "HealthInsurancePolicyExpiration", "BloodType","HasInfo", "Firstname" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.TemplateField("This person does not have Health Info yet.  Click to add:"),
                            FieldConfiguration.Button("NewForPerson"),
                        }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "HasInfo",
                            Type = DataAwareChangeTypeEnum.ShowIfValue,
                            Value = "false"
                        }),

                        new Fast.Horizontal(new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Button("EditForPerson").WithLabel(LabelConfiguration.TextAndIcon("Edit Health Information for {{Firstname}}","tw-icon-edit")).WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "HasInfo",
                                Type = DataAwareChangeTypeEnum.ShowIfNotValue,
                                Value = "false"
                            }).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                        }),
                        FieldConfiguration.TemplateField("QuickViewTemplate").WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "HasInfo",
                        Type = DataAwareChangeTypeEnum.ShowIfNotValue,
                        Value = "false"
                    }),
                    }
            };
            }
        }

        /// <summary>
        /// Returns markup with Handlebars-style helpers (notEmpty, each, equal, if, empty, date)
        /// that the client fills from the loaded record. Severity 1 to 4 maps to Mild, Moderate,
        /// Severe and Potentially Fatal, the last two in red. For example, Severity 3 prints a red
        /// "Severe", and any other value prints only "Severity: .". Emergency and medical
        /// permissions show "Not Answered" when NotAnswered is set; other permissions do not. The
        /// insurance block is always rendered, even with empty values. Each MetaData entry prefers
        /// AdditionalText as its label and falls back to Title, and entries with an empty Value
        /// render an empty div.
        /// </summary>
        [TemplateField]
        public string QuickViewTemplate
        {
            get
            {
              
                // The blood type row is decided on the server each time the template is read. It
                // is joined into the string only when the client tracks blood type, so the client
                // never sees the {{BloodType}} placeholder otherwise.
                var displayBloodType = HealthInfoTrackBloodType.GetValue();
                return @"<div class=""tw-quick-view-health-info-wrapper tw-quickview-wrapper"">
                        <h2 style=""border-bottom: 1px solid #d5e3ef"">Health Information</h2>

                        {{#notEmpty Providers}}
                            <h4 class=""header blue lighter smaller"">Health Care Providers</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                                {{#each Providers}}
                                    <div><strong>{{Type}}:</strong> {{Name}}, {{Company}}</div>
                                {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty Conditions}}
                            <h4 class=""header blue lighter smaller"">Allergies and Health Conditions</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each Conditions}}
                                <div><h4>{{HealthConditionTitle}}:</h4>
                                        <table>
                                            <tr>
                                                <td><strong>Severity:</strong> {{#equal Severity 1}} Mild{{/equal}}{{#equal Severity 2}} Moderate{{/equal}}{{#equal Severity 3}} <span style=""color: red"">Severe</span>{{/equal}}{{#equal Severity 4}} <span style=""color: red"">Potentially Fatal</span>{{/equal}}.</td>
                                                <td><strong>Contact Physician:</strong> {{#equal ContactPhysician true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal ContactPhysician false}} <span style='color: red'>No</span> {{/equal}}  </span></td>
                                                <td><strong>Contact Guardian:</strong> {{#equal ContactGuardian true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal ContactGuardian false}} <span style='color: red'>No</span> {{/equal}}  </span></td>
                                            </tr>
                                        </table>
                                        {{#notEmpty Symptoms}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Symptoms:</strong> {{Symptoms}}.</td></tr></table>{{/notEmpty}}
                                        {{#notEmpty Treatment}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Treatment:</strong> {{Treatment}}.</td></tr></table>{{/notEmpty}}
                                        {{#notEmpty Notes}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Notes:</strong> {{Notes}}.</td></tr></table>{{/notEmpty}}
                                </div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty Medications}}
                            <h4 class=""header blue lighter smaller"">Medications</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each Medications}}
                                <div><h4>{{HealthMedicationCategoryTitle}}:</h4>
                                        <table>
                                            <tr>
                                                {{#notEmpty MedicationName}}<td><strong>Medication:</strong> {{MedicationName}}.</td>{{/notEmpty}} 
                                                {{#notEmpty Type}}<td><strong>Type:</strong> {{Type}}.</td>{{/notEmpty}}
                                                {{#notEmpty Form}}<td><strong>Form:</strong> {{Form}}.</td>{{/notEmpty}}
                                                {{#notEmpty Verified}}<td><strong>Verified:</strong> {{Verified}}.</td>{{/notEmpty}}
                                                {{#notEmpty PrescribedDate}}<td><strong>Prescribed Date:</strong> {{PrescribedDate}}.</td>{{/notEmpty}}
                                                {{#notEmpty ExpirationDate}}<td><strong>Expiration Date:</strong> {{ExpirationDate}}.</td>{{/notEmpty}}
                                                <td><strong>Refrigerate? </strong> {{#equal Refridgerate true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal Refridgerate false}} <span style='color: red'>No</span> {{/equal}}  </span></td>
                                            </tr>
                                        </table>
                                        {{#notEmpty Instructions}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Instructions:</strong> {{Instructions}}.</td></tr></table>{{/notEmpty}}
                                        {{#notEmpty Frequency}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Frequency:</strong> {{Frequency}}.</td></tr></table>{{/notEmpty}}
                                        {{#notEmpty Warnings}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Warnings:</strong> {{Warnings}}.</td></tr></table>{{/notEmpty}}
                                        {{#notEmpty SideEffects}}<table class=""tw-quick-view-health-info-supplementary-row""><tr><td><strong>Side Effects:</strong> {{SideEffects}}.</td></tr></table>{{/notEmpty}}
                                </div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty EmergencyCarePermissions}}
                            <h4 class=""header blue lighter smaller"">Emergency Care Permissions</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each EmergencyCarePermissions}}
                                <div><span style='font-weight: bold'>{{Title}}</span>
                                    {{#if RequiredToAgree}}
                                        <br />Agreed: {{#if NotAnswered}}Not Answered{{/if}}
                                                        {{#equal Agree true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal Agree false}} <span style='color: red'>No</span> {{/equal}}  </span>
                                    {{/if}}
                                    {{#if RequiredToAnswer}}
                                        <br />Answer: {{#if NotAnswered}}Not Answered{{/if}}
                                                        <span {{#equal Answer 'Yes'}} style='color: green' {{/equal}} {{#equal Answer 'No'}} style='color: red' {{/equal}}> {{Answer}} </span>
                                    {{/if}}
                                    {{#if RequireSignature}}
                                        <br />Signed:
                                            {{#empty Signature}}
                                                <span style='color: red'>*not signed*</span>
                                            {{/empty}}
                                            {{#notEmpty Signature}}
                                                <span style='font-style: italic; color: green'>{{Signature}}</span>
                                            {{/notEmpty}}
                                    {{/if}}
                                </div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty MedicalPermissions}}
                            <h4 class=""header blue lighter smaller"">Medical Permissions</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each MedicalPermissions}}
                                <div><span style='font-weight: bold'>{{Title}}</span>
                                    {{#if RequiredToAgree}}
                                        <br />Agreed: {{#if NotAnswered}}Not Answered{{/if}}
                                                      {{#equal Agree true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal Agree false}} <span style='color: red'>No</span> {{/equal}}  </span>
                                    {{/if}}
                                    {{#if RequiredToAnswer}}
                                        <br />Answer: {{#if NotAnswered}}Not Answered{{/if}}
                                                        <span {{#equal Answer 'Yes'}} style='color: green' {{/equal}} {{#equal Answer 'No'}} style='color: red' {{/equal}}> {{Answer}} </span>
                                    {{/if}}
                                    {{#if RequireSignature}}
                                        <br />Signed:
                                            {{#empty Signature}}
                                                <span style='color: red'>*not signed*</span>
                                            {{/empty}}
                                            {{#notEmpty Signature}}
                                                <span style='font-style: italic; color: green'>{{Signature}}</span>
                                            {{/notEmpty}}
                                    {{/if}}
                                </div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty OtherPermissions}}
                            <h4 class=""header blue lighter smaller"">Other Permissions</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each OtherPermissions}}
                                <div><span style='font-weight: bold'>{{Title}}</span>
                                    {{#if RequiredToAgree}}
                                        <br />Agreed: {{#equal Agree true}} <span style='color: green'>Yes</span> {{/equal}} {{#equal Agree false}} <span style='color: red'>No</span> {{/equal}}  </span>
                                    {{/if}}
                                    {{#if RequiredToAnswer}}
                                        <br />Answer: <span {{#equal Answer 'Yes'}} style='color: green' {{/equal}} {{#equal Answer 'No'}} style='color: red' {{/equal}}> {{Answer}} </span>
                                    {{/if}}
                                    {{#if RequireSignature}}
                                        <br />Signed:
                                            {{#empty Signature}}
                                                <span style='color: red'>*not signed*</span>
                                            {{/empty}}
                                            {{#notEmpty Signature}}
                                                <span style='font-style: italic; color: green'>{{Signature}}</span>
                                            {{/notEmpty}}
                                    {{/if}}
                                </div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        {{#notEmpty Vaccinations}}
                            <h4 class=""header blue lighter smaller"">Vaccinations</h4>
                            <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each Vaccinations}}
                                <div><strong>{{HealthVaccinationTitle}}</strong>{{#notEmpty Dose}} ({{Dose}}){{/notEmpty}}:  {{#notEmpty VaccinatedDate}}Vaccinated {{date VaccinatedDate ""m/d/Y""}}{{#notEmpty ExpirationDate}}, expires on {{date ExpirationDate ""m/d/Y""}}{{/notEmpty}}{{/notEmpty}}
                                                                  {{#notEmpty ExemptionType}}Exemption: {{ExemptionType}} {{date ExemptionDate ""m/d/Y""}}{{/notEmpty}}</div>
                            {{/each}}
                            </div>
                        {{/notEmpty}}

                        <h4 class=""header blue lighter smaller"">Insurance Information</h4>
                        <div class=""tw-quick-view-sub-content-wrapper"">
                            <div><strong>Insurance Company:</strong> {{HealthInsuranceCompany}}</div>
                            <div><strong>Insurance Policy Number:</strong> {{HealthInsurancePolicyNumber}}</div>
                            <div><strong>Policy Expires:</strong> {{date HealthInsurancePolicyExpiration ""m/d/Y""}}</div>"
                            + (displayBloodType? "<div><strong>Blood Type:</strong> {{BloodType}}</div>" : "") +
                           @"</div>{{#notEmpty MetaData}}
                        <h4 class=""header blue lighter smaller"">Additional Information</h4>
                        <div class=""tw-quick-view-sub-content-wrapper"">
                            {{#each MetaData}}
                                <div>{{#notEmpty AdditionalText}}{{#notEmpty Value}}<strong>{{AdditionalText}}:</strong> {{Value}}{{/notEmpty}}{{/notEmpty}}{{#empty AdditionalText}}{{#notEmpty Value}}<strong>{{Title}}</strong> {{Value}}{{/notEmpty}}{{/empty}}</div>
                            {{/each}}
                            {{/notEmpty}}
                        </div>
                        ";
            }
        }

        #region Adjusting Forms
        /// <summary>
        /// Runs five separate checks, each removing the tab of one subview type when its client
        /// setting is off. Tabs whose feature is in use are left in place. The same list instance
        /// is changed and returned.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            if (!HealthCareProvidersUsedByClient.GetValue())
            {
                Fields.RemoveTab(typeof(HealthCareProviderView));
            }

            //remove tabs for releases and Permissions
            if (!HealthPermissionsUsedByClient.GetValue())
            {
                Fields.RemoveTab(typeof(HealthPermissionJoinHealthInfoView));
            }

            if (!HealthMedicationUsedByClient.GetValue())
            {
                Fields.RemoveTab(typeof(HealthMedicationCategoryJoinHealthInfoView));
            }

            if (!HealthConditionsUsedByClient.GetValue())
            {
                Fields.RemoveTab(typeof(HealthConditionJoinHealthInfoView));
            }

            if (!HealthVaccinationUsedByClient.GetValue())
            {
                Fields.RemoveTab(typeof(HealthVaccinationJoinHealthInfoView));
            }


            return Fields;
        }

        /// <summary>
        /// Removes the BloodType field when the client does not track blood type. EditFormFields
        /// builds on this method, so the edit form follows the same rule unless
        /// OverrideNewFormItems is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var displayBloodType = HealthInfoTrackBloodType.GetValue();
            if (!displayBloodType)
            {
                Fields = Fields.RemoveBy("BloodType");
            }

            return Fields;
        }

        /// <summary>
        /// Ignores the template it receives and always returns a fixed header.
        /// </summary>
        public string ChangeNewForPersonTemplate(string tpl)
        {
            return "<div class='tw-info-header'>Add Health Record</div>";
        }
        /// <summary>
        /// Adjusts the person edit form in several steps. It sets the title, adds the data fields
        /// the custom data subview needs, and inserts a collapsed custom data fieldset. It then
        /// renames the joined-data tabs, moves the permissions tab to the front and adds a Custom
        /// Form Fields tab.
        /// </summary>
        public LayoutConfiguration ChangeEditForPersonForm(LayoutConfiguration layout)
        {
            var displayBloodType = HealthInfoTrackBloodType.GetValue();
            if (!displayBloodType)
                layout.Items.RemoveBy("BloodType");

            // {{PersonTitle}} is filled from the PersonTitle data field, which
            // EditFormAdditionalDataFields adds to the edit form.
            layout.Label = LabelConfiguration.TextOnly("Health Info for {{PersonTitle}}");

            // Both values must reach the client. SystemMetaDataGroupID drives the fieldset's
            // DataAwareness and the subview mapping set up below.
            layout.DataFields.Add("SystemClassID");
            layout.DataFields.Add("SystemMetaDataGroupID");

            // The fieldset goes ahead of the first tab set. Its subview maps HealthInfoID and
            // SystemMetaDataGroupID onto the ParentID and MetaDataGroupID of the dynamic form.
            // Through DataAwareness, the fieldset stays hidden while SystemMetaDataGroupID is
            // "null", meaning no group is set in client settings.
            layout.Items.InsertBefore(x => x is TabConfiguration, new FieldSetConfiguration
            {
                Collapsed = true,
                Label = LabelConfiguration.TextOnly("Custom Health Info Data (from Client Settings)"),
                Items = new List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDNOEMPTY")
                                .WithMap("HealthInfoID","ParentID","SystemMetaDataGroupID","MetaDataGroupID")
                                .WithPropertyName("MetaDatas")

                }
                , DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(SystemMetaDataGroupID), Value = "null", Type = DataAwareChangeTypeEnum.ShowIfNotValue }
            } );

            // Replaces the "Belongs to ..." titles set in EditFormFields with shorter ones.
            layout.Items.ChangeTabTitle(typeof(HealthConditionJoinHealthInfoView), "Allergies and Health Conditions");
            layout.Items.ChangeTabTitle(typeof(HealthMedicationCategoryJoinHealthInfoView), "Medications");
            layout.Items.ChangeTabTitle(typeof(HealthVaccinationJoinHealthInfoView), "Vaccinations");

            // The first tab set is the one EditFormFields appends. The permission and custom field
            // tabs below are placed inside it.
            var firstTabs = layout.Items.GetFirstTabs();

            // The permissions tab is found only if AdjustEditFormItems kept it, that is, when
            // HealthPermissionsUsedByClient is on. Otherwise the move is skipped.
            var perm = firstTabs.Items.Where(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(HealthPermissionJoinHealthInfoView)).FirstOrDefault();
            if (perm != null)
            {
                // The tab is removed and added back first in the list, renamed "Releases and
                // Permissions", with the CHECKMARKS command in place of FORHEALTHINFO.
                layout.Items.RemoveTab(typeof(HealthPermissionJoinHealthInfoView));
                firstTabs.Items.InsertAt(0, SubviewConfiguration.Simple("Releases and Permissions", typeof(HealthPermissionJoinHealthInfoView), "CHECKMARKS"));
            }

            // Goes just before the last item, which in EditFormFields is the modifiable tab.
            // Example with all tabs kept: Permissions, Providers, Conditions, Medications,
            // Vaccinations, Custom Form Fields, then the modifiable tab.
            firstTabs.Items.InsertAt(firstTabs.Items.Count - 1, SubviewConfiguration.Simple("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT", new ParameterMap("HealthInfoID", "ParentID")));

            return layout;
        }

        /// <summary>
        /// NewForPersonForm renames the SaveNewAndContinue toolbar item to SaveNewAndNew. This
        /// method then replaces that item with SaveAndForPerson, so saving opens the new record for
        /// editing.
        /// </summary>
        public LayoutConfiguration ChangeNewForPersonForm(LayoutConfiguration layout)
        {
            layout.TopToolbar = layout.TopToolbar.ReplaceBy(x => x.PropertyName == "SaveNewAndNew", ToolbarItemConfiguration.Action("SaveAndForPerson"));
            return layout;
        }
        #endregion

        #region Data Properties


        /// <summary>
        /// A new Guid is generated for each new record. The field is hidden and disabled, so users
        /// never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Health Info")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid HealthInfoID { get; set; }
        /// <summary>
        /// Chosen through a person picklist in ManageLink mode, with type-ahead off and no adding
        /// of persons. The display text comes from PersonTitle. The for-person forms remove this
        /// field because the person is already known there.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch)
            , TurnOffTypeAhead = true
            , FinderEditType = typeof(PersonView.NiceView)
            , AllowNew = false
            , Mode = PicklistMode.ManageLink
            , JITDisplayPropertyName = nameof(PersonTitle)
            , FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        
        [ForeignKey(typeof(Person), null, nameof(PersonTitle), "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// The person's display name is used for the grid column, the default grid sort, search and
        /// the edit form title. ForPersonForm hides its column, since every row belongs to the same
        /// person.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// A type-ahead picklist that accepts new values. NiceView overrides this property without
        /// the picklist, so public views get a plain text field.
        /// </summary>
        [PicklistField(PicklistName = typeof(HealthInfoInsuranceCompanyPickList), Mode = PicklistMode.TypeAhead, AllowNew = true)]
        [NiceName("Health Insurance Company")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue("")]
        public virtual string HealthInsuranceCompany { get; set; }

        [NiceName("Health Insurance Policy Number")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue("")]
        public virtual string HealthInsurancePolicyNumber { get; set; }

        /// <summary>
        /// Stored as a string of up to 50 characters and marked ManagedDate. The quick view formats
        /// it with the date helper as m/d/Y.
        /// </summary>
        [NiceName("Health Insurance Policy Expiration")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [ManagedDate]
        public virtual string HealthInsurancePolicyExpiration { get; set; }

        /// <summary>
        /// Shown on forms and in the quick view only when the HealthInfoTrackBloodType setting is
        /// on.
        /// </summary>
        [NiceName("Blood Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        [BloodTypePickList]
        public virtual string BloodType { get; set; }

        /// <summary>
        /// Set to the current date on new records and disabled for editing. This and the three
        /// audit fields below reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDate)]
        [IsRequired]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDate)]
        [IsRequired]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion


        #region ForPerson
        /// <summary>
        /// A grid state that lists records through HealthInfo.App.GetByPersonID. Setting
        /// OperatingOnTypeMatchPropertyName to PersonID ties the rows to the person the view works
        /// on.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORPERSON";
                config.LayoutCommand = "FORPERSONFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(HealthInfo.App), "GetByPersonID");
                config.OperatingOnTypeMatchPropertyName = nameof(PersonID);
                return config;
            }
        }

        /// <summary>
        /// Starts from the adjusted standard grid form and redirects its actions to the for-person
        /// versions: new, edit, delete and double-click.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // The person column is dropped because all rows share one person.
                    grid.ColumnSetup.RemoveBy(nameof(PersonTitle));
                    // Delete in the context menu is swapped for DeleteForPerson and labelled
                    // "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                    {
                        x.PropertyName = nameof(DeleteForPerson);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForPerson);
                    // EditForPerson is added right after the plain Edit entry and takes the
                    // double-click as well. The Edit entry itself is kept and retitled.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration
                    {
                        PropertyName = nameof(EditForPerson),
                        Title = $"Edit "
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                    {
                        x.Title = $"Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForPerson));
                // The view's default sort is applied only when the base grid form did not already
                // set one.
                if (layout.InitialSort == null) AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForPerson));
                layout.Label = LabelConfiguration.TextOnly("Health Infos");
                // The bottom toolbar may be absent, hence the null check before removing its Tree
                // item.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion

        #region NewForPerson

        /// <summary>
        /// Becomes the first item of NewForPersonForm, above the fields.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Health Info to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Uses the standard new state with its own command and layout, plus an add icon and no
        /// label text.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORPERSON";
                config.LayoutCommand = "NEWFORPERSONFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Builds the add form for a known person. PersonID is removed, a header template goes
        /// first, and HealthInfoID is wrapped in a labelled horizontal fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                ParameterMap propMap = new ParameterMap("HealthInfoTitle", "HealthInfoTitle");
                layout.LayoutCommand = "NEWFORPERSONFORM";
                layout.Items.RemoveBy(nameof(PersonID));

                layout.Label.Text = "Add Health Info to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForPersonTemplate)));

                // Only the item whose PropertyName is HealthInfoID is replaced. The fieldset holds
                // that same field, sized with a 95 percent anchor.
                layout.Items.ReplaceBy(
                    x => x.PropertyName == nameof(HealthInfoID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Health Info or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(HealthInfoID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });
                // The SaveNewAndContinue toolbar item is renamed SaveNewAndNew and becomes the
                // Enter key action.
                layout.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));
                layout.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        #endregion

        #region EditForPerson
        /// <summary>
        /// Uses the standard edit state with its own command, its own layout and an edit icon.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var rc = RunAdjustment(Edit);
                rc.Command = "EDITFORPERSON";
                rc.LayoutCommand = "EDITFORPERSONFORM";
                rc.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return rc;
            }
        }

        /// <summary>
        /// The standard edit form without the PersonID field. The focus mark is then placed on the
        /// first field that can take it.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPERSONFORM";
                layout.Items.RemoveBy(nameof(PersonID));
                MarkFirstFocusField(layout.Items);                
                return layout;

            }
        }
        #endregion

        #region DeleteForPerson
        /// <summary>
        /// Uses the standard delete action under its own command. Its label text is changed, which
        /// assumes the base action has a label.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORPERSON";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion

        #region GridColumn

        /// <summary>
        /// The first value of each pair is a field name and the second a number. HealthInfoID and
        /// PersonID get 0, and every shown field gets 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList() {
                    { "HealthInfoID",0 },
                    { "PersonTitle",120 },
                    { "PersonID",0 },
                    { "HealthInsuranceCompany",120 },
                    { "HealthInsurancePolicyNumber",120 },
                    { "HealthInsurancePolicyExpiration",120 },
                    { "BloodType",120 },

                };
            }
        }

        #endregion

        #region Overrides for this View

        public override string GridLabelText => "Health Infos";

        /// <summary>
        /// Sorts by person name in ascending order. ForPersonForm uses this only when its base
        /// layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = nameof(PersonTitle), Direction = SortDirection.Asc };

        public override string EditFormTitle => "Edit Health Info";

        /// <summary>
        /// Starts from the new-form fields, or from OverrideNewFormItems when set, so the edit form
        /// keeps the blood type rule. It then appends one tab set with five joined-data subviews
        /// and the modifiable tab. AdjustEditFormItems and ChangeEditForPersonForm find these tabs
        /// by view type, so changing a type here changes what they remove, rename or move.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.SimpleAsFit("Health Care Providers", typeof(HealthCareProviderView), "FORHEALTHINFO"),
                                SubviewConfiguration.SimpleAsFit("Belongs to Health Conditions", typeof(HealthConditionJoinHealthInfoView), "FORHEALTHINFO"),
                                SubviewConfiguration.SimpleAsFit("Belongs to Health Medication Categories", typeof(HealthMedicationCategoryJoinHealthInfoView), "FORHEALTHINFO"),
                                SubviewConfiguration.SimpleAsFit("Belongs to Health Permissions", typeof(HealthPermissionJoinHealthInfoView), "FORHEALTHINFO"),
                                SubviewConfiguration.SimpleAsFit("Belongs to Health Vaccinations", typeof(HealthVaccinationJoinHealthInfoView), "FORHEALTHINFO"),
                                GetModifiableTab(nameof(HealthInfoID))
                            }
                });
                return fields;
            }
        }

        /// <summary>
        /// Extends the new-form data fields with the audit fields and PersonTitle, skipping any
        /// that are already there. With the current NewFormAdditionalDataFields, the result is
        /// HealthInfoID, Created, CreatedBy, Modified, ModifiedBy and PersonTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var list = NewFormAdditionalDataFields.ToList();
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(PersonTitle))) list.Add(nameof(PersonTitle));
                return list.ToArray();
            }
        }

        public override string NewFormTitle => "Add Health Info";

        /// <summary>
        /// Holds the base field order. AdjustNewFormItems may remove BloodType, and the for-person
        /// forms remove PersonID.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(PersonID)),
                    FieldConfiguration.Auto(nameof(HealthInsuranceCompany)),
                    FieldConfiguration.Auto(nameof(HealthInsurancePolicyNumber)),
                    FieldConfiguration.Auto(nameof(HealthInsurancePolicyExpiration)),
                    FieldConfiguration.Auto(nameof(BloodType)),
                };

        /// <summary>
        /// HealthInfoID is sent with the new form even though it has no layout item, so the
        /// generated key goes through on save.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { nameof(HealthInfoID) };
        #endregion

        #region HealthInfoView.NiceView
        /// <summary>
        /// Marked PublicView. The states and save actions below set SecureWith to null, so they run
        /// without the view security check that the parent's states use.
        /// </summary>
        [PublicView]
        public class NiceView : HealthInfoView
        {

            #region Data Properties

            /// <summary>
            /// Overrides the parent property without the picklist attribute, so the company is
            /// typed as free text.
            /// </summary>
            [NiceName("Health Insurance Company")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            [NewValue("")]
            public override string HealthInsuranceCompany { get; set; }

            #endregion

            #region ForStudent
            /// <summary>
            /// Loads the record through HealthInfo.App.GetOrCreateForStudent, as its name says. The
            /// state is built from scratch rather than from a base state and carries no security.
            /// </summary>
            public StateConfiguration ForStudent
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "FORSTUDENT",
                        LayoutCommand = "FORSTUDENTFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(HealthInfo.App), "GetOrCreateForStudent"),
                        SecureWith = null
                    };
                }
            }
            #endregion
            #region EditForPersonForPortal
            /// <summary>
            /// Takes the parent's EditForPerson state, moves it to the portal layout, removes its
            /// security and gives it an "Edit Info" label.
            /// </summary>
            public StateConfiguration EditForPersonForPortal
            {
                get
                {
                    var rc = EditForPerson;
                    rc.Command = "EDITFORPERSONFORPORTAL";
                    rc.LayoutCommand = "EDITFORPERSONFORPORTALFORM";
                    rc.SecureWith = null;
                    rc.Label = LabelConfiguration.TextAndIcon("Edit Info", "tw-icon-edit");
                    rc.SecureWith = null;
                    return rc;
                }
            }

            #endregion
            #region EditForMPF
            /// <summary>
            /// Takes the parent's EditForPerson state, switches it to the MPF layout and removes
            /// its security.
            /// </summary>
            public StateConfiguration EditForMPF
            {
                get
                {
                    var rc = EditForPerson;
                    rc.Command = "EDITFORMPF";
                    rc.LayoutCommand = "EDITFORMPFFORM";
                    rc.SecureWith = null;
                    return rc;
                }
            }
            #endregion
            #region Save
            /// <summary>
            /// Uses the base save action with its security removed. SaveAndClose below does the
            /// same.
            /// </summary>
            public override ActionConfiguration Save
            {
                get
                {
                    var rc = base.Save;
                    rc.SecureWith = null;
                    return rc;
                }
            }
            #endregion

            #region SaveAndClose
            public override ActionConfiguration SaveAndClose
            {
                get
                {
                    var rc = base.SaveAndClose;
                    rc.SecureWith = null;
                    return rc;
                }
            }
            #endregion
            #region EditForPersonForPortalForm
            /// <summary>
            /// Starts from the parent's person edit form. It removes the MetaDataValueView tab,
            /// switches the joined-data and provider tabs to their NiceView versions and moves
            /// permissions to the front. It then removes any "system" tab and relabels every
            /// fieldset.
            /// </summary>
            public LayoutConfiguration EditForPersonForPortalForm
            {
                get
                {
                    var layout = base.EditForPersonForm;
                    layout.LayoutCommand = "EDITFORPERSONFORPORTALFORM";
                    layout.Items.RemoveTab(typeof(MetaDataValueView));


                    #region Change titles on HealthInfoJoin tabs...
                    layout.Items.ChangeTabTitle(typeof(HealthConditionJoinHealthInfoView), "Allergies and Health Conditions");
                    // Each tab keeps its place and title, but the view type is swapped for its
                    // NiceView variant.
                    layout.Items.ChangeTabViewType(typeof(HealthConditionJoinHealthInfoView), typeof(HealthConditionJoinHealthInfoView.NiceView));
                    layout.Items.ChangeTabTitle(typeof(HealthMedicationCategoryJoinHealthInfoView), "Medications");
                    layout.Items.ChangeTabViewType(typeof(HealthMedicationCategoryJoinHealthInfoView), typeof(HealthMedicationCategoryJoinHealthInfoView.NiceView));
                    layout.Items.ChangeTabTitle(typeof(HealthVaccinationJoinHealthInfoView), "Vaccinations");
                    layout.Items.ChangeTabViewType(typeof(HealthVaccinationJoinHealthInfoView), typeof(HealthVaccinationJoinHealthInfoView.NiceView));
                    layout.Items.ChangeTabViewType(typeof(HealthCareProviderView), typeof(HealthCareProviderView.NiceView));
                    var firstTabs = layout.Items.GetFirstTabs();

                    // This move only happens when the permissions tab is present. It uses the same
                    // steps as ChangeEditForPersonForm.
                    var perm = firstTabs.Items.Where(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(HealthPermissionJoinHealthInfoView)).FirstOrDefault();
                    if (perm != null)
                    {
                        layout.Items.RemoveTab(typeof(HealthPermissionJoinHealthInfoView));
                        firstTabs.Items.InsertAt(0, SubviewConfiguration.Simple("Releases and Permissions", typeof(HealthPermissionJoinHealthInfoView), "CHECKMARKS"));

                    }

                    #endregion

                    //get rid of all tabs we do not need on the portal...
                    firstTabs.Items.RemoveBy(x =>
                    {
                        // Only tab items with a non-empty label are checked. The label is compared
                        // in lower case, so "System" and "SYSTEM" are removed as well.
                        var tab = x as TabItemConfiguration;
                        if ((tab != null) && (tab.Label != null) && !String.IsNullOrEmpty(tab.Label.Text) && tab.Label.Text.ToLower() == "system")
                            return true;
                        return false;
                    });


                    // Every fieldset in the layout gets the same label, not just the custom data
                    // fieldset.
                    layout.Items.ChangeBy(x => x is FieldSetConfiguration, x =>
                    {
                        var fs = x as FieldSetConfiguration;
                        fs.Label = LabelConfiguration.TextOnly("Additional Fields");
                        return fs;
                    });
                    return layout;
                }
            }

            #endregion
            #region EditForMPFForm
            /// <summary>
            /// Runs ChangeEditForPersonForm on the parent's person edit form itself, then strips
            /// the toolbar, the label, PersonID and every tab set. What remains is the top-level
            /// fields and the custom data fieldset, which is expanded and retitled.
            /// </summary>
            public LayoutConfiguration EditForMPFForm
            {
                get
                {
                    var layout = ChangeEditForPersonForm(base.EditForPersonForm);
                    layout.LayoutCommand = "EDITFORMPFFORM";
                    layout.TopToolbar = null;
                    layout.Label = null;
                    layout.Items.RemoveBy(nameof(PersonID));
                    layout.Items.RemoveBy(x => x is TabConfiguration);
                    layout.Items.ChangeBy(x => x is FieldSetConfiguration, x =>
                    {

                        var fs = x as FieldSetConfiguration;
                        fs.Label = LabelConfiguration.TextOnly("Additional Information");
                        fs.Collapsed = false;
                        return fs;
                    });
                    layout.CssClass = "tw-mpf-health-join-health-info-view-wrapper"; //to trigger css changes
                    return layout;
                }
            }
            #endregion
            #region ForStudentForm
            /// <summary>
            /// A read-only form that renders QuickViewTemplate from these data fields. Its single
            /// toolbar action opens EditForPersonForPortal on the record, which is selected
            /// automatically because the form has no grid.
            /// </summary>
            public LayoutConfiguration ForStudentForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "FORSTUDENTFORM",
                        DataFields = new List<string> { "HealthInfoID", "PersonID", "PersonTitle", "MetaData", "Conditions", "Permissions", "Vaccinations", "Medications", "Providers",
                        "HealthInsuranceCompany", "HealthInsurancePolicyNumber", "HealthInsurancePolicyExpiration", "BloodType" },
                        CssClass = "tw-mpf-health-join-health-info-view-for-student-form-wrapper",
                        TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action(nameof(EditForPersonForPortal)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) },
                        Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField(nameof(QuickViewTemplate)) }
                    };
                }
            }
            #endregion


        }
        #endregion

    }

}
