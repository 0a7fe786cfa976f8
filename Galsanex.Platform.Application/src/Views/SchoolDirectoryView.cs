/*
 * Defines the portal's school directory screens. A flat, searchable grid lists people, and nested
 * lists show programs, then their students, then each student's guardians. Each state
 * configuration pairs a server method on SchoolDirectory.App with a LayoutCommand, and the layout
 * property carrying the same LayoutCommand renders its rows. The GuardianList, TeacherList and
 * ByParentProgramList states copy a base state and swap in a lambda that runs the search and
 * stamps portal settings onto every returned student. One class describes both row shapes: the
 * person fields feed the main grid, and ProgramID, Title, Order and Students feed the program
 * lists.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Rows bound to this view take one of two shapes. Person rows use PersonID, Name and the
    /// Default*Title fields in MainForm. Program rows use ProgramID, Title, Order and Students in
    /// ListForm and ListByParentProgramForm. Every property listed in a form's DataFields must
    /// exist here under exactly that name, because the forms refer to them only by string.
    /// </summary>
    public class SchoolDirectoryView : ViewConfiguration
    {
        public static class View
        {
            /// <summary>
            /// These command names are the same strings that GuardianList, TeacherList and
            /// ByParentProgramList assign to their state Command. Callers can use these constants
            /// instead of repeating the literals, so a change to one side must be made on the
            /// other.
            /// </summary>
            public static class ViewCommand
            {
                public const string GuardianList = "GuardianList", TeacherList = "TeacherList", ByParentProgramList = "ByParentProgramList";
            }
        }

        /// <summary>
        /// Per-row view name read by the Dynamic link through GetViewNameFromPropertyName. It is
        /// listed in MainForm's DataFields so that each person row carries it.
        /// </summary>
        [DataField]
        public string ViewNameForAction { get; set; }
        
        /// <summary>
        /// Per-row command read by the Dynamic link through GetCommandFromPropertyName. It is
        /// paired with ViewNameForAction to decide where the link opens.
        /// </summary>
        [DataField]
        public string CommandForAction { get; set; }
        
        /// <summary>
        /// Text substituted into the Dynamic link's "{{QuickViewType}}" label, so the label can
        /// differ from row to row.
        /// </summary>
        [DataField]
        public string QuickViewType { get; set; }

        /// <summary>
        /// On program rows this identifies the program and is listed in the list forms' DataFields.
        /// The toolbar picklists use the same name, "ProgramID", as the parameter the list lambdas
        /// read.
        /// </summary>
        [DataField]
        public Guid ProgramID { get; set; }

        /// <summary>
        /// Program heading shown through the "{{Title}}" label of each collapsed program box in the
        /// list forms.
        /// </summary>
        [DataField]
        [Searchable]
        public string Title { get; set; }

        /// <summary>
        /// Sort key for program rows. ListForm and ListByParentProgramForm both set InitialSort on
        /// "Order".
        /// </summary>
        [DataField]
        public int Order { get; set; }

        /// <summary>
        /// Students of a program row, bound by PropertyName "Students" in the list forms. The
        /// GuardianList, TeacherList and ByParentProgramList lambdas walk this list to set
        /// per-student portal values.
        /// </summary>
        [DataField]
        public List<SchoolDirectory.App.Student> Students { get; set; }

        /// <summary>
        /// Person key on main-grid rows. It is nullable, so a row may carry no person.
        /// </summary>
        [DataField]
        public Guid? PersonID { get; set; }

            /// <summary>
            /// Display name in the main grid. MainForm also uses it as the InitialSort property.
            /// </summary>
            [DataField]
            [Searchable]
            [Sortable]
            [NiceName("Name")]
            public string Name { get; set; }

            /// <summary>
            /// Searchable but not shown as a grid column. It is included in MainForm's DataFields
            /// so search can match on it.
            /// </summary>
            [DataField]
            [Searchable]
            public string SearchName { get; set; }

            /// <summary>
            /// Text listing the person's roles, shown under the header "Roles".
            /// </summary>
            [DataField]
            [NiceName("Roles")]
            public string ApplicationRolesDescription { get; set; }

            [DataField]
            [Searchable]
            [Sortable]
            [NiceName("Address")]
            public string DefaultAddressTitle { get; set; }

            [DataField]
            [Searchable]
            [Sortable]
            [NiceName("Email Address")]
            public string DefaultEmailAddressTitle { get; set; }

            [DataField]
            [Searchable]
            [Sortable]
            [NiceName("Phone Number")]
            public string DefaultPhoneNumberTitle { get; set; }

            /// <summary>
            /// Marked as a data field but not named in any form's DataFields or template.
            /// </summary>
            [DataField]
            public string SnippetHtml { get; set; }
            
            /// <summary>
            /// Entry state. It calls SchoolDirectory.App's "Search" by name and renders with the
            /// layout whose LayoutCommand is "MAINFORM" (MainForm). The method name is a plain
            /// string, so renaming that method requires changing this string too. Each get builds a
            /// new instance.
            /// </summary>
            public StateConfiguration Main
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "MAIN",
                        LayoutCommand = "MAINFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(SchoolDirectory.App), "Search"),
                        Mask = "Loading School Directory...",
                        Launch = LaunchConfiguration.Inline
                    };
                }
            }

            /// <summary>
            /// Base state for the student lists. It calls "SearchList" and renders with ListForm
            /// through "LISTFORM". Because each get returns a new object, GuardianList and
            /// TeacherList can change their copy without affecting this one.
            /// </summary>
            public StateConfiguration List
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "LIST",
                        LayoutCommand = "LISTFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(SchoolDirectory.App), "SearchList"),
                        Mask = "Building Student List...",
                        Launch = LaunchConfiguration.Inline
                    };
                }
            }

            /// <summary>
            /// Base state for lists grouped by parent program. It calls "SearchListByParentProgram"
            /// and renders with ListByParentProgramForm through "LISTBYPARENTPROGRAMFORM".
            /// </summary>
            public StateConfiguration ListByParentProgram
            {
                get
                {
                    return new StateConfiguration
                    {
                        Command = "LISTBYPARENTPROGRAM",
                        LayoutCommand = "LISTBYPARENTPROGRAMFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(SchoolDirectory.App), "SearchListByParentProgram"),
                        Mask = "Building Student List...",
                        Launch = LaunchConfiguration.Inline
                    };
                }
            }

            /// <summary>
            /// The guardian variant of List. It keeps LISTFORM, the mask and inline launch, and
            /// replaces only the command and the method.
            /// </summary>
            public StateConfiguration GuardianList
            {
                get
                {
                    // Reading List gives a new StateConfiguration, so the changes below stay
                    // within this state.
                    var state = List;
                    state.Command = "GuardianList";
                    // The lambda receives the request parameters p and does the same search as the
                    // named "SearchList" method, then adjusts the results before returning them.
                    state.Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Arguments in order: the grid's query modifiers, the ProgramID chosen in
                        // the picklist, and the ApplicationRoleCode, which falls back to null when
                        // absent. No other parameters are read here.
                        var guardianPrograms = SchoolDirectory.App.SearchList(
                            p.GetQueryModifiers(),
                            p.GetValueOr<Guid?>("ProgramID"),
                            p.GetValueOr<string>("ApplicationRoleCode", null));

                        // Every student in every returned program gets the guardian-facing custom
                        // form group from client settings. The setting is read again for each
                        // student. An empty result passes through unchanged.
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.MetaDataGroupID = ClientSettings.StudentCustomFormShownToGuardians.GetValue()));
                        // Every student is marked public.
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.IsPublic = true));
                        // Every student's ViewName is set to the full name of GuardianPortalView,
                        // so student views opened from this list go to the guardian portal.
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.ViewName = typeof(GuardianPortalView).GetFullName()));
                        
                        return guardianPrograms;
                    });
                    return state;
                }
            }

            /// <summary>
            /// The teacher variant of List. It has the same structure as GuardianList but stamps
            /// teacher settings and TeacherPortalView.
            /// </summary>
            public StateConfiguration TeacherList
            {
                get
                {
                    // The copy is independent of List and of GuardianList because the List getter
                    // builds a new object on each read.
                    var state = List;
                    state.Command = "TeacherList";
                    state.Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Same parameters as in GuardianList: query modifiers, ProgramID, and
                        // ApplicationRoleCode (null when absent).
                        var teacherPrograms = SchoolDirectory.App.SearchList(
                            p.GetQueryModifiers(),
                            p.GetValueOr<Guid?>("ProgramID"),
                            p.GetValueOr<string>("ApplicationRoleCode", null));

                        // Every student gets the teacher-facing custom form group from client
                        // settings, read again for each student.
                        teacherPrograms.ForEach(x => x.Students.ForEach(y => y.MetaDataGroupID = ClientSettings.StudentCustomFormShownToTeachers.GetValue()));
                        teacherPrograms.ForEach(x => x.Students.ForEach(y => y.IsPublic = true));
                        teacherPrograms.ForEach(x => x.Students.ForEach(y => y.ViewName = typeof(TeacherPortalView).GetFullName()));

                        return teacherPrograms;
                    });
                    return state;
                }
            }



            /// <summary>
            /// The variant of ListByParentProgram. It keeps "LISTBYPARENTPROGRAMFORM", so results
            /// render in ListByParentProgramForm.
            /// </summary>
            public StateConfiguration ByParentProgramList
            {
                get
                {
                    // Starts from a new ListByParentProgram instance, not from List, which sets
                    // the layout and mask for this variant.
                    var state = ListByParentProgram;
                    state.Command = "ByParentProgramList";
                    state.Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Calls the parent-program search directly with query modifiers, ProgramID
                        // and ApplicationRoleCode (null when absent). The local name
                        // guardianPrograms does not select any guardian settings.
                        var guardianPrograms = SchoolDirectory.App.SearchListByParentProgram(
                            p.GetQueryModifiers(),
                            p.GetValueOr<Guid?>("ProgramID"),
                            p.GetValueOr<string>("ApplicationRoleCode", null));

                        // As written, this uses the teacher-facing custom form group, and the
                        // lines below set TeacherPortalView as each student's view. It matches
                        // TeacherList, not GuardianList.
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.MetaDataGroupID = ClientSettings.StudentCustomFormShownToTeachers.GetValue()));
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.IsPublic = true));
                        guardianPrograms.ForEach(x => x.Students.ForEach(y => y.ViewName = typeof(TeacherPortalView).GetFullName()));

                        return guardianPrograms;
                    });
                    return state;
                }
            }

            /// <summary>
            /// A link whose target view and command come from each row's ViewNameForAction and
            /// CommandForAction instead of fixed values. Its label comes from QuickViewType. A row
            /// must be selected for it to be enabled.
            /// </summary>
            public ViewLinkConfiguration Dynamic
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        GetViewNameFromPropertyName = "ViewNameForAction",
                        GetCommandFromPropertyName = "CommandForAction",
                        Label = LabelConfiguration.TextOnly("{{QuickViewType}}"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn()
                    };
                }
            }

            /// <summary>
            /// Opens PersonView in a window with command "QUICKVIEWPUBLICFORPORTAL". MainForm's
            /// grid refers to it by the name "QuickView" as its first column and as its
            /// double-click action. In the list forms it is the per-guardian button.
            /// </summary>
            public ViewLinkConfiguration QuickView
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(PersonView),
                        Command = "QUICKVIEWPUBLICFORPORTAL",
                        Launch = LaunchConfiguration.Window,
                        Label = LabelConfiguration.TextOnly("View"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn()
                    };
                }
            }

            /// <summary>
            /// Opens PersonView in a window with command "QuickViewWithMetaData". The list forms
            /// use it as the per-student "View" button, on rows where MetaDataGroupID has been set
            /// by the list lambdas.
            /// </summary>
            public ViewLinkConfiguration QuickViewPlus
            {
                get
                {
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(PersonView),
                        Command = "QuickViewWithMetaData",
                        Launch = LaunchConfiguration.Window,
                        Label = LabelConfiguration.TextOnly(@"<div class=""btn btn-app btn-xs   btn-warning tw-icon-quick-view mediumtext"">Quick View</div>"),
                        Selection = SelectionConfiguration.RequiredAndEnableOn()
                    };
                }
            }

            /// <summary>
            /// Person grid rendered for Main (LayoutCommand "MAINFORM"). Each get builds a fresh
            /// FormConfiguration and may prepend an HTML snippet.
            /// </summary>
            public LayoutConfiguration MainForm
            {
                get
                {
                    // The toolbar offers search plus three picklists. Their names (ProgramID,
                    // ProgramGroupID, ApplicationRoleCode) are the parameter names the server
                    // method receives. Page size comes from client settings each time the form is
                    // built.
                    var result = new FormConfiguration()
                    {
                        LayoutCommand = "MAINFORM",
                        Label = LabelConfiguration.TextOnly("School Directory"),
                        ForceTitleWhenInTabs = true,
                        EmptyDatasetText = "No directory information to display.",
                        DataFields = new List<string> { 
                            "PersonID",
                            "Name",
                            "SearchName", 
                            "ApplicationRolesDescription",
                            "DefaultEmailAddressTitle",
                            "DefaultAddressTitle",
                            "DefaultPhoneNumberTitle",
                            "ViewNameForAction", 
                            "CommandForAction"
                        },
                        Size = SizeConfiguration.HeightValue(900),
                        InitialSort = new SortBy() { PropertyName = "Name" },
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Search,
                            ToolbarItemConfiguration.Picklist( typeof(ProgramHasParentPickList), "ProgramID", PrimitiveType.String, "By Program", 300, true, true, true, true),
                            ToolbarItemConfiguration.Picklist( typeof(ProgramGroup.ProgramGroupPickList), "ProgramGroupID", PrimitiveType.String, "By Program Group", 300, true, true, true, true),
                            ToolbarItemConfiguration.Picklist(typeof(SchoolDirectoryApplicationRoleCodesPickList), "ApplicationRoleCode", PrimitiveType.String, "By Role", 300, true, true, true, true)
                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                // Column names must match DataFields entries or link property
                                // names. "QuickView" is the link defined above and is given an
                                // empty header.
                                HideCheckmarks = true,
                                DoubleClickPropertyName = "QuickView",
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("QuickView", 300, ""),
                                    GridColumnConfiguration.Simple("Name", 300),  
                                    GridColumnConfiguration.Simple("ApplicationRolesDescription", 300),
                                    GridColumnConfiguration.Simple("DefaultEmailAddressTitle", 300),
                                    GridColumnConfiguration.Simple("DefaultAddressTitle", 300),  
                                    GridColumnConfiguration.Simple("DefaultPhoneNumberTitle", 300) 
                                }
                            }
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>
                        {
                            PagingConfiguration.OnWithPageSize(ClientSettings.RecordsPerPagePortalSchoolDirectory.GetValue())
                        }
                    };

                    // Optional content from the "portal.studentdirectory" snippet. A null or empty
                    // result leaves the form unchanged.
                    var html = Snippet.App.GetHtml("portal.studentdirectory");
                    // When present, the snippet is inserted at index 0, so it appears above the
                    // grid.
                    if (!string.IsNullOrEmpty(html))
                        result.Items.InsertAt(0, FieldConfiguration.TemplateField(html));


                    return result;

                }
            }


            /// <summary>
            /// Program, student and guardian view rendered for List, GuardianList and TeacherList
            /// (LayoutCommand "LISTFORM"). It has three nested inline lists: programs, then the
            /// Students of each program, then the Guardians of each student.
            /// </summary>
            public LayoutConfiguration ListForm
            {
                get
                {
                    // Only the program picklist appears here, not the program group or role
                    // filters. The role code read by the list lambdas therefore comes from the
                    // parameters alone.
                    var result = new FormConfiguration()
                    {
                        LayoutCommand = "LISTFORM",
                        Label = LabelConfiguration.TextOnly("Student List"),
                        ForceTitleWhenInTabs = true,
                        Size = SizeConfiguration.HeightValue(900),
                        DataFields = new List<string> { 
                            "ProgramID",
                            "Title", 
                            "Order",  
                            "Students", 
                            "MetaDataGroupID"
                        },
                        InitialSort = new SortBy() { PropertyName = "Order" },
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Search,
                            ToolbarItemConfiguration.Picklist( typeof(ProgramHasParentPickList), "ProgramID", PrimitiveType.String, "By Program", 300, true, true, true, true)
                        },
                        EmptyDatasetText = "No results to display.",
                        Items = new List<LayoutFieldConfiguration>()
                        {

                            new InlineListConfiguration
                            {
                                // Outer list with one entry per program row. Default styles are
                                // turned off and the CSS class supplies the look.
                                DontAttachDefaultStyles =  true,
                                CssClass = "tw-school-directory-view-program-list",
                                Items = new List<LayoutFieldConfiguration>()
                                {

                                   new BoxFormConfiguration
                                   {
                                       // Each program starts collapsed, with its Title as the
                                       // heading, so the student list shows only after the user
                                       // expands it.
                                       Collapsed = true,
                                       Label = LabelConfiguration.TextOnly("{{Title}}"),
                                       Items = new List<LayoutFieldConfiguration>()
                                       {
                                           new InlineListConfiguration
                                           {
                                               // Binds to the program row's Students. Field names
                                               // inside this list, such as Firstname, Lastname and
                                               // Guardians, come from the student objects.
                                               DontAttachDefaultStyles =  true,
                                               PropertyName = "Students",
                                               CssClass = "tw-school-directory-view-student-list",
                                               Items = new List<LayoutFieldConfiguration>()
                                               {
                                                    new Fast.Horizontal()
                                                    {
                                                        // Student button bound to the QuickViewPlus link.
                                                        // Its flex of 1 beside the student box's 11 keeps
                                                        // the button narrow. A selection is required.
                                                        FieldConfiguration.Button("QuickViewPlus").Flex(1)
                                                            .WithSelection(SelectionConfiguration.IsRequired())
                                                            .WithLabel(LabelConfiguration.TextOnly("View"))
                                                            .WithCssClass("tw-program tw-nice-button btn btn-warning tw-btn-edit tw-icon-edit btn-mini"),
                                                        new BoxFormConfiguration()
                                                        {
                                                            Size = SizeConfiguration.FlexValue(11),
                                                            Collapsed = true,
                                                            Label = LabelConfiguration.TextOnly("{{Firstname}} {{Lastname}}"),
                                                            Items = new List<LayoutFieldConfiguration>()
                                                            {
                                                                new InlineListConfiguration()
                                                                {
                                                                    // Third level: each student's Guardians, each shown
                                                                    // with a QuickView button, the name, and contact
                                                                    // lines.
                                                                    PropertyName = "Guardians",
                                                                    DontAttachDefaultStyles =  true,
                                                                    CssClass = "tw-school-directory-view-guardian-list",
                                                                    Items = new List<LayoutFieldConfiguration>()
                                                                    {
                                                                        new Fast.Horizontal()
                                                                        {
                                                                            // The contact template prints address, email and
                                                                            // phone only when each is not empty. Each printed
                                                                            // value ends with a line break, so blank fields
                                                                            // leave no empty lines.
                                                                            FieldConfiguration.Button("QuickView").Flex(2)
                                                                                .WithSelection(SelectionConfiguration.IsRequired())
                                                                                .WithCssClass("tw-nice-button tw-program btn btn-primary tw-btn-edit tw-icon-edit btn-mini"),
                                                                            FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}}").Flex(4),
                                                                            FieldConfiguration.TemplateField("{{#notEmpty DefaultAddressTitle}}{{DefaultAddressTitle}}<br/>{{/notEmpty}}{{#notEmpty DefaultEmailAddressTitle}}{{DefaultEmailAddressTitle}}<br/>{{/notEmpty}}{{#notEmpty DefaultPhoneNumberTitle}}{{DefaultPhoneNumberTitle}}<br/>{{/notEmpty}}").Flex(6)
                                                                       },
                                                                       FieldConfiguration.TemplateField(@"<div style=""height:3px;border-bottom:solid 1px #CCC"">&nbsp;</div>")
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                               }
                                           }
                                        }
                                    }
                                }
                           }
                        }
                    };

                     // Same optional snippet insertion as MainForm, with the key
                     // "portal.studentlist".
                     var html = Snippet.App.GetHtml("portal.studentlist");
                    if (!string.IsNullOrEmpty(html))
                        result.Items.InsertAt(0, FieldConfiguration.TemplateField(html));

                    return result;
                }
            }

            /// <summary>
            /// Layout for ListByParentProgram and ByParentProgramList. It has the same nested
            /// program, student and guardian structure as ListForm, with its own LayoutCommand,
            /// heading and snippet key, so changes to one layout are not reflected in the other.
            /// </summary>
            public LayoutConfiguration ListByParentProgramForm
            {
                get
                {
                    // The LayoutCommand "LISTBYPARENTPROGRAMFORM" must equal the
                    // ListByParentProgram state's value, or this form is never chosen.
                    var result = new FormConfiguration()
                    {
                        LayoutCommand = "LISTBYPARENTPROGRAMFORM",
                        Label = LabelConfiguration.TextOnly("Student List By Group"),
                        ForceTitleWhenInTabs = true,
                        Size = SizeConfiguration.HeightValue(900),
                        DataFields = new List<string> { 
                            "ProgramID",
                            "Title", 
                            "Order",  
                            "Students", 
                            "MetaDataGroupID"
                        },
                        InitialSort = new SortBy() { PropertyName = "Order" },
                        TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Search,
                            ToolbarItemConfiguration.Picklist( typeof(ProgramHasParentPickList), "ProgramID", PrimitiveType.String, "By Program", 300, true, true, true, true)
                        },
                        EmptyDatasetText = "No results to display.",
                        Items = new List<LayoutFieldConfiguration>()
                        {

                            new InlineListConfiguration
                            {
                                DontAttachDefaultStyles =  true,
                                CssClass = "tw-school-directory-view-program-list",
                                Items = new List<LayoutFieldConfiguration>()
                                {

                                   new BoxFormConfiguration
                                   {
                                       Collapsed = true,
                                       Label = LabelConfiguration.TextOnly("{{Title}}"),
                                       Items = new List<LayoutFieldConfiguration>()
                                       {
                                           new InlineListConfiguration
                                           {
                                               DontAttachDefaultStyles =  true,
                                               PropertyName = "Students",
                                               CssClass = "tw-school-directory-view-student-list",
                                               Items = new List<LayoutFieldConfiguration>()
                                               {
                                                    new Fast.Horizontal()
                                                    {
                                                        FieldConfiguration.Button("QuickViewPlus").Flex(1)
                                                            .WithSelection(SelectionConfiguration.IsRequired())
                                                            .WithLabel(LabelConfiguration.TextOnly("View"))
                                                            .WithCssClass("tw-program tw-nice-button btn btn-warning tw-btn-edit tw-icon-edit btn-mini"),
                                                        new BoxFormConfiguration()
                                                        {
                                                            Size = SizeConfiguration.FlexValue(11),
                                                            Collapsed = true,
                                                            Label = LabelConfiguration.TextOnly("{{Firstname}} {{Lastname}}"),
                                                            Items = new List<LayoutFieldConfiguration>()
                                                            {
                                                                new InlineListConfiguration()
                                                                {
                                                                    PropertyName = "Guardians",
                                                                    DontAttachDefaultStyles =  true,
                                                                    CssClass = "tw-school-directory-view-guardian-list",
                                                                    Items = new List<LayoutFieldConfiguration>()
                                                                    {
                                                                        new Fast.Horizontal()
                                                                        {
                                                                            FieldConfiguration.Button("QuickView").Flex(2)
                                                                                .WithSelection(SelectionConfiguration.IsRequired())
                                                                                .WithCssClass("tw-nice-button tw-program btn btn-primary tw-btn-edit tw-icon-edit btn-mini"),
                                                                            FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}}").Flex(4),
                                                                            FieldConfiguration.TemplateField("{{#notEmpty DefaultAddressTitle}}{{DefaultAddressTitle}}<br/>{{/notEmpty}}{{#notEmpty DefaultEmailAddressTitle}}{{DefaultEmailAddressTitle}}<br/>{{/notEmpty}}{{#notEmpty DefaultPhoneNumberTitle}}{{DefaultPhoneNumberTitle}}<br/>{{/notEmpty}}").Flex(6)
                                                                       },
                                                                       FieldConfiguration.TemplateField(@"<div style=""height:3px;border-bottom:solid 1px #CCC"">&nbsp;</div>")
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                               }
                                           }
                                        }
                                    }
                                }
                           }
                        }
                    };

                    // Prepends the "portal.studentlistbyparentprogram" snippet when it returns
                    // non-empty HTML.
                    var html = Snippet.App.GetHtml("portal.studentlistbyparentprogram");
                    if (!string.IsNullOrEmpty(html))
                        result.Items.InsertAt(0, FieldConfiguration.TemplateField(html));

                    return result;
                }
            }
    }

}
