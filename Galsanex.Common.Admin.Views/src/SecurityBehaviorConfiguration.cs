/*
 * Describes how a security rule affects a field; the two factory methods each return a new
 * instance whose Type is Disable or Hide.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    public class SecurityBehaviorConfiguration
    {
        public SecurityBehaviorType Type { get; set; }

        public static SecurityBehaviorConfiguration Disable()
        {
            return new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Disable };
        }

        public static SecurityBehaviorConfiguration Hide()
        {
            return new SecurityBehaviorConfiguration() { Type = SecurityBehaviorType.Hide };
        }
    }
}
