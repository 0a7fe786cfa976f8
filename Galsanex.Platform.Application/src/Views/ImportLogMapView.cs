/*
 * Adds extra states and layouts to the import map view so that maps can be listed and added from a
 * lead status or a program, and existing maps can be listed. Each StateConfiguration names a
 * Command and a LayoutCommand, and the matching LayoutConfiguration property sets the same
 * LayoutCommand string, so the two must change together. The list states call SearchForUsers on
 * ImportLogMap.App and pair the parent's ID parameter with OurID. The add states read the parent
 * ID from their parameters and pass it to NewForLeadStatus or NewForProgram. The list layouts
 * start from GridForm and point the toolbar's New button at the matching add state. The add
 * layouts start from NewForm but show only a heading and the outside ID field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class ImportLogMapView : CrudViewBaseSimple<ImportLogMap, ImportLogMap.Full, ImportLogMap.App, Data.tw_ImportLogMap, Guid>
    {
        /// <summary>
        /// Lists the maps for one lead status. The ParameterMap pairs LeadStatusID with OurID, and
        /// OperatingOnTypes names ImportLogMap as the type this state acts on.
        /// </summary>
        public StateConfiguration ForLeadStatus
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "ForLeadStatus",
                    LayoutCommand = "ForLeadStatusForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(ImportLogMap.App), "SearchForUsers"),
                    ParameterMapping = new ParameterMap("LeadStatusID", "OurID"),
                    OperatingOnTypes = new System.Collections.Generic.List<Type> { 
                        typeof(Galsanex.Platform.Application.ImportLogMap)
                    }
                };
            }
        }
        public StateConfiguration NewForLeadStatus
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "NewForLeadStatus",
                    LayoutCommand = "NewForLeadStatusForm",
                    Label =LabelConfiguration.TextOnly("Add Import Map to Lead Status"),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // If the value read is null, .Value throws InvalidOperationException, so
                        // this state needs a LeadStatusID among its parameters.
                        var LeadStatusID = p.GetValueOr<Guid?>("LeadStatusID");

                        return Galsanex.Platform.Application.ImportLogMap.App.NewForLeadStatus(LeadStatusID.Value);
                    })
                };
            }
        }

        /// <summary>
        /// Same pattern as ForLeadStatus, keyed on ProgramID. Its upper-case command strings must
        /// match the LayoutCommand set in ForProgramForm.
        /// </summary>
        public StateConfiguration ForProgram
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORPROGRAM",
                    LayoutCommand = "FORPROGRAMFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(ImportLogMap.App), "SearchForUsers"),
                    ParameterMapping = new ParameterMap("ProgramID", "OurID"),
                    OperatingOnTypes = new System.Collections.Generic.List<Type> { 
                        typeof(Galsanex.Platform.Application.ImportLogMap)
                    }
                };
            }
        }
        public StateConfiguration NewForProgram
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "NEWFORPROGRAM",
                    LayoutCommand = "NEWFORPROGRAMFORM",
                    Label = LabelConfiguration.TextOnly("Add Import Map to Program"),
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // As in NewForLeadStatus, a null ProgramID makes .Value throw
                        // InvalidOperationException.
                        var ProgramID = p.GetValueOr<Guid?>("ProgramID");

                        return Galsanex.Platform.Application.ImportLogMap.App.NewForProgram(ProgramID.Value);
                    })
                };
            }
        }
        public StateConfiguration Existing
        {
            get
            {
                // Starts from the adjusted Grid state, then replaces the command, the layout and
                // the method. Rows come from GetExistingForOurID instead of the Grid state's own
                // method.
                var config = this.RunAdjustment(this.Grid);

                config.Command = "EXISTING";
                config.LayoutCommand = "EXISTINGFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(ImportLogMap.App), "GetExistingForOurID");

                return config;
            }
        }        
        public LayoutConfiguration ForLeadStatusForm
        {
            get
            {
                // GridForm is taken as is and then changed. The toolbar entry "New" is renamed to
                // NewForLeadStatus and relabelled with text and the tw-icon-addnew icon, so the
                // button refers to the lead status add state.
                var config = GridForm;

                config.LayoutCommand = "ForLeadStatusForm";

                config.TopToolbar.ChangePropertyName("New", "NewForLeadStatus");
                config.TopToolbar.ChangeBy("NewForLeadStatus", x => {
                    x.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");

                    return x;
                });

                config.ListenForDataChanges = true;

                return config;
            }
        }
        public LayoutConfiguration NewForLeadStatusForm
        {
            get
            {
                var config = NewForm;

                config.LayoutCommand = "NewForLeadStatusForm";

                // ParentType and ParentTitle are added as data fields so the template heading
                // below can fill {{ParentType}} and {{ParentTitle}}.
                config.DataFields.Add("ParentType");
                config.DataFields.Add("ParentTitle");

                // Items are replaced entirely. OutsideSystemName, OurID and OurTable from
                // NewFormFields are not on this form; only the heading and OutsideSystemID remain.
                config.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h2>Add import map for <b>{{ParentType}}</b>: <b>{{ParentTitle}}</b></h2>"),
                        FieldConfiguration.Auto("OutsideSystemID", "Enter the ID from the Outside System")
                    };

                return config;
            }
        }
        public LayoutConfiguration ExistingForm
        {
            get
            {
                // Unlike the lead status and program list layouts, this one runs RunAdjustment on
                // GridForm. It keeps GridForm's toolbar and sets only the LayoutCommand used by
                // the Existing state.
                var config = this.RunAdjustment(this.GridForm);

                config.LayoutCommand = "EXISTINGFORM";

                return config;
            }
        }
        public LayoutConfiguration ForProgramForm
        {
            get
            {
                // Mirrors ForLeadStatusForm. The New button is renamed to NewForProgram, and the
                // upper-case LayoutCommand matches the ForProgram state.
                var config = GridForm;

                config.LayoutCommand = "FORPROGRAMFORM";

                config.TopToolbar.ChangePropertyName("New", "NewForProgram");
                config.TopToolbar.ChangeBy("NewForProgram", x => {
                    x.Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew");

                    return x;
                });

                config.ListenForDataChanges = true;

                return config;
            }
        }
        public LayoutConfiguration NewForProgramForm
        {
            get
            {
                // Mirrors NewForLeadStatusForm. "NEWFORPROGRAMFORM" must match the LayoutCommand
                // of the NewForProgram state.
                var config = NewForm;

                config.LayoutCommand = "NEWFORPROGRAMFORM";

                config.DataFields.Add("ParentType");
                config.DataFields.Add("ParentTitle");

                config.Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h2>Add import map for <b>{{ParentType}}</b>: <b>{{ParentTitle}}</b></h2>"),
                        FieldConfiguration.Auto("OutsideSystemID", "Enter the ID from the Outside System")
                    };

                return config;
            }
        }
        /// <summary>
        /// Retitles only the column whose PropertyName is OurID to "Our System ID", and returns the
        /// list that ChangeBy produces.
        /// </summary>
        public override System.Collections.Generic.List<GridColumnConfiguration> AdjustGridColumns(System.Collections.Generic.List<GridColumnConfiguration> Columns)
        {
            return Columns.ChangeBy(
                col => col.PropertyName == "OurID",
                col => col.WithTitle("Our System ID")
            );
        }
    }
}
