/*
 * Declares the callback signature for search events carrying SearchEventArgs.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    public delegate void OnSearchEventDelegate(object sender, SearchEventArgs e);
}
