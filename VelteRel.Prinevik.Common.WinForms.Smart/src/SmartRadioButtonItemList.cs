/*
 * Keeps the ordered SmartRadioButtonItem entries of a SmartRadioButton and asks that owner to
 * repaint whenever the list changes. Add subscribes the list to each item's visibility event and
 * Remove unsubscribes before dropping the item, so a visibility change of a listed item also goes
 * through Refresh. Until Owner is set, changes are only stored and nothing is repainted.
 */
using System;
using System.Collections.Generic;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public class SmartRadioButtonItemList : System.Collections.CollectionBase
    {
        public SmartRadioButton Owner { get; set; }
        public SmartRadioButtonItem this[int index]
        {
            get
            {
                // Out-of-range indexes return null instead of throwing, e.g. index 2 on a two-item
                // list.
                if (index < 0 || this.List.Count <= index)
                {
                    return null;
                }
                return (SmartRadioButtonItem)List[index];
            }
        }

        public SmartRadioButtonItemList()
        {
        }

        private void ItemVisibleChanged(SmartRadioButtonItem item,
                                        bool visible)
        {
            Refresh();
        }

        public void Add(SmartRadioButtonItem item)
        {
            // Duplicates are allowed: adding the same item twice stores it twice and subscribes
            // twice, and each Remove detaches one subscription.
            item.ItemVisibleChanged +=
                       new SmartRadioButtonItem.ItemVisibleChangedDelegate(
                                ItemVisibleChanged);
            List.Add(item);
            Refresh();
        }

        /// <summary>
        /// Detaches the visibility handler, so a removed item no longer triggers redraws.
        /// </summary>
        public void Remove(int index)
        {
            ((SmartRadioButtonItem)List[index]).ItemVisibleChanged -=
                       new SmartRadioButtonItem.ItemVisibleChangedDelegate(
                                ItemVisibleChanged);
            List.RemoveAt(index);
            Refresh();
        }
        public int IndexOf(SmartRadioButtonItem item)
        {
            return List.IndexOf(item);
        }
        public void Refresh()
        {
            if (Owner != null)
            {
                Owner.Invalidate();
            }
        }
    }
}
