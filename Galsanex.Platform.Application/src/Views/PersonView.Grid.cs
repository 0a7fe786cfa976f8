/*
 * Configures the people grid screen of PersonView and the fields its edit form loads. The Quick
 * View pane is an HTML template filled from person data. Grid rows come from
 * Person.App.SearchFull. AdjustGridForm then mutates the layout it receives. It replaces both
 * toolbars, repoints the grid's double-click and context-menu actions according to client
 * settings, and returns the same layout. The Edit override and AdjustEditFormDataFields shape the
 * edit state and form that the grid's Edit actions open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.MailChimp.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
    {
		/// <summary>
		/// Quick View markup rendered from a person's data with block helpers such as exists,
		/// notEmpty, empty, unless, each and with. Nothing renders unless PersonID exists. Inside,
		/// sections fall back to "None to display" when their list is empty. The Do Not Solicit
		/// flag is suppressed when IsPortalPersonDisplay is set. For students, the second
		/// enrollment line appears only when LastEnrollment differs from
		/// CurrentEnrollmentForDirectory, and its label is chosen by LeftStatus. If LeftStatus is
		/// empty it reads "Upcoming Enrollment", otherwise "Final Enrollment". The metadata header
		/// shows "Additional Information" only when MetaDataGroupTitle is empty, because the title
		/// itself prints as nothing in that case.
		/// </summary>
		[TemplateField]
		public string QuickViewTemplate => @"
					{{#exists PersonID}}
                            <div class='tw-quickview-wrapper'>
                                <!-- <span class=""btn btn-app btn-xs btn-info tw-quickview-print-button"" onclick=""window.print()""><i class=""icon-print""></i>Print</span> -->
							    <div class='tw-quickview-inner-wrapper'>
                                    <div class='tw-quickview-quickinfo-and-picture-wrapper' style='margin-bottom: 15px;'>
                                        {{#notEmpty PictureData}}<div class=""tw-quickview-picture tw-uploaded-picture""><img src=""{{PictureData}}"" /></div>{{/notEmpty}}
                                        <div class='tw-quickview-quickinfo' style='float: left;'>
                                            <h1 style=""clear: left"">{{Firstname}} {{Lastname}}</h1>
								            {{#unless IsPortalPersonDisplay}}{{#if DoNotSolicit}}<span style='color: red; font-size: 16px;'>Do Not Solicit</span>{{/if}}{{/unless}}
                                            {{#notEmpty ApplicationRoleSummary}}
                                            {{#unless HideRoles}}
                                                {{#with ApplicationRoleSummary}}
                                                <div class='tw-quickview-roles'>
								                <h3>Roles</h3>
								                {{#exists GuardianID}}
									                <span>Guardian</span><br/>
								                {{/exists}}
								                {{#exists StudentID}}
									                <span>Student ({{StudentTitle}})</span><br/>
								                {{/exists}}
								                {{#exists TeacherID}}
									                <span>Teacher ({{TeacherTitle}})</span><br/>
								                {{/exists}}
								                {{#exists AlumnusID}}
									                <span>Alumnus ({{AlumnusTitle}})</span><br/>
								                {{/exists}}
								                {{#exists DonorID}}
									                <span>Donor</span><br/>
								                {{/exists}}
								                {{#exists TermJoinProgramJoinPersonID}}
									                <span>Associate</span><br/>
								                {{/exists}}
								                {{#notEmpty Employees}}
									                {{#each Employees}}
									                <span>Employee ({{ApplicationRoleTypeTitle}}): {{Title}}, {{Position}}</span><br/>
									                {{/each}}
								                {{/notEmpty}}
								                </div>
                                                {{/with}}
                                            {{/unless}}
                                            {{/notEmpty}}

								            {{#notEmpty DateOfBirth}}
								            Date of Birth: {{date DateOfBirth ""m/d/Y""}}
								            {{/notEmpty}}

								            {{#exists StudentID}}
									            <div class='tw-quickview-roles'>Current Enrollment: {{CurrentEnrollmentForDirectory}}&nbsp;{{#empty CurrentEnrollmentForDirectory}} None{{/empty}}{{#notEmpty LeftStatus}} ({{LeftStatus}}){{/notEmpty}}</div>
									            {{#notEqual LastEnrollment CurrentEnrollmentForDirectory}}<div class='tw-quickview-roles'>{{#empty LeftStatus}}Upcoming Enrollment{{/empty}}{{#notEmpty LeftStatus}}Final Enrollment{{/notEmpty}}: {{LastEnrollment}}&nbsp;{{#notEmpty LeftStatus}}({{LeftStatus}}){{/notEmpty}}</div>{{/notEqual}}
								            {{/exists}}
                                        </div> <!-- tw-quickview-name-and-roles -->
                                    </div> <!-- tw-quickview-name-and-picture-wrapper -->

                                    <div class='tw-quickview-table-wrapper' style='clear: left'>

									    <table class='tw-quickview-table'>
                                            <tr>
										        <td class='tw-quickview-table-cell'>
											    <h3>Email Addresses</h3>
											    {{#each EmailAddresses}}
												    <div>
												    {{Email}} ({{EmailTypeTitle}}){{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}
												    </div>
											    {{/each}}
											    {{#empty EmailAddresses}}
												    None to display.
											    {{/empty}}
										        </td>

									           <td class='tw-quickview-table-cell'>
											    <h3>Addresses</h3>
											    {{#each Addresses}}
												    <div style=""margin-bottom: 5px"">
												    {{AddressTitle}} ({{AddressTypeTitle}}){{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}
												    </div>
											    {{/each}}
											    {{#empty Addresses}}
												    None to display.
											    {{/empty}}
										        </td>
                                            </tr>

                                            <tr>
										        <td class='tw-quickview-table-cell'>
											    <h3>Phone Numbers</h3>
											    {{#each PhoneNumbers}}
												    <div>
												    {{Number}}{{#notEmpty Extension}} x{{Extension}}{{/notEmpty}} ({{PhoneNumberTypeTitle}}){{#if DoNotPublish}}&nbsp;<span style=""color:#999;font-size:0.85em"">Do Not Publish</span>{{/if}}
												    </div>
											    {{/each}}
											    {{#empty PhoneNumbers}}
												    None to display
											    {{/empty}}				
										        </td>

										        <td class='tw-quickview-table-cell'>
											    {{#unless HideTags}}
											        <h3>Tags</h3>
											        {{#each Tags}}
												        <div>
												        {{Name}}
												        </div>
											        {{/each}}
											        {{#empty Tags}}
												        None to display
											        {{/empty}}
											    {{/unless}}
										        </td>
                                            </tr>
									    </table>
									    {{#notEmpty Guardianship}}
                                            <h4 class=""header blue lighter smaller"">Guardianship</h4>			
                                            {{#each Guardianship}}
                                                <div class=""tw-quick-view-data-container col-xs-12 col-sm-6 col-md-4 col-lg-3"">
										            <h5>{{PersonTitle}}</h5>
											        {{#unless Active}}<span style=""color:grey;font-size:12pt"">&nbsp;inactive</span>{{/unless}}
                                                    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{DateOfBirth}}</div>{{/notEmpty}}					
										            {{#each Addresses}}
										            <p>{{AddressTitle}}</p>
										            {{/each}}
										            {{#each PhoneNumbers}}
										            <p>{{PhoneNumberTitle}}</p>
										            {{/each}}
										            {{#each EmailAddresses}}
										            <p>{{Email}}</p>
										            {{/each}}
                                                    {{#exists WardStudentID}}
                                                    <div class='tw-quickview-roles'>Current Enrollment: {{WardCurrentEnrollmentForDirectory}}&nbsp;{{#empty WardCurrentEnrollmentForDirectory}} None{{/empty}}{{#notEmpty WardLeftStatus}} ({{WardLeftStatus}}){{/notEmpty}}</div>
          
                                                    {{#notEqual WardLastEnrollment WardCurrentEnrollmentForDirectory}}<div class='tw-quickview-roles'>{{#empty WardLeftStatus}}Upcoming Enrollment{{/empty}}{{#notEmpty WardLeftStatus}}Final Enrollment{{/notEmpty}}: {{WardLastEnrollment}}&nbsp;{{#notEmpty WardLeftStatus}}({{WardLeftStatus}}){{/notEmpty}}</div>{{/notEqual}}
                                                    {{#unless IsPortalPersonDisplay}}{{#notEmpty WardAllEnrollments}} 
                                                        <fieldset class=""tw-fieldset  tw-fieldset-collapsible  fieldset-collapsed"">
								                        <legend style=""font-size: 13px; margin-bottom: 0; border-bottom: none; padding: 5px 0 0"">Past Enrollments&nbsp;[<span class=""fieldset-expander"">+</span>]</legend>
										                        <div style=""display: none; padding-left: 5px"">{{WardAllEnrollments}}	</div>								
								                        </fieldset>                                                
                                                    {{/notEmpty}}
                                                    {{/unless}}
                                                    {{/exists}}
										        </div>
										    {{/each}}
									    {{/notEmpty}}

									    {{#notEmpty RelatedPeople}}
										    <h4 class=""header blue lighter smaller"">Related People</h4>
                                            {{#if HasDeceasedRelative}}<p>*Person has a relative marked as Deceased</p>{{/if}}
                                            {{#each RelatedPeople}}
										        <div class=""tw-quick-view-data-container col-xs-12 col-sm-6 col-md-4 col-lg-3"">
											        <h5>{{OtherPersonTitle}} ({{RelativeTypeTitle}}) {{#if OtherPersonDeceased}}(Deceased){{/if}}</h5>
                                                    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{DateOfBirth}}</div>{{/notEmpty}}					
											        {{#each Addresses}}
											        <p>{{AddressTitle}}</p>
											        {{/each}}
											        {{#each PhoneNumbers}}
											        <p>{{PhoneNumberTitle}}</p>
											        {{/each}}
											        {{#each EmailAddresses}}
											        <p>{{Email}}</p>
											        {{/each}}
										        </div>
										    {{/each}}
									    {{/notEmpty}}
                                    {{#if ShowReadOnlyMetaData}}
                                        {{#notEmpty MetaDataGroupItems}}
                                            <h4 class=""header blue lighter smaller"">{{#empty MetaDataGroupTitle}}Additional Information{{/empty}}{{MetaDataGroupTitle}}</h4>
                                            {{#each MetaDataGroupItems}}
                                                <div class=""col-xs-12"">
                                                    {{#if FormatElement}}{{Title}}{{/if}}
                                                    {{#equal FormatElement false}}
                                                        {{#if IsTD}}<td>{{/if}}
                                                        <p>{{#notEmpty Title}}<strong>{{Title}}</strong>
                                                            {{#equal IgnoreValue false}}<br />
                                                                {{#notEmpty Value}}{{Value}}{{/notEmpty}}{{#empty Value}}<span style=""color: grey""><em>*no answer*</em></span>{{/empty}}
                                                            {{/equal}}
                                                        {{/notEmpty}}</p>
                                                        {{#if IsTD}}</td><td style=""padding:10px""></td>{{/if}}
                                                    {{/equal}}
                                                </div>
                                            {{/each}}
                                        {{/notEmpty}}
                                    {{/if}}
								    </div><!-- 'tw-quickview-inner-wrapper -->
                            </div>		
					{{/exists}}
					";



        /// <summary>
        /// Grid rows are produced by invoking the static-style method Person.App.SearchFull by
        /// name, rather than by a plain query over the entity.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(Person.App), nameof(Person.App.SearchFull));




        /// <summary>
        /// Appends extra fields to whatever the base supplies so each grid row carries them. Email,
        /// SearchName, MaidenName and Nickname are loaded even though none of them appears in
        /// OverrideGridColumns.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields) => DataFields.AddTo(nameof(Person.Full.Name)).AddTo(nameof(ParentSystemClassID)).AddTo(nameof(Person.Full.Email)).AddTo(nameof(Person.Full.SearchName)).AddTo(nameof(Person.DateOfBirth)).AddTo(nameof(Person.MaidenName)).AddTo(nameof(Person.Nickname));


        /// <summary>
        /// Replaces the default column set; the second argument is the column width. PersonID is
        /// kept in the set with width 0, while Name, default email, phone, address and DateOfBirth
        /// get positive widths.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns => new List<GridColumnConfiguration>
        {
            GridColumnConfiguration.Simple(nameof(Person.PersonID), 0),
            GridColumnConfiguration.Simple(nameof(Person.Full.Name), 180),
            GridColumnConfiguration.Simple(nameof(Person.Full.DefaultEmailAddressTitle), 200),
            GridColumnConfiguration.Simple(nameof(Person.Full.DefaultPhoneNumberTitle), 120),
            GridColumnConfiguration.Simple(nameof(Person.Full.DefaultAddressTitle), 300),
            GridColumnConfiguration.Simple(nameof(Person.DateOfBirth), 300),
        };



        /// <summary>
        /// The grid opens sorted by the person's full Name, the same field used for the 180-wide
        /// Name column.
        /// </summary>
        public override string GridInitialSortProperty => nameof(Person.Full.Name);

        /// <summary>
        /// Initial page size of 25. AdjustGridForm separately builds the bottom paging control from
        /// the RecordsPerPagePersonTable client setting.
        /// </summary>
        public override int GridInitialPageSize => 25;

        /// <summary>
        /// Rebuilds the grid form in place and returns the same layout instance. The top toolbar is
        /// assigned first so that the later Add, InsertBefore and ChangeBy calls have a list to
        /// work on.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Kept as a List rather than an array so an optional command can be appended before it
            // is turned into the Communicate group's parameters.
            var CommunicateCommands = new List<string> {
                nameof(PersonMailingLabelsReport),
                nameof(PersonPerHouseholdMailingLabelsReport),
                nameof(PersonPerHouseholdDefaultAddressOnlyMailingLabelsReport),
                nameof(PersonPerHouseholdUseSalutationMailingLabelsReport),
                nameof(PersonPerHouseholdDefaultAddressOnlyUseSalutationMailingLabelsReport),
				nameof(PersonDynamicMailingLabelsReport),
                nameof(PersonMailingLabelsParentsOfReport),
                nameof(PersonWithParentsOfAllAddressesMailingLabelsReport),
                nameof(PersonSendEmailView),
                nameof(GenerateUserCodes),
                nameof(MailMerge),
                nameof(HouseholdMailMergeInclude),
                nameof(HouseholdMailMergeOmit),
            };

            // The sync command joins the Communicate group only when MailChimpConfig.HasMailChimp
            // is true. Otherwise the group holds just the thirteen fixed entries.
            if (MailChimpConfig.HasMailChimp)
                CommunicateCommands.Add(nameof(SyncMailChimp));


            layout.TopToolbar = new List<ToolbarItemConfiguration>()
            {
                ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("New","tw-icon-addnew"),nameof(QuickNew),nameof(StudentQuickAdd)),
                ToolbarItemConfiguration.Action(nameof(Edit)),
                ToolbarItemConfiguration.Action(nameof(QuickViewLaunch)).WithCtrlKey("Q"),
                ToolbarItemConfiguration.Action(nameof(HealthInfoFullPersonReport)),
                ToolbarItemConfiguration.Action(nameof(LaunchImpersonate)).WithCtrlKey("I"),
                ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Communicate", "tw-icon-bullhorn"), CommunicateCommands.ToArray()),
                ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"),
                    nameof(Merge),
                    nameof(ExportPeople),
                    nameof(MassTag),
                    nameof(MPFRequestForPerson),
                    nameof(MPFRequestForGuardians),
                    nameof(AttachMetaDataGroup),
                    nameof(DeleteConfirm),
                    nameof(HealthInfoFullPersonReport)),
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"),
                ToolbarItemConfiguration.Picklist(typeof(AllApplicationRoleTypesWithAdmissionsPermissionPickList), "ApplicationRoleTypeID", PrimitiveType.Guid, "By Sub-Role", 100, false, true, true, true),
                ToolbarItemConfiguration.Picklist(typeof(ApplicationRoleCodeWithAdmissionsPermissionPickList), "ApplicationRoleCode", PrimitiveType.Text, "By Role", 100, false, true, true, true),
                ToolbarItemConfiguration.LaunchSystemFilter(LabelConfiguration.TextAndIcon("Enrollment Query", "tw-icon-query"), SystemFilter.ConstructName(typeof(Person.SystemFilters).GetMethod(nameof(Person.SystemFilters.EnrollmentDeepSearch)))),
                ToolbarItemConfiguration.SystemFiltersCategorized(new Person().GetSystemClassId()),
                ToolbarItemConfiguration.Search,
            };

            // Sets the grid form's caption text; any label icon or other label settings from the
            // incoming layout are left as they were.
            layout.Label.Text = "People";

            // Looks up a help feature keyed by this view's runtime type and the "GRIDFORM"
            // context. The result is nullable, so a missing help entry yields no value.
            var HelpFeatureId = GetHelpFeatureID(GetType(), "GRIDFORM");
            // The help button is added only when a feature ID was found, so screens without help
            // content show no ViewHelp action.
            if (HelpFeatureId.HasValue)
            {
                // Passes the found ID to ViewHelp under the parameter name "FeatureID".
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(ViewHelp)).WithParameters(new ParameterDictionary("FeatureID", HelpFeatureId)));
            }


            // Added after the help button, so the Person filters come last in the top toolbar.
            layout.TopToolbar.Add(ToolbarItemConfiguration.FiltersInToolbar(typeof(Person)));

            // The first grid in the layout is the one whose double-click action and context menu
            // are changed below. Every later step dereferences it directly.
            var grid = layout.Items.GetFirstGrid();

            // With UseNiceViews on, the simplified editor becomes the primary edit path and the
            // original Edit stays available as "Advanced Edit".
            if (ClientSettingBase<bool, ClientSettings.UseNiceViews>.GetValue())
            {
                // Inserts EditNice immediately before the Edit button, so the two appear side by
                // side with the simplified editor first.
                layout.TopToolbar.InsertBefore(item => item.PropertyName == nameof(Edit), ToolbarItemConfiguration.Action(nameof(EditNice)));
                // Relabels the existing Edit toolbar button rather than removing it, keeping its
                // action but showing "Advanced Edit" with the advanced icon.
                layout.TopToolbar.ChangeBy(nameof(Edit), x => x.WithLabel(LabelConfiguration.TextAndIcon("Advanced Edit", "tw-icon-advanced")));
                // This may be overridden just below. When UseNiceViewsOnPersonGrid is false,
                // double-click goes back to Edit.
                grid.DoubleClickPropertyName = nameof(EditNice);
                // Repoints the existing context-menu Edit entry to EditNice, keeping its title and
                // icon.
                grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => { x.PropertyName = nameof(EditNice); return x; });
                // Restores the original Edit in the context menu as a second-position entry titled
                // "Advanced Edit". Without this, the repointing above would leave no context-menu
                // route to it.
                grid.ContextMenu.Insert(1, new ContextMenuConfiguration { PropertyName = nameof(Edit), Title = "Advanced Edit", IconClass = "tw-icon-advanced" });
            }

            // Runs after the UseNiceViews block, so it wins. If UseNiceViews is on and
            // UseNiceViewsOnPersonGrid is off, double-click opens Edit. If both are on, it stays
            // EditNice. If only UseNiceViewsOnPersonGrid is on, the grid's existing double-click
            // setting is left unchanged.
            if (!ClientSettingBase<bool, ClientSettings.UseNiceViewsOnPersonGrid>.GetValue())
                grid.DoubleClickPropertyName = nameof(Edit);

            // Appended last, so Quick View follows any entries the UseNiceViews block inserted.
            grid.ContextMenu.Add(new ContextMenuConfiguration { PropertyName = nameof(QuickViewLaunch), Title = "Quick View", IconClass = "tw-icon-quick-view" });



            // Replaces the bottom toolbar with a single paging control whose page size is read
            // from the RecordsPerPagePersonTable client setting at the time the form is built.
            layout.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(ClientSettingBase<int, ClientSettings.RecordsPerPagePersonTable>.GetValue()) };
            return layout;
        }

        /// <summary>
        /// Reuses the base Edit state and changes only the types it operates on.
        /// </summary>
        public override StateConfiguration Edit
        {
            get
            {
                // Takes the configuration from base.Edit and then modifies it. The changes here
                // assume that object can be altered before it is returned.
                var edit = base.Edit;
                // Assigns a new list, so any OperatingOnTypes set by the base is replaced, and
                // Picture becomes the only type listed. This sits alongside the PictureData and
                // UploadedPicture fields added to the edit form.
                edit.OperatingOnTypes = new List<Type> { typeof(Picture) };
                // Returns the modified base configuration, with every other setting unchanged.
                return edit;
            }

        }

        /// <summary>
        /// Adds student, metadata and picture fields to the edit form's data. RemoveBy runs after
        /// all the AddTo calls, so entries equal to Email are dropped even when the incoming list
        /// already contained them.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields) => DataFields.AddTo(nameof(Person.Full.StudentID))
            .AddTo(nameof(ParentSystemClassID))
            .AddTo(nameof(Person.Full.MetaDatas))
            .AddTo(nameof(Person.Full.SystemMetaDatas))
            .AddTo(nameof(Person.Full.StudentIdentification))
            .AddTo(nameof(SystemMetaDataGroupID))
            .AddTo(nameof(Person.Full.PictureData))
            .AddTo(nameof(UploadedPicture)).RemoveBy(x => x == nameof(Person.Full.Email));
    }
}
