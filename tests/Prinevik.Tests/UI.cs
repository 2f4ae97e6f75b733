using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono keeps its message queues per thread: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prinevik.Tests
{
    /// <summary>Runs the message loop for the tests and answers the modal forms that open.</summary>
    static class UI
    {
        /// <summary>Pumps messages until the condition holds, or five seconds pass.</summary>
        public static void Pump(Func<bool> until, string what = "condition")
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs the action; each modal form that opens meanwhile is handed to answer, which closes it.
        /// Answers the captions of the forms answered.
        /// </summary>
        public static List<string> Answering(Action action, Action<Form> answer = null, List<string> messages = null)
        {
            var answered = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var answering = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Except(before).Where(f => f.Visible && f.Modal && !answering.Contains(f)).ToList())
                {
                    answered.Add(form.Text);
                    answering.Add(form);
                    // Mono's message box keeps its text in this field.
                    var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (text != null) messages?.Add((string)text.GetValue(form));
                    // Answered from the message queue, not inside Tick: a message box that the
                    // answer opens is then answered by this timer too.
                    form.BeginInvoke((Action)(() =>
                    {
                        if (answer != null) answer(form); else form.Close();
                        answering.Remove(form);
                    }));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return answered;
        }
    }
}
