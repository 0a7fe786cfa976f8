/*
 * Field attribute configuring a picklist: its type, mode, display options, behaviour flags and
 * finder settings for editing or adding entries, including JSON strings for parameter mapping. It
 * only stores values; its sole logic is the two finder command defaults.
 */
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Admin.Views
{
    public class PicklistField : FieldConfigurationAttribute
    {
        public PicklistField(System.Type PicklistName = null)
        {
            this.PicklistName = PicklistName;
        }

        public System.Type PicklistName { get; set; }

        /// <summary>
        /// Virtual so a subclass can pin the mode; DynamicPicklistField fixes it to Dynamic.
        /// </summary>
        public virtual PicklistMode Mode { get; set; }

        public string JITDisplayPropertyName { get; set; }

        public string DynamicPropertyName { get; set; }

        public System.Type OperatingOnType { get; set; }

        public string EmptyText { get; set; }

        /// <summary>
        /// Boolean flags such as AllowNew, AllowBlank, TurnOffTypeAhead and DisableFinder default
        /// to false and ListWidth to 0 unless set as named arguments.
        /// </summary>
        public bool AllowNew { get; set; }

        public bool AllowBlank { get; set; }

        public int ListWidth { get; set; }

        public bool TurnOffTypeAhead { get; set; }

        public string DisplayOverrideTemplate { get; set; }

        public string Tooltip { get; set; }

        public System.Type FinderType { get; set; }

        public System.Type FinderEditType { get; set; }

        /// <summary>
        /// Backed by a field that starts as "EDIT", so the finder edit command is EDIT unless
        /// assigned.
        /// </summary>
        public string FinderEditCommand
        {
            get
            {
                return _finder_edit_command;
            }
            set
            {
                _finder_edit_command = value;
            }
        }

        public string FinderEditReturnPropertyName { get; set; }

        public string FinderEditReturnTitlePropertyName { get; set; }

        public string FinderEditMapJSON { get; set; }

        public System.Type FinderNewType { get; set; }

        public string FinderNewIgnore { get; set; }

        /// <summary>
        /// Backed by a field that starts as "NEW", so the finder new command is NEW unless
        /// assigned.
        /// </summary>
        public string FinderNewCommand
        {
            get
            {
                return _finder_new_command;
            }
            set
            {
                _finder_new_command = value;
            }
        }

        public string FinderNewReturnPropertyName { get; set; }

        public string FinderNewReturnTitlePropertyName { get; set; }

        public string FinderNewMapJSON { get; set; }

        public bool DisableFinder { get; set; }

        public bool DisableNewFinder { get; set; }

        public string IgnoreOnRefresh { get; set; }

        public string AdditionalJSONParameters { get; set; }

        public string ParameterMapJSON { get; set; }
        /// <summary>
        /// Initial values for FinderEditCommand and FinderNewCommand; plain auto-properties would
        /// start null instead.
        /// </summary>
        private string _finder_edit_command = "EDIT";
        private string _finder_new_command = "NEW";
    }
}
