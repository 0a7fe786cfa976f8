/*
 * Plain data holder for one stored value of a multi-part form instance. It carries the form, the
 * page item and its view base, with their ids and titles, plus the property name and its text
 * value.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class MPFInstanceDataItem
    {
        #region Initialization

        public Guid MultiPartFormID { get; set; }
        public String MultiPartFormTitle { get; set; }

        public Guid MultiPartFormPageItemID { get; set; }
        public String MultiPartFormPageItemTitle { get; set; }

        public Guid MultiPartFormPageItemMPFBaseID { get; set; }
        /// <summary>
        /// Both the view base object and its id are kept, and nothing here keeps them in step.
        /// </summary>
        public MPFViewBase MultiPartFormPageItemMPFBase { get; set; }

        public Guid MultiPartFormInstanceID { get; set; }
        public Guid MultiPartFormInstanceDataID { get; set; }

        public String PropertyName { get; set; }
        public String TextValue { get; set; }

        #endregion


    }
}
