/*
 * Lets the user pick an image file, starting in the application's folder, and shows it as the
 * given resizable box's image. If the dialog is cancelled, the box is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Rectangles
{
    public class TexturePcBResContextMenu : MenuesContext
    {
        public TexturePcBResContextMenu(Point myLoc,PcBResizable parent)
        {
            string myStartPath = Application.StartupPath;

            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

            OpenFileDialog1.InitialDirectory = myStartPath;
            OpenFileDialog1.Filter = "Image Files(*.jpg; *.jpeg; *.gif; *.bmp)|*.jpg; *.jpeg; *.gif; *.bmp";
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Bitmap pointer = new Bitmap(OpenFileDialog1.FileName);
                parent.Image = pointer;
                OpenFileDialog1.FileName = OpenFileDialog1.FileName.TrimEnd(new char[] { '.' });
				// Cuts after the last dot but keeps the dot, so C:\img\a.jpg becomes C:\img\a. and
				// then has png appended.
				OpenFileDialog1.FileName = OpenFileDialog1.FileName.Remove(OpenFileDialog1.FileName.LastIndexOf('.')+1);
				OpenFileDialog1.FileName = OpenFileDialog1.FileName + "png";
            }
        }
    }
}
