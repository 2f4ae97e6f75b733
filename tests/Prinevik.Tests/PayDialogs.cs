using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Prinevik.Tests
{
    /// <summary>Runs a payment driver's call as the cashier would: each dialog is confirmed with its OK button, each message box closed.</summary>
    static class PayDialogs
    {
        public class Outcome<T>
        {
            public T Result;
            public List<string> Shown;
            public string Printed;
        }

        /// <param name="atDialog">what happens at the terminal or pad before OK is pressed</param>
        public static Outcome<T> Run<T>(Func<T> action, Action atDialog = null)
        {
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            var outcome = new Outcome<T>();
            try
            {
                outcome.Shown = UI.Answering(() => outcome.Result = action(), form =>
                {
                    if (form.Controls.Find("btnOK", true).FirstOrDefault() is IButtonControl ok)
                    {
                        atDialog?.Invoke();
                        ok.PerformClick();
                    }
                    else
                        form.Close();
                });
            }
            finally { Console.SetOut(console); }
            outcome.Printed = printed.ToString();
            return outcome;
        }

        /// <summary>How many slips the printer cut.</summary>
        public static int Slips(this string printed) => printed.Split(new[] { "----- cut -----" }, StringSplitOptions.None).Length - 1;
    }
}
