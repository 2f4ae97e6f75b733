/*
 * Enumerates grid bar functions and a callback taking GridBarMultiFuncEventArgs; None is zero, so
 * it is the default value.
 */
using System.Windows.Forms;

namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public enum GridBarMultiFunc
    {
        None,
        Checked,
        Unchecked,        
        Edit,
        Delete,
        SMS,
        LoadMore,
        Etc1,
        Etc2,
    }
    public delegate void GridBarMultiFuncDelegate(object sender, GridBarMultiFuncEventArgs e);
}
