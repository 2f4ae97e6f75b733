/*
 * Holds one tree node with rectangles for its parts, a mouse point and two integer markers.
 */
using System.Windows.Forms;
using System.Drawing;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    /// <summary>
    /// Assigning or passing this struct copies every field, so edits to a copy stay local.
    /// </summary>
    public struct ActiveNodeInfo
    {
        public TreeNode node;
        public int activeIndex;             // 활성화 인덱스
        public Rectangle rcExpend;
        public Rectangle rcNode;
        public Rectangle rcCheck;
        public Rectangle rcAdd;
        public Rectangle rcEdit;
        public Rectangle rcDel;
        public Point mousePt;
        public int mouseOverFlag;
    }
}
