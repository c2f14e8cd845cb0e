using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rectangles.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does, on its own UI thread, once for all tests, and lets a
    /// test run code on that thread after the intro screen has gone.
    /// </summary>
    public static class Ui
    {
        static Form1 form;

        public static Form1 Form
        {
            get
            {
                if (form == null)
                {
                    Thread t = new Thread(() => { Application.Run(form = new Form1()); });
                    t.SetApartmentState(ApartmentState.STA);
                    t.IsBackground = true;
                    t.Start();
                    for (int i = 0; i < 300 && (form == null || !form.IsHandleCreated || Header == null); i++)
                        Thread.Sleep(100);
                }
                return form;
            }
        }

        public static HeaderPanel Header
        {
            get { return (HeaderPanel)form.Invoke(new Func<HeaderPanel>(() => form.Controls.OfType<HeaderPanel>().FirstOrDefault())); }
        }

        public static DesignCanvas Canvas
        {
            get { return Form.DsgVrt.DsgHrz.DsgCore.ClntDrwerer; }
        }

        public static void Run(Action a)
        {
            Form.Invoke(a);
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        /// <summary>
        /// Runs a on the UI thread and presses OK on every message box it opens.
        /// </summary>
        public static void Answering(Action a)
        {
            Run(() =>
            {
                System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
                tm.Interval = 200;
                tm.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.Modal) f.DialogResult = DialogResult.OK;
                };
                tm.Start();
                try { a(); } finally { tm.Dispose(); }
            });
        }
    }
}
