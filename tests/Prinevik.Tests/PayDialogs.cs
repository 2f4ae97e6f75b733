using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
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
            public List<string> Messages = new List<string>();
            public string Printed;
        }

        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int to);
        [DllImport("libc")] private static extern int close(int fd);

        /// <param name="atDialog">what happens at the terminal or pad before OK is pressed</param>
        public static Outcome<T> Run<T>(Func<T> action, Action atDialog = null)
        {
            // The printers write to standard output: the managed ones through Console, the native
            // ones to descriptor 1, which goes to a file meanwhile.
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            var nativePath = Path.GetTempFileName();
            var native = new FileStream(nativePath, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
            var stdout = dup(1);
            dup2((int)native.SafeFileHandle.DangerousGetHandle(), 1);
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
                }, outcome.Messages);
            }
            finally
            {
                Console.SetOut(console);
                dup2(stdout, 1);
                close(stdout);
                native.Dispose();
            }
            outcome.Printed = printed.ToString() + File.ReadAllText(nativePath);
            File.Delete(nativePath);
            return outcome;
        }

        /// <summary>How many slips the printer cut.</summary>
        public static int Slips(this string printed) => printed.Split(new[] { "----- cut -----" }, StringSplitOptions.None).Length - 1;
    }
}
