/*
 * Extension methods that edit admin view configurations in place: grid column lists, toolbar item
 * lists, and layout field trees in which container entries hold child lists. Most methods change
 * the list they receive and return that same list, so calls can be chained. The layout helpers
 * build on a few recursive walks. ChangeBy visits every field and descends into containers, and it
 * carries renaming, retitling, tab moves and view-type changes. FindNested and RemoveNested carry
 * lookups and moves. ToArrayStoreJSON turns pick list items into a quoted array literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Common.Admin.Views
{
	public static class Extensions
	{
		public static List<GridColumnConfiguration> RemoveBy(this List<GridColumnConfiguration> cols, string PropertyName)
		{
			// Walks backwards so RemoveAt never shifts an entry that is still to be checked; every
			// column with the name is removed, not just the first.
			for (int i = cols.Count - 1; i >= 0; i--)
			{
				if( cols[i].PropertyName == PropertyName ) cols.RemoveAt( i );
			}

			return cols;
		}

		public static List<GridColumnConfiguration> MoveTo(this List<GridColumnConfiguration> cols, string PropertyName, int Position )
		{
			// Only the first column with the name is moved; if there is none, the list comes back
			// unchanged.
			GridColumnConfiguration c = cols.Find( x => x.PropertyName == PropertyName );
			if (c != null)
			{
				// Removing first means Position counts in the list without the column. Moving the
				// third of [A,B,C] to 0 gives [C,A,B].
				cols.Remove( c );
				cols.InsertAt( Position, c );
			}

			return cols;
		}

		public static List<GridColumnConfiguration> ChangePropertyName(this List<GridColumnConfiguration> cols, string OldPropertyName, string NewPropertyName)
		{
			return cols.ChangeBy( item => item.PropertyName == OldPropertyName, item =>
							{
								item.PropertyName = NewPropertyName;
								return item;
							} );
		}

		public static List<LayoutFieldConfiguration> ChangeBy(this List<LayoutFieldConfiguration> Fields, string PropertyName, Func<LayoutFieldConfiguration, LayoutFieldConfiguration> ChangeFunc)
		{
			return Fields.ChangeBy( x => x.PropertyName == PropertyName, ChangeFunc );
		}

		/// <summary>Runs ChangeFunc over every field; it hands back the field (changed or not).</summary>
		public static List<LayoutFieldConfiguration> ChangeBy(this List<LayoutFieldConfiguration> Fields, Func<LayoutFieldConfiguration, LayoutFieldConfiguration> ChangeFunc)
		{
			return Fields.ChangeBy(x => true, ChangeFunc);
		}

		/// <summary>
		/// ChangeFunc's return value is discarded, so it must change the field object itself;
		/// returning a new object has no effect. A null list is handed straight back.
		/// </summary>
		public static List<LayoutFieldConfiguration> ChangeBy(this List<LayoutFieldConfiguration> Fields, Func<LayoutFieldConfiguration, bool> Compare, Func<LayoutFieldConfiguration, LayoutFieldConfiguration> ChangeFunc)
		{
			if (Fields == null) return Fields;

			foreach (LayoutFieldConfiguration item in Fields)
			{
				// The callback runs on a container before its children are visited, so children it
				// adds or reorders are the ones the walk then sees.
				if (Compare( item )) ChangeFunc( item );
				if (item.Type == LayoutFieldType.Container)
				{
					ContainerConfiguration cont = item as ContainerConfiguration;
					if (cont != null)
					{
						if (cont.Items != null )
						{
							// Descends only when the entry really is a ContainerConfiguration with
							// a non-null Items list, so any depth of nesting is reached.
							ChangeBy( cont.Items, Compare, ChangeFunc );
						}
					}
				}
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> MoveTo( this List<LayoutFieldConfiguration> Fields, string PropertyName, int Position )
		{
			// The search reaches nested containers, but the insert below always goes into this
			// top-level list, so a nested field is lifted out to the top level.
			LayoutFieldConfiguration c = Fields.FindNested( x => x.PropertyName == PropertyName );
			if (c != null)
			{
				Fields.RemoveNested( c );
				Fields.InsertAt( Position, c );
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> InsertAfter(this List<LayoutFieldConfiguration> Fields, string PropertyName, LayoutFieldConfiguration InsertField )
		{
			if (Fields == null) return Fields;

			int i = 0;
			foreach (LayoutFieldConfiguration item in Fields)
			{
				// Inserting here is safe within the foreach only because the method returns right
				// away, before the enumerator moves on.
				if (item.PropertyName == PropertyName)
				{
					Fields.InsertAt( i + 1, InsertField );
					return Fields;
				}

				if (item.Type == LayoutFieldType.Container)
				{
					ContainerConfiguration cont = item as ContainerConfiguration;
					if (cont != null)
					{
						// A nested list may also receive InsertField, and the outer loop keeps
						// going afterwards, so a name found in several containers can get an
						// insert in each.
						cont.Items.InsertAfter( PropertyName, InsertField );
					}
				}

				i++;
			}

			return Fields;
		}

		public static LayoutFieldConfiguration FindNested(this List<LayoutFieldConfiguration> Fields, Predicate<LayoutFieldConfiguration> Match)
		{
			if (Match == null)
				throw new System.ArgumentNullException( "Match is null." );

			if (Fields == null) return null;

			// The search runs back to front, so among siblings the last match is returned. A
			// container is tested before its own children.
			for (int i = Fields.Count - 1; i >= 0; i--)
			{
				switch (Fields[i].Type)
				{
					case LayoutFieldType.Container:
						if (Match( Fields[i] ) ) return Fields[i];

						LayoutFieldConfiguration found = ( (Fields[i] as ContainerConfiguration).Items ).FindNested( Match );
						if (found != null) return found;
						break;

					case LayoutFieldType.Field:
					default:
						if (Match( Fields[i] )) return Fields[i];
						break;
				}
			}
			return null;
		}

		public static List<LayoutFieldConfiguration> FindAllNested(this List<LayoutFieldConfiguration> Fields, Predicate<LayoutFieldConfiguration> Match )
		{
			if (Match == null)
				throw new System.ArgumentNullException( "Match is null." );

			List<LayoutFieldConfiguration> ret = new List<LayoutFieldConfiguration>();

			// The results follow the same back-to-front order as FindNested, and each container
			// comes before its descendants.
			for (int i = Fields.Count - 1; i >= 0; i--)
			{
				switch (Fields[i].Type)
				{
					case LayoutFieldType.Container:
						if (Match( Fields[i] )) ret.Add( Fields[i] );

						List<LayoutFieldConfiguration> found = ( (Fields[i] as ContainerConfiguration).Items ).FindAllNested( Match );
						if (found != null) ret.AddRange( found );
						break;

					case LayoutFieldType.Field:
					default:
						if (Match( Fields[i] )) ret.Add( Fields[i] );
						break;
				}
			}
			return ret;
		}

		public static bool RemoveNested(this List<LayoutFieldConfiguration> Fields, LayoutFieldConfiguration Item)
		{
			if (Item == null)
				throw new System.ArgumentNullException( "LayoutFieldConfiguration is null." );

			//a container that still holds items is not removed
			if (Item.Type == LayoutFieldType.Container && (Item as ContainerConfiguration).Items.Count() > 0) return false;

			// The comparison uses ==, so only the given object is removed, not another entry with
			// the same PropertyName. The first level that holds it ends the search with true.
			for (int i = Fields.Count - 1; i >= 0; i--)
			{
				switch (Fields[i].Type)
				{
					case LayoutFieldType.Container:
						if (Fields[i] == Item && (Item as ContainerConfiguration).Items.Count() == 0) return Fields.Remove( Item );

						if ((Fields[i] as ContainerConfiguration).Items.RemoveNested( Item ) ) return true;
						break;

					case LayoutFieldType.Field:
						if (Fields[i] == Item) return Fields.Remove( Item );
						break;

					default:
						// An entry that is neither Container nor Field stops the search at once
						// and returns false, even if the item sits earlier in the list.
						return false;
				}
			}
			return false;
		}

		public static void Add( this List<LayoutFieldConfiguration> Fields, List<LayoutFieldConfiguration> More )
		{
			// A null list of extra fields is ignored rather than passed on to AddRange.
			if (More != null) Fields.AddRange( More );
		}

		public static List<LayoutFieldConfiguration> ReplaceBy(this List<LayoutFieldConfiguration> Fields, string PropertyName, LayoutFieldConfiguration Replacement)
		{
			return Fields.ReplaceBy( x => x.PropertyName == PropertyName, Replacement );
		}

		public static List<LayoutFieldConfiguration> ReplaceBy( this List<LayoutFieldConfiguration> Fields, Func<LayoutFieldConfiguration, bool> Compare, LayoutFieldConfiguration Replacement )
		{
			// Goes backwards, and each match is swapped at its own index, so indices still to be
			// visited stay valid. Every match gets the same Replacement object.
			for (int i = Fields.Count - 1; i >= 0; i--)
			{
				bool done = false;

				if (Compare( Fields[i] ))
				{
					// A match of any type other than Field or Container throws here, before any
					// replacement is made at this index.
					switch (Fields[i].Type)
					{
						case LayoutFieldType.Field:
						case LayoutFieldType.Container:
							break;

						default:
							throw new NotImplementedException( "Replacement matched an unsupported layoutfieldconfiguration type.  Support is not yet implemented" );
					}
				}


				// Containers that have an Items list are searched inside. If such a container
				// itself matches, the method throws. A matching container with null Items is
				// replaced like a plain field.
				if (Fields[i].Type == LayoutFieldType.Container)
				{
					ContainerConfiguration cont = Fields[i] as ContainerConfiguration;
					if (cont != null && cont.Items != null)
					{
						if (Compare( Fields[i] ))
						{
							throw new NotImplementedException( "ReplaceBy does not yet support replacing non-empty container configurations." );
						}
						cont.Items.ReplaceBy( Compare, Replacement );
					}
					else if (Compare( Fields[i] ))
					{
						done = true;
					}
				}
				else if (Compare( Fields[i] ))
				{
					done = true;
				}

				if (done)
				{
					Fields.RemoveAt( i );
					Fields.InsertAt( i, Replacement );
				}
			}

			return Fields;
		}

		[Obsolete("Use RemoveNested instead.  This method will not handle removing from nested containers.  RemoveNested will also remove containers.")]
		public static List<LayoutFieldConfiguration> RemoveBy(this List<LayoutFieldConfiguration> Fields, string PropertyName)
		{
			return Fields.RemoveBy( item => item.PropertyName == PropertyName );
		}


		public static List<LayoutFieldConfiguration> RemoveBy(this List<LayoutFieldConfiguration> Fields, Func<LayoutFieldConfiguration, bool> Compare )
		{
			// Children are pruned first and the container is tested after that, so a container
			// that matches is dropped together with whatever remained inside it.
			for (int i = Fields.Count - 1; i >= 0; i--)
			{

				if (Fields[i].Type == LayoutFieldType.Container)
				{
					ContainerConfiguration cont = Fields[i] as ContainerConfiguration;
					if (cont != null)
					{
						if (cont.Items != null)
						{
							cont.Items.RemoveBy( Compare );
						}
					}
				}

				if( Compare( Fields[i] ) ) Fields.RemoveAt( i );
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> ChangeFieldsetBy(this List<LayoutFieldConfiguration> Fields, string LabelText, Func<FieldSetConfiguration, FieldSetConfiguration> Change)
		{
			// Matches fieldsets by label text at any depth. A fieldset with no Label never
			// matches, even when LabelText is null.
			return Fields.ChangeBy( item => item is FieldSetConfiguration && ( item as FieldSetConfiguration).Label != null && ( item as FieldSetConfiguration ).Label.Text == LabelText, item =>  Change( item as FieldSetConfiguration )  );
		}

		public static List<LayoutFieldConfiguration> ChangePropertyName( this List<LayoutFieldConfiguration> Fields, string OldPropertyName, string NewPropertyName )
		{
			return Fields.ChangeBy( x => x.PropertyName == OldPropertyName, x => 
			{
				x.PropertyName = NewPropertyName;
				return x;
			});
		}

		public static List<ToolbarItemConfiguration> RemoveBy( this List<ToolbarItemConfiguration> cols, string PropertyName )
		{
			return cols.RemoveBy( item => item.PropertyName == PropertyName ); 
		}
		
		public static List<ToolbarItemConfiguration> Cleanup( this List<ToolbarItemConfiguration> cols )
		{
			return ToolbarItemConfiguration.CleanupToolbarList( cols );
		}

		public static List<ToolbarItemConfiguration> ChangeBy( this List<ToolbarItemConfiguration> cols, string PropertyName, Func<ToolbarItemConfiguration, ToolbarItemConfiguration> ChangeFunc )
		{
			return cols.ChangeBy( x => x.PropertyName == PropertyName, ChangeFunc );
		}
		
		public static List<LayoutFieldConfiguration> ChangeTabViewType( this List<LayoutFieldConfiguration> Fields, Type OldViewType, Type NewViewType )
		{
			return Fields.ChangeTabViewType( OldViewType, NewViewType, null );
		}

		public static List<LayoutFieldConfiguration> ChangeTabViewType( this List<LayoutFieldConfiguration> Fields, Type OldViewType, Type NewViewType, string NewStateCommand )
		{
			// Every matching subview at any depth is retargeted. The state command is kept when
			// NewStateCommand is null or empty.
			Fields.ChangeBy( x => x is SubviewConfiguration && ( x as SubviewConfiguration).ViewName == OldViewType, x => 
			{
				var sw = x as SubviewConfiguration;
				sw.ViewName = NewViewType;
				if( !string.IsNullOrEmpty( NewStateCommand ) ) sw.StateCommand = NewStateCommand;
				return x;
			});
			return Fields;
		}

		public static List<LayoutFieldConfiguration> MoveTabTo<TView>( this List<LayoutFieldConfiguration> Fields, int Position ) => MoveTabTo( Fields, typeof(TView), Position );
		public static List<LayoutFieldConfiguration> ChangeTabTitle<TView>( this List<LayoutFieldConfiguration> Fields, string NewTitle ) => ChangeTabTitle( Fields, typeof(TView), NewTitle );
		public static List<LayoutFieldConfiguration> MoveTabTo( this List<LayoutFieldConfiguration> Fields, Type ViewType, int Position )
		{
			// Every TabConfiguration anywhere in the tree gets the move. Position counts in that
			// tab's Items after the subview has been taken out.
			List<LayoutFieldConfiguration> l = Fields.ChangeBy( item => item is TabConfiguration, item =>
			{
				TabConfiguration c = item as TabConfiguration;
				SubviewConfiguration cf = c.GetSubviewByType( ViewType );
				if (cf != null)
				{
					c.Items.RemoveBy( x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == ViewType );
					c.Items.InsertAt( Position, cf );
				}

				return item;
			});

			return l;
		}

		public static List<LayoutFieldConfiguration> ChangeTabTitle( this List<LayoutFieldConfiguration> Fields, Type ViewType, string NewTitle )
		{
			// found turns true as soon as any TabConfiguration exists, even one without the view,
			// so the fallback below runs only when the tree has no tabs.
			bool found = false;
			List<LayoutFieldConfiguration> l = Fields.ChangeBy( item => item is TabConfiguration, item =>
			{
				found = true;
				TabConfiguration c = item as TabConfiguration;
				SubviewConfiguration cf = c.GetSubviewByType( ViewType );
				if (cf != null) cf.Label = LabelConfiguration.TextOnly( NewTitle );

				return item;
			} );

			// With no tab container, subviews placed directly in the layout are retitled instead.
			if (!found) l.ChangeBy( item => item is SubviewConfiguration && ( item as SubviewConfiguration).ViewName == ViewType , item => 
			{
				item.Label = LabelConfiguration.TextOnly( NewTitle );
				return item;
			});

			return l;
		}

		public static List<LayoutFieldConfiguration> RemoveTab( this List<LayoutFieldConfiguration> Fields, Type ViewType )
		{
			// Works only on the TabConfiguration that FindNested's back-to-front search returns.
			// Other tab sets are left alone.
			TabConfiguration t = Fields.GetFirstTabs();
			if (t != null)
			{
				t.Items.RemoveBy( item => item is SubviewConfiguration && (item as SubviewConfiguration).ViewName == ViewType );
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> RemoveTab( this List<LayoutFieldConfiguration> Fields, int At )
		{
			TabConfiguration t = Fields.GetFirstTabs();
			if (t != null)
			{
				// At indexes that tab's Items directly. An index outside the list makes
				// List.RemoveAt throw ArgumentOutOfRangeException.
				t.Items.RemoveAt( At );
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> MoveIntoHorizontal( this List<LayoutFieldConfiguration> Fields, List<LayoutFieldConfiguration> Items )
		{
			//we're going to pull out the list of field names and insert into a new config (Fast.Horizontal)
			if (Items != null && Items.Count > 0)
			{
				// The anchor is the top-level field with the same PropertyName as the first
				// requested item. Without one, nothing changes.
				LayoutFieldConfiguration FirstHit = Fields.Where( x => x.PropertyName == Items[0].PropertyName ).FirstOrDefault();
				if (FirstHit != null)
				{
					int FirstPos = Fields.IndexOf( FirstHit );
					if (FirstPos > -1)
					{
						List<LayoutFieldConfiguration> ItemsToRemove = new List<LayoutFieldConfiguration>();
						foreach (LayoutFieldConfiguration item in Items)
						{
							// All top-level entries sharing a requested name are collected before
							// the insert. The new Horizontal then takes their place.
							ItemsToRemove.AddRange( Fields.Where( x => x.PropertyName == item.PropertyName ).ToList() );
						}
						// Example: Fields [A,B,C,D] with Items [B,C]. The Horizontal goes in at 1,
						// giving [A,H,B,C,D], and removing B and C leaves [A,H,D].
						Fields.Insert( FirstPos, new Fast.Horizontal( Items ) );

						foreach (LayoutFieldConfiguration item in ItemsToRemove)
						{
							Fields.Remove( item );
						}
					}
				}
			}

			return Fields;
		}

		/// <summary>
		/// Referenced fields are collected before the insert. Entries inside the inserted range are
		/// skipped, so when an inserted item is itself already in Fields, the older copy is removed
		/// instead of the new one.
		/// </summary>
		public static List<LayoutFieldConfiguration> InsertExclusiveRangeAt( this List<LayoutFieldConfiguration> Fields, int Position, List<LayoutFieldConfiguration> Items )
		{
			// Does nothing for an empty or null range or a negative Position.
			if(Items != null && Items.Count > 0 && Position > -1)
			{
				List<LayoutFieldConfiguration> ToRemove = new List<LayoutFieldConfiguration>();

				//check for things to be removed
				foreach (LayoutFieldConfiguration item in Items)
				{
					// References are collected before the insert. Otherwise the inserted items
					// would find themselves.
					ToRemove.AddRange( Fields.ExtractFieldReferences( item ) );
				}

				//insert
				Fields.InsertRange( Position, Items );

				//remove the other ones
				int start = Position;
				// start tracks where the inserted block now begins. Example: [A,B,C], Position 2,
				// Items [A'] named like A. The insert gives [A,B,A',C]. A at 0 is removed and
				// start drops to 1, so the block is still found.
				foreach (LayoutFieldConfiguration item in ToRemove)
				{
					int idx = Fields.IndexOf( item );
					// Example: [A,B,C,D], Position 1, Items [C]. The insert gives [A,C,B,C,D].
					// IndexOf hits the new C at 1, inside the block, so the search restarts at 2
					// and removes the old C at 3.
					if (idx >= start && idx < start + Items.Count) idx = Fields.IndexOf( item, start + Items.Count );
					if (idx > -1)
					{
						Fields.RemoveAt( idx );
						if (idx < start) start--;
					}
				}
			}

			return Fields;
		}

		public static List<LayoutFieldConfiguration> ExtractFieldReferences( this List<LayoutFieldConfiguration> Fields, LayoutFieldConfiguration Parent )
		{
			List<LayoutFieldConfiguration> ToRemove = new List<LayoutFieldConfiguration>();

			if (Parent != null)
			{
				// Containers are expanded recursively into their children. Entries of other types
				// add nothing.
				switch (Parent.Type)
				{
					case LayoutFieldType.Container:
						List<LayoutFieldConfiguration> p = (Parent as ContainerConfiguration).Items;
						if (p != null)
						{
							foreach (LayoutFieldConfiguration item in p)
							{
								LayoutFieldConfiguration childitem = item;
								if (childitem != null) ToRemove.AddRange( Fields.ExtractFieldReferences( childitem ) );
							}
						}
						break;

					case LayoutFieldType.Field:
						// Only the top level of Fields is searched, matched by PropertyName, so a
						// field with the same name inside a container is not collected.
						ToRemove.AddRange( Fields.Where( x => x.PropertyName == Parent.PropertyName ).ToList() );
						break;
				}
			}

			return ToRemove;
		}

		public static List<LayoutFieldConfiguration> GetReorderedTabs( this List<LayoutFieldConfiguration> Fields, params Type[] ViewTypes )
		{
			// A new list is built and Fields itself is not reordered. Subviews for the given types
			// come first in argument order, then every other top-level entry in its old order.
			List<LayoutFieldConfiguration> l = new List<LayoutFieldConfiguration>();
			List<LayoutFieldConfiguration> l2 = new List<LayoutFieldConfiguration>();


			foreach (Type viewtype in ViewTypes)
			{
				// Only top-level subviews are found. A type with no subview there is skipped.
				LayoutFieldConfiguration li = Fields.Find( x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == viewtype );
				if (li != null) l.Add( li );
			}

			foreach (LayoutFieldConfiguration li in Fields)
				if (!l.Contains( li )) l.Add( li );

			return l;
		}

		public static TabConfiguration GetFirstTabs( this List<LayoutFieldConfiguration> Fields )
		{
			// Because FindNested searches back to front, this is the last top-level tab container,
			// or one nested in a later entry, not the earliest in the list.
			return Fields.FindNested( x => x is TabConfiguration ) as TabConfiguration;
		}

		public static GridConfiguration GetFirstGrid( this List<LayoutFieldConfiguration> Fields )
		{
			return Fields.FindNested( x => x is GridConfiguration ) as GridConfiguration;
		}

		public static List<LayoutFieldConfiguration> SwapTabs( this List<LayoutFieldConfiguration> Fields, Type TabA, Type TabB )
		{
			// The swap is done in every TabConfiguration in the tree, matching subviews by view
			// type.
			return Fields.ChangeBy( x => x is TabConfiguration, item =>
			{
				TabConfiguration c = item as TabConfiguration;
				c.Items.Swap( a => a is SubviewConfiguration && ( a as SubviewConfiguration).ViewName == TabA, b => b is SubviewConfiguration && ( b as SubviewConfiguration).ViewName == TabB  ); 
				return item;
			});
		}

		public static List<GridColumnConfiguration> ChangeWidth(this List<GridColumnConfiguration> cols, string PropertyName, int Width)
		{
			return cols.ChangeBy( item => item.PropertyName == PropertyName, item =>
							{
								item.Width = Width;
								return item;
							} );
		}

		public static List<GridColumnConfiguration> ChangeTitle(this List<GridColumnConfiguration> cols, string PropertyName, string NewTitle)
		{

			return cols.ChangeBy( item => item.PropertyName == PropertyName, item =>
							{
								item.Label = LabelConfiguration.TextOnly( NewTitle );
								return item;
							} );
		}

		public static List<ToolbarItemConfiguration> ChangePropertyName(this List<ToolbarItemConfiguration> items, string PropertyName, string NewPropertyName)
		{
			return items.ChangeBy( i => i.PropertyName == PropertyName, i => { i.PropertyName = NewPropertyName; return i; } );
		}

		public static List<ToolbarItemConfiguration> InsertAfter(this List<ToolbarItemConfiguration> items, string PropertyName, ToolbarItemConfiguration item)
		{
			return items.InsertAfter( x => x.PropertyName == PropertyName, item );
		}

		/// <summary>
		/// Send in the PropertyName that you want to set ENTER to True for. Also sets ENTER to false for all others.
		/// </summary>
		/// <param name="items"></param>
		/// <param name="PropertyName"></param>
		/// <returns></returns>
		public static List<ToolbarItemConfiguration> SetEnter(this List<ToolbarItemConfiguration> items, string PropertyName)
		{
			if (items == null) return items;

			foreach (ToolbarItemConfiguration item in items)
			{
				// Every item is overwritten, so exactly the items with this name end up true.
				// Several items with the same name all get true.
				item.ENTER = item.PropertyName == PropertyName;
			}

			return items;
		}

		public static string ToArrayStoreJSON( this List<PickListItem> items )
		{
			// A null list gives the literal null, and an empty list gives [].
			if (items == null) return "null";

			string strItemSetClean = "";
			Boolean FirstRow = true;
			foreach (PickListItem picklistitem in items)
			{
				if (FirstRow) FirstRow = false;
				else strItemSetClean += ",";

				string txt_val = picklistitem.Value ?? "";
				// Line breaks are dropped so each entry stays on one line. Backslashes are doubled
				// before quotes are escaped, so the backslash added for a quote is not doubled in
				// turn.
				txt_val = txt_val.Replace( "\r\n", "" ).Replace( "\r", "" ).Replace( "\n", "" );
				txt_val = txt_val.Replace( "\\", "\\\\" ).Replace( "'", "\\'" );

				string txt_text = picklistitem.Text ?? "";
				txt_text = txt_text.Replace( "\r\n", "" ).Replace( "\r", "" ).Replace( "\n", "" );
				txt_text = txt_text.Replace( "\\", "\\\\" ).Replace( "'", "\\'" );

				// Example: Value a'b and Text x, newline, y give the entry [ 'a\'b', 'xy' ]. The
				// single quotes make this a script array literal, not strict JSON.
				strItemSetClean += string.Format( "[ '{0}', '{1}' ]", txt_val, txt_text );
			}

			return string.Format("[{0}]", strItemSetClean);
		}
	}


}
