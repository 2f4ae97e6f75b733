/*
 * Event data that carries a TagSearchType fixed when the arguments are created; handlers can only
 * read it back through SearchType.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    using System;

    public class TagEventArgs : EventArgs
    {
        private VelteRel.Prinevik.Common.WinForms.Smart.TagSearchType _searchType;

        public TagEventArgs(VelteRel.Prinevik.Common.WinForms.Smart.TagSearchType searchType)
        {
            this._searchType = searchType;
        }

        public VelteRel.Prinevik.Common.WinForms.Smart.TagSearchType SearchType
        {
            get
            {
                return this._searchType;
            }
        }
    }
}
