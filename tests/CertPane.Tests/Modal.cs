using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CertPane.Tests
{
    /// <summary>
    /// Answers the modal windows that a flow opens, in order: each step takes the topmost window
    /// when it is a new one and acts on it, as a user would.
    /// </summary>
    static class Modal
    {
        /// <summary>
        /// Captions of the windows the steps accepted, in the order they were answered. It is
        /// static and never cleared here, so it keeps growing across runs.
        /// </summary>
        public static List<string> Captions = new List<string>();

        /// <summary>
        /// The flow runs on this thread. This Forms timer ticks only while the thread pumps
        /// messages, which in practice means inside the modal loops that the flow opens.
        /// </summary>
        public static void Run(Action flow, params Func<Form, bool>[] steps)
        {
            int next = 0;
            var errors = new List<string>();
            Form lastHandled = null, waitingOn = null;
            DateTime waitingSince = DateTime.MinValue;
            // Keeps a second tick from queuing the same window again before the queued step has
            // run.
            bool busy = false;
            var timer = new Timer { Interval = 150 };
            timer.Tick += delegate
            {
                // Open forms are listed in the order they opened, so the last visible one is taken
                // as the topmost.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // A window already answered may stay open for a tick or two while it closes.
                // Skipping lastHandled keeps it from being handled twice. Non-modal forms are
                // ignored.
                if (busy || top == null || top == lastHandled || next == steps.Length || !top.Modal && !IsMessageBox(top))
                    return;
                busy = true;
                // The step runs after the tick returns. Anything the step opens then gets its own
                // modal loop, where the timer keeps ticking.
                top.BeginInvoke(new Action(() =>
                {
                    // This is reset before the step runs, so windows opened from within the step
                    // can be answered by the following steps.
                    busy = false;
                    // The step index is claimed before the step acts, so nested ticks take the
                    // next step.
                    int mine = next++;
                    Form before = lastHandled;
                    lastHandled = top;
                    Captions.Add(top.Text);
                    if (steps[mine](top))
                    {
                        waitingOn = null;
                        return;
                    }
                    // A step that does not fit leaves the window as it is. The window may be one left on top while the
                    // next one opens: the step waits for a while.
                    Captions.RemoveAt(Captions.Count - 1);
                    lastHandled = before;
                    next = mine;
                    if (waitingOn != top)
                    {
                        waitingOn = top;
                        waitingSince = DateTime.Now;
                    }
                    else if ((DateTime.Now - waitingSince).TotalSeconds > 5)
                    {
                        errors.Add("unexpected window " + top.GetType().Name + " \"" + top.Text + "\"");
                        // The step counts as used, so the final check does not report it a second
                        // time as a window that never appeared.
                        next = mine + 1;
                        top.Close();
                    }
                }));
            };
            timer.Start();
            try
            {
                flow();
            }
            finally
            {
                // Stopped even when the flow throws, so the timer cannot tick into a later test.
                timer.Stop();
            }
            // A tick cannot throw into the test, so failures are only collected there and raised
            // here.
            Assert(errors.Count == 0, string.Join("; ", errors));
            Assert(next == steps.Length, steps.Length - next + " windows did not appear");
        }

        static void Assert(bool ok, string message)
        {
            if (!ok)
                throw new Xunit.Sdk.XunitException(message);
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name.Contains("MessageBox");
        }

        /// <summary>A step that presses the message box's button with this text.</summary>
        public static Func<Form, bool> Answer(string button, string caption = null)
        {
            return form => IsMessageBox(form) && (caption == null || form.Text == caption) && Click(form, button);
        }

        public static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                    return false;
                act((T)form);
                return true;
            };
        }

        public static bool Click(Control parent, string text)
        {
            // Mnemonic ampersands are stripped, so "&Yes" matches "Yes". The first visible match
            // in depth-first order wins.
            Button button = All(parent).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text && b.Visible);
            if (button == null)
                return false;
            button.PerformClick();
            return true;
        }

        /// <summary>The texts a window holds in its fields, such as a message box's message.</summary>
        public static string Texts(Form form)
        {
            // Reads the string fields on the window's own type. Null fields join as empty.
            return string.Join("\n", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)));
        }

        /// <summary>
        /// Depth-first, with each control yielded before its children.
        /// </summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        public static T Field<T>(object obj, string name)
        {
            // Walks up the base types, because private fields of a base class are not found
            // through the derived type. The most derived match wins.
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly looks at one class level at a time, so the most derived declaration
                // wins. Overloads declared at the same level make GetMethod throw.
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null)
                    return m.Invoke(obj, args);
            }
            throw new MissingMethodException(obj.GetType().Name, name);
        }
    }
}
