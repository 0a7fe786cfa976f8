using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Common.Lib.Application
{
    /// <summary>
    /// Used with SimilarTrait to indicate similar matches
    /// that the user or software may want to 
    /// examine and possibly pick from so that
    /// duplicate entries are prevented.
    /// </summary>
    public class SimilarResult
    {
        /// <summary>
        /// The matches that were found, so that the end user
        /// can examine them and if needed
        /// decide whether or not to create anyway or update the 
        /// system with old data and link to them.
        /// </summary>
        public List<object> Matches
        {
            // Never null unless a caller sets it so; it starts as an empty list.
            get { return _matches; }
            set { _matches = value; }
        }
        private List<object> _matches = new List<object>();
    }
}
