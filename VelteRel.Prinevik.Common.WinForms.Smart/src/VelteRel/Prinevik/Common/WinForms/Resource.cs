using System.Drawing;

namespace VelteRel.Prinevik.Common.WinForms
{
    /// <summary>
    /// 컨트롤이 그리는 이미지. The art is not part of this code: each image is a blank, transparent
    /// placeholder of the size it is drawn at.
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// Every read of a property below calls this, so every access creates a new Bitmap. Nothing
        /// is cached, so each caller owns the instance it gets and must dispose it. Reading one of
        /// these inside a paint handler allocates a fresh bitmap each time.
        /// </summary>
        private static Bitmap Blank(int width, int height) => new Bitmap(width, height);

        internal static Bitmap arrow => Blank(9, 5);
        internal static Bitmap btn_all => Blank(80, 25);
        internal static Bitmap btn_all1 => Blank(80, 25);
        internal static Bitmap btn_all_on => Blank(80, 25);
        internal static Bitmap btn_all_on1 => Blank(80, 25);
        internal static Bitmap check => Blank(18, 18);
        internal static Bitmap check_on => Blank(18, 18);
        internal static Bitmap check_close => Blank(18, 18);
        internal static Bitmap check_close1 => Blank(18, 18);
        internal static Bitmap check_close_on => Blank(18, 18);
        internal static Bitmap check_close_on1 => Blank(18, 18);
        internal static Bitmap cki_check => Blank(10, 10);
        internal static Bitmap cki_check1 => Blank(10, 10);
        internal static Bitmap cki_close => Blank(12, 12);
        internal static Bitmap cki_close_on => Blank(12, 12);
        internal static Bitmap cki_plus => Blank(12, 12);
        internal static Bitmap cki_plus_on => Blank(12, 12);
        internal static Bitmap cki_scope => Blank(12, 12);
        internal static Bitmap cki_scope_on => Blank(12, 12);
        internal static Bitmap excel => Blank(18, 18);
        internal static Bitmap excel_on => Blank(18, 18);
        internal static Bitmap gridbar_back => Blank(18, 35);
        internal static Bitmap gridbar_back1 => Blank(18, 35);
        internal static Bitmap minus => Blank(12, 12);
        internal static Bitmap plus1 => Blank(12, 12);
        internal static Bitmap period_month => Blank(16, 16);
        internal static Bitmap seach_dropdown => Blank(8, 4);
        internal static Bitmap setting => Blank(18, 18);
        internal static Bitmap setting_on => Blank(18, 18);
        internal static Bitmap txt_month => Blank(9, 9);
        internal static Bitmap txt_remove => Blank(9, 9);
    }
}
