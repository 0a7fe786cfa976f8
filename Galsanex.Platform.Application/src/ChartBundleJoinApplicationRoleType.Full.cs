/*
 * Defines the Full variant of ChartBundleJoinApplicationRoleType. It carries everything the base
 * join record has, plus the display titles of the linked application role type and chart bundle.
 * The base record stores only their Guid keys. The attributes let the type serialize to XML under
 * its own type name and namespace.
 */
using System;
using Galsanex.Common.Lib.Application;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class ChartBundleJoinApplicationRoleType
    {
        [XmlType("ChartBundleJoinApplicationRoleTypeFull", Namespace = "https://www.jalmevo.com/schemas/ChartBundleJoinApplicationRoleTypeFull")]
        public class Full :  ChartBundleJoinApplicationRoleType, IExtend<ChartBundleJoinApplicationRoleType, ChartBundleJoinApplicationRoleType.Full>
        { 
        
            public Full() : base() { }
            /// <summary>
            /// Runs the base constructor first, then passes obj to ApplicationCommon.Apply so it
            /// can populate this instance.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            /// <summary>
            /// Same as the single-object constructor, except the whole args array goes to
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

                                                
                        /// <summary>
                        /// Holds the title of the record that ApplicationRoleTypeID points to. The
                        /// base class's ForeignKey attribute names this property as the title
                        /// target.
                        /// </summary>
                        [DataField]
            [NiceName("Application Role Type")]
            public String ApplicationRoleTypeTitle { get; set; }
                                    [DataField]
            [NiceName("Chart Bundle")]
            public String ChartBundleTitle { get; set; }
                        

        
        
        

        }
    }
}
