using System;
using System.Collections.Generic;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Outcall List
    /// </summary>
    public class AlsoUsedBy
    {
        /// <summary>
        /// Parent ID
        /// </summary>
        public Guid ParentID { get; set; }

        /// <summary>
        /// Parent System Class ID
        /// </summary>
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Parent Title
        /// </summary>
        public String ParentTitle { get; set; }

        /// <summary>
        /// Parent System Class Title
        /// </summary>
        public String ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Editor View
        /// </summary>
        public Type EditorViewName { get; set; }
    }
}
