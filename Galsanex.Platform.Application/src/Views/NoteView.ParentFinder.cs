/*
 * Specialises the generic parent finder for notes: when the user picks a parent, OnSelect builds a
 * note from the request parameters, attaches it to that parent and saves it. OperatingOnTypes
 * reports Note alone, and CreateByPickList sets Note as the target type of the base create-by
 * picklist.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView
    {
        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<Note, Note>
        {
            /// <summary>
            /// The picked parent's key and class overwrite any parent values from Parameters;
            /// NoteID comes from PrimaryKeyID, falling back to Guid.Empty when absent. The result
            /// is whatever validation Note.App.Update returns, so failures reach the caller.
            /// </summary>
            public override Common.Lib.Validation.ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, Common.Lib.ParameterDictionary Parameters)
            {
                var newNote = Note.App.New(Parameters);

                newNote.ParentID = ParentID;
                newNote.ParentSystemClassID = ParentSystemClassID;
                newNote.NoteID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);

                return Note.App.Update(newNote);
            }

            /// <summary>
            /// Builds a new single-item list on each read, so a caller that changes it does not
            /// affect later reads.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var list = new List<Type>();
                    list.Add(typeof(Note));

                    return list;
                }
            }

            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(Note); }
                }
            }
        }
    }
}
