/*
 * Picklist field attribute whose mode is fixed to Dynamic; otherwise it keeps every setting of
 * PicklistField.
 */
using System;

namespace Galsanex.Common.Admin.Views
{
    public class DynamicPicklistField : PicklistField
    {
        public DynamicPicklistField()
        {
        }

        public DynamicPicklistField(Type Picklist_Name)
        {
            this.PicklistName = Picklist_Name;
        }

        /// <summary>
        /// Mode always reports Dynamic, and the setter discards any assigned value, so a named Mode
        /// argument has no effect.
        /// </summary>
        public override PicklistMode Mode
        {
            get
            {
                return PicklistMode.Dynamic;
            }

            set
            {
            }
        }
    }
}
