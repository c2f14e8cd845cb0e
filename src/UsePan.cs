/*
 * Builds the large, semi-transparent work panel and the right-click menu shown over it. The panel
 * holds the X/Y/Z and Š/V/H labels, six value boxes, a log box and a draw button. The constructor
 * wires the mouse, key and wheel handlers, builds the child controls through UsPnDesign, and then
 * adds the panel to the ShwTime it was given. Most state is shared through AppConstants: the wheel
 * rescales every HookZoom in PcBR by ZoomPerc, the draw button feeds UsrValues and ReDrw, and the
 * menu's Clear empties PcBR, MyRecs and RcIntersect. A left, middle or right mouse-up first
 * disposes the menu held in justAll, so at most one stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
namespace Rectangles
{
    public class UsePan : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Bounds in percent for AppConstants.Source.ZoomPerc and the wheel zoom; at 100 the frames
        /// are laid out at their original location and size.
        /// </summary>
        private static int maxZoom = 600;
        private static int minZoom = 20;
        public Size OriginSize;
        public Point OriLoca;
        /// <summary>
        /// Holds the result of the latest MyClrInvrt call, so it follows whichever color was
        /// inverted last, not only PanelBackColor.
        /// </summary>
        public Color ClrInver;
        /// <summary>
        /// Set in UsPnDesign before the log box inverts Cller's color, so the LblMove controls keep
        /// the inverse of PanelBackColor.
        /// </summary>
        public Color DsgnFrColor;
        public Color PanelBackColor = Color.FromArgb(32, 178, 170);
        public bool FrLocAll = false;
        #region variables
        public ShwTime myParent;
        /// <summary>
        /// Copies AppConstants.ItemCoun as it is at construction; the constructor increments
        /// UsePanCoun, not ItemCoun.
        /// </summary>
        public int Counter = 0;

        public string Class;
        /// <summary>
        /// Where the last button went down; the left-click hint label is placed here.
        /// </summary>
        Point mouseDownLoc;
        /// <summary>
        /// True from a left button-down until any button-up; MouseMove acts only while it is set.
        /// </summary>
        bool usePanMoving;
        public System.Windows.Forms.PictureBox ResultPictureBox = new System.Windows.Forms.PictureBox();
        public List<string> CsFiles = new List<string>();
        /// <summary>
        /// The menu currently open. It is null until the first right-click, so the early Dispose
        /// calls throw there, and the catch blocks around them swallow that.
        /// </summary>
        UsePanContextMenu justAll;
        // The frames that already show their hint on hover.
        HashSet<HookZoom> hoverHooked = new HashSet<HookZoom>();
        #endregion
        /// <summary>
        /// AppConstants.Source is read outside any try block, so it must be set before
        /// construction. At the end the panel adds itself to parent's Controls.
        /// </summary>
        public UsePan(ShwTime parent)
        {
            #region Counter things...
            myParent = parent;
            AppConstants.UsePanCoun++;
            Counter = AppConstants.ItemCoun;
            #endregion
            DoubleBuffered = true;
            this.Location = new Point(0, 0);
            OriLoca = this.Location;
            
            
            #region WhatParent
            // Control.ToString begins with the full type name, so the text before the first comma
            // is "Rectangles.UsePan" and Class becomes "/UsePan".
            string prnt = this.ToString();
            string[] spl = prnt.Split(',');
            string[] zpl = spl[0].Split('.');
            Class = "/" + zpl[1];
            
            #endregion WhatParent
            // The panel starts at five times the source's client area. The AutoSize GrowAndShrink
            // set in UsPnDesign then lets layout fit it to its children.
            this.Size = new Size(AppConstants.Source.ClientSize.Width * 5, AppConstants.Source.ClientSize.Height * 5);
            BackColor = Color.Transparent;
            // This replaces the Transparent set just above with PanelBackColor at alpha 45 of 255,
            // a faint tint.
            BackColor = Color.FromArgb(45, PanelBackColor);
            // ClrInver still holds its default here; UsPnDesign sets both it and ForeColor
            // afterwards.
            this.ForeColor = ClrInver;
            MouseDown += delegate (System.Object sender, MouseEventArgs e)
            {
                mouseDownLoc = e.Location;
                if (e.Button == MouseButtons.Left) usePanMoving = true;
                // A panel takes no focus by itself; the PrintScreen key below needs it.
                Focus();
            };
            MouseMove += delegate (System.Object sender, MouseEventArgs e)
            {
                if (usePanMoving)
                {
                    // Each frame's FrLocked is set and reset on every move while the left button
                    // is held, so whatever the setter does runs twice per move.
                    foreach (HookZoom frms in AppConstants.PcBR)
                    {
                        frms.FrLocked = true;
                        frms.FrLocked = false;
                    }
                }
            };
            MouseUp += delegate (System.Object sender, MouseEventArgs e)
            {
                usePanMoving = false;
                
                // Other buttons, such as the extra X buttons, match no case, so the open menu
                // stays.
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        try
                        {
                            justAll.Dispose();
                            
                            
                        }
                        catch (Exception uptException)
                        {

                        }
                        try
                        {
                            Label myTooltip = new Label();
                            myTooltip.Location = new Point(mouseDownLoc.X, mouseDownLoc.Y);
                            myTooltip.TextAlign = ContentAlignment.MiddleLeft;
                            myTooltip.Text = "For start use" + Environment.NewLine + "Right Mouse Button";
                            myTooltip.Font = new Font(this.Font.FontFamily, 9);
                            // A hint wider than the panel is reshaped to a third of its width and
                            // three times its height; e.g. 240×30 becomes 80×90.
                            if (myTooltip.Width > this.Width)
                            {
                                myTooltip.AutoSize = false;
                                myTooltip.Width = myTooltip.Width / 3;
                                myTooltip.Height = myTooltip.Height * 3;
                            }
                            else
                            {
                                myTooltip.AutoSize = true;
                            }
                            myTooltip.BackColor = Color.LightYellow;
                            this.Controls.Add(myTooltip);
                            // Ticker is shared by all hints. Its Tick handlers stay attached, so
                            // any tick runs every handler attached so far.
                            AppConstants.Ticker.Start();
                            AppConstants.Ticker.Tick += delegate (System.Object Sender, EventArgs f)
                            {
                                myTooltip.Hide();
                                AppConstants.Ticker.Stop();
                            };
                        }
                        catch (Exception uptException)
                        {
                        }
                        break;
                    case MouseButtons.Middle:
                        try
                        {
                            justAll.Dispose();

                        }
                        catch (Exception uptException)
                        {
                        }
                        break;
                    case MouseButtons.Right:
                        try
                        {
                            justAll.Dispose();

                        }
                        catch (Exception uptException)
                        {
                        }
                        
                        // The menu adds itself to this panel at the click point inside its own
                        // constructor.
                        justAll = new UsePanContextMenu(e.Location, this);
                        justAll.BringToFront();
                        break;
                    case MouseButtons.None:
                        break;
                }
            };
            this.KeyUp += delegate (Object sender, KeyEventArgs e)
            {
                if (e.KeyData == (Keys.Snapshot))
                {
                    // The capture bitmap is five times the client area each way, the same factor
                    // the constructor used for the panel size.
                    Bitmap bitmap  = new Bitmap(this.ClientSize.Width * 5, this.ClientSize.Height * 5);
                    DrawToBitmap(bitmap,
                                 new Rectangle(Point.Empty, bitmap.Size));

                    string StrPth = System.Windows.Forms.Application.StartupPath;
                    StrPth = Path.Combine(StrPth, "MoMscreen2printpanel.jpg");
                    // If the JPEG save fails, the error is ignored and printing still goes ahead
                    // with the bitmap in memory.
                    try
                    {
                        bitmap.Save(StrPth, ImageFormat.Jpeg);
                    }
                    catch (Exception uptException)
                    {
                    }
                    
                    System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                    // PaperSize takes hundredths of an inch, so 827×1170 is 8.27×11.70 inches.
                    pd.DefaultPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("A4", 827, 1170); //portrait Af4 size
                    // The capture is drawn from the page's top-left corner, with no fitting to the
                    // page.
                    pd.PrintPage += (object s, System.Drawing.Printing.PrintPageEventArgs pe) => { pe.Graphics.DrawImage(bitmap, 0, 0); };
                    PrintDialog printD = new PrintDialog();
                    printD.Document = pd;
                    if (printD.ShowDialog() == DialogResult.OK) pd.Print();
                    



                }
            };           
            this.MouseWheel += delegate (Object sender, MouseEventArgs e)
            {
                int Div = 100;
                // The wheel step is delta × scroll lines / 30 in integer math. One notch of 120
                // with 3 lines adds 12, so a ZoomPerc of 100 gives 112; a notch back gives 88.
                int Zoom = e.Delta * SystemInformation.MouseWheelScrollLines / 30 + AppConstants.Source.ZoomPerc;
                // ZoomPerc takes that zoom, clamped to minZoom..maxZoom as below.
                AppConstants.Source.ZoomPerc = Math.Min(Math.Max(Zoom, minZoom), maxZoom);
                // Zoom is clamped too, so the layout below uses the same value just stored in
                // ZoomPerc.
                if (Zoom < minZoom) { Zoom = minZoom; }
                if (Zoom > maxZoom) { Zoom = maxZoom; }
                // Each frame is laid out from its OriLoca and OriginSize, never from its current
                // bounds, so rounding does not build up. At 112, an OriLoca.X of 50 gives 5600/100
                // = 56.
                foreach (HookZoom f in AppConstants.PcBR)
                {
                    f.Location = new Point(
                        f.OriLoca.X * Zoom / Div,
                        f.OriLoca.Y * Zoom / Div);
                    f.Size = new Size(
                        f.OriginSize.Width * Zoom / Div,
                        f.OriginSize.Height * Zoom / Div);

                }
                // With Ctrl held, ZoomPerc takes a further step and the frames are laid out again
                // from it, clamped to the same bounds.
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    // With Ctrl held, the extra step is delta × lines / 120, so one notch with 3
                    // lines adds 3 more, e.g. 112 becomes 115.
                    AppConstants.Source.ZoomPerc += e.Delta * SystemInformation.MouseWheelScrollLines / 120;
                    if (AppConstants.Source.ZoomPerc < minZoom) { AppConstants.Source.ZoomPerc = minZoom; }
                    if (AppConstants.Source.ZoomPerc > maxZoom) { AppConstants.Source.ZoomPerc = maxZoom; }
                    foreach (HookZoom f in AppConstants.PcBR)
                    {
                        f.Location = new Point(
                            f.OriLoca.X * AppConstants.Source.ZoomPerc / 100,
                            f.OriLoca.Y * AppConstants.Source.ZoomPerc / 100);
                        f.Size = new Size(
                            f.OriginSize.Width * AppConstants.Source.ZoomPerc / 100,
                            f.OriginSize.Height * AppConstants.Source.ZoomPerc / 100);
                    }
                }
                
            };
            this.MouseHover += delegate (System.Object sender, EventArgs e)
            {
                
                // Frames added to PcBR after the last panel hover get their handler on the next
                // panel hover.
                foreach (HookZoom FR in AppConstants.PcBR)
                {

                // HashSet.Add returns false for a frame already hooked, so each frame gets its
                // hover handler once. hoverHooked is not emptied when PcBR is cleared.
                if (hoverHooked.Add(FR)) FR.MouseHover += delegate (System.Object sender2, EventArgs e2)
                    {

                        try
                        {
                            Label myDBgTooltip = new Label();
                            myDBgTooltip.Font = new Font("Cambria", 9f, FontStyle.Bold);
                            // The label sits 2 pixels right of the frame, with its top at the
                            // frame's vertical middle. It takes the frame's bounds at hover time,
                            // so zoom is already applied.
                            myDBgTooltip.Location = new Point(FR.Location.X + FR.Width + 2, FR.Location.Y + FR.Height / 2);
                            myDBgTooltip.TextAlign = ContentAlignment.TopLeft;
                            myDBgTooltip.Size = new Size(200, 200);
                            myDBgTooltip.BackColor = Color.LightYellow;
                            this.Controls.Add(myDBgTooltip);
                            myDBgTooltip.BringToFront();
                            AppConstants.Ticker.Start();
                            AppConstants.Ticker.Tick += delegate (System.Object Sender, EventArgs f)
                            {
                                myDBgTooltip.Hide();
                                AppConstants.Ticker.Stop();
                            };
                        }
                        catch (Exception uptException)
                        {

                        }
                    };
                }
            };

            

            #region selector
            UsPnDesign();
            #endregion
            Visible = true;
            myParent.Controls.Add(this);
        }

        public void MyClrInvrt(Color cl)
        {
            // XOR with 0xffffff flips the RGB bytes and keeps alpha, e.g. (32,178,170) becomes
            // (223,77,85).
            ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff);
            this.ForeColor = ClrInver;
        }
        public void UsPnDesign()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            MyClrInvrt(PanelBackColor);
            DsgnFrColor = ForeColor;

            // The first label starts 1/80 of the client size in from the top-left corner.
            Point loc = new Point(this.ClientSize.Width / 80, this.ClientSize.Height / 80);
            Size LblMoveSize = new Size(75, 45);
            int myFnt = 21;
            Font LblMoveFont = new Font("Cambria", myFnt, FontStyle.Bold);
            #region LblMove
            try
            {
                LblMove lblMovX = new LblMove(loc, LblMoveSize, "X:", PanelBackColor, DsgnFrColor, LblMoveFont);
                // Each next control is placed at the Right of the one before, so the rows pack
                // left to right whatever size LblMove ends up with.
                loc = new Point(lblMovX.Right, lblMovX.Top);
                LblMove lblMovY = new LblMove(loc, LblMoveSize, "Y:", PanelBackColor, DsgnFrColor, LblMoveFont);
                loc = new Point(lblMovY.Right, lblMovY.Top);
                LblMove lblMovZ = new LblMove(loc, LblMoveSize, "Z:", PanelBackColor, DsgnFrColor, LblMoveFont);

                // The second label row starts one label height below the first row's bottom. That
                // leaves a gap for the first row of value boxes.
                loc = new Point(lblMovX.Left, lblMovX.Bottom + lblMovX.Height);
                LblMove lblMovS = new LblMove(loc, LblMoveSize, "Š:", PanelBackColor, DsgnFrColor, LblMoveFont);
                loc = new Point(lblMovS.Right, lblMovS.Top);
                LblMove lblMovV = new LblMove(loc, LblMoveSize, "V:", PanelBackColor, DsgnFrColor, LblMoveFont);
                loc = new Point(lblMovV.Right, lblMovV.Top);
                LblMove lblMovH = new LblMove(loc, LblMoveSize, "H:", PanelBackColor, DsgnFrColor, LblMoveFont);

                this.Controls.Add(lblMovX);
                this.Controls.Add(lblMovY);
                this.Controls.Add(lblMovZ);

                this.Controls.Add(lblMovS);
                this.Controls.Add(lblMovV);
                this.Controls.Add(lblMovH);

                #endregion LblMove
                #region PenTextBox
                myFnt = 15;
                LblMoveSize = new Size(75, 45);
                // The first box row starts at lblMovX.Bottom, filling that gap. The second box row
                // starts one box height below it, after the Š/V/H labels.
                loc = new Point(lblMovX.Left, lblMovX.Bottom);
                LblMoveFont = new Font("Cambria", myFnt, FontStyle.Bold);
                PnTxt pn1 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);
                loc = new Point(pn1.Right, pn1.Top);
                PnTxt pn2 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);
                loc = new Point(pn2.Right, pn2.Top);
                PnTxt pn3 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);

                loc = new Point(pn1.Left, pn1.Bottom + pn1.Height);
                PnTxt pn4 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);
                loc = new Point(pn4.Right, pn4.Top);
                PnTxt pn5 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);
                loc = new Point(pn5.Right, pn5.Top);
                PnTxt pn6 = new PnTxt(loc, LblMoveSize, PanelBackColor, LblMoveFont);

                this.Controls.Add(pn1);
                this.Controls.Add(pn2);
                this.Controls.Add(pn3);
                this.Controls.Add(pn4);
                this.Controls.Add(pn5);
                this.Controls.Add(pn6);
                #endregion PenTextBox

                
                
                loc = new Point(lblMovZ.Right, lblMovZ.Top);
                // The log box starts right of Z and is as tall as the Z label and the pn3 box
                // together, so it spans the first label row and the first box row.
                LblMoveSize = new Size(300, lblMovZ.Height + pn3.Height);
                RichTextBox myLogTpTrt = new RichTextBox();
                myLogTpTrt.Text = AppConstants.Cller.Text.ToString();
                myLogTpTrt.BackColor = AppConstants.Cller.BackColor;
                // This call overwrites ClrInver and the panel's ForeColor with the inverse of
                // Cller's back color. The menu later takes its colors from this ForeColor.
                MyClrInvrt(myLogTpTrt.BackColor);
                myLogTpTrt.ForeColor = ClrInver;
                myLogTpTrt.Font = new Font("Cambria", 11f, FontStyle.Bold);
                myLogTpTrt.Size = LblMoveSize;
                myLogTpTrt.Location = loc;
                myLogTpTrt.BorderStyle = BorderStyle.None;
                myLogTpTrt.BringToFront();
                myLogTpTrt.Click += delegate (Object sender, EventArgs e)
                {
                };
                this.Controls.Add(myLogTpTrt);

                loc = new Point(myLogTpTrt.Right, myLogTpTrt.Top);
                // The draw button is a square as tall as the log box. It uses the 15-point font
                // set for the value boxes.
                LblMoveSize = new Size(myLogTpTrt.Height, myLogTpTrt.Height);
                LblMove drw = new LblMove(loc, LblMoveSize, "Kreslit", PanelBackColor, DsgnFrColor, LblMoveFont);
                drw.MouseUp += delegate (System.Object sender, MouseEventArgs e)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        
                        try
                        {
                            List<DraggableFramePanel> FrmsPan = new List<DraggableFramePanel>();

                            // Only direct children of this panel that are DraggableFramePanel go
                            // into ReDrw.
                            foreach (Control c in Controls)
                            {
                                if (c is DraggableFramePanel) FrmsPan.Add((DraggableFramePanel)c);
                            }
                            foreach (DraggableFramePanel p in FrmsPan)
                            {
                                AppConstants.ReDrw.Add(p);
                            }
                            // Values are appended in box order pn1 to pn6, so UsrValues grows by
                            // six on every left-click.
                            int[] valij = 
                                { pn1.UsrVal, pn2.UsrVal, 
                                   pn3.UsrVal, pn4.UsrVal,
                                    pn5.UsrVal, pn6.UsrVal };
                            AppConstants.UsrValues.AddRange(valij);
                            Kvadr myReceiver = new Kvadr(pn1.UsrVal,
                                                            pn2.UsrVal,
                                                            pn3.UsrVal,
                                                            pn4.UsrVal,
                                                            pn5.UsrVal,
                                                            pn6.UsrVal);
                            Move3d ev = new Move3d(100, 0, 0);
                            myReceiver.ReceiveMove(ev, 100);
                            
                            

                        }
                        catch (Exception uptException)
                        {
                        }
                        // This block runs even when the one above failed, since that failure is
                        // swallowed.
                        try
                        {
                            IsometricView IsoForm = new IsometricView();
                            IsoForm.Location = AppConstants.Source.Location;
                            AppConstants.LstForm = myParent;
                            IsoForm.Show();
                            IsoForm.BringToFront();
                            // Disposing the isometric view closes both the ShwTime form stored in
                            // LstForm and that form's MyParent.
                            IsoForm.Disposed += delegate (System.Object senderf, System.EventArgs f)
                            {
                                AppConstants.LstForm.Close();
                                myParent.MyParent.Close();
                            };
                        }
                        catch (Exception uptException)
                        {
                        }
                    }

                };
                this.Controls.Add(drw);
                loc = new Point(drw.Right, drw.Top);
            }
            catch (Exception uptException)
            {
                // Any failure shows the full exception text. Controls added before the failure
                // stay on the panel.
                MessageBox.Show(uptException.ToString());
            }
        }

        public void InitCheckBoxes()
        {
        }

        #region class assumption not needed
        /// <summary>
        /// Writes the class-name list once to ClassList.tod in the startup folder. When the file
        /// exists, nothing is parsed and CsFiles is left as it is.
        /// </summary>
        public void GetClassList()
        {
            if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\ClassList.tod"))
            {
                using (StreamReader myRs = new StreamReader(System.Windows.Forms.Application.StartupPath
                                                      + "\\ClassList.tod"))
                {
                    string whatParent = myRs.ReadToEnd();
                }
            }
            else
            {

                // The startup path loses its last two folders; e.g. C:\proj\bin\Debug gives
                // C:\proj\. Those path parts are also added to CsFiles, so CsFiles must be empty
                // beforehand or the rebuilt folder path is wrong.
                string[] StrPths = Application.StartupPath.Split('\\');
                Array.Resize<string>(ref StrPths, StrPths.Length - 1);
                Array.Resize<string>(ref StrPths, StrPths.Length - 1);
                foreach (string item in StrPths)
                {
                    CsFiles.Add(item);
                }
                string CsFles = "";
                foreach (string item in CsFiles)
                {
                    CsFles = CsFles + item + "\\";
                }
                string[] files = Directory.GetFiles(CsFles, "*.cs");
                string fls = "";
                foreach (string value in files)
                {
                    string[] value2 = value.Split('\\');
                    string value3 = "";
                    // After the loop, value3 holds the last path part cut at its first dot, e.g.
                    // C:\proj\UsePan.cs gives "UsePan".
                    foreach (string value4 in value2)
                    {
                        string[] value5 = value4.Split('.');
                        value3 = value5[0];
                    }
                    {
                        fls = fls + value3 + Environment.NewLine;
                    }
                    CsFiles.Add(value3);
                }
                // The names are written one per line. A later call finds this file and skips the
                // scan.
                System.IO.File.WriteAllText(System.Windows.Forms.Application.StartupPath + "\\ClassList.tod", fls.ToString());
            }
        }
        #endregion 
        public void LoadDefaultSave()
        {
            // Reads DefaultSave.tod from the startup folder, where records are split by '%' and
            // fields by '/'.
            string defaultSaveFile = "DefaultSave.tod";
            string setFile = System.Windows.Forms.Application.StartupPath + "\\" + defaultSaveFile;

            if (System.IO.File.Exists(setFile))
            {
                List<string> DTSetLines = new List<string>();
                List<string> DTSetList = new List<string>();
                try
                {
                    using (StreamReader myRs = new StreamReader(setFile))
                    {
                        string whatParent = myRs.ReadToEnd();
                        string ChckFr = "?";
                        string ChckShw = "?";
                        char sep = '%';
                        // All fields go into one flat list across records, e.g. "a/b%c/d" gives
                        // [a, b, c, d], so the indices below count across record boundaries.
                        string[] nw = whatParent.Split(sep);

                        ChckFr = "";

                        foreach (var para in nw)
                        {
                            DTSetLines.Add(para);
                            ChckFr = ChckFr + para + Environment.NewLine;
                            string[] nw2 = para.Split('/');
                            foreach (var entry in nw2)
                            {
                                ChckShw = ChckShw + entry + Environment.NewLine;
                                DTSetList.Add(entry);
                            }
                        }
                        // With fewer than 11 fields, the indexer throws and the catch below
                        // ignores it; unparsable numbers become 0 through TryParse.
                        string Drawing = DTSetList[1];
                        int.TryParse(DTSetList[4], out int zOrder);
                        Point myPoint = new Point();
                        string theH = DTSetList[5];
                        string theV = DTSetList[6];
                        int.TryParse(DTSetList[7], out int theX);
                        myPoint.X = theX;
                        int.TryParse(DTSetList[8], out int theY);
                        myPoint.Y = theY;
                        Size theSz = new Size();
                        int.TryParse(DTSetList[10], out int mySzWr);
                        theSz.Width = mySzWr;
                        int.TryParse(DTSetList[10], out int mySzHg);
                        theSz.Height = mySzHg;
                        myRs.Dispose();
                    }
                }
                catch (Exception uptException)
                {
                }

            }
        }

        /// <summary>
        /// base.OnPaint is not called, so handlers attached to this panel's Paint event are not
        /// raised; the background is still painted by OnPaintBackground.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }


    /// <summary>
    /// A vertical button menu shown where the UsePan was right-clicked.
    /// </summary>
    public class UsePanContextMenu : MenuesContext
    {

        #region CtxtMenuEntries
        public UsePanContextMenu(Point p, UsePan parent)
        {
            #region firstbutt
            // b1 starts as a template at (2,0) with size W×H. Each new button copies b1's size and
            // then replaces b1.
            Button b1 = new Button();
            b1.Location = new Point(2, 0);
            b1.Text = "Frst";
            b1.Size = new Size(W, H);
            BorderStyle = BorderStyle.None;
            this.AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The menu swaps the panel's colors: its background is the panel's foreground and its
            // text the panel's background.
            this.BackColor = parent.ForeColor;
            this.ForeColor = parent.BackColor;
            this.Font = parent.myParent.myFont;
            Button newRect = new Button();
            newRect.Text = "New Rectangle";
            newRect.Font = new Font("Cambria", 14f, FontStyle.Bold);
            newRect.Click += delegate (System.Object sender, EventArgs e)
            {
                // With fewer than two rectangles nothing happens; with two or more a message is
                // shown. The menu closes in both cases.
                if (AppConstants.PcBR.Count < 2)
                {
                }
                else
                {
                    MessageBox.Show("Wrong number of rectangles. Please, use allready spawned rectangles");
                }
                Dispose();
            };
            // Only the template has the text "Frst", so only the first button sits at b1's top.
            // Each later one goes at the previous button's Bottom, e.g. with H of 30 the buttons'
            // tops are 0, 30, 60 and so on.
            if (b1.Text == "Frst")
            {
                newRect.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                newRect.Location = new Point(b1.Left, b1.Bottom);
            }
            newRect.Size = b1.Size;
            b1 = newRect;
            this.Controls.Add(b1);
            #endregion

            #region secondbutt
            Button b2 = new Button();
            b2.Text = "Solve";
            b2.Click += delegate (System.Object sender, EventArgs e)
            {
                Dispose();
            };
            if (b1.Text == "Frst")
            {
                b2.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                b2.Location = new Point(b1.Left, b1.Bottom);
            }
            b2.Size = b1.Size;
            b1 = b2;
            this.Controls.Add(b2);
            #endregion

            #region thirdbutt
            Button b3 = new Button();
            b3.Text = "Auto print";
            b3.Click += delegate (System.Object sender, EventArgs e)
            {
                // The menu is disposed before the capture, so it does not appear in the image.
                Bitmap bitmap = new Bitmap(parent.Width, parent.Height);
                Dispose();
                parent.DrawToBitmap(bitmap,
                             new Rectangle(Point.Empty, bitmap.Size));

                string StrPth = System.Windows.Forms.Application.StartupPath;
                // The "User save" folder is not created here. When it is missing the save fails
                // and the error is ignored, after the path has been shown.
                StrPth = Path.Combine(StrPth, "User save", "Print Screen.jpg");
                MessageBox.Show(StrPth);
                try
                {
                    bitmap.Save(StrPth, ImageFormat.Jpeg);
                }
                catch (Exception uptException)
                {
                }
            };
            if (b1.Text == "Frst")
            {
                b3.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                b3.Location = new Point(b1.Left, b1.Bottom);
            }
            b3.Size = b1.Size;
            b1 = b3;
            this.Controls.Add(b1);
            #endregion

            #region 4thbutt
            Button b4 = new Button();
            b4.Text = "Clear";
            b4.Click += delegate (System.Object sender, EventArgs e)
            {
                // Clearing the parent's Controls also removes this menu and every label, box and
                // button UsPnDesign built. Controls.Clear removes them without disposing them.
                AppConstants.RcIntersect.Clear();
                AppConstants.MyRecs.Clear();
                AppConstants.PcBR.Clear();
                parent.Controls.Clear();
            };
            if (b1.Text == "Frst")
            {
                b4.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                b4.Location = new Point(b1.Left, b1.Bottom);
            }
            b4.Size = b1.Size;
            b1 = b4;
            this.Controls.Add(b1);
            #endregion

            #region 5thbuttt
            Button b5 = new Button();
            b5.Text = "Delete Selected items";
            b5.Click += delegate (System.Object sender, EventArgs e)
            {

                Dispose();
            };
            if (b1.Text == "Frst")
            {
                b5.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                b5.Location = new Point(b1.Left, b1.Bottom);
            }
            b5.Size = b1.Size;
            b1 = b5;
            this.Controls.Add(b1);
            #endregion

            #region cancelbutt
            Button bx = new Button();
            bx.Text = "Cancel";
            bx.Click += delegate (System.Object sender, EventArgs e)
            {
                Dispose();
            };
            if (b1.Text == "Frst")
            {
                bx.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                bx.Location = new Point(b1.Left, b1.Bottom);
            }
            bx.Size = b1.Size;
            b1 = bx;
            this.Controls.Add(b1);
            #endregion

            #region endbutt
            Button bText1 = new Button();
            bText1.Text = "End";
            bText1.Click += delegate (System.Object sender, EventArgs e)
            {
                // Closes the ShwTime the panel belongs to, not only the menu.
                parent.myParent.Close();
            };
            if (b1.Text == "Frst")
            {
                bText1.Location = new Point(b1.Left, b1.Top);
            }
            else
            {
                bText1.Location = new Point(b1.Left, b1.Bottom);
            }
            bText1.Size = b1.Size;
            b1 = bText1;
            this.Controls.Add(b1);
            #endregion
            // The click point is in the panel's coordinates, and the menu is added to that panel,
            // so it opens where the click was.
            this.Left = p.X;
            this.Top = p.Y;
            parent.Controls.Add(this);
            this.BringToFront();
        }
        #endregion
    }
}
