/*
 * Base view that lists user-input parameters in a single populated form. Each subclass supplies
 * GridMethodForGettingParameters. The GRID state calls it, expects a List<Parameter>, and fills
 * the pick-list items of any parameter that names a pick-list type before returning the list. The
 * GRIDFORM layout binds the data fields declared here and shows a fallback text when no parameters
 * come back.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// Base view used to get similar UI and results for getting the user inputted
    /// parameters.
    /// </summary>
    public abstract class ParameterView : ViewConfiguration
    {
        /// <summary>
        /// The Length attributes cap Title at 100 characters, Key and Type at 50, and PickListType
        /// at 255.
        /// </summary>
        [NiceName("Title")]
        [DataField]
        [Searchable]
        [Sortable]
        [Length(max: 100)]
        public string Title { get; set; }
        [NiceName("Key")]
        [DataField]
        [Searchable]
        [Sortable]
        [Length(max: 50)]
        public string Key { get; set; }
        [NiceName("Type")]
        [DataField]
        [Searchable]
        [Sortable]
        [Length(max: 50)]
        public string Type { get; set; }
        [NiceName("Pick List Type")]
        [DataField]
        [Length(max: 255)]
        public string PickListType { get; set; }
        [NiceName("Is Required")]
        [DataField]
        [Sortable]
        public bool IsRequired { get; set; }
        [NiceName("Order")]
        [DataField]
        [Sortable]
        public int Order { get; set; }
        /// <summary>
        /// Typed as object because each parameter row can carry a different kind of value.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [ForceDateTimeToManagedDateString]
        public object Value { get; set; }
        /// <summary>
        /// Filled by the Grid state from each parameter's pick-list type.
        /// </summary>
        [DataField]
        public List<PickListItem> PickListItems { get; set; }
        [DataField]
        public string DynamicPickListPropertyName { get; set; }
        /// <summary>
        /// Subclasses supply the method that the Grid state invokes with its own parameter
        /// dictionary.
        /// </summary>
        public abstract MethodConfiguration GridMethodForGettingParameters { get; set; }
        /*****************************************************
         * "GRID"
         * 
         ****************************************************/
        #region Grid
        /// <summary>
        /// Used to get the parameters, note that any Grid state on
        /// subclasses will ignore this View and go to their own Grid state.
        /// </summary>
        public virtual StateConfiguration Grid
        {
            // A new configuration is built on every access, so a subclass can change the result of
            // base.Grid without affecting other callers.
            get
            {
                return new StateConfiguration
                {
                    Command = StateEnum.GRID.ToString(),
                    LayoutCommand = StateEnum.GRIDFORM.ToString(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The as cast gives null if the method returns anything other than a
                        // List<Parameter>. In that case null is returned and no pick lists are
                        // filled.
                        var result = GridMethodForGettingParameters.Invoke(p) as List<Parameter>;
                        if (result != null)
                        {
                            foreach (var parameter in result)
                            {
                                // Parameters that have no pick-list type are left as they are.
                                if (parameter.PickListType != null)
                                {
                                    // A new pick-list instance is created for each parameter. A
                                    // type that isn't a PickList gives null and is skipped.
                                    var items = Activator.CreateInstance(parameter.PickListType) as PickList;

                                    if (items != null)
                                    {
                                        var pickListItems = items.GetPickList();
                                        if (pickListItems != null)
                                        {
                                            // Each item's Text and Value are copied into a
                                            // ParameterPicklistItem, and the new list replaces
                                            // whatever the parameter held.
                                            var list = new List<ParameterPicklistItem>();
                                            foreach (var item in pickListItems)
                                            {
                                                list.Add(new ParameterPicklistItem
                                                {
                                                    Text = item.Text,
                                                    Value = item.Value
                                                });
                                            }
                                            parameter.PickListItems = list;
                                        }
                                    }
                                }
                            }
                        }
                        // The same list is returned, with its pick lists filled in place.
                        return result;
                    }),
                    AppendResultAsComponents = true
                };
            }
        }
        #endregion
        /*****************************************************
         * "GRIDFORM"
         * 
         ****************************************************/
        #region GridForm
        public LayoutConfiguration PopulatedList
        {
            get
            {
                // The form is anchored at 95 with automatic height, 5 padding and 150-wide labels.
                // EmptyDatasetText is shown when the method returns no parameters.
                return new FormConfiguration
                {
                    LayoutCommand = LayoutEnum.GRIDFORM.ToString(),
                    Size = new SizeConfiguration
                    {
                        Anchor = 95,
                        AutoHeight = true
                    },
                    Padding = 5,
                    DataFields = new List<string>
                    {
                     nameof(Title),
                     nameof(Key),
                     nameof(Type),
                     nameof(PickListType),
                     nameof(PickListItems),
                     nameof(IsRequired),
                     nameof(Order),
                     nameof(Value),
                     nameof(DynamicPickListPropertyName)
                    },
                    ListenForDataChanges = true,
                    EmptyDatasetText = "No additional fields to display.",
                    LabelWidth = 150
                };
            }
        }
        #endregion
    }
}
