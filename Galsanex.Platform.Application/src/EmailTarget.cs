using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
    /// <summary>
    /// Represents the recipient of an email.
    /// </summary>
    public class EmailTarget {

        /// <summary>
        /// default constructor
        /// </summary>
        public EmailTarget() { }

        /// <summary>
        /// Builds the target from a dictionary, or by copying the properties of another object.
        /// </summary>
        public EmailTarget(object obj) {
            // Only a Dictionary<string, object>, or a subclass of it, takes the dictionary path.
            // Other dictionary types, such as Dictionary<string, string>, fall through to property
            // copying.
            Dictionary<string, object> dict = obj as Dictionary<string, object>;
            // A null obj also ends up in CopyProperties, since "as" gives null for it.
            if (dict != null)
                this.ApplyDictionary(dict);
            else
                this.CopyProperties(obj);
        } // object constructor

        /// <summary>
        /// The GUID of the target
        /// </summary>
        public Guid TargetID { get; set; }

        /// <summary>
        /// The Email Address
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// The selector for mass mailing... Such as the MailChimp Selector
        /// </summary>
        public Nullable<Guid> SelectorID { get; set; }

        /// <summary>
        /// if required, this is an additional ID (like for Address)
        /// </summary>
        public Nullable<Guid> OtherID { get; set; }

        /// <summary>
        /// The object that this is associated with
        /// </summary>
        public Guid ParentID { get; set; }

        /// <summary>
        /// The SystemClassID of the Parent.
        /// </summary>
        public int ParentSystemClassID { get; set; }

    } // class EmailTarget

} // namespace
