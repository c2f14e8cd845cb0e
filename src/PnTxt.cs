/*
 * Builds a bordered panel holding a borderless rich text box that accepts only digits, and keeps
 * the typed number in UsrVal. Mouse handlers on the panel and on the box share one drag state
 * (mdFrameLoc, mouseDownLoc, frameMoving), so a drag started on either one moves the panel. A
 * right click that leaves the panel where it was pressed disposes the shared menus and opens a new
 * one for this panel, and the panel takes the menu's size. The panel starts locked and adds itself
 * to the shared zoom list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Rectangles
{
    /// <summary>
    /// A movable panel holding a numeric input box, remembering its original size and location.
    /// </summary>
    public  class PnTxt : Panel
    {
        private Point mdFrameLoc;
        private Point mouseDownLoc;
        private bool frameMoving;

        public Size OriginSize;
        public Point OriLoca;
        public Color ClrInver;

        /// <summary>
        /// XOR with 0xffffff flips the red, green and blue bytes and keeps alpha, so red (255,0,0)
        /// becomes cyan (0,255,255); the result also becomes the text colour.
        /// </summary>
        public void MyClrInvrt(Color cl)
        { ClrInver = Color.FromArgb(cl.ToArgb() ^ 0xffffff); ForeColor = ClrInver; }//inverter...

        public RichTextBox InputBox = new RichTextBox();
        public int UsrVal =0;
        /// <summary>
        /// Starts true, so the panel cannot be dragged until this flag is cleared.
        /// </summary>
        public bool FrLocked = true;

        public bool ClckdBefore = false;
        public PnTxt(Point p, Size sz,Color bclr, Font fnt)
        {
            DoubleBuffered = true;
            OriginSize = sz;
            Location = p;
            OriLoca = p;
            Size = sz;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = bclr;
            MyClrInvrt(BackColor);
            Font = fnt;
            MouseDown += (sender, e) =>
                {
                    // Taken locked or not, so a right click on a locked panel still opens its menu.
                    mdFrameLoc = Location;
                    if (FrLocked)
                    {}
                    else
                    {
                        mouseDownLoc = e.Location;
                        if (e.Button == MouseButtons.Left)
                            frameMoving = true;
                    }
                };
            MouseMove += (sender, e) =>
                {
                    if (frameMoving)
                    {
                        // Mouse coordinates are relative to the panel, which moves with the
                        // pointer, so only the offset from the press point is added: pressed at X
                        // 5 and now at X 12, Left grows by 7. The position is clamped at 0 on the
                        // left and top only.
                        int x = Left + (e.X - mouseDownLoc.X);
                        int y = Top + (e.Y - mouseDownLoc.Y);
                        if (y < 0) y = 0;
                        if (x < 0) x = 0;
                        Top = y;
                        Left = x;
                    }
                };
            MouseUp += (sender, e) =>
                {
                frameMoving = false;
                    switch (e.Button)
                    {
                        case MouseButtons.Left:
                            break;
                        case MouseButtons.Middle:
                            break;
                        case MouseButtons.Right:
                            // The menu opens only when the panel has not moved since the press
                            // that stored mdFrameLoc.
                            if (Location == mdFrameLoc)
                            {
                                Point ptPrnt = new Point(0, 0);
                                // Any exception from disposing either earlier menu is ignored, so
                                // the new menu is still created.
                                try { AppConstants.justTwo.Dispose(); }
                                catch (Exception) { }
                                try { AppConstants.justOne.Dispose(); }
                                catch (Exception) { }
                                AppConstants.justOne = new CntxtMenu(ptPrnt, this);
                                AppConstants.justOne.BringToFront();
                                this.Size = AppConstants.justOne.Size;
                            }
                            break;
                    }
                };
            MouseHover += (sender, e) => { BackColor = Color.LightYellow; };
            // Leaving restores the colour passed to the constructor, not any colour set since.
            MouseLeave += (sender, e) => { BackColor = bclr; };
            BringToFront();

            InputBox.BackColor = bclr;
            InputBox.ForeColor = ForeColor;
            InputBox.Font = fnt;
            Rectangle rcUs = 
                new Rectangle(Location.X, Location.Y, Width, Height);

            // rcUs is built from this panel's own size, so both tests hold and w and h stay equal
            // to Width and Height.
            int w =Width>=rcUs.Width? rcUs.Width:(rcUs.Width+Width)/2;
            int h = Height >= rcUs.Height?rcUs.Height:(rcUs.Height + Height) / 2;

            this.Size = new Size(w,h);
            // The box takes four fifths of each side, rounded down by integer division, and is
            // centred: a width of 103 gives 20*4 = 80 and a left offset of (103-80)/2 = 11.
            InputBox.Size = new Size((w / 5) * 4, (h / 5) * 4);
            InputBox.Location = new Point((this.Width - InputBox.Width) / 2, (this.Height - InputBox.Height) / 2);
            
            InputBox.BringToFront();
            Controls.Add(InputBox);
            InputBox.BorderStyle = BorderStyle.None;
            InputBox.MouseDown += (sender, e) =>
            {
                mdFrameLoc = Location;
                // On a locked panel a click selects all the text so it can be typed over, instead
                // of starting a drag.
                if (FrLocked)
                {
                    InputBox.SelectAll();
                    InputBox.Focus();                    
                }
                else
                {
                    mouseDownLoc = e.Location;
                    if (e.Button == MouseButtons.Left)
                        frameMoving = true;
                }
            };
            InputBox.MouseMove += (sender, e) =>
            {
                if (frameMoving)
                {
                    int x = Left + (e.X - mouseDownLoc.X);
                    int y = Top + (e.Y - mouseDownLoc.Y);
                    if (y < 0) y = 0;
                    if (x < 0) x = 0;
                    Top = y;
                    Left = x;
                }                
            };
            InputBox.MouseUp += (sender, e) =>
            {
                frameMoving = false;
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        break;
                    case MouseButtons.Middle:
                        break;
                    case MouseButtons.Right:
                        if (Location == mdFrameLoc)
                        {
                            Point ptPrnt = new Point(0, 0);
                            try { AppConstants.justTwo.Dispose(); }
                            catch (Exception) { }
                            try { AppConstants.justOne.Dispose(); }
                            catch (Exception) { }
                            AppConstants.justOne = new CntxtMenu(ptPrnt, this);
                            AppConstants.justOne.BringToFront();
                            this.Size = AppConstants.justOne.Size;
                        }
                        break;
                }
            };
            InputBox.TextChanged += (sender, e) =>
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(InputBox.Text,"[^0-9]"))
                {
                    ToolTip ctt = new ToolTip();
                    ctt.SetToolTip(this, "Please enter only numbers.");
                    // Every non-digit is removed, wherever it stands, and the digits stay.
                    InputBox.Text=System.Text.RegularExpressions.Regex.Replace(InputBox.Text, "[^0-9]", "");
                }
                // Setting Text above raises this handler again, this time with digits only. Empty
                // text, or digits past the int range such as 99999999999, fail to parse and leave
                // UsrVal at 0.
                int itm = 0;
                if (int.TryParse(InputBox.Text,out itm))
                {
                    UsrVal = itm;
                }
                else{UsrVal = 0; }
            };
            InputBox.MouseHover += (sender, e) => { BackColor = Color.FromArgb(32, 78, 70); };
            InputBox.MouseLeave += (sender, e) => { BackColor = bclr; };

            AppConstants.AllFrZoom.Add(this);
        }
    }
}
