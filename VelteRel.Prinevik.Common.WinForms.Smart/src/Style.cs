/*
 * Keeps a process-wide set of named visual styles, each pairing a color with a button type, and
 * picks one of them as the default. InitializeStyle with a non-empty name rebuilds the set with
 * two built-in entries and then looks that name up through GetStyle. Until it has run, AddStyle
 * ignores its input and GetStyle returns null. IsInitialize and DefaultStyle report the last
 * successful selection.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public class StyleManager
    {
        private static HashSet<VisualStyle> _styles;
        private static bool _isInitialize = false;
        private static VisualStyle _defaultStyle;

        public static bool InitializeStyle(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // A new set replaces the old one, so styles added before this call are lost and custom
            // styles must be added afterwards.
            _styles = new HashSet<VisualStyle>();
            AddStyle("CRM", Color.FromArgb(0x1a, 0xb3, 0x94), SmartButton.ButtonType.Green);
            AddStyle("FIT", Color.FromArgb(0x3e, 0x97, 0xdb), SmartButton.ButtonType.Blue);
            VisualStyle style = GetStyle(name);
            // For an unknown name, the flag and default style keep their previous values, and the
            // call returns false.
            if (style != null)
            {
                _isInitialize = true;
                _defaultStyle = style;
            }
            return (style != null);
        }

        public static void AddStyle(string name, Color color, SmartButton.ButtonType buttonType)
        {
            AddStyle(new VisualStyle { 
                Name = name,
                Color = color,
                ButtonType = buttonType
            });
        }

        public static void AddStyle(VisualStyle style)
        {
            if ((_styles == null) || string.IsNullOrEmpty(style.Name))
            {
                return;
            }
            // VisualStyle does not override equality, so two styles with the same name are both
            // kept, and GetStyle returns whichever one it enumerates first.
            _styles.Add(style);
        }

        public static VisualStyle GetStyle(string name)
        {
            if ((_styles == null) || string.IsNullOrEmpty(name))
            {
                return null;
            }
            // Names compare case-insensitively, so "fit" finds the built-in FIT style; stored
            // names are never null because AddStyle rejects them.
            return _styles.FirstOrDefault<VisualStyle>(t => t.Name.ToLower() == name.ToLower());
        }

        public static bool IsInitialize
        {
            get
            {
                return _isInitialize;
            }
        }

        public static VisualStyle DefaultStyle
        {
            get
            {
                return _defaultStyle;
            }
        }
    }

    public class VisualStyle
    {
        public string Name { get; set; }

        public Color Color { get; set; }

        public SmartButton.ButtonType ButtonType { get; set; }
    }
}
