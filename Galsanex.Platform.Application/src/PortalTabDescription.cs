/*
 * Attribute carrying a portal tab ID, set through its constructor and readable or replaceable
 * through PortalTabID.
 */
using System;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public class PortalTabDescription : Attribute
    {
        public PortalTabDescription(Guid PortalTabID)
        {
            this.PortalTabID = PortalTabID;
        }

        public Guid PortalTabID { get; set; }
    }
}
