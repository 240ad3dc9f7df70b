using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Tests share the simulated transducers, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace transducer_control.tests
{
    static class dialogs
    {
        /// <summary>
        /// Runs act on this thread. Every message box that opens meanwhile is answered with answer
        /// and its text returned, so a test never waits on a box.
        /// </summary>
        public static List<string> answering_boxes(Action act, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.DialogResult = answer;
                    }
            };
            t.Start();
            try { act(); }
            finally { t.Dispose(); }
            return texts;
        }
    }
}
