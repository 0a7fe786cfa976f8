/*
 * Declares a bool client setting deciding whether notes are public by default, filed under Notes.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class NotesDefaultToPublic : ClientSettingBase<bool, NotesDefaultToPublic>
    {
        public override string Title
        {
            get
            {
                return "Set Notes to Public by default?";
            }
        }
        public override string Key
        {
            get
            {
                return @"notes.defaultto.public";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Notes";
            }
        }
        /// <summary>
        /// The default is lowercase "true". It is the text form, because DefaultValueForDatabase is
        /// string-typed for bool settings too.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "true";
            }
        }
    }
}
