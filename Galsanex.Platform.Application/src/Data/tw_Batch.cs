/*
 * Describes how batches join to child records: tw_Batch names its join type and the child types it
 * accepts, and tw_BatchJoin names the two properties that join links.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Data
{
    public class tw_Batch : IJoinTarget, IJoinParent
    {
        private Type[] _allow = null;
        public Type JoinType { get { return typeof(tw_BatchJoin); } }
        public Type[] GetAllowableChildJoins()
        {
            // Built on first call and then reused, so every caller gets the same array instance.
            if (_allow == null)
                _allow = new Type[] { typeof(tw_Inquiry), typeof(tw_Task) };
            return _allow;
        }
    }
    public class tw_BatchJoin : IJoinType
    {
        public string JoinToPropertyName { get { return "ParentID"; } }
        public string JoinTypePropertyName { get { return "BatchID"; } }
    }
}
