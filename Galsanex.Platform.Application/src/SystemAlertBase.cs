/*
 * Base for the system alert types; each concrete subclass supplies a fixed ID, title, watched
 * types and general flag. GetSystemAlerts discovers the subclasses by reflection, and
 * GetAlertOutputTypes offers the output types for a pick list, which holds only email.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public abstract class SystemAlertBase
    {
        public const string _EMAIL_OUTPUT_TYPE = "EMAIL";
        public const string _TRUANCY_RULE_VIOLATION_TYPE = "TRUANCYRULEVIOLATION";

        public static List<SystemAlertBase> GetSystemAlerts()
        {
            // Only concrete subclasses in this class's own namespace and in the executing assembly
            // are found, sorted by type name. Each needs a public parameterless constructor for
            // Activator.CreateInstance.
            string current_namespace = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace;
            var lst = System.Reflection.Assembly.GetExecutingAssembly()
                .GetTypes()
                .Where(t => t.IsClass && t.Namespace == current_namespace && t.IsSubclassOf(typeof(SystemAlertBase)) && !t.IsAbstract)
                .OrderBy(t => t.Name);

            List<SystemAlertBase> l = new List<SystemAlertBase>();
            foreach (var t in lst)
                l.Add(Activator.CreateInstance(t) as SystemAlertBase);

            return l;
        }

        public static List<PickListItem> GetAlertOutputTypes()
        {
            return new List<PickListItem>()
            {
                new PickListItem("Email", _EMAIL_OUTPUT_TYPE)
            };
        }

        public abstract Guid SystemAlertID { get; set; }
        public abstract string Title { get; set; }
        public abstract List<Type> OperatingOnTypes { get; set; }
        public abstract bool IsGeneralAlert { get; set; }

        public enum ChangeType
        {
            Insert,
            Update,
            Delete
        }
    }
}
