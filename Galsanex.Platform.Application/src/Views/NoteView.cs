/*
 * Holds NoteView's computed row fields, the lead and latest-notes views, a read-only single-note
 * view, and its grid, edit and new form overrides. CreatedString, EditorViewType and
 * MapParentIDToOnEdit are computed from the current row through GetFromTransformObject, and
 * EditParentDynamic in NoteView.Grids.cs reads the last two to open the parent's own editor.
 * ForLead and ForLeadForm are built on ForParent and ForParentForm, while ViewLatest and ViewNote
 * show notes through FormConfiguration layouts that render the NoteDetail template. The ChangeFor
 * methods change a form's toolbar or sort and return the same form.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib.Security;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView : CrudViewBaseSimple<Note, Note.Full, Note.App, tw_Note, Guid>
    {
        /// <summary>
        /// Date text for templates: reads the row's Created value, converts it to the client time
        /// zone and formats it with the "g" short date and time pattern; a default DateTime gives
        /// an empty string. The empty setter ignores writes.
        /// </summary>
        [DataField]
        [NiceName("Date")]
        public string CreatedString
        {
            get
            {
                var createdValue = GetFromTransformObject<DateTime>("Created");
                createdValue = ClientSettingsHelper.NormalizeToClientTimezone(createdValue);
                if (createdValue != default(DateTime))
                    return string.Format("{0:g}", createdValue);
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Author name used by the grid, the edit form header and the NoteDetail template.
        /// </summary>
        [DataField]
        [NiceName("Author")]
        public string UserTitle { get; set; }

        /// <summary>
        /// Short text added to the grid data fields by AdjustGridDataFields and used as the tree
        /// node title.
        /// </summary>
        [DataField]
        public string AbbreviatedText { get; set; }


        /// <summary>
        /// Lead variant of ForParent: the same grid flow under FORLEAD commands, with data from
        /// Note.App.GetForLead and SecureWith set to null.
        /// </summary>
        public StateConfiguration ForLead
        {
            get
            {
                var state = RunAdjustment(ForParent);
                state.SecureWith = null;
                state.Command = "FORLEAD";
                state.LayoutCommand = "FORLEADFORM";

                state.Method = MethodConfiguration.MethodInvoke(typeof(Note.App), "GetForLead");

                return state;
            }
        }

        /// <summary>
        /// Opens the latest notes in an 800 by 600 in-place dialog, using Note.App.GetLatest by
        /// name and the LATESTLIST layout.
        /// </summary>
        public StateConfiguration ViewLatest
        {
            get
            {
                var state = new StateConfiguration();

                state.Command = "VIEWLATEST";
                state.LayoutCommand = "LATESTLIST";

                state.Method = MethodConfiguration.MethodInvoke(typeof(Note.App), "GetLatest");
                state.Label = LabelConfiguration.TextAndIcon("View Latest", "tw-icon-viewlatest");
                state.Launch = new LaunchConfiguration()
                {
                    Type = LaunchType.InPlaceDialog,
                    Size = SizeConfiguration.Box(800, 600)
                };

                return state;
            }
        }

        /// <summary>
        /// Read-only view of one selected note through Note.App.GetSingleNote and the
        /// SINGLENOTEFORM layout; a selected row is required.
        /// </summary>
        public StateConfiguration ViewNote
        {
            get
            {
                var state = new StateConfiguration();

                state.Command = "VIEWNOTE";
                state.LayoutCommand = "SINGLENOTEFORM";

                state.Method = MethodConfiguration.MethodInvoke(typeof(Note.App), "GetSingleNote");
                state.Launch = LaunchConfiguration.Window;
                state.Label = LabelConfiguration.TextAndIcon("View Note", "tw-icon-viewnote");
                state.Selection = SelectionConfiguration.RequiredAndEnableOn();

                return state;
            }
        }

        /// <summary>
        /// ForParentForm strips ParentSystemClassTitle from data fields and columns; this lead form
        /// adds it back as data and as a first column titled Tied To, 100 wide.
        /// </summary>
        public LayoutConfiguration ForLeadForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(ForParentForm);
                form.LayoutCommand = "FORLEADFORM";

                form.DataFields.Add("ParentSystemClassTitle");
                var grid = form.Items.GetFirstGrid();
                grid.ColumnSetup.InsertAt(0, GridColumnConfiguration.Simple("ParentSystemClassTitle", 100, "Tied To"));

                return form;
            }
        }

        /// <summary>
        /// A dialog list: each returned note renders through the NoteDetail template, and the Empty
        /// template shows when there are none. Close, also bound to Esc, is the only toolbar
        /// button.
        /// </summary>
        public LayoutConfiguration LatestList
        {
            get
            {
                var name = new FormConfiguration();

                name.LayoutCommand = "LATESTLIST";
                name.DataFields = new List<string>(new[] { "CreatedString", "UserTitle", "NoteText" });

                name.TopToolbar = new List<ToolbarItemConfiguration>(new[]
                                                                    {												
                                                                        ToolbarItemConfiguration.Action("Close").WithESC()
                                                                    }
                                                                    );
                name.Items = new List<LayoutFieldConfiguration>(new[] {
                                                                        (LayoutFieldConfiguration)new InlineListConfiguration()
                                                                        {
                                                                            EmptyTemplate = "Empty",
                                                                            Items = new List<LayoutFieldConfiguration>(new[]
                                                                            {
                                                                                (LayoutFieldConfiguration)FieldConfiguration.TemplateField("NoteDetail")
                                                                            })
                                                                        }
                                                                });

                return name;
            }
        }


        /// <summary>
        /// Same NoteDetail template for one note in a 500 by 400 box, with the type title among the
        /// data fields.
        /// </summary>
        public LayoutConfiguration SingleNoteForm
        {
            get
            {

                var name = new FormConfiguration();

                name.LayoutCommand = "SINGLENOTEFORM";
                name.DataFields = new List<string>(new[] { "NoteID", "NoteText", "CreatedString", "UserTitle", "NoteTypeTitle" });
                name.Size = SizeConfiguration.Box(500, 400);

                name.TopToolbar = new List<ToolbarItemConfiguration>(new[]
                                                                    {												
                                                                        ToolbarItemConfiguration.Action("Close").WithESC()
                                                                    }
                                                                    );
                name.Items = new List<LayoutFieldConfiguration>(new[] {
                                                                        (LayoutFieldConfiguration)FieldConfiguration.TemplateField("NoteDetail")
                                                                 });

                return name;
            }
        }

        /// <summary>
        /// HTML template: bold date, note type and author on the first line, then the note text
        /// below; the empty setter ignores writes.
        /// </summary>
        [TemplateField]
        public string NoteDetail
        {
            get { return @"<div style=""padding: 10px; background-color: #FFF; margin-bottom:20px; border-bottom: dashed 1px #DDD""><div style=""font-size: 1.1em""><b>{{CreatedString}}</b> {{NoteTypeTitle}} by {{UserTitle}}</div><div style=""margin-top: 5px"">{{NoteText}}</div></div>"; }
            set { }
        }

        /// <summary>
        /// Referenced by name as LatestList's EmptyTemplate.
        /// </summary>
        [TemplateField]
        public string Empty
        {
            get { return "There are no notes to show."; }
        }

        /// <summary>
        /// Keeps the base grid data fields and adds AbbreviatedText, which
        /// TreeNodeTitlePropertyName uses.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("AbbreviatedText");
        }

        /// <summary>
        /// Puts the View Latest button right before the New button.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertBefore(t => t.PropertyName == "New", ToolbarItemConfiguration.Action("ViewLatest"));

            return layout;
        }

        /// <summary>
        /// Seven data fields for a grid that OverrideGridColumns gives five columns; NoteID and
        /// Active are loaded without a column.
        /// </summary>
        public override List<string> OverrideGridDataFields
        {
            get { return new List<string>(new[] { "NoteID", "Created", "UserTitle", "NoteTypeTitle", "NoteText", "IsPrivate", "Active" }); }
        }

        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration>(new[] {
                    GridColumnConfiguration.Simple("Created", 120) ,
                    GridColumnConfiguration.Simple("NoteTypeTitle", 150),
                    GridColumnConfiguration.Simple("UserTitle", 140),
                    GridColumnConfiguration.Simple("IsPrivate", 80),
                    GridColumnConfiguration.Simple("NoteText", 400),
                });
            }
        }

        public override string GridInitialSortProperty
        {
            get
            {
                return "Created";
            }
        }

        /// <summary>
        /// The edit form header reads UserTitle and Created, so both are added to its data fields.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("UserTitle").AddTo("Created");
        }

        /// <summary>
        /// Edit layout: a header row with the author and the creation time formatted by the
        /// template date helper, the text field 300 high, the type picker, a row of flag fields,
        /// then the modifiable fieldset for NoteID.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                var items = new List<LayoutFieldConfiguration>();

                items.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(
                        new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal() {
                            FieldConfiguration.Auto("UserTitle").WithTemplate("{{UserTitle}}"),
                            FieldConfiguration.TemplateField("Note Added: <b>{{date Created \"m/d/y g:ia\"}}</b>")
                        })
                );
                items.Add(FieldConfiguration.Auto("NoteText").WithSize(SizeConfiguration.Anchor95AndHeight(300)));
                items.Add(FieldConfiguration.Auto("NoteTypeID"));
                items.Add(new Galsanex.Common.Admin.Views.Fast.Horizontal(
                    new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal()
                    {
                        FieldConfiguration.CheckBox("IsDefault"),
                        FieldConfiguration.CheckBox("IsPrivate"),
                        FieldConfiguration.Auto("Sticky"),
                        FieldConfiguration.Auto("Active")
                    }));
                items.Add(GetModifiableFieldset("NoteID"));

                return items;
            }
        }

        /// <summary>
        /// Ignores the Fields argument and returns a fixed list without parent fields;
        /// EditFormFields in NoteView.Grids.cs starts from this list too.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return new List<LayoutFieldConfiguration>() 
            { 
                FieldConfiguration.Auto("NoteText"),
                FieldConfiguration.Auto("NoteTypeID"),
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){
                        "IsDefault", "IsPrivate", "Sticky", "Active" }),
                FieldConfiguration.Auto("PrivateRoleName")
            };
        }

        /// <summary>
        /// Tree nodes are titled by AbbreviatedText, which AdjustGridDataFields adds to the grid's
        /// data.
        /// </summary>
        public override string TreeNodeTitlePropertyName
        {
            get { return "AbbreviatedText"; }
        }

        /// <summary>
        /// Removes the View Latest and new-note buttons from a note-type form's toolbar.
        /// </summary>
        public LayoutConfiguration ChangeForNoteTypeForm(LayoutConfiguration form)
        {
            form.TopToolbar.RemoveBy("ViewLatest");
            form.TopToolbar.RemoveBy("NewForNoteType");

            return form;
        }

        /// <summary>
        /// Drops EditForParent from the toolbar, passes the list through Cleanup, and sorts newest
        /// first by Created.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("EditForParent");
            layout.TopToolbar = layout.TopToolbar.Cleanup();

            layout.InitialSort = new SortBy { PropertyName = "Created", Direction = SortDirection.Descending };

            return layout;
        }

        // for note find/create
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Parent class title; ForLeadForm puts it back as the column Tied To.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; } 

        #region logic for ParentFinder

        /// <summary>
        /// Editor view type for the row's parent class, from TraitHelper; the class ID is read as
        /// nullable and passed on even when missing. EditParentDynamic opens this view.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set
            {

            }
        }

        /// <summary>
        /// Fixed command that EditParentDynamic sends to the parent's editor; the property is
        /// read-only.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Name of the parent type's first primary key. EditParentDynamic sends the row's ParentID
        /// under this name. The getter returns null when the class ID is missing, when no type is
        /// found, when the type is not an IGalsanexLinqObject, or when the type has no keys.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            // Creates an instance of the parent type with Activator only to read its
            // PrimaryKeyNames, so the type needs a public parameterless constructor or
            // CreateInstance throws. For keys ["OrderID", "LineNo"] it returns "OrderID".
            get
            {
                var systemClassID = GetFromTransformObject<int?>("ParentSystemClassID");

                if (systemClassID.HasValue)
                {
                    var type = Galsanex.Platform.Application.SystemClass.App.GetType(systemClassID.Value);
                    
                    if (type != null)
                    {
                        var created = Activator.CreateInstance(type);
                        var ltoCreated = created as IGalsanexLinqObject;
                        if (ltoCreated != null)
                        {
                            var primaryKeys = ltoCreated.PrimaryKeyNames;
                            if(primaryKeys.Length > 0)
                                return primaryKeys[0]; // return first primary key
                        }
                    }
                }

                return null;
                
            }
            // Writes are ignored; the value is always computed from the row.
            set
            {

            }
        }

        #endregion
    }
}
