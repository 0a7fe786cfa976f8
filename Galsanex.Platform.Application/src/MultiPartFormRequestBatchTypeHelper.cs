using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Finds the request batch types: every concrete MPFRequestBatchTypeBase class in this
    /// assembly, one instance each.
    /// </summary>
    public static class MultiPartFormRequestBatchTypeHelper
    {
        private static List<MPFRequestBatchTypeBase> GetAll()
        {
            return typeof(MPFRequestBatchTypeBase).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(MPFRequestBatchTypeBase).IsAssignableFrom(t))
                .Select(t => (MPFRequestBatchTypeBase)Activator.CreateInstance(t))
                .ToList();
        }

        public static List<MPFRequestBatchTypeBase> GetForSystemClassID(int SystemClassID)
        {
            return GetAll().Where(x => x.SystemClassID == SystemClassID).ToList();
        }

        /// <summary>
        /// The batch type with this ID, or null.
        /// </summary>
        public static MPFRequestBatchTypeBase GetByID(Guid MPFRequestBatchTypeID)
        {
            return GetAll().FirstOrDefault(x => x.MPFRequestBatchTypeID == MPFRequestBatchTypeID);
        }
    }
}
