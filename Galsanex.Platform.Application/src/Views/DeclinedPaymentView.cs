/*
 * Defines an admin CRUD view for declined-payment records, each tied to a parent record of some
 * system class through ParentID and ParentSystemClassID. The outer view declares the bound fields
 * with display and validation attributes and overrides base grid and form members. It also derives
 * parent-scoped variants from the base Grid, New, Edit and Delete configurations, so rows can be
 * listed, added, edited and deleted in the context of one parent. EditParentDynamic opens the
 * parent's own editor by reading three computed fields (EditorViewType, MapParentIDToOnEdit,
 * EditParentCommand) from the selected row. Parent linking runs through ParentFinder,
 * ParentFinderNew with SaveParentFinderNew, and the nested ParentFinderView; each ends by setting
 * the two parent fields and calling DeclinedPayment.App.Update. The nested NiceView configures a
 * join-style view over composites that uses the App factory and update methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views {
	/// <summary>
	/// The attributes on each property declare its label, whether it can be sorted or searched,
	/// length limits and the value a new record starts with; the overridden members below turn
	/// those fields into grids, forms and toolbars.
	/// </summary>
	public class DeclinedPaymentView : CrudViewBaseSimple<DeclinedPayment, DeclinedPayment.Full, DeclinedPayment.App, Data.tw_DeclinedPayment, System.Guid> {
		/// <summary>
		/// ParentTitle and ParentSystemClassTitle have no logic of their own here; ForParentForm
		/// strips both from the grid and its data fields, because there every row shares the same
		/// parent.
		/// </summary>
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
		/// Computed on every read from the row's ParentSystemClassID, and the setter discards
		/// writes. EditParentDynamic names this property in GetViewNameFromPropertyName, so it
		/// decides which editor view opens for the parent.
		/// </summary>
		[DataField]
		public Type EditorViewType {
			get {
				return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID"));
			}
			set {
			}
		}

		/// <summary>
		/// Constant read through EditParentDynamic's GetCommandFromPropertyName, so the parent's
		/// editor is always launched with the EDIT command.
		/// </summary>
		[DataField]
		public string EditParentCommand {
			get {
				return "EDIT";
			}
		}

		[DataField]
		public string MapParentIDToOnEdit {
			get {
				// Returns the name of the parent type's first primary key, so EditParentDynamic
				// can hand ParentID to the parent editor under that name. It is null when the
				// class ID is missing, the type is unknown, the instance isn't an
				// IGalsanexLinqObject or it has no keys. Activator.CreateInstance throws if the
				// type has no public parameterless constructor.
				var parentSystemClassID = GetFromTransformObject<int?>("ParentSystemClassID");
				if (parentSystemClassID.HasValue) {
					var type = SystemClass.App.GetType(parentSystemClassID.Value);
					if (type != null) {
						// A throwaway instance is built only to read PrimaryKeyNames; for a parent
						// type whose keys are {"XID", "YID"}, the result is "XID".
						var thingObject = Activator.CreateInstance(type) as IGalsanexLinqObject;
						if (thingObject != null) {
							var pks = thingObject.PrimaryKeyNames;
							if (pks.Length > 0) return pks[0];
						}
					}
				}

				return null;
			}
			// Assignments are ignored, so the value shown is always the one recomputed by the
			// getter.
			set {
			}
		}

		/// <summary>
		/// Primary key of the record; it is hidden and disabled, and new records start with the
		/// Empty special value.
		/// </summary>
		[PrimaryKey]
		[IsRequired]
		[NiceName("Declined Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.Empty)]
		[Hidden]
		[Disabled]
		public virtual System.Guid DeclinedPaymentID { get; set; }

		/// <summary>
		/// ParentID and ParentSystemClassID together point at the parent record; the parent-scoped
		/// forms and EditFormFields remove both from their field lists.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid ParentID { get; set; }

		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual int ParentSystemClassID { get; set; }

		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal Amount { get; set; }

		/// <summary>
		/// Payment date is kept as text of at most 50 characters, not as a date type, so it is
		/// searched as a string.
		/// </summary>
		[IsRequired]
		[NiceName("Payment Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[StringLength(50)]
		public virtual string PaymentDate { get; set; }

		[IsRequired]
		[NiceName("Payment Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[StringLength(50)]
		public virtual string PaymentType { get; set; }

		[IsRequired]
		[NiceName("Payment Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[StringLength(1000)]
		public virtual string PaymentDescription { get; set; }

		[IsRequired]
		[NiceName("Declined Notes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[StringLength(1000)]
		public virtual string DeclinedNotes { get; set; }

		/// <summary>
		/// New records start unresolved; BoolDisplay gives the labels for true, false and the third
		/// "unknown" state.
		/// </summary>
		[IsRequired]
		[NiceName("Resolved")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Resolved { get; set; }

		[IsRequired]
		[NiceName("Transaction")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NewValue("")]
		[StringLength(50)]
		public virtual string TransactionId { get; set; }

		/// <summary>
		/// The only optional link field: it has no IsRequired, and its Guid type is nullable.
		/// </summary>
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Guid? PaymentID { get; set; }

		/// <summary>
		/// Created and Modified start at the current time and are disabled in forms;
		/// EditFormAdditionalDataFields adds them and both By fields to the edit data.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Builds the OperatingOnTypes list with DeclinedPayment first and then appends each type
		/// TraitHelper reports for DeclinedPayment. If TraitHelper returns null, the list holds
		/// only DeclinedPayment.
		/// </summary>
		public StateConfiguration ChangeForDeclinedPayment(StateConfiguration state) {
			var types = new List<Type> { typeof(DeclinedPayment) };
			var insertTypes = TraitHelper.GetOperatingOnTypesFor<DeclinedPayment>();
			if (insertTypes != null) {
				foreach (var type in insertTypes) types.AddTo(type);
			}
			state.OperatingOnTypes = types;
			return state;
		}

		/// <summary>
		/// Puts the ParentFinder action first on the form's top toolbar and removes New. It also
		/// renames the EditForDeclinedPaymentForm entry to EditParentDynamic, so that button opens
		/// the parent's editor.
		/// </summary>
		public LayoutConfiguration ChangeForDeclinedPaymentForm(LayoutConfiguration layout) {
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForDeclinedPaymentForm", "EditParentDynamic");
			return layout;
		}

		/// <summary>
		/// Opens a NEW window whose view name is read from the row's ViewName property. When that
		/// window returns, every returned parameter ("*") is passed to SaveParentFinderNew.
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew {
			get {
				return new ViewLinkConfiguration {
					Command = "NEW",
					GetViewNameFromPropertyName = "ViewName",
					Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration {
						ActionPropertyName = "SaveParentFinderNew",
						ReturnParameters = new List<string> { "*" }
					})
				};
			}
		}

		public ActionConfiguration SaveParentFinderNew {
			get {
				return new ActionConfiguration {
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod(p => {
						// Either spelling of the system class key is accepted; the first one that
						// is present wins.
						var parentSystemClassID = p.GetValueOr<int?>("SystemClassID")
							?? p.GetValueOr<int?>("SystemClassId");
						var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID");
						// If either the class ID or the key is missing, nothing is saved and
						// success is reported, so the returning window sees no error.
						if (!parentSystemClassID.HasValue) return ValidationResult.Successful;
						if (!primaryKeyID.HasValue) return ValidationResult.Successful;
						// The record is built from the returned parameters first, and then the
						// parent fields are overwritten, so the returned class and key win over
						// any same-named values in p.
						var obj = DeclinedPayment.App.New(p);
						obj.ParentID = primaryKeyID.Value;
						obj.ParentSystemClassID = parentSystemClassID.Value;
						return DeclinedPayment.App.Update(obj);
					})
				};
			}
		}

		/// <summary>
		/// Opens the nested ParentFinderView in a window with the FIND command, mapping
		/// DeclinedPaymentID and ParentID between the two views.
		/// </summary>
		public ViewLinkConfiguration ParentFinder {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(ParentFinderView),
					Command = "FIND",
					Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					ParameterMapping = new ParameterMap("DeclinedPaymentID", "ParentID")
				};
			}
		}

		/// <summary>
		/// Reuses the Grid state but renames its command and layout and loads rows through
		/// DeclinedPayment.App.GetByParentID, pairing it with the FORPARENTFORM layout below.
		/// </summary>
		public virtual StateConfiguration ForParent {
			get {
				var answer = Grid;
				answer.Command = "FORPARENT";
				answer.LayoutCommand = "FORPARENTFORM";
				answer.Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "GetByParentID");
				return answer;
			}
		}

		/// <summary>
		/// Grid layout for the parent-scoped list: the parent columns and data fields are dropped,
		/// double-click opens the declined payment itself, and the plain Edit entry is retitled as
		/// editing the relationship.
		/// </summary>
		public virtual LayoutConfiguration ForParentForm {
			get {
				var answer = GridForm;
				answer.LayoutCommand = "FORPARENTFORM";
				answer.Items.ChangeBy(
					a => a is GridConfiguration,
					a => {
						var grid = a as GridConfiguration;
						grid.ColumnSetup.RemoveBy("ParentID");
						grid.ColumnSetup.RemoveBy("ParentTitle");
						grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
						grid.DoubleClickPropertyName = "EditDeclinedPayment";
						// The new EditDeclinedPayment entry is placed after Edit; the retitling on
						// the next line matches only PropertyName "Edit", so the inserted item
						// keeps its own title.
						grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {
							PropertyName = "EditDeclinedPayment",
							Title = "Edit Declined Payment"
						});
						grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Declined Payment"; return x; });
						return grid;
					}
				);
				AdjustGridSort(answer);
				var fields = answer.DataFields;
				fields.Remove("ParentID");
				fields.Remove("ParentTitle");
				fields.Remove("ParentSystemClassTitle");
				// This insert looks up the "Edit" entry, so it must run before Edit is renamed to
				// EditForParent on the next line, or the lookup would find nothing.
				answer.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditDeclinedPayment"));
				answer.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				answer.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				answer.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				answer.TopToolbar.RemoveBy("EditParentDynamic");
				answer.Label = LabelConfiguration.TextOnly("Declined Payments");
				// CleanupToolbarList runs last so it sees the toolbar after every insert, rename
				// and removal above.
				answer.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(answer.TopToolbar);
				// The bottom toolbar may be null here, so Tree is removed only when that toolbar
				// exists.
				if (answer.BottomToolbar != null) answer.BottomToolbar.RemoveBy("Tree");
				return answer;
			}
		}

		/// <summary>
		/// Parent-scoped New state: same as New but with its own command and layout names, and an
		/// icon-only label (null text).
		/// </summary>
		public virtual StateConfiguration NewForParent {
			get {
				var answer = New;
				answer.Command = "NEWFORPARENT";
				answer.LayoutCommand = "NEWFORPARENTFORM";
				answer.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return answer;
			}
		}

		/// <summary>
		/// Removes the parent fields and swaps the DeclinedPaymentID item for a horizontal fieldset
		/// holding that field at Anchor95 size, then gives it the initial focus.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm {
			get {
				var answer = NewForm;
				var parameterMapping = new ParameterMap("DeclinedPaymentTitle", "DeclinedPaymentTitle");
				answer.LayoutCommand = "NEWFORPARENTFORM";
				answer.Items.RemoveBy("ParentID");
				answer.Items.RemoveBy("ParentSystemClassID");
				answer.Items.ReplaceBy(x => x.PropertyName == "DeclinedPaymentID", new FieldSetConfiguration {
					Label = LabelConfiguration.TextOnly("Find an existing Declined Payment or create a new one..."),
					Layout = FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.Auto("DeclinedPaymentID").WithSize(SizeConfiguration.Anchor95),
					}
				});
				answer.FocusPropertyName = "DeclinedPaymentID";
				return answer;
			}
		}

		/// <summary>
		/// Parent-scoped Edit state with its own command and layout names and the edit-relation
		/// icon as its only label.
		/// </summary>
		public virtual StateConfiguration EditForParent {
			get {
				var answer = Edit;
				answer.Command = "EDITFORPARENT";
				answer.LayoutCommand = "EDITFORPARENTFORM";
				answer.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
				return answer;
			}
		}

		public virtual LayoutConfiguration EditForParentForm {
			get {
				var answer = EditForm;
				answer.LayoutCommand = "EDITFORPARENTFORM";
				answer.Items.RemoveBy("ParentID");
				answer.Items.RemoveBy("ParentSystemClassID");
				// Focus is marked after the removals, so it is chosen only among the fields that
				// remain.
				MarkFirstFocusField(answer.Items);
				return answer;
			}
		}

		public override LabelConfiguration EditButtonLabel {
			get {
				return LabelConfiguration.IconOnly("tw-icon-edit-relation");
			}
		}

		/// <summary>
		/// Opens this same view with EDIT in a window; its Selection setting is
		/// RequiredAndEnableOn. ForParentForm hooks it to double-click, the context menu and the
		/// toolbar.
		/// </summary>
		public virtual ViewLinkConfiguration EditDeclinedPayment {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(DeclinedPaymentView),
					Command = "EDIT",
					Label = LabelConfiguration.TextAndIcon("Edit Declined Payment", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOn()
				};
			}
		}

		/// <summary>
		/// Opens this view with NEW and IgnoreParameters set to "*", so no incoming parameter is
		/// passed to the new window.
		/// </summary>
		public virtual ViewLinkConfiguration NewDeclinedPayment {
			get {
				return new ViewLinkConfiguration {
					ViewName = typeof(DeclinedPaymentView),
					Command = "NEW",
					Label = LabelConfiguration.TextAndIcon("Create New DeclinedPayment", "tw-icon-addnew"),
					Launch = LaunchConfiguration.Window,
					IgnoreParameters = new List<string> { "*" }
				};
			}
		}

		/// <summary>
		/// Delete action renamed for the parent-scoped toolbar; clearing the label text leaves only
		/// its icon.
		/// </summary>
		public ActionConfiguration DeleteForParent {
			get {
				var answer = Delete;
				answer.Command = "DELETEFORPARENT";
				answer.Label.Text = null;
				return answer;
			}
		}

		/// <summary>
		/// Keys and the three computed fields EditParentDynamic reads are listed at width 0, so
		/// they are part of each row without taking space; the other columns get fixed widths.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns {
			get {
				var columns = new FastColumnList();
				columns.Add("DeclinedPaymentID", 0);
				columns.Add("ParentID", 0);
				columns.Add("ParentTitle", 200);
				columns.Add("EditorViewType", 0);
				columns.Add("MapParentIDToOnEdit", 0);
				columns.Add("EditParentCommand", 0);
				columns.Add("ParentSystemClassID", 0);
				columns.Add("ParentSystemClassTitle", 100);
				columns.Add("Amount", 120);
				columns.Add("PaymentDate", 120);
				columns.Add("PaymentType", 120);
				columns.Add("PaymentDescription", 120);
				columns.Add("DeclinedNotes", 120);
				columns.Add("Resolved", 72);
				columns.Add("TransactionId", 120);
				columns.Add("PaymentID", 120);
				return columns;
			}
		}

		public override string GridLabelText {
			get {
				return "Declined Payments";
			}
		}

		/// <summary>
		/// Initial ascending sort on ParentSystemClassID puts rows of the same parent type next to
		/// each other.
		/// </summary>
		public override SortBy GridInitialSort {
			get {
				return new SortBy { PropertyName = "ParentSystemClassID", Direction = SortDirection.Ascending };
			}
		}

		/// <summary>
		/// Removes New from the inherited grid toolbar and then applies Cleanup to the result.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar() {
			var toolbar = base.GridTopToolbar();
			toolbar.RemoveBy("New").Cleanup();
			return toolbar;
		}

		/// <summary>
		/// Built from base.Edit, so an Edit override in a derived view does not change it. For a
		/// row whose EditorViewType is T and whose MapParentIDToOnEdit is "XID", this opens T with
		/// the EDIT command and passes the row's ParentID under the name XID.
		/// </summary>
		public StateConfiguration EditParentDynamic {
			get {
				var answer = base.Edit;
				answer.Command = "EDITPARENTDYNAMIC";
				answer.GetViewNameFromPropertyName = "EditorViewType";
				answer.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
				answer.GetCommandFromPropertyName = "EditParentCommand";
				answer.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
				return answer;
			}
		}

		public override string EditFormTitle {
			get {
				return "Edit Declined Payment";
			}
		}

		/// <summary>
		/// Starts from OverrideNewFormItems when set, otherwise from NewFormFields passed through
		/// AdjustNewFormItems. It removes the parent fields and appends the modifiable fieldset for
		/// DeclinedPaymentID, so the edit form mirrors the new form without the parent keys.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.RemoveBy("ParentID");
				fields.RemoveBy("ParentSystemClassID");
				fields.Add(GetModifiableFieldset("DeclinedPaymentID"));
				return fields;
			}
		}

		/// <summary>
		/// The Contains checks keep the list free of repeats; with the default
		/// {"DeclinedPaymentID"} the result has five entries, the key followed by the four audit
		/// fields.
		/// </summary>
		public override string[] EditFormAdditionalDataFields {
			get {
				var fields = NewFormAdditionalDataFields.ToList();
				if (!fields.Contains("Created")) fields.Add("Created");
				if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
				if (!fields.Contains("Modified")) fields.Add("Modified");
				if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
				return fields.ToArray();
			}
		}

		public override string NewFormTitle {
			get {
				return "Add Declined Payment";
			}
		}

		/// <summary>
		/// List order sets the order of fields on the new form; the parent keys are listed here and
		/// removed again by the parent-scoped and edit forms.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields {
			get {
				return new List<LayoutFieldConfiguration> {
					FieldConfiguration.Auto("ParentID"),
					FieldConfiguration.Auto("ParentSystemClassID"),
					FieldConfiguration.Auto("Amount"),
					FieldConfiguration.Auto("PaymentDate"),
					FieldConfiguration.Auto("PaymentType"),
					FieldConfiguration.Auto("PaymentDescription"),
					FieldConfiguration.Auto("DeclinedNotes"),
					FieldConfiguration.Auto("Resolved"),
					FieldConfiguration.Auto("TransactionId"),
					FieldConfiguration.Auto("PaymentID")
				};
			}
		}

		/// <summary>
		/// Only the primary key is carried as extra data on the new form; the edit form adds the
		/// audit fields to this list.
		/// </summary>
		public override string[] NewFormAdditionalDataFields {
			get {
				return new string[] { "DeclinedPaymentID" };
			}
		}

		/// <summary>
		/// Finder launched by ParentFinder; when a parent is chosen, OnSelect writes the link into
		/// a declined payment.
		/// </summary>
		public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<DeclinedPayment, DeclinedPayment> {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters) {
                // Builds the record from the passed parameters and sets both parent fields. It
                // takes the record key from PrimaryKeyID, falling back to Guid.Empty, and then
                // saves through App.Update.
                var thing = DeclinedPayment.App.New(Parameters);
                thing.ParentID = ParentID;
                thing.ParentSystemClassID = ParentSystemClassID;
                thing.DeclinedPaymentID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return DeclinedPayment.App.Update(thing);
            }

            /// <summary>
            /// Returns a new list holding only DeclinedPayment on every read.
            /// </summary>
            public override List<Type> OperatingOnTypes {
                get {
                    var answer = new List<Type>();
                    answer.Add(typeof(DeclinedPayment));
                    return answer;
                }
            }

            /// <summary>
            /// Pick-list creator whose only override fixes its target type to DeclinedPayment.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase {
                public override Type TargetType {
                    get { return typeof(DeclinedPayment); }
                }
            }
        }

        /// <summary>
        /// Join-style view over DeclinedPayment composites; it repeats the record's own fields but
        /// has no ParentID or ParentSystemClassID, and only ParentTitle describes the parent.
        /// </summary>
        public class NiceView : Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase<DeclinedPayment,DeclinedPayment.Full,DeclinedPayment.App,tw_DeclinedPayment,System.Guid,DeclinedPayment,DeclinedPayment.Composite,System.Guid, NiceView>
        {
            [PrimaryKey]
            [IsRequired]
            [NiceName("Declined Payment")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.Empty)]
            [Hidden]
            [Disabled]
            public virtual System.Guid DeclinedPaymentID { get; set; }

            [IsRequired]
            [NiceName("Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual decimal Amount { get; set; }

            [IsRequired]
            [NiceName("Payment Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [StringLength(50)]
            public virtual string PaymentDate { get; set; }

            [IsRequired]
            [NiceName("Payment Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [StringLength(50)]
            public virtual string PaymentType { get; set; }

            [IsRequired]
            [NiceName("Payment Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [StringLength(1000)]
            public virtual string PaymentDescription { get; set; }

            [IsRequired]
            [NiceName("Declined Notes")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [StringLength(1000)]
            public virtual string DeclinedNotes { get; set; }

            [IsRequired]
            [NiceName("Resolved")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Resolved { get; set; }

            [IsRequired]
            [NiceName("Transaction")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [NewValue("")]
            [StringLength(50)]
            public virtual string TransactionId { get; set; }

            [NiceName("Payment")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? PaymentID { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual System.DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Guid? CreatedBy { get; set; }

            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            public virtual System.DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Guid? ModifiedBy { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// These plain properties carry no DataField or other attributes, unlike the fields
            /// above.
            /// </summary>
            public string EditCommand { get; set; }

            public string EditViewName { get; set; }

            public int? ThingSystemClassID { get; set; }

            public Guid? ThingID { get; set; }

            public Guid PrimaryKeyID { get; set; }

            public Guid DonationID { get; set; }

            public string InvoiceNumber { get; set; }

            /// <summary>
            /// Adds DeclinedPayment to whatever OperatingOnTypes list the base grid state already
            /// has.
            /// </summary>
            public override StateConfiguration Grid {
                get {
                    var answer = base.Grid;
                    answer.OperatingOnTypes.Add(typeof(DeclinedPayment));
                    return answer;
                }
            }

            public override MethodConfiguration GridMethodConfiguration {
                get {
                    // Uses OverrideGridMethodConfiguration when it is set; otherwise the explicit
                    // parameter types pick the SearchComposites overload taking a Guid and a
                    // QueryModifier.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// This getter and the ones below return fixed values and ignore assignments, so
            /// setting them on an instance has no effect.
            /// </summary>
            public override Type MainViewType {
                get { return typeof(DeclinedPaymentView); }
                set { }
            }

            public override Type JoinConcernViewType {
                get { return typeof(DeclinedPaymentView); }
                set { }
            }

            public override string JoinConcernTitlePropertyName {
                get { return "DeclinedPaymentTitle"; }
                set { }
            }

            public override string QuickAddEmptyStringErrorMessage {
                get { return "Please provide a Declined Payment!"; }
                set { }
            }

            public override string QuickSaveMask {
                get { return "Saving Declined Payment"; }
                set { }
            }

            public override string AddLinkText {
                get { return "[+] Add Declined Payment..."; }
                set { }
            }

            /// <summary>
            /// Each delegate is formed from a method group on DeclinedPayment.App, and C# picks the
            /// overload that matches the Func signature, for example New(Guid, int) here.
            /// </summary>
            public override Func<Guid, int, DeclinedPayment> MethodForNewJoinObject {
                get { return DeclinedPayment.App.New; }
                set { }
            }

            public override Func<DeclinedPayment, ValidationResultCollection> MethodForUpdateJoinObject {
                get { return DeclinedPayment.App.Update; }
                set { }
            }

            /// <summary>
            /// NewComposite must accept a Guid, an int and a string to fit this signature;
            /// UpdateComposite below returns the validation results of saving a composite.
            /// </summary>
            public override Func<Guid, int, string, DeclinedPayment.Composite> MethodForNewComposite {
                get { return DeclinedPayment.App.NewComposite; }
                set { }
            }

            public override Func<DeclinedPayment.Composite, ValidationResultCollection> MethodForUpdateComposite {
                get { return DeclinedPayment.App.UpdateComposite; }
                set { }
            }
        }
    }
}
