/*
 * Describes a public view of tasks with TaskID and Title as data fields. The Grid state is secured
 * with the VIEW permission on this view's permission name and invokes Search on Task.App. GridForm
 * lays out a single-column grid with a paging toolbar. The state and the form share the layout
 * command "GRIDFORM".
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountTaskView : ViewConfiguration
    {
        /// <summary>
        /// The value is the class name, "MyAccountTaskView", so renaming the class changes the
        /// permission key that Grid checks.
        /// </summary>
        public string PermissionableName
        {
            get
            {
                return typeof(MyAccountTaskView).Name;
            }
        }

        [DataField]
        public Guid TaskID { get; set; }

        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// Each read builds a new StateConfiguration; nothing is cached between calls.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "GRID";
                // This must stay equal to GridForm's LayoutCommand, since that shared string is
                // the only link between the state and its form.
                state.LayoutCommand = "GRIDFORM";
                state.SecureWith = new ViewSecurity(this.PermissionableName, "VIEW");
                state.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "Search");
                state.Mask = "Loading...";
                return state;
            }
        }

        public LayoutConfiguration GridForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();

                form.LayoutCommand = "GRIDFORM";
                // These strings repeat the [DataField] property names; TaskID is carried as data
                // even though the grid only shows Title.
                form.DataFields = new List<string>() 
                {
                    "TaskID",
                    "Title"
                };
                form.IsUserAware = true;
                form.Items = new List<LayoutFieldConfiguration>() 
                {
                    (
                        new GridConfiguration() 
                        {
                            ColumnSetup = new List<GridColumnConfiguration>() 
                            {
                                GridColumnConfiguration.Simple("Title", 200)
                            }
                        }
                    )
                };

                form.BottomToolbar = new List<ToolbarItemConfiguration>()
                {
                    PagingConfiguration.DefaultOn
                };

                return form;
            }
        }
    }
}
