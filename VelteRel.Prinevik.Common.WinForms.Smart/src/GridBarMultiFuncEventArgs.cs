/*
 * Event data holding a GridBarMultiFunc value and a settable Cancel flag, so a handler can receive
 * the value and answer back through Cancel.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    using System;

    public class GridBarMultiFuncEventArgs : EventArgs
    {
        #region Property

        private GridBarMultiFunc _func;

        public GridBarMultiFunc MultiFunc
        {
            get { return _func; }
            set { _func = value; }
        }

        private bool _cancel;

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        #endregion Property
    }
}
