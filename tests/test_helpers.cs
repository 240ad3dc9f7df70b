using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using tran_base;
using Xunit;

// Tests share the simulated transducers, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace transducer_control.tests
{
    static class dialogs
    {
        /// <summary>
        /// Runs act on this thread as the program's UI thread. Every 50 ms each message box that is
        /// open is answered with answer and its text (or its caption) kept; when none is open, each
        /// other modal dialog not seen before is handed to dialog and step is called, both posted
        /// outside the tick so that a box they open gets answered (and dropped once act has
        /// returned). After 30 s every form is closed, so that a fault fails the test instead of
        /// hanging it.
        /// </summary>
        public static List<string> answering_boxes(Action act, DialogResult answer = DialogResult.OK,
            Action<Form> dialog = null, Action step = null, bool captions = false)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            bool running = true;
            SynchronizationContext old = SynchronizationContext.Current;
            SynchronizationContext ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Stopwatch clock = Stopwatch.StartNew();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                Form[] boxes = open.Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToArray();
                foreach (Form f in boxes)
                {
                    texts.Add(captions ? f.Text : field<string>(f, "msgbox_text"));
                    f.DialogResult = answer;
                }
                if (boxes.Length > 0)
                    return;
                if (clock.Elapsed.TotalSeconds > 30)
                {
                    foreach (Form f in Enumerable.Reverse(open))
                        if (f.Modal)
                            f.DialogResult = DialogResult.Abort;
                        else
                            f.Close();
                    return;
                }
                if (dialog != null)
                    foreach (Form f in open.Where(f => f.Modal && f.Visible && seen.Add(f)))
                        ui.Post(x => { if (running) dialog(f); }, null);
                if (step != null)
                    ui.Post(x => { if (running) step(); }, null);
            };
            t.Start();
            try { act(); }
            finally
            {
                running = false;
                t.Dispose();
                SynchronizationContext.SetSynchronizationContext(old);
            }
            return texts;
        }

        /// <summary>
        /// Clicks the button named button inside parent; returns the texts (or captions) of the
        /// boxes it shows.
        /// </summary>
        public static List<string> click(Control parent, string button, bool captions = false)
        {
            return answering_boxes(() => control<Button>(parent, button).PerformClick(), captions: captions);
        }

        /// <summary>The control named name, anywhere inside parent.</summary>
        public static T control<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>The value of o's private field name.</summary>
        public static T field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Calls o's private method name with args.</summary>
        public static object call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>o's private method name as a delegate of type T, for arguments Invoke cannot pass.</summary>
        public static T method<T>(object o, string name) where T : class
        {
            return (T)(object)Delegate.CreateDelegate(typeof(T), o, o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic));
        }
    }

    /// <summary>
    /// Test classes that open windows: simulated transducer 1 connected and an MDI parent shown,
    /// as the main window is; the parent is closed and transducer 1 connected again afterwards.
    /// </summary>
    public class window_tests : IDisposable
    {
        protected readonly Form parent = new Form { IsMdiContainer = true };

        public window_tests()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            parent.Show();
        }

        public virtual void Dispose()
        {
            parent.Dispose();
            ST_TRANSDUCER.Open_Device(1);
        }
    }
}
