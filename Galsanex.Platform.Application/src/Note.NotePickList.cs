/*
 * Builds the pick list for notes. GetItems searches notes with default sorting on NoteText. It
 * turns each result into an item labelled with the note's text and valued with its ID. The type
 * properties tie the list to Note and NoteView.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class Note
    {
        public class NotePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "NoteText");

                PagedResult<Note.Full> items = null;

                var check_key = true;

                if (check_key)
                    items = Note.App.Search(modifier);

                // A missing or empty search gives a single placeholder item with a null value
                // rather than an empty list.
                if (items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem> {
                            new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (Note.Full o in items)
                        results.Add(new PickListItem(o.NoteText.ToString(), o.NoteID.ToString()));
                }
                return results;
            }

            /// <summary>
            /// The setter discards any assignment, so this property always reports Note.
            /// </summary>
            public override System.Type OperatingOnType { get { return typeof(Note); } set { } }

            public override System.Type FinderType
            {
                get { return typeof(NoteView); }
            }
        }
    }
}
