/*
 * A black form sized and placed like AppConstants.Source that hosts a CanvasPanel and a UsePan. It
 * rebuilds each DrawResultPanel in AppConstants.RslOnly as a DraggableFramePanel inside the
 * UsePan. The constructor does this setup and then calls InitializeComponent and Init. Init wires
 * mouse clicks, with the right button replacing any open CntxtMenu, and calls AppDsgn for colours
 * and the tooltip. Any exception in the setup block is swallowed, so a failure leaves the form
 * partly filled but still initialized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
namespace Rectangles
{
    public class ShwTime:Form
    {
        public Form1 MyParent;
        public Color ClrInver;
        public CanvasPanel myCanvas;
        public int FntSize = 10;
        public Point SpawnLocation = new Point();
        public Font myFont = new Font("Cambria", 15, FontStyle.Bold);
        public static RichTextBox GthData = new RichTextBox();
        public static Label LabelX1 = new Label();
        public static Label LabelX2 = new Label();
        public static Label LabelY1 = new Label();
        public static Label LabelY2 = new Label();
        public static TextBox Input = new TextBox();
        public System.Windows.Forms.Timer Ticker = new System.Windows.Forms.Timer();
        public bool ClckdBefore = false;
        private System.ComponentModel.IContainer components = null;
        public void MyClrInvrt(Color cl)
        {
            // Only stores the inverse; unlike the panel's method of the same name, it does not
            // change ForeColor.
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
        }
        /// <summary>public ShwTime(Control cllr, Form1 parent) Konstructor.</summary>
        public ShwTime(Control cllr, Form1 parent)
        {
            MyParent = parent;
            try
            {
                this.Text = "Rectangles - J.Sample - zadani druhe";
                this.AutoScroll = true;
                this.BackColor = Color.Black;
                myCanvas = new CanvasPanel(this);
                myCanvas.Padding = new Padding(0);
                myCanvas.Margin = new Padding(0);
                myCanvas.BringToFront();

                UsePan myUsers = new UsePan(this);
                myUsers.SendToBack();

                this.Controls.Add(myUsers);

                foreach (DrawResultPanel rPs in AppConstants.RslOnly)
                {
                    // Copies each result panel's location, size, back colour and text; the new
                    // panel first joins this form and AllFrZoom, then the Add below moves it into
                    // myUsers.
                    DraggableFramePanel rsl = new DraggableFramePanel(rPs.Location, rPs.Size, this);
                    rsl.BackColor = rPs.BackColor;
                    rsl.Text = rPs.Text;

                    myUsers.Controls.Add(rsl);
                }
            }
            catch (Exception) { }


            // Runs after the setup block, so the Text it sets replaces the title assigned above.
            InitializeComponent();
            Init();
        }
        public void Init()
        {//Init
            // Uses the source's client size as this form's outer size.
            this.Size = AppConstants.Source.ClientSize;
            this.Location = AppConstants.Source.Location;
            this.BringToFront();
            this.MouseClick += (object sender, MouseEventArgs e) =>
            {
                switch (e.Button)
                {
                    case MouseButtons.Left: { MessageBox.Show("ShTimeleftClick ative right now"); break; }
                    case MouseButtons.Right:
                        {
                            // Both menus are disposed before a new one opens at the click point,
                            // so at most one menu from here stays open; a null field throws, and
                            // the empty catch ignores that.
                            try { AppConstants.justTwo.Dispose(); } catch (Exception) { }
                            try { AppConstants.justOne.Dispose(); } catch (Exception) { }
                            AppConstants.justOne = new CntxtMenu(e.Location, this);
                            AppConstants.justOne.BringToFront();
                        }   
                        break;
                }
            };
            AppDsgn();
        }//Init
        /// <summary>AppDsgn() Function.</summary>
        public void AppDsgn()
        {//AppDesing
            this.BackColor = Color.Black;
            this.ForeColor = Color.Yellow;
            if (!ClckdBefore)
            {
                ToolTip myTip = new ToolTip();
                myTip.SetToolTip(this, "For context Menu use Right Mouse Button");
            }
        }//AppDesing



        public void CreateRandomPen()
        {
            Random rnd2 = new Random();
            // Next's upper bound is exclusive, so red is 50–254, green 0–254 and blue 25–254.
            Color C1 = Color.FromArgb(rnd2.Next(50, 255), rnd2.Next(0, 255), rnd2.Next(25, 255));

            Pen myPen = new Pen(C1, 2);

            // The pen is disposed right after creation and nothing is returned.
            myPen.Dispose();
        }

        /// <summary>
        /// Standard dispose pattern: the components container is released only on explicit
        /// disposal, then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ShwTime";
        }
    }
}
