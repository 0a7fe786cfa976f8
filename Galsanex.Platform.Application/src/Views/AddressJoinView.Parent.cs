/*
 * Supplies the computed row values that let one join grid open the editor of whatever kind of
 * parent each row points to. It also supplies the hooks and actions that link a join to a parent
 * found or created elsewhere. EditorViewType and MapParentIDToOnEdit both read ParentSystemClassID
 * from the transform object. One resolves the editor view, and the other resolves the key name
 * under which ParentID is handed to it. ParentFinder opens a finder seeded with the AddressID, and
 * ParentFinderNew returns any new item to SaveParentFinderNew, which creates the join. Setters on
 * the computed properties are empty, so values posted back are discarded.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView : CrudViewBaseSimple<AddressJoin, AddressJoin.Full, AddressJoin.App, Data.tw_AddressJoin, Guid> 
    {
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]        
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Resolved per row from the parent's class id. The empty setter lets the field be bound
        /// without storing anything.
        /// </summary>
        [DataField]
        public Type EditorViewType 
        { 
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
            } 
            set { }
        }

        [DataField]
        public string EditParentCommand
        {
            get
            {
                // Always EDIT. EditParentDynamic reads it as the command for the parent editor.
                return "EDIT";
            }
        }

        /// <summary>
        /// Returns the name of the first primary key of the parent's class, which is used to pass
        /// ParentID to that class's editor. Returns null when the class id is missing, when no type
        /// is found, when the type is not an IGalsanexLinqObject, or when it has no keys.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                int? id = GetFromTransformObject<int?>("ParentSystemClassID");
                if (id != null)
                {   
                    // An instance of the class's type is created only to read its key names, so
                    // the type needs a public parameterless constructor for
                    // Activator.CreateInstance to succeed.
                    Type t = SystemClass.App.GetType(id.Value);
                    if (t != null)
                    {
                        var i = Activator.CreateInstance(t) as IGalsanexLinqObject;
                        if (i != null)
                        {
                            var pkc = i.PrimaryKeyNames;
                            if (pkc.Length > 0) return pkc[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        public StateConfiguration ChangeForAddress(StateConfiguration state)
        {
            // The operating-on list is replaced, not merged. It holds AddressJoin plus any types
            // that TraitHelper reports for AddressJoin.
            var ot = new List<Type> { typeof(AddressJoin) };

            var ott = TraitHelper.GetOperatingOnTypesFor<AddressJoin>();
            if (ott != null)
            {
                foreach (var t in ott) ot.AddTo(t);
            }
            state.OperatingOnTypes = ot;
            return state;
        }

        public LayoutConfiguration ChangeForAddressForm(LayoutConfiguration layout)
        {
            // Adds the Add Existing finder at the front and removes New. The EditForAddressForm
            // button from ForAddressForm becomes EditParentDynamic, which opens the parent item
            // instead of the address.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForAddressForm", "EditParentDynamic");
            return layout;
        }

        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                // The view to create is read from each row's ViewName property. When that window
                // returns, all of its parameters are passed to SaveParentFinderNew.
                return new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(
                            new ReturnActionConfiguration()
                            {
                                ActionPropertyName = "SaveParentFinderNew",
                                ReturnParameters = new List<string> { "*" }
                            })
                };
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both SystemClassID and SystemClassId spellings are accepted, and the
                        // first non-null value wins.
                        int? systemClassId = p.GetValueOr<int?>("SystemClassID") ??
                                             p.GetValueOr<int?>("SystemClassId");
                        Guid? id = p.GetValueOr<Guid?>("PrimaryKeyID");
                        // A missing class id or key is treated as nothing to do and reported as
                        // success, so no join is created.
                        if (systemClassId == null) return ValidationResult.Successful;
                        if (id == null) return ValidationResult.Successful;
                        // The new join is built from the returned parameters and then pointed at
                        // the created item before it is saved.
                        var obj = AddressJoin.App.New(p);
                        obj.ParentID = id.Value;
                        obj.ParentSystemClassID = systemClassId.Value;
                        return AddressJoin.App.Update(obj);
                    })
                };
            }
        }

        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                // The finder opens with the current AddressID passed under the name ParentID.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("AddressID", "ParentID")
                };
            }
        }
    }
}
