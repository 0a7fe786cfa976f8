/*
 * Builds the admin screens for gradebook categories: a per-course category editor plus grid, new,
 * edit and remove screens limited to one gradebook. On the course tab, ForTab sets ShowCategories
 * from the course's gradebook settings. ForTabForm then shows either a notice or the
 * ForGradebookList subview. That subview loads the categories with their weight percentages and
 * the weighting flag, then renders them through ForGradebookListForm. Its toolbar actions all work
 * on the posted Categories list. AddCategory and RefreshWeightTotal only recompute that list and
 * its total. RemoveCategories deletes the checked rows from the store right away.
 * SaveAllCategories hands the whole list to ReconcileCategories. The remaining states reuse the
 * base grid and forms and rename their commands to the gradebook-scoped ones.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{

    public class GradebookCategoryView : CrudViewBaseSimple<GradebookCategory, GradebookCategory.Full, GradebookCategory.App, tw_GradebookCategory, Guid>
    {

        /// <summary>
        /// Weighting flag shown as a checkbox on the list form; it is also copied onto every
        /// category row whenever the list is loaded.
        /// </summary>
        [DataField]
        [NiceName("Use Category Weighting")]
        public bool UseGradebookCategoryWeighting { get; set; }

        /// <summary>
        /// Sum of all category WeightPercentage values, shown as "Weights Total" next to the
        /// checkbox.
        /// </summary>
        [DataField]
        public int WeightTotal { get; set; }

        /// <summary>
        /// Rows edited inline on the list form; every action reads them back from the "Categories"
        /// parameter.
        /// </summary>
        [DataField]
        public List<GradebookCategory> Categories { get; set; }

        /// <summary>
        /// Either "green" (the total is exactly 100) or "red". The WeightTotal template uses it as
        /// the CSS class of the total.
        /// </summary>
        [DataField]
        public string WeightTotalClass { get; set; }

        /// <summary>
        /// Per-row "Remove" checkbox; RemoveCategories deletes only the rows where it is set.
        /// </summary>
        [DataField]
        [NiceName("Remove")]
        public bool RemoveCategory { get; set; }

        /// <summary>
        /// Set by ForTab and read by ForTabForm's data-aware fields to switch between the notice
        /// and the category subview.
        /// </summary>
        [DataField]
        public bool ShowCategories { get; set; }

        /// <summary>
        /// Entry state for the course tab. It passes the incoming parameters back with
        /// ShowCategories added, so the tab layout can choose what to display.
        /// </summary>
        public StateConfiguration ForTab
		{
			get
			{
				return new StateConfiguration()
				{
					Command = Commands.ForTab.ToString().ToUpper(),
					LayoutCommand = LayoutCommands.ForTabForm.ToString().ToUpper(),
					OperatingOnTypes = new List<Type> { typeof(GradebookCategory) },
					Method = MethodConfiguration.LambdaMethod(p =>
					{
                        // ShowCategories stays false unless every check below passes. A missing
                        // CourseID, a course with no gradebook, or a gradebook without categories
                        // all hide the editor.
                        var showCategories = false;
                        var courseID = p.GetValueOr<Guid?>("CourseID");
                        if(courseID!=null)
                        {
                            var gradebook = Gradebook.App.GetByCourse(courseID.Value);
                            if(gradebook != null)
                            {
                                if(gradebook.UseGradebookCategories)
                                {
                                    showCategories = true;
                                }
                            }
                        }
                        // The parameter dictionary itself is returned, so CourseID and any
                        // GradebookID it carries reach ForTabForm's data fields unchanged.
                        p["ShowCategories"] = showCategories;
					    return new List<object>{ p };
					})
				};
			}
		
		}

        /// <summary>
        /// Loads the category list for one gradebook. It needs a GradebookID; the weighting flag
        /// defaults to the gradebook's own setting.
        /// </summary>
        public StateConfiguration ForGradebookList
		{
			get
			{
				return new StateConfiguration()
				{
					Command = Commands.ForGradebookList.ToString().ToUpper(),
					LayoutCommand = LayoutCommands.ForGradebookListForm.ToString().ToUpper(),
					OperatingOnTypes = new List<Type> { typeof(GradebookCategoryView) },
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
					    
                        var gradebookID = p.GetValueOr<Guid?>("GradebookID");
                        var courseID = p.GetValueOr<Guid?>("CourseID");
                        // A missing GradebookID always ends in an exception. If a CourseID is
                        // present and that course has no gradebook, the setup message is thrown
                        // here instead of the generic one below.
                        if(gradebookID==null&&courseID!=null)
                        {
                            var gradebook = Gradebook.App.GetByCourse(courseID.Value);
                            if(gradebook==null)
                                throw new Exception("The gradebook is not setup for this course yet!");
                        }
                        if(gradebookID==null)
                            throw new Exception("GradebookID was not provided and is required to use this form!");

                        // Loaded in both branches, because the gradebook's stored weighting flag
                        // is the fallback whenever no flag is posted.
                        var gradebookFull = Gradebook.App.Get(gradebookID.Value);
                        var obj = p.GetValueOr<object[]>("List",null);

					    // When a non-empty "List" is passed, its first entry supplies the
					    // categories and flag to show, so the screen reflects the values currently
					    // being edited rather than the stored rows.
					    if(obj!=null&&obj.Length>0)
					    {
					        var pd = new ParameterDictionary(obj[0]);
					        // A missing Categories entry becomes an empty list, so the sum below
					        // is 0 and the total shows red.
					        var categories = pd.GetValueOr<List<GradebookCategory.Full>>("Categories",null)??new List<GradebookCategory.Full>();
					        var usegw = pd.GetValueOr<bool?>("UseGradebookCategoryWeighting");
					        // Sum over a nullable int property: rows without a weight add nothing.
					        // Example: 40, 35 and an empty weight give 75, which renders red.
					        var weightTotal =categories.Sum(x=>x.WeightPercentage);

                            foreach(var i in categories)
                            {
                                // Each row gets the same flag as the header checkbox, so a posted
                                // flag overrides the gradebook's stored one on every row.
                                i.UseGradebookCategoryWeighting = usegw ?? gradebookFull.UseGradbookCategoryWeighting;
                            }
                            
					        return new
					        {
					            UseGradebookCategoryWeighting = usegw ?? gradebookFull.UseGradbookCategoryWeighting,
                                Categories = categories,
                                WeightTotal = weightTotal,
                                WeightTotalClass = weightTotal==100?"green":"red",
                                GradebookID = gradebookID
					        };
					    }
					    else
					    {
					        // No posted list, so rows come from the store. They are sorted by
					        // Title below before display.
					        var categories = GradebookCategory.App.GetByGradebookID(gradebookID.Value);
					        foreach(var x in categories)
					        {
					            x.UseGradebookCategoryWeighting = gradebookFull.UseGradbookCategoryWeighting;
					        }
					        // Example: stored weights 50 and 50 give 100, so WeightTotalClass is
					        // "green"; 50 and 40 give 90 and "red".
					        var weightTotal = categories.Sum(x=>x.WeightPercentage);

                            return new List<object>{new
					        {
								UseGradebookCategoryWeighting = gradebookFull.UseGradbookCategoryWeighting,
					            Categories = categories.OrderBy(x=>x.Title).ToList(),
					            WeightTotal = weightTotal,
					            WeightTotalClass = weightTotal==100?"green":"red",
                                GradebookID = gradebookID
					        }};
					    }
					})
				};
			}
		
		}

		/// <summary>
		/// Same action as SaveAllCategories, plus closing the screen. It edits a freshly built
		/// configuration, so SaveAllCategories itself keeps Close unset.
		/// </summary>
		public ActionConfiguration SaveAllCategoriesAndBack
		{
			get
			{
				var a = SaveAllCategories;
				a.Close =true;
				a.Command = Commands.SaveAllCategoriesAndBack.ToString().ToUpper();
				a.Label = LabelConfiguration.TextAndIcon("Save and Back","tw-icon-saveandclose");
				return a;
			}		
		}

		/// <summary>
		/// Persists the whole edited list in one call. Adding, reweighting and renaming are kept
		/// only in the form until this runs.
		/// </summary>
		public ActionConfiguration SaveAllCategories
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = Commands.SaveAllCategories.ToString().ToUpper(),
					Label = LabelConfiguration.TextAndIcon("Save Categories","tw-icon-save"),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
				    OperatingOnTypes = new List<Type> { typeof(GradebookCategory) },
                    CausesDataChange  = true,
					Method = MethodConfiguration.LambdaMethod( p =>
					{
					    var GradebookId = p.GetValueOr<Guid?>("GradebookID");
					    var UseGradebookCategoryWeighting = p.GetValueOr<bool?>("UseGradebookCategoryWeighting");
					    var Categories = p.GetValueOr<List<GradebookCategory>>("Categories",null);
					    // Both .Value reads throw InvalidOperationException if GradebookID or the
					    // weighting flag is absent. The Categories list, which may be null, goes
					    // to ReconcileCategories unchanged.
					    return GradebookCategory.App.ReconcileCategories(GradebookId.Value,UseGradebookCategoryWeighting.Value,Categories);
					})
				};
			}
		
		}

		/// <summary>
		/// Appends one category with a unique default title and resets every weight so the list
		/// sums to exactly 100. Only "Categories" is applied back to the form.
		/// </summary>
		public ActionConfiguration AddCategory
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = Commands.AddCategory.ToString().ToUpper(),
					Label = LabelConfiguration.TextAndIcon("Add Category","tw-icon-addnew"),
					CausesDataChange = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ApplyParametersOnReturn = new List<string>{"Categories"},
				    OperatingOnTypes = new List<Type> { typeof(GradebookCategoryView) },
					Method = MethodConfiguration.LambdaMethod( p =>
					{
                        var categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories",null)??new List<GradebookCategory.Full>();

					    // Tries "New Category 1", "New Category 2", … until no existing row has
					    // that exact title. Example: rows titled "New Category 1" and "Tests"
					    // produce "New Category 2".
					    int ii = 1;
					    var newtitle = "";
					    while(newtitle==""||categories.Where(x=>x.Title==newtitle).Count()>0)
					    {
                            newtitle = $"New Category {ii}";
		                    ii++;
					    }

                        //int calc weight percentage for categories
                        int iTmp = categories.Count()+1;
						// Integer split over existing rows plus the new one; the leftover from the
						// division goes to the new row. Example: 2 existing rows → iTmp 3, iPerc
						// 33, iRemaining 1, so the weights become 33, 33, 34. With no rows, the
						// new row gets 100.
						int iPerc = 100/iTmp;
						int iRemaining = 100-(iPerc*iTmp);
				        foreach(var x in categories)
				        {
							x.WeightPercentage = iPerc;				        
				        }

	                    
                        // The new row gets a fresh GUID only in the form. It reaches the store
                        // only when a save action passes the list to ReconcileCategories.
                        categories.Add(new GradebookCategory.Full(){
							GradebookCategoryID = Guid.NewGuid(),
							Title = newtitle,
							WeightPercentage = iPerc+iRemaining
						});
                        
					    // The weights were just split to total 100, so the total and green class
					    // are returned as constants rather than summed.
					    return new
					    {
					        Categories = categories,
					        WeightTotalClass = "green",
					        WeightTotal = 100,
					    };
					})
				};
			}		
		}

        /// <summary>
        /// Deletes every checked row from the store immediately, then, if anything was removed,
        /// spreads 100% evenly over the rows that remain.
        /// </summary>
        public ActionConfiguration RemoveCategories
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = Commands.RemoveCategories.ToString().ToUpper(),
					Label = LabelConfiguration.TextAndIcon("Remove Checked Categories","tw-icon-delete"),
                    CausesDataChange = true,
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					ApplyParametersOnReturn = new List<string>{"Categories"},
                    OperatingOnTypes = new List<Type> { typeof(GradebookCategoryView) },
					Method = MethodConfiguration.LambdaMethod( p =>
					{
					    var categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories",null)??new List<GradebookCategory.Full>();

					    // Starts as Success and collects only failed deletes. Failures whose first
					    // result has warning level Offline are not added, so they do not block the
					    // rest of this method.
					    var valres = Common.Lib.Validation.ValidationResultCollection.Success;
					    // Lazy query over the posted list. It is enumerated both for the deletes
					    // and for the count further down, each time against that same original
					    // list.
					    var removecats = categories.Where(x=>x.RemoveCategory);
					    foreach(var x in removecats)
					    {
                            var res = GradebookCategory.App.Delete(x.GradebookCategoryID);
                            if(!res.WasSuccessful&&res.ExceptionsWarningsAndFatals[0].ResultWarningLevel!=Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Offline)
                                valres+=res;
					    }

                        // Any collected failure is returned as is, leaving the form's list and
                        // weights untouched.
                        if(!valres.WasSuccessful)
                        {
                            return valres;
                        }
                        else
                        {
                            // Unchecked rows stay. Redistribution is skipped when nothing was
                            // checked, and when no rows remain, which also avoids dividing by
                            // zero.
                            categories = categories.Where(x=>!x.RemoveCategory).ToList();
                            if(removecats.Count()>0&&categories.Count>0)
                            {
                                int iTmp = categories.Count();
							    int iPerc = 100/iTmp;
							    // Example: 3 remaining rows → iPerc 33, iRemaining 1, so the last
							    // row gets 34 and the total is 100. With 4 rows, each gets 25 and
							    // iRemaining is 0.
							    int iRemaining = 100-(iPerc*iTmp);
				                foreach(var x in categories)
				                {
							        x.WeightPercentage = iPerc;				        
				                }
                                if(iRemaining>0)
                                {
                                    var cat = categories.Last();
                                    cat.WeightPercentage = cat.WeightPercentage+iRemaining;
                                }
                            }

					        // The returned total is the constant 100 and green, whether or not the
					        // weights were redistributed.
					        return new
					        {
					            Categories = categories,
					            WeightTotalClass = "green",
					            WeightTotal = 100,
					        };
                        }
					})
				};
			}		
		}

		/// <summary>
		/// Recomputes the total from the posted weights without changing any rows. Only
		/// "WeightTotal" is listed to be applied back to the form.
		/// </summary>
		public ActionConfiguration RefreshWeightTotal
		{
			get
			{
				return new ActionConfiguration()
				{
					Command = Commands.RefreshWeightTotal.ToString().ToUpper(),
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					Label = LabelConfiguration.TextAndIcon("Refresh Total","tw-icon-refresh"),
					ApplyParametersOnReturn = new List<string>{"WeightTotal"},
					Method = MethodConfiguration.LambdaMethod( p =>
					{
					    var categories = p.GetValueOr<List<GradebookCategory.Full>>("Categories",null)??new List<GradebookCategory.Full>();
					    var weightTotal = categories.Sum(x=>x.WeightPercentage);
					    return new
					    {
					        WeightTotal = weightTotal,
					        WeightTotalClass = weightTotal==100?"green":"red",
					    };
					})
				};
			}		
		}

        /// <summary>
        /// Course tab layout. Its two data-aware items show exactly one of the notice or the
        /// category list, depending on ShowCategories.
        /// </summary>
        public LayoutConfiguration ForTabForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = LayoutCommands.ForTabForm.ToString().ToUpper(),
					DataFields = new List<string>{"ShowCategories","GradebookID","CourseID"},ListenForDataChanges=true,
					Items = new List<LayoutFieldConfiguration>
					{

						FieldConfiguration.TemplateField("This gradebook does not use categories, if you would like to use categories, please change your gradebook settings.").WithDataAwareness(new DataAwareChangeConfiguration{
							PropertyName="ShowCategories",Value = true, Type = DataAwareChangeTypeEnum.HideOnEqual}),

						SubviewConfiguration.Simple("null",typeof(GradebookCategoryView),Commands.ForGradebookList.ToString().ToUpper()).WithDataAwareness(new DataAwareChangeConfiguration{
							PropertyName="ShowCategories",Value = true, Type = DataAwareChangeTypeEnum.ShowOnEqual}),

					}
				};
			}
		
		}

		/// <summary>
		/// ForGradebookListForm with a Close button appended and "Save and Back" inserted as the
		/// first toolbar item. The base getter builds a new form on each call, so these changes do
		/// not leak into the plain form.
		/// </summary>
		public LayoutConfiguration ForGradebookListFormWithClose
		{
			get
			{
			    var conf = ForGradebookListForm;
				conf.LayoutCommand = LayoutCommands.ForGradebookListFormWithClose.ToString().ToUpper();
				conf.TopToolbar.Add(ToolbarItemConfiguration.Action(Commands.Close.ToString()));
                conf.TopToolbar.InsertAt(0,ToolbarItemConfiguration.Action(Commands.SaveAllCategoriesAndBack.ToString()));
			    return conf;
			}		
		}

		/// <summary>
		/// Inline editor for the category list. The weight total template appears only while
		/// UseGradebookCategoryWeighting is checked. Changing that checkbox triggers a refresh, and
		/// changing it or the per-row Remove box is listed in IgnoreDirtyOn.
		/// </summary>
		public LayoutConfiguration ForGradebookListForm
		{
			get
			{
				return new FormConfiguration()
				{
					LayoutCommand = LayoutCommands.ForGradebookListForm.ToString().ToUpper(),
					Label = LabelConfiguration.TextOnly("Categories"),
					ListenForDataChanges = true,
					TakeDataWhenRefreshing = true,
                    RefreshOnPropertyNameChange = new List<string>{"UseGradebookCategoryWeighting"},
                    IgnoreDirtyOn = new List<string>{"RemoveCategory","UseGradebookCategoryWeighting"},
					DataFields = new List<string>{"UseGradebookCategoryWeighting","Categories","WeightTotal","WeightTotalClass","GradebookID"},
	                TopToolbar = AddHelpIf(LayoutCommands.ForGradebookListForm.ToString().ToUpper(), new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action(Commands.SaveAllCategories.ToString()),
						ToolbarItemConfiguration.Action(Commands.AddCategory.ToString()),
						ToolbarItemConfiguration.Action(Commands.RemoveCategories.ToString()),
					}),
					Items = new List<LayoutFieldConfiguration>
					{
						new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal{ FieldConfiguration
						    .CheckBox("UseGradebookCategoryWeighting").Flex(6).WithWrapperCssClass("tw-no-control-label")
						    .WithQuickTip("Category weighting allows teachers to assign different levels of 'weight' to particular assignments within a course. The value of an assignment is determined by the weight of the category that it falls under. For example, an assignment under the 'Tests' category, such as a final test, may be given more 'weight' in determining a course grade than an individual homework assignment in the 'Homework' category, which may reflect only a small percentage of the final grade. If you leave this unchecked, then the final grade will be determined by the value of the assignments alone and JalmeVo will ignore category weights altogether (if there are multiple categories, they will all be worth the same)."),
						    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>{
						        FieldConfiguration.Auto("WeightTotal")
						        .WithTemplate(
						            @"<h5>Weights must add up to 100%</h5><span class=""{{WeightTotalClass}}"">Weights Total: <b>{{WeightTotal}}%</b></span>")
						            .WithDataAwareness(new DataAwareChangeConfiguration{
						                    Type= DataAwareChangeTypeEnum.ShowOnEqual, PropertyName="UseGradebookCategoryWeighting",
						                    Value=true}),
								FieldConfiguration.Button(Commands.RefreshWeightTotal.ToString()),
							}
							).WithCssClass("tw-no-control-label")
                        }),
                        
						new InlineListConfiguration{PropertyName ="Categories", Items = new List<LayoutFieldConfiguration>{
									new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal{
										FieldConfiguration.Auto("Title"),
										FieldConfiguration.NumberField("WeightPercentage","Weight",new NumberFieldConfiguration{AllowDecimals = false, AllowNegatives=false}),
										FieldConfiguration.CheckBox("RemoveCategory")
									})
								} 
						},
					}
				};
			}
		
		}
		

		/// <summary>
		/// Drops the gradebook title column from the inherited grid.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.RemoveBy("GradebookTitle");
		}

        /// <summary>
        /// Removes the gradebook picklist from the new-item field list. EditFormFields builds on
        /// the same list, so the edit form loses it too unless OverrideNewFormItems is set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields.RemoveBy("GradebookID");
		}	

        /// <summary>
        /// Primary key. It gets a new GUID when an item is created and is hidden and disabled on
        /// forms.
        /// </summary>
        [Common.Lib.Application.PrimaryKey]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
		[Common.Lib.Application.IsRequired]
		[NiceName("Gradebook Category")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.Hidden]
		[Common.Admin.Views.Disabled]
		public virtual System.Guid GradebookCategoryID {get;set;}

		/// <summary>
		/// Foreign key to Gradebook. Its Title is shown through the GradebookTitle property, and
		/// values are picked from the gradebook picklist.
		/// </summary>
		[Common.Lib.Application.ForeignKey(typeof(Gradebook),"Title", "GradebookTitle", "Gradebook")]
		[NiceName("Gradebook")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.PicklistField(PicklistName = typeof(Gradebook.GradebookPickList), Mode = PicklistMode.TermSpecified)]
		public virtual System.Guid? GradebookID {get;set;}

		/// <summary>
		/// Display-only gradebook title that the foreign key above fills in; it is the column
		/// removed from grids scoped to one gradebook.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField]
		[Sortable]
		[Searchable]
		[NiceName("Gradebook")]
		public string GradebookTitle {get;set;}

		/// <summary>
		/// Required; at most 100 characters; starts as an empty string on new items.
		/// </summary>
		[Common.Lib.Application.IsRequired]
		[Common.Lib.Application.StringLength(100)]
		[NiceName("Title")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Lib.Application.NewValue("")]
		[Searchable]
		public virtual string Title {get;set;}

		/// <summary>
		/// Nullable. Rows without a value add nothing to the weight totals computed in this view.
		/// </summary>
		[NiceName("Weight Percentage")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		public virtual Nullable<System.Int32> WeightPercentage {get;set;}

		/// <summary>
		/// Set to the current time on new items and shown disabled, like the other audit fields
		/// below.
		/// </summary>
		[Common.Lib.Application.IsRequired]
		[NiceName("Created")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.Disabled]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created {get;set;}

		[NiceName("Created By")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.Disabled]
		public virtual Nullable<System.Guid> CreatedBy {get;set;}

		[Common.Lib.Application.IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.Disabled]
		[Common.Lib.Application.NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified {get;set;}

		[NiceName("Modified By")]
		[Sortable]
		[Common.Admin.Views.DataField]
		[DoNotEncode]
		[Common.Admin.Views.Disabled]
		public virtual Nullable<System.Guid> ModifiedBy {get;set;}
		

		/// <summary>
		/// Grid state limited to one gradebook. It loads rows through
		/// GradebookCategory.App.GetByGradebookID and matches the GradebookID property of the
		/// object it operates on.
		/// </summary>
		public virtual StateConfiguration ForGradebook
		{
			get
			{
				var a = RunAdjustment(this.Grid);
				a.Command = Commands.ForGradebook.ToString().ToUpper();
				a.LayoutCommand = LayoutCommands.ForGradebookForm.ToString().ToUpper();
				a.Method = MethodConfiguration.MethodInvoke(typeof(GradebookCategory.App), "GetByGradebookID");
				a.OperatingOnTypeMatchPropertyName = "GradebookID";
				return a;

			}		
		}

		/// <summary>
		/// Adapts the base grid form to one gradebook. Delete becomes "Remove", double-click opens
		/// EditForGradebook, and an "Edit " entry is inserted after the base Edit entry.
		/// </summary>
		public virtual LayoutConfiguration ForGradebookForm
		{
			get
			{
				var form = RunAdjustment(this.GridForm);
				form.LayoutCommand = LayoutCommands.ForGradebookForm.ToString().ToUpper();
                form.Items.ChangeBy(a=>a is GridConfiguration,a=>{
                            var g = a as GridConfiguration;
                            g.ColumnSetup.RemoveBy("GradebookTitle");
                            g.ContextMenu.ChangeBy(x=>x.PropertyName=="Delete",x=>{
                                 x.PropertyName="DeleteForGradebook";
                                 x.Title = "Remove";
                                 return x;});
                            g.DoubleClickPropertyName = Commands.EditForGradebook.ToString();
                            g.ContextMenu.InsertAfter(x=>
                            x.PropertyName==Commands.Edit.ToString(),
                            new ContextMenuConfiguration{ PropertyName=Commands.EditForGradebook.ToString(), Title="Edit "});
                            g.ContextMenu.ChangeBy(x=>x.PropertyName==Commands.Edit.ToString(),x=>{x.Title = "Edit Relationship to "; return x;});
						return g;
                });
                form.TopToolbar.ChangePropertyName(Commands.New.ToString(),Commands.NewForGradebook.ToString());
                // The fallback sort is applied only when the base form has no initial sort of its
                // own.
                if(form.InitialSort==null)
                    AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName(Commands.Delete.ToString(),Commands.DeleteForGradebook.ToString());
                form.Label = LabelConfiguration.TextOnly("Gradebook Categories");
                // Some base forms have no bottom toolbar, so the "Tree" button is removed only
                // when one exists.
                if(form.BottomToolbar!=null)
			        form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
		}

		/// <summary>
		/// Header for the new-item form. It renders the Title of the __view context object (the
		/// gradebook being viewed) in bold.
		/// </summary>
		[Common.Admin.Views.TemplateField]
		public string NewForGradebookTemplate
		{
		    get
		    {
			    return "<div class='tw-info-header'>Add Gradebook Category to Gradebook <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
		}

		/// <summary>
		/// New-item state within one gradebook, labelled with the add icon only (no text).
		/// </summary>
		public virtual StateConfiguration NewForGradebook
		{
			get
			{
				var s = RunAdjustment(this.New);
				s.Command = Commands.NewForGradebook.ToString().ToUpper();
				s.LayoutCommand = LayoutCommands.NewForGradebookForm.ToString().ToUpper();
                s.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
				return s;
			}
		}

		/// <summary>
		/// New-item form without the gradebook picker. The ID field is wrapped in a find-or-create
		/// fieldset, and Enter triggers save-and-new.
		/// </summary>
		public virtual LayoutConfiguration NewForGradebookForm
		{
			get
			{
                var form =RunAdjustment(this.NewForm);
                var join = new Common.Lib.ParameterMap("GradebookCategoryTitle","GradebookCategoryTitle");
				form.LayoutCommand = LayoutCommands.NewForGradebookForm.ToString().ToUpper();
				form.Items.RemoveBy("GradebookID");
                form.Label.Text = "Add Gradebook Category to Gradebook";
                form.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForGradebookTemplate"));
                form.Items.ReplaceBy(x=>x.PropertyName=="GradebookCategoryID",new FieldSetConfiguration{Label=LabelConfiguration.TextOnly("Find an existing Gradebook Category or create a new one..."),
                Layout=FieldSetLayout.Anchor95, Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("GradebookCategoryID").WithSize(SizeConfiguration.Anchor95)
                }});
                // The continue button is renamed to SaveNewAndNew so it matches the Enter key
                // binding set on the next line.
                form.TopToolbar.ChangePropertyName(Commands.SaveNewAndContinue.ToString(),Commands.SaveNewAndNew.ToString());
                form.TopToolbar.SetEnter(Commands.SaveNewAndNew.ToString());
                form.FocusPropertyName = FirstFocusableField(form.Items);
				return form;
            }
		}

		/// <summary>
		/// Edit state within one gradebook, labelled with the edit icon only (no text).
		/// </summary>
		public virtual StateConfiguration EditForGradebook
		{
			get
			{
				var s = RunAdjustment(this.Edit);
				s.Command = Commands.EditForGradebook.ToString().ToUpper();
				s.LayoutCommand = LayoutCommands.EditForGradebookForm.ToString().ToUpper();
                s.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-edit");
				return s;
			}
		}

		/// <summary>
		/// Base edit form without the gradebook picker, with the first focusable field marked.
		/// </summary>
		public virtual LayoutConfiguration EditForGradebookForm
		{
			get
			{
                var form = RunAdjustment(this.EditForm);
				form.LayoutCommand = LayoutCommands.EditForGradebookForm.ToString().ToUpper();
				form.Items.RemoveBy("GradebookID");
                MarkFirstFocusField(form.Items);
				return form;
            }
		}

		/// <summary>
		/// Base delete action under the gradebook-scoped command name, relabelled "Remove".
		/// </summary>
		public virtual ActionConfiguration DeleteForGradebook
		{
			get
			{
				var s = RunAdjustment(this.Delete);
				s.Command = Commands.DeleteForGradebook.ToString().ToUpper();
				s.Label.Text = "Remove";
				return s;
			}		
		}

		/// <summary>
		/// The two ID columns are added with width 0, so they stay in the column set alongside the
		/// visible Title, gradebook and weight columns.
		/// </summary>
		public override System.Collections.Generic.List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var list = new FastColumnList();
			    list.Add("Title",240);
			    list.Add("GradebookCategoryID",0);
			    list.Add("GradebookTitle",120);
			    list.Add("GradebookID",0);
			    list.Add("WeightPercentage",120);
				return list;
			}
		}
        public override string GridLabelText
        {
            get
            {
                return "Gradebook Categories";
            }
        }
        /// <summary>
        /// Grids start sorted by Title, ascending.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort
        {
			get
			{
                return new Common.Lib.Linq.SortBy
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Asc,
                };
			}
        }
        public override string EditFormTitle
        {

            get
            {
                return "Edit Gradebook Category: {{Title}}";
            }
        }

        /// <summary>
        /// New-form fields plus a tab that holds the category's gradebook entries subview and the
        /// modifiable tab for this category's ID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var folist = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                folist.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Gradebook Entries",typeof(GradebookEntryView),LayoutCommands.ForGradebookCategory.ToString().ToUpper()),
                        GetModifiableTab("GradebookCategoryID")
                    }
                });
                return folist;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields (GradebookCategoryID) and appends the audit
        /// fields and GradebookTitle, skipping any name already present, so each is listed only
        /// once.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
		    get
		    {
		        var fields = this.NewFormAdditionalDataFields;
                var list = fields.ToList();
                if(!list.Contains("Created"))
                    list.Add("Created");
                if(!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if(!list.Contains("Modified"))
                    list.Add("Modified");
                if(!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");
                if(!list.Contains("GradebookTitle"))
                    list.Add("GradebookTitle");
                fields = list.ToArray();
		        return fields;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Gradebook Category";
            }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("GradebookID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("WeightPercentage"),

                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]{"GradebookCategoryID"};
            }
        }

        /// <summary>
        /// State and action names of the gradebook category screens; each is sent upper-cased.
        /// </summary>
        public enum Commands { AddCategory, Close, Delete, DeleteForGradebook, Edit, EditForGradebook, ForGradebook, ForGradebookList, ForTab, New, NewForGradebook, RefreshWeightTotal, RemoveCategories, SaveAllCategories, SaveAllCategoriesAndBack, SaveNewAndContinue, SaveNewAndNew }

        /// <summary>
        /// Layout names the states above render with; each is sent upper-cased.
        /// </summary>
        public enum LayoutCommands { EditForGradebookForm, ForGradebookCategory, ForGradebookForm, ForGradebookListForm, ForGradebookListFormWithClose, ForTabForm, NewForGradebookForm }
	}

}
