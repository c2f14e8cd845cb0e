using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rectangles.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does, on its own UI thread, once for all tests, and lets a
    /// test act on that thread after the intro screen has gone, as a user's clicks would.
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
                    Thread t = new Thread(() => { Application.EnableVisualStyles(); Application.Run(form = new Form1()); });
                    t.SetApartmentState(ApartmentState.STA);
                    t.IsBackground = true;
                    t.Start();
                    // The UI thread ends before the runner's exit, so no paint is cut off halfway.
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => { form.BeginInvoke(new Action(Application.ExitThread)); t.Join(5000); };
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

        // The program's one timer, which every move steps on.
        public static readonly System.Windows.Forms.Timer Ticker = (System.Windows.Forms.Timer)typeof(Form1).Assembly.GetType("Rectangles.AppState").GetField("Ticker").GetValue(null);

        /// <summary>
        /// Stops the timer and lets it tick once, on the UI thread.
        /// </summary>
        public static void TickOnce()
        {
            Ticker.Stop();
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ticker, new object[] { EventArgs.Empty });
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
        /// Runs a on the UI thread and answers every dialog it opens, by default with OK; gives
        /// the number of dialogs answered.
        /// </summary>
        public static int Answering(Action a, DialogResult answer = DialogResult.OK)
        {
            var answered = new System.Collections.Generic.HashSet<Form>();
            Run(() =>
            {
                System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
                tm.Interval = 200;
                tm.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.Modal) { f.DialogResult = answer; answered.Add(f); }
                };
                tm.Start();
                try { a(); } finally { tm.Dispose(); }
            });
            return answered.Count;
        }

        /// <summary>
        /// Raises a control's event the way Windows Forms does, through its On... method.
        /// </summary>
        public static void Raise(Control c, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        public static void Press(Control c, MouseButtons b, int x = 2, int y = 2)
        {
            MouseEventArgs e = new MouseEventArgs(b, 1, x, y, 0);
            Raise(c, "OnMouseDown", e);
            Raise(c, "OnMouseUp", e);
        }

        public static void Click(Control c)
        {
            Raise(c, "OnClick", EventArgs.Empty);
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            T found = parent.Controls.OfType<T>().FirstOrDefault(c => c.Text == text);
            if (found == null)
                throw new InvalidOperationException(text + " is not among: " + string.Join(", ", parent.Controls.Cast<Control>().Select(c => c.Text)));
            return found;
        }

        /// <summary>
        /// Lets the UI thread run its timers until done() holds, or 10 s pass.
        /// </summary>
        public static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !Run(done); i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Lets the UI thread take the bounds that Mono's X11 backend echoes back after a resize;
        /// they pass through an earlier size before the last one.
        /// </summary>
        public static void Settle()
        {
            Thread.Sleep(300);
        }

        /// <summary>
        /// Brings the header to the 3D (prisms) or the 2D (rectangles) view and clears it.
        /// </summary>
        public static void View(bool threeD)
        {
            Run(() =>
            {
                if (AppConstants.To3D != threeD)
                    Press(Find<LblMove>(Header, threeD ? "2D" : "Iso"), MouseButtons.Left);
                // Operations that an earlier test left on are switched off first, as a user would.
                if (threeD)
                    foreach (string op in new[] { "Průnik", "Součet", "Rozdíl" })
                        if (Find<LblMove>(Header, op).FncActive)
                            Press(Find<LblMove>(Header, op), MouseButtons.Left);
                Press(Find<LblMove>(Header, "Smaž"), MouseButtons.Left);
            });
        }

        /// <summary>
        /// Types the values into the header's value boxes, in their order on the screen.
        /// </summary>
        public static void Type(params int[] values)
        {
            Run(() =>
            {
                PnTxt[] boxes = Header.Controls.OfType<PnTxt>().ToArray();
                for (int i = 0; i < values.Length; i++)
                    boxes[i].InputBox.Text = values[i].ToString();
            });
        }

        /// <summary>
        /// Clicks an operation toggle of the header until it is switched on.
        /// </summary>
        public static void SwitchOn(string toggle)
        {
            Run(() =>
            {
                LblMove l = Find<LblMove>(Header, toggle);
                do Press(l, MouseButtons.Left); while (!l.FncActive);
            });
        }
    }
}
