/*
 * Lists the existing records of one lookup kind so they can be chosen for a merge. The TypeToMerge
 * parameter in the key selects which repository is searched. Each branch runs an unfiltered
 * search, sorts by title, and uses that record kind's own ID as the value. The accepted keys are
 * the values offered by MergeTypesPickList.
 */
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class TypesMergeItemsPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            var items = new List<PickListItem>();
            var typeToMerge = parms.GetValueOr( "TypeToMerge", (string)null );

            // A missing, empty or unrecognized type name falls through and gives an empty list,
            // never null.
            if (!string.IsNullOrEmpty( typeToMerge ))
            {
                switch (typeToMerge)
                {
                    // Case labels must match the stored value exactly, including letter case, so
                    // "addresstype" would match nothing.
                    case "AddressType":
                        // Search is called with null, so every record of the kind is listed;
                        // ordering happens here by title, not in the search. Each branch below
                        // follows the same pattern, so a new kind needs its own case of this
                        // shape.
                        var addresses = AddressType.App.Search( null );

                        foreach (var x in addresses.OrderBy( x => x.Title ))
                            items.Add( new PickListItem( x.Title, x.AddressTypeID.ToString() ) );
                        break;
                    case "EmailType":
                        var emails = EmailType.App.Search( null );

                        foreach (var x in emails.OrderBy( x => x.Title ))
                            items.Add( new PickListItem( x.Title, x.EmailTypeID.ToString() ) );
                        break;
                    case "HeardAbout":
                        var heardAbout = HeardAbout.App.Search( null );

                        foreach (var x in heardAbout.OrderBy( x => x.Title ))
                            items.Add( new PickListItem( x.Title, x.HeardAboutID.ToString() ) );
                        break;
                    case "NoteType":
                        var notes = NoteType.App.Search( null );

                        foreach (var x in notes.OrderBy( x => x.Title ))
                            items.Add( new PickListItem( x.Title, x.NoteTypeID.ToString() ) );
                        break;
                    case "PhoneNumberType":
                        var phoneNumbers = PhoneNumberType.App.Search( null );

                        foreach (var x in phoneNumbers.OrderBy( x => x.Title ))
                            items.Add( new PickListItem( x.Title, x.PhoneNumberTypeID.ToString() ) );
                        break;
                }
            }

            return items;
        }
    }
}
