/*
 * Describes one choice of a SmartRadioButton as a designer component carrying display text, a
 * value, a selected flag and a SmartRadioButton.States value set through SetStates and read
 * through GetStates. Its name follows the designer site when one is attached, and it exposes an
 * event a list can subscribe to for visibility changes.
 */
using System;
using System.ComponentModel;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    [Serializable]
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class SmartRadioButtonItem:Component
    {
        public delegate void ItemVisibleChangedDelegate(
           SmartRadioButtonItem item, bool visible);
        public event ItemVisibleChangedDelegate ItemVisibleChanged;

        private string _name = string.Empty;
        [Browsable(false)]
        public string Name
        {
            get
            {
                // When the item is sited in a designer, the site's name wins and is cached in
                // _name, so the last sited name still reads back after the site goes away.
                if (Site != null)
                {
                    _name = Site.Name;
                }
                return _name;
            }
            set
            {
                // Writes go to both the site and the field so the two stay in step.
                if (Site != null)
                {
                    Site.Name = value;
                }

                _name = value;
            }
        }
        public string Text { get; set; }
        public string Value { get; set; }
        [DefaultValue(false)]
        public bool Selected { get; set; }
        private bool _visible = true;

        
        private SmartRadioButton.States _state;

        public SmartRadioButtonItem() { }
        public SmartRadioButtonItem(string name, string text, string value)
        {
            this.Name = name;
            this.Text = text;
            this.Value = value;
        }

        public override string ToString()
        {
            // Only a null Text falls back to the fixed label; an empty string is returned as is.
            return this.Text ?? "radioButtonItem";
        }
        public void SetStates(SmartRadioButton.States state)
        {
            _state = state;
        }
        public SmartRadioButton.States GetStates()
        {
            return _state;
        }
    }
}
