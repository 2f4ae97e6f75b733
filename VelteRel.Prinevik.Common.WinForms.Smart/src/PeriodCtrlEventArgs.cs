/*
 * Carries a period's begin and end dates, as strings, to event handlers; the constructor sets both
 * and the properties only read them.
 */
namespace VelteRel.Prinevik.Common.WinForms.Smart
{
    using System;

    public class PeriodCtrlEventArgs: EventArgs
    {
        string _begin   = string.Empty;
        string _end     = string.Empty;


        public string BeginDate
        {
            get { return _begin; }
        }

        public string EndDate
        {
            get { return _end; }
        }

        public PeriodCtrlEventArgs(string begin, string end)
        {
            // Null arguments are stored as given, replacing the empty-string defaults.
            _begin = begin;
            _end   = end;
        }
    }
}
