/*
 * Describes the paging toolbar item: whether paging is on, the first page size, the page-size
 * choices, and an optional action fired before a page change. Type always reports Paging.
 * DefaultOn and DefaultOff build fresh instances, and OnWithPageSize starts from DefaultOn.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace Galsanex.Common.Admin.Views
{
    public class PagingConfiguration : ToolbarItemConfiguration
    {
        /// <summary>
        /// Paging is on for any new instance, so only an explicit false or DefaultOff turns it off.
        /// </summary>
        bool _use = true;

        public bool UsePaging { 
            get { return _use; }
            set { _use = value; }
        }

        /// <summary>
        /// Stays 0 on a plain new instance; DefaultOn sets 25.
        /// </summary>
        public int InitialPageSize
        {
            get;
            set;
        }
       
        /// <summary>
        /// Each instance builds its own list, so changing one instance's sizes leaves the others
        /// unchanged.
        /// </summary>
        List<int> _sizes = new List<int>() {10, 25, 50, 100};

        public List<int> PageSizes
        {
            get { return _sizes; }
            set { _sizes = value; }
        }

        public string ActionPropertyNameOnBeforePageChange { get; set; }

        /// <summary>
        /// True by default, so the before-page-change action fires only on dirty data unless this
        /// is cleared.
        /// </summary>
        bool _fire_on = true;

        public bool FireOnBeforePageChangeOnlyWhenDirty 
        {
            get { return _fire_on; }
            set { _fire_on = value; }
        }

        public bool ShowAllOption { get; set; }

        public override ToolbarItemType Type
        {
            get
            {
                return ToolbarItemType.Paging;
            }
            // The setter discards any assigned value, so Type cannot be changed from Paging.
            set { }
        }

        public PagingConfiguration WithActionOnPageChange(string ActionPropertyName, bool OnlyOnDirty)
        {
            ActionPropertyNameOnBeforePageChange = ActionPropertyName;
            FireOnBeforePageChangeOnlyWhenDirty = OnlyOnDirty;

            return this;
        }

        /// <summary>
        /// Each read builds a new instance, so callers can change the result without affecting
        /// later reads.
        /// </summary>
        public static PagingConfiguration DefaultOn
        {
            get{ return new PagingConfiguration() { UsePaging = true, InitialPageSize = 25 };}            
        }

        public static PagingConfiguration DefaultOff
        {
            get { return new PagingConfiguration() { UsePaging = false }; }
        }

        /// <summary>
        /// For example, OnWithPageSize(50) gives UsePaging true and InitialPageSize 50. The size is
        /// not checked against PageSizes.
        /// </summary>
        public static PagingConfiguration OnWithPageSize(int pagesize)
        {
            var r = DefaultOn;

            r.InitialPageSize = pagesize;

            return r;
        }


    }
}
