/*
 * Hosts a CheckedListBox inside a ToolStripDropDown and keeps two lists, the text and the index of
 * each checked item, which are rebuilt or trimmed by the ItemCheck handler whenever a box changes.
 * Callers fill the list with AddItem or AddItems, where new items start checked and the height
 * follows the item count. Callers read or set the selection through the properties, and can
 * subscribe to OnCheckedChanged to hear each change.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
	public class CheckedListDropDown : ToolStripDropDown
	{
		/// <summary>
		/// Building the control's UI that contains a CheckedListBox
		/// </summary>
		public CheckedListDropDown()
		{
			// Starting height only; AddItem and AddItems replace it based on the item count.
			_checkedListBox.Height = 190;
			_checkedListBox.CheckOnClick = true;

			_checkedListBox.ItemCheck += new ItemCheckEventHandler(this.mCheckedListBox_ItemCheck);

			ToolStripControlHost tb = new ToolStripControlHost(_checkedListBox);
			tb.Padding = Padding.Empty;
			tb.Margin = Padding.Empty;
			tb.AutoSize = false;

			this.Padding = Padding.Empty;
			this.Items.Add(tb);
		}

		/// <summary>
		/// Raised by the ItemCheck handler with the new checked state and the item's text, after
		/// both selection lists have been updated.
		/// </summary>
		public delegate void OnCheckedChangedDelegate(bool itemChecked, string item);
		public event OnCheckedChangedDelegate OnCheckedChanged;

		#region  Public Proterties

		public System.String[] SelectedItems
		{
			get
			{
				String[] RetStr = new String[_selectedItems.Count];
				for (int i = 0; i < _selectedItems.Count; i++)
				{
					RetStr.SetValue(_selectedItems[i], i);
				}
				return RetStr;
			}
			// Clears every box first, then checks each item whose text matches any entry; each
			// change runs the ItemCheck handler, so the lists and OnCheckedChanged follow.
			set
			{
				for (int i = 0; i < _checkedListBox.Items.Count; i++)
				{
					_checkedListBox.SetItemChecked(i, false);
				}

				for (int i = 0; i < _checkedListBox.Items.Count; i++)
				{
					for (int j = 0; j < value.Length; j++)
					{
						if (value[j].ToString() == _checkedListBox.Items[i].ToString())
						{
							_checkedListBox.SetItemChecked(i, true);
						}
					}
				}
			}
		}

		public System.Int32[] SelectedItemIndices
		{
			get
			{
				int[] RetInt = new int[_selectedItemIndices.Count];
				for (int i = 0; i < _selectedItemIndices.Count; i++)
				{
					RetInt.SetValue(_selectedItemIndices[i], i);
				}
				return RetInt;
			}
		}

		/// <summary>
		/// Returns the internal list itself, so changes made by a caller alter the control's
		/// selection state.
		/// </summary>
		public ArrayList SelectedItemsArray
		{
			get { return _selectedItems; }
		}

		public ArrayList SelectedItemIndicesArray
		{
			get { return _selectedItemIndices; }
		}
		#endregion

		#region Variables

		CheckedListBox _checkedListBox = new CheckedListBox();
		ArrayList _selectedItems = new ArrayList();
		ArrayList _selectedItemIndices = new ArrayList();

		#endregion

		#region events
		/// <summary>
		/// ItemCheck fires before the box changes, so CheckedItems and GetItemChecked do not yet
		/// include e.Index when checking.
		/// </summary>
		private void mCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			bool newCheckedVal = e.NewValue == CheckState.Checked;
				
			if (newCheckedVal)
			{
				_selectedItems.Clear();
				_selectedItemIndices.Clear();
				int si = 0;// ไว้เก็บค่า index ของ checkbox ที่ถูกเลือก เอาไว้เรียงจากบนลงล่าง 
				if (_checkedListBox.CheckedItems.Count == 0)
				{
					_selectedItems.Add(_checkedListBox.Items[e.Index].ToString());  // add ค่าลงไปในตัวแปร _selectedItems ตอน NewCheckVal 
					_selectedItemIndices.Add(e.Index);
				}
				else
				{
					_selectedItems.Add(_checkedListBox.Items[e.Index].ToString());  // add ค่าลงไปในตัวแปร _selectedItems ตอน NewCheckVal 
					_selectedItemIndices.Add(e.Index);
					
					// Inserting lower indices at si and appending higher ones keeps order top to
					// bottom; with 1 and 4 checked, checking 2 gives [2], then [1,2], then
					// [1,2,4].
					for (int i = 0; i < _checkedListBox.Items.Count; i++)
					{
						if (_checkedListBox.GetItemChecked(i))
						{
							if (i > e.Index)
							{
								_selectedItems.Add(_checkedListBox.Items[i]);
								_selectedItemIndices.Add(i);
							}
							else
							{
								_selectedItems.Insert(si, _checkedListBox.Items[i]);
								_selectedItemIndices.Insert(si, i);
								si++;
							}
						}
					}
				}
			}  
			else
			{
				// On uncheck only this item's text and index are removed; the rest of the order is
				// kept.
				if (_selectedItems.Contains(_checkedListBox.Items[e.Index].ToString()))
				{
					_selectedItems.Remove(_checkedListBox.Items[e.Index].ToString());
				}
				if (_selectedItemIndices.Contains(e.Index))
				{
					_selectedItemIndices.Remove(e.Index);
				}
			}
			if (OnCheckedChanged != null)
			{
				OnCheckedChanged(newCheckedVal, _checkedListBox.Items[e.Index].ToString());
			}
		}
		#endregion

		#region public functions
		//Add new item to CheckedListBox
		public void AddItem(string item)
		{
			// Duplicate text is skipped; new items are added already checked.
			if (!(_checkedListBox.Items.Contains(item)))
			{
				_checkedListBox.Items.Add(item, true);
			}

			// Below ten items the height gets 10 extra pixels, so 3 items give 67; from ten on it
			// is count times 19, so 12 items give 228.
			if (_checkedListBox.Items.Count < 10)
			{
				_checkedListBox.Height = (_checkedListBox.Items.Count * 19) + 10;
			}
			else
			{
				_checkedListBox.Height = _checkedListBox.Items.Count * 19;
			}
		}

		//Add new items to CheckedListBox
		public void AddItems(string[] items)
		{
			for (int i = 0; i < items.Length; i++)
			{
				if (!(_checkedListBox.Items.Contains(items[i])))
				{
					_checkedListBox.Items.Add(items[i], true);
				}
			}
			// Height is worked out once after the whole batch, with the same rule as AddItem.
			if (_checkedListBox.Items.Count < 10)
			{
				_checkedListBox.Height = (_checkedListBox.Items.Count * 19) + 10;
			}
			else
			{
				_checkedListBox.Height = _checkedListBox.Items.Count * 19;
			}
		}

		#endregion
		
	}
}
