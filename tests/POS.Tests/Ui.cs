using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace POS.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: finds controls by name, and answers the
    /// message boxes and dialogs that open during an action by pressing their buttons.
    /// </summary>
    public static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Runs the action; each modal window that opens meanwhile is handed to the next answer in
        /// turn (a message box answer gets its text). Returns the texts of the message boxes seen.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            var seen = new List<string>();
            var handled = new HashSet<Form>();
            int next = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A window that has already answered itself (a stand-in closing on open) is left alone.
                    if (!form.Modal || handled.Contains(form) || !form.Visible || form.DialogResult != DialogResult.None) continue;
                    handled.Add(form);
                    if (form.GetType().Name == "MessageBoxForm") seen.Add(MessageText(form));
                    // Answered from the message queue, not inside Tick: Mono does not tick a timer
                    // again while its handler runs, and an answer may open the next window.
                    Action<Form> answer = next < answers.Length ? answers[next++] : f => { if (f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel; };
                    Form target = form;
                    form.BeginInvoke((Action)(() => answer(target)));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        /// <summary>Presses OK (or Yes) on a message box.</summary>
        public static void Ok(Form form)
        {
            form.DialogResult = form.GetType().Name == "MessageBoxForm" && MessageButtons(form) == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
        }

        private static string MessageText(Form form)
        {
            return (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static MessageBoxButtons MessageButtons(Form form)
        {
            return (MessageBoxButtons)form.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
