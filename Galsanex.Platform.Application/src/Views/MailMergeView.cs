/*
 * Adds a mail merge wizard and text-editing screens to the same view class, together with
 * transient data fields that carry wizard state between forms. Start checks the MailMergeBaseID
 * parameter and looks up that base's datasource. It returns one parameter set holding the incoming
 * values, a copy of them under FullParameters, and a marker list built from the datasource
 * columns. StartForm shows a picker of saved mail merges above a WRAP subview, which reloads its
 * page whenever ExistingMailMergeID changes. The overrides add a Copy toolbar button and reshape
 * the edit form so Text sits in a collapsible fieldset behind an Edit Text button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application.Views
{
    public partial class MailMergeView : CrudViewBaseSimple<MailMerge,
        MailMerge.Full, MailMerge.App, tw_MailMerge, Guid>
    {
        #region ForLoggedIn
        /// <summary>
        /// The picklist is MailMergePerUserAndMailMergeBasePickList; changing this value makes the
        /// StartForm subview reload.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(MailMergePerUserAndMailMergeBasePickList),
           Mode = PicklistMode.Picklist)]
        [NiceName("Load saved Mail Merge Template")]
        public Guid? ExistingMailMergeID { get; set; }

        /// <summary>
        /// These wizard fields are bound through DataField only and are listed in the DataFields of
        /// StartForm and WrapForm.
        /// </summary>
        [DataField]
        public object[] MailMerge { get; set; }

        [DataField]
        public string DownloadFilenameTemplate { get; set; }


        [DataField]
        public string PropertyNameOfViewLinkForBulkActionSelections { get; set; }


        [DataField]
        public string PropertyNameOfTargetPrimaryKeyForBulkACtions { get; set; }

        [DataField]
        public ParameterDictionary FullParameters { get; set; }

        [DataField]
        public List<ParameterDictionary> Markers { get; set; }

        /// <summary>
        /// This value is always computed from the bound MailMergeBaseID, and the empty setter drops
        /// any value assigned to it.
        /// </summary>
        [DataField]
        [NiceName("Mail Merge For")]
        public string MailMergeBaseTitle
        {
            get
            {
                // we need this since we can include edit subviews for dependent data sources
                var mailMergeBaseID = GetFromTransformObject<string>("MailMergeBaseID");
                // A missing or empty ID gives null; a non-empty value must parse as a Guid, or the
                // Guid constructor throws.
                if (!string.IsNullOrEmpty(mailMergeBaseID))
                {
                    var id = new Guid(mailMergeBaseID);
                    var mailMerge = MailMergeBase.GetByMailMergeBaseID(id);
                    if (mailMerge != null)
                        return mailMerge.Title;
                }

                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// Lists mail merges through MailMerge.App.ForLoggedIn, using the grid layout that
        /// ForLoggedInForm produces.
        /// </summary>
        public StateConfiguration ForLoggedIn
        {
            get
            {
                var result = RunAdjustment(Grid);
                result.Command = "FORLOGGEDIN";
                result.LayoutCommand = result.Command + "FORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(MailMerge.App), "ForLoggedIn");
                return result;
            }
        }

        public StateConfiguration Start
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "START";
                result.LayoutCommand = result.Command + "FORM";
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The parameter is read as a nullable Guid, defaulting to null, so a missing
                    // value throws with a clear message and the lookup below is never reached.
                    var mailMergeBaseID = p.GetValueOr<Guid?>("MailMergeBaseID", null);
                    if (mailMergeBaseID == null)
                        throw new Exception("A MailMergeBaseID was not provided!");

                    // totalSet gets every incoming entry at its top level, plus the whole incoming
                    // dictionary under FullParameters, so StartForm can bind both.
                    var totalSet = new ParameterDictionary();
                    totalSet.ApplyDictionary(p);
                    totalSet["FullParameters"] = p;

                    var mailMerge = MailMergeBase.GetByMailMergeBaseID(mailMergeBaseID.Value);
                    var ds = Datasources.DatasourceHelper.GetDatasource(mailMerge.Datasource.DatasourceID());
                    var columns = Datasources.DatasourceHelper.GetColumnsFor(ds);

                    // Each datasource column becomes a pair of its readable name and a
                    // placeholder; a column named Amount gets Item2 "{{Amount}}".
                    var defaultMarkerList =
                        columns.Select(x =>
                            new { Item1 = $"{x.Name.GetNicePropertyName()}", Item2 = "{{" + x.Name + "}}" }).
                            ToList();

                    totalSet["Markers"] = defaultMarkerList;

                    // The wizard form is bound to the single row in this list.
                    return new List<object>() { totalSet };
                });
                return result;
            }
        }
        #endregion

        #region EditText

        public StateConfiguration EditText
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "EDITTEXT";
                result.LayoutCommand = result.Command + "FORM";
                // A row must be selected, and the first row is picked automatically; the
                // parameters are passed through unchanged as the form's only row.
                result.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                result.Label = LabelConfiguration.TextAndIcon("Edit Text", "tw-icon-edit");
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return new List<object>() { p };
                });
                return result;
            }
        }

        #endregion

        #region Wrap

        public StateConfiguration Wrap
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "WRAP";
                result.LayoutCommand = result.Command + "FORM";
                // Passes the incoming parameters straight back as the one row, so WrapForm gets
                // MailMergeBaseID and ExistingMailMergeID for its frame address.
                result.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return new List<object>() { p };
                });
                return result;
            }
        }

        #endregion

        #region Copy

        public ActionConfiguration Copy
        {
            get
            {
                var result = new ActionConfiguration();
                result.Command = "COPY";
                result.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");
                // A selection is required, and MailMerge.App.Copy does the work; CausesDataChange
                // tells the view its data has changed.
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                result.Method = MethodConfiguration.MethodInvoke(typeof(MailMerge.App), "Copy");
                result.CausesDataChange = true;
                result.OperatingOnTypes = new List<Type> { typeof(MailMerge) };
                return result;
            }
        }
        #endregion

        #region Layouts

        #region ForLoggedIn
        public LayoutConfiguration ForLoggedInForm
        {
            get
            {
                // Derived from the standard grid form, so the Copy button added by AdjustGridForm
                // is included, but New is removed.
                var result = RunAdjustment(GridForm);
                result.LayoutCommand = "FORLOGGEDINFORM";
                result.TopToolbar.RemoveBy("New");
                // MailMergeBaseTitle is added to the data fields so the swapped-in column has a
                // value to display.
                result.DataFields.Add(nameof(MailMergeBaseTitle));
                var grid = result.Items.GetFirstGrid();

                // The raw base ID column is replaced by the base title, and the long text columns
                // are removed.
                grid.ColumnSetup.ReplaceBy(x => x.PropertyName == nameof(MailMergeBaseID),
                    GridColumnConfiguration.Simple(nameof(MailMergeBaseTitle), width: 200));
                grid.ColumnSetup.RemoveBy(nameof(FilenameTemplate));
                grid.ColumnSetup.RemoveBy(nameof(DocType));
                grid.ColumnSetup.RemoveBy(nameof(Text));

                return result;
            }
        }

        public LayoutConfiguration StartForm
        {
            get
            {
                var result = new FormConfiguration()
                {
                    LayoutCommand = "STARTFORM",
                    DataFields = new List<string>()
                    {
                        nameof(MailMergeBaseID),
                        nameof(ExistingMailMergeID),
                        nameof(DownloadFilenameTemplate),
                        nameof(PropertyNameOfViewLinkForBulkActionSelections),
                        nameof(PropertyNameOfTargetPrimaryKeyForBulkACtions),
                        nameof(Text),
                        nameof(MailMerge),
                        nameof(FullParameters),
                        nameof(Markers)
                    },
                    IgnoreDirty = true,
                    Label = LabelConfiguration.TextOnly("Mail Merge Wizard"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(ExistingMailMergeID)),
                        SubviewConfiguration.Simple("null", typeof(MailMergeView), "WRAP")
                        .WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            PropertyName = nameof(ExistingMailMergeID),
                            Type = DataAwareChangeTypeEnum.Parent_PropertyChanged
                        })
                    }
                };

                // A help button is added only when a feature ID is registered for the STARTFORM
                // layout, and it goes before Close.
                var newTicket = Feature.App.GetFeatureIDForViewLayout(typeof(MailMergeView), "STARTFORM");
                if (newTicket != null)
                    result.TopToolbar.InsertBefore(x => x.PropertyName == "Close",
                        ToolbarItemConfiguration.Action("ViewHelp").
                        WithParameters(new ParameterDictionary("FeatureID", newTicket)));
                return result;
            }
        }
        #endregion

        #region Subviews
        public LayoutConfiguration EditTextForm
        {
            get
            {
                var result = new FormConfiguration()
                {
                    LayoutCommand = "EDITTEXTFORM",
                    DataFields = new List<string>()
                    {
                        nameof(MailMergeID)
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                          ToolbarItemConfiguration.Action("Close")
                    },
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        { FieldConfiguration.TemplateField("<div>Please be sure to click 'Save Text' before clicking Back!!</div>") },
                        IFrameConfiguration.Simple("/admin/rtf/edit/Default.aspx?id={{MailMergeID}}").
                        WithTickets().
                        WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://s3.amazonaws.com/galsanex/themes/images/loading.gif\"/>")
                    }
                };
                return result;
            }
        }

        public LayoutConfiguration WrapForm
        {
            get
            {
                var result = new FormConfiguration()
                {
                    LayoutCommand = "WRAPFORM",
                    DataFields = new List<string>()
                    {
                        nameof(MailMergeBaseID),
                        nameof(ExistingMailMergeID),
                        nameof(DownloadFilenameTemplate),
                        nameof(PropertyNameOfViewLinkForBulkActionSelections),
                        nameof(PropertyNameOfTargetPrimaryKeyForBulkACtions),
                        nameof(Text),
                        nameof(MailMerge)
                    },
                    CssClass = "tw-mail-merge-iframe-wrapper",
                    IgnoreDirty = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        IFrameConfiguration.Simple("/admin/rtf/Default.aspx?id={{MailMergeBaseID}}&existing={{ExistingMailMergeID}}").
                        WithTickets().
                        WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://s3.amazonaws.com/galsanex/themes/images/loading.gif\"/>")
                    }
                };

                // Looks up the same STARTFORM feature ID that StartForm uses.
                var newTicket = Feature.App.GetFeatureIDForViewLayout(typeof(MailMergeView), "STARTFORM");
                if (newTicket != null)
                    result.TopToolbar.InsertBefore(x => x.PropertyName == "Close",
                        ToolbarItemConfiguration.Action("ViewHelp").
                        WithParameters(new ParameterDictionary("FeatureID", newTicket)));

                return result;
            }

        }
        #endregion

        #endregion

        /// <summary>
        /// Called on the standard grid form; the toolbar's Copy item is linked by name to the Copy
        /// action.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Copy"));
            return layout;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // add this so that we can override the bound fields
            layout.DataFields.Add(nameof(MailMergeBaseTitle));

            // alter the MailMergeID - make it textonly
            layout.Items.ChangeBy(nameof(MailMergeBaseID),
                x => ((x as FieldConfiguration).WithTemplate("{{MailMergeBaseTitle}}")));

            // hide the filename, we don't store them since these are always dynamic
            layout.Items.RemoveBy(nameof(FilenameTemplate));

            // the MailMergeBase can change the default doc, so we're not using
            // this anymore
            layout.Items.RemoveBy(nameof(DocType));

            // The button has to be inserted while the Text item still exists, because ReplaceBy
            // below removes Text from the top level.
            layout.Items.
                InsertBefore(x => x.PropertyName == nameof(Text),
                new Fast.Horizontal(new Fast.Fields.Horizontal()
                {
                    FieldConfiguration.Button("EditText")
                })
                );

            // Text is moved into a collapsed, collapsible "Rich Text" fieldset and shown through
            // the {{Text}} template.
            layout.Items.ReplaceBy(nameof(Text),
                new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Rich Text"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(Text)).
                        WithTemplate("{{Text}}")
                    },
                    Collapsed = true,
                    Collapsible = true
                });

            return layout;
        }
    }
}
