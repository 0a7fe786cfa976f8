/*
 * Configures a pop-up finder that searches for parent items and lets the user pick one from a
 * grid. The Find state collects system class IDs, from the request's "ParentTypes" value or else
 * from the ParentTypes property, and passes them with the query modifiers and an optional ParentID
 * to ParentFinder.App.Search. FindForm lays the results out in a paged grid sorted by title, with
 * Select, Search and Close on the toolbar. Select reads the chosen row's ParentID and
 * ParentSystemClassID and forwards them to OnSelect, which subclasses override. The generic
 * subclass fills ParentTypes and ParentSystemClassId from its type arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The base class returns no parent types, a null class id and a successful select, so it is
    /// meant to be used through subclasses that override the virtual members.
    /// </summary>
    public class ParentFinderView : ViewConfiguration
    {
        #region DataFields
        [DataField]
        public Guid ParentID { get; set; }

        [DataField, Searchable, Sortable, NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        public int? ParentSystemClassID { get; set; }

        [DataField, Searchable, Sortable, NiceName("Type of item")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// PrimaryKeyID is sent as a data field with each row but has no grid column in FindForm.
        /// </summary>
        [DataField]
        public Guid PrimaryKeyID { get; set; }
        
        #endregion

        #region Virtual Properties
        /// <summary>
        /// A new empty array is returned on each read, and Find ignores empty arrays, so the base
        /// view finds nothing unless the request carries "ParentTypes".
        /// </summary>
        public virtual int[] ParentTypes {
            get { return new int[] { }; }
        }

        public virtual int? ParentSystemClassId
        {
            get { return null; }
        }
        #endregion
        #region States
        #region Find
        public StateConfiguration Find
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FIND",
                    LayoutCommand = "FINDFORM",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        // A "ParentTypes" value in the request takes precedence; the property is
                        // consulted only when that value is absent.
                        var parentTypes = p.GetValueOr<object[]>("ParentTypes", null);
                        if (parentTypes == null)
                        { 
                            var parentTypes2 = this.ParentTypes;
                            if (parentTypes2 != null && parentTypes2.Length > 0)
                                parentTypes = parentTypes2.Select(x => (object)x).ToArray();
                        }

                        if (parentTypes != null)
                        {
                            // Each entry goes through Convert.ToInt16, so it must fit in a short:
                            // 12 or "12" both become 12, while 40000 throws an OverflowException.
                            var parentTypei = new int[parentTypes.Length];
                            for(var i=0;i<parentTypes.Length;i++)
                                parentTypei[i] = Convert.ToInt16( (parentTypes[i]));
                           
                            var queryModifier = p.GetQueryModifiers();
                            var ParentID = p.GetValueOr<Guid?>("ParentID", null);
                            // A missing ParentID becomes Guid.Empty through GetValueOrDefault.
                            return ParentFinder.App.Search(parentTypei,queryModifier,ParentID.GetValueOrDefault());
                        }
                        // With no types from either source the state returns null instead of
                        // searching.
                        return null;
                    })
                };
            }
        }
        public virtual Type NotInType
        {
            get { return null; }
        }
        public virtual ActionConfiguration Select
        {
            get
            {
                var select = new ActionConfiguration
                {
                    Command = "SELECT",
                    Label = LabelConfiguration.TextAndIcon("Select", "tw-icon-select"),
                    Close = true,
                    CausesDataChange  = true,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Both values must be present; if either is missing the action reports
                        // success without calling OnSelect, and the dialog still closes because
                        // Close is true.
                        var selectedID = p.GetValueOr<Guid?>("ParentID", null);
                        var selectedType = p.GetValueOr<int?>("ParentSystemClassID", null);
                        if(selectedID.HasValue&&selectedType.HasValue)
                            return OnSelect(selectedID.Value,selectedType.Value,p);
                        else
                            return ValidationResultCollection.Success;
                    }),
                    OperatingOnTypes = this.OperatingOnTypes
                
                };

                return select;
            }
        }

        /// <summary>
        /// Hook for subclasses to act on the chosen parent; returning validation failures lets them
        /// reject the choice.
        /// </summary>
        public virtual ValidationResultCollection OnSelect (Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters) {return ValidationResultCollection.Success;}

        public virtual List<Type> OperatingOnTypes
        {
            get { return null; }
        }

        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }
        #endregion
        #endregion

        #region Layouts

        /// <summary>
        /// Overridable so subclasses can change the heading shown as FindForm's label.
        /// </summary>
        public virtual string FindFormTitle
        {
            get { return "Select"; }
        }
        public LayoutConfiguration FindForm
        {
            get
            {
                var formConfig = new FormConfiguration
                {
                    LayoutCommand = "FINDFORM",
                    Label = LabelConfiguration.TextOnly(FindFormTitle),
                    Size = SizeConfiguration.Box(1200, 800),
                    DataFields = new List<string> { "ParentID", "ParentSystemClassID", "ParentTitle", "ParentSystemClassTitle", "PrimaryKeyID" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Select"), ToolbarItemConfiguration.Search, ToolbarItemConfiguration.Action("Close") },
                    PanelLayout = "fit",
                    InitialSort = new SortBy { PropertyName = "ParentTitle", Direction = SortDirection.Ascending },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // DoubleClickPropertyName points at the Select action, so
                            // double-clicking a row selects it just like the toolbar button.
                            Size = SizeConfiguration.Anchor95,
                            DoubleClickPropertyName="Select",
                            ColumnSetup = new FastColumnList {
                                { "ParentTitle", 500 },
                                { "ParentSystemClassTitle", 100 }
                            },
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.OnWithPageSize(50) }
                };
                return formConfig;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Ttrait_is_on decides which system classes are searched, and Tparent_system_id_class supplies
    /// the single class id.
    /// </summary>
    public class ParentFinderView<Ttrait_is_on, Tparent_system_id_class> : ParentFinderView where Tparent_system_id_class : IGalsanexPlatformObject where Ttrait_is_on : IGalsanexPlatformObject
    {
        public override int[] ParentTypes { get {
            // The list of searchable types comes from the trait helper for Ttrait_is_on, so Find
            // uses it whenever the request omits "ParentTypes".
            return TraitHelper.GetTraitSystemClassIDs<Ttrait_is_on>(); 
        }  }
        
        public override int? ParentSystemClassId
        {
            get {
                // A new instance is built on every read, so Tparent_system_id_class needs a public
                // parameterless constructor, or Activator.CreateInstance throws.
                var item = Activator.CreateInstance(typeof(Tparent_system_id_class)) as IGalsanexPlatformObject;
                var result = item.GetSystemClassId();
                return result;    
            }
        }
    }
}
