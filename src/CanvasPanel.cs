/*
 * Models axis-aligned cuboids as eight shared corner points joined by edges, projects them
 * obliquely onto a WinForms panel and animates their movement. A Kvadr's corners A to H are
 * mutable Point3d objects, and its face arrays and Cara edges reference them, so moving a corner
 * moves every edge drawn from it. ReceiveMove records target corners, adds the cuboid to
 * AppState.Canvas.Pohyby and starts the shared AppState.Ticker. On each tick the panel steps the
 * cuboids in its own Pohyby list, drops finished ones, recomputes pairwise overlaps into Pruniky
 * and repaints. Cuboid edges are painted white and overlap edges green-yellow, dashed where an
 * edge is flagged invisible, while PodrizniSe separately cuts a cuboid into pieces that avoid the
 * boxes in its own Pruniky list.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Rectangles
{
	/// <summary>
	/// Panel that owns the drawn cuboids (Kvadry), their pairwise overlaps (Pruniky) and the
	/// cuboids currently animating (Pohyby); the constructor attaches the panel to the form and
	/// wires the tick and paint handlers.
	/// </summary>
	public class CanvasPanel : Panel
	{
		/// <summary>
		/// The pens are static, so every CanvasPanel shares them, and the constructor sets the dash
		/// style on the two thin ones each time it runs. Visible edges use the 3-pixel pens and
		/// edges flagged Invisible use the 1-pixel dash-dot pens.
		/// </summary>
		private static Pen ForePen = new Pen(Color.White, 3);
		private static Pen DashedForePen = new Pen(Color.White, 1);
		private static Pen PrunikPen = new Pen(Color.GreenYellow, 3);
		private static Pen DashedPrunikPen = new Pen(Color.GreenYellow, 1);
		/// <summary>
		/// Static, so each new panel overwrites it, and relocatePanel on any instance sizes against
		/// the form given most recently.
		/// </summary>
		private static ShwTime parent;
		public List<Kvadr> Kvadry = new List<Kvadr>();
		/// <summary>
		/// IntersectBlocks clears and rebuilds this, adding one entry per overlapping pair of
		/// Kvadry.
		/// </summary>
		public List<Kvadr> Pruniky = new List<Kvadr>();
		/// <summary>
		/// Cuboids the tick handler steps; an entry is removed after the tick in which its isMoving
		/// turns false.
		/// </summary>
		public List<Kvadr> Pohyby = new List<Kvadr>();
		
		public CanvasPanel(ShwTime parentForm)
		{
			parent = parentForm;
			// Double buffering avoids flicker, since the timer calls Refresh about 30 times a
			// second.
			this.DoubleBuffered = true;
			DashedForePen.DashStyle = DashStyle.DashDot;
			DashedPrunikPen.DashStyle = DashStyle.DashDot;
			// Starting size and place; relocatePanel later fits the panel to the form.
			this.Size = new Size(400,100);
			this.Location = new Point(0,290);
			this.BackColor = Color.Black;
			parent.Controls.Add(this);
			
			// 33 ms gives roughly 30 ticks per second, so a move of 100 ticks takes about 3.3
			// seconds.
			AppState.Ticker.Interval = 33;
			// A WinForms timer raises Tick on the UI thread, so this handler and the paint handler
			// never run at the same time.
			AppState.Ticker.Tick += delegate(object sender, EventArgs e)
			{
				foreach(Kvadr k in Pohyby)
				{
					k.Ticker_Tick();
				}
				
				// Removal waits until after the loop because removing from a List inside its own
				// foreach throws.
				Pohyby.RemoveAll(q => !q.isMoving);

				// The timer stops once nothing is moving, here or among the canvas's prisms, which
				// share it. ReceiveMove starts it again.
				if(Pohyby.Count == 0 && AppState.Canvas.Movement.Count == 0) AppState.Ticker.Stop();
				
				// Overlaps are recomputed after the steps so the green-yellow boxes follow the
				// moved cuboids on the Refresh below.
				IntersectBlocks();
				
				Refresh();
			};

			// All cuboids are drawn before any overlap, so overlap edges land on top of cuboid
			// edges; within each box the back edges go first, then the pillars joining back to
			// front, then the front edges.
			this.Paint += delegate(object sender, PaintEventArgs e)
			{
				foreach(Kvadr k in Kvadry)
				{
					foreach(Cara line in k.BackLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedForePen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(ForePen, line.Start.To2d, line.End.To2d);
						}
					}
					
					foreach(Cara line in k.MiddleLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedForePen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(ForePen, line.Start.To2d, line.End.To2d);
						}
					}
					
					foreach(Cara line in k.FrontLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedForePen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(ForePen, line.Start.To2d, line.End.To2d);
						}
					}
				}
				
				// Same drawing as above, using the green-yellow pens.
				foreach(Kvadr k in Pruniky)
				{
					foreach(Cara line in k.BackLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedPrunikPen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(PrunikPen, line.Start.To2d, line.End.To2d);
						}
					}
					
					foreach(Cara line in k.MiddleLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedPrunikPen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(PrunikPen, line.Start.To2d, line.End.To2d);
						}
					}
					
					foreach(Cara line in k.FrontLines)
					{
						if(line.Invisible)
						{
							e.Graphics.DrawLine(DashedPrunikPen, line.Start.To2d, line.End.To2d);
						}
						else
						{
							e.Graphics.DrawLine(PrunikPen, line.Start.To2d, line.End.To2d);
						}
					}
				}
				
			};
			
		}
		
		/// <summary>
		/// Fills the form's full client width and 90% of its height, pinned to the bottom. For an
		/// 800×500 client area: size 800×450 (500*90/100 in integer arithmetic), location (0, 50).
		/// </summary>
		public void relocatePanel()
		{
			this.Size = new Size(parent.ClientRectangle.Width, parent.ClientRectangle.Height * 90 / 100);
			this.Location = new Point(0, parent.ClientRectangle.Height - this.Height);
			this.Refresh();				
		}
		
		/// <summary>
		/// Tests every unordered pair once (i &lt; j), so n cuboids take n(n−1)/2 tests. On each
		/// axis A is the low corner and B.X, D.Y, E.Z are the high ones, and two closed ranges
		/// overlap when the larger start does not exceed the smaller end. Example: boxes at (0,0,0)
		/// and (5,5,5), each 10 in every dimension, give an overlap at (5,5,5) sized 5×5×5. Boxes
		/// that only touch, say X 0..10 and 10..20, still count and yield a zero-width box. Three
		/// mutually overlapping boxes give three pairwise results, not their common part.
		/// </summary>
		public void IntersectBlocks()
		{
			Pruniky.Clear();
			for(int i = 0; i < Kvadry.Count - 1; i++)
			{
				for(int j = i + 1; j < Kvadry.Count; j++)
				{
					Kvadr kvadr1 = Kvadry[i];
					Kvadr kvadr2 = Kvadry[j];
					
					bool intXAffirmative = false;
					bool intYAffirmative = false;
					bool intZAffirmative = false;
					
					//prunik rozmeru X
					int maxStartX = (kvadr1.A.X > kvadr2.A.X) ? kvadr1.A.X : kvadr2.A.X;
					int minEndX = (kvadr1.B.X < kvadr2.B.X) ? kvadr1.B.X : kvadr2.B.X;
					
					if(!(maxStartX > minEndX)) intXAffirmative = true;
					
					//prunik rozmeru Y
					int maxStartY = (kvadr1.A.Y > kvadr2.A.Y) ? kvadr1.A.Y : kvadr2.A.Y;
					int minEndY = (kvadr1.D.Y < kvadr2.D.Y) ? kvadr1.D.Y : kvadr2.D.Y;
					
					if(!(maxStartY > minEndY)) intYAffirmative = true;
					
					
					//prunik rozmeru Z
					int maxStartZ = (kvadr1.A.Z > kvadr2.A.Z) ? kvadr1.A.Z : kvadr2.A.Z;
					int minEndZ = (kvadr1.E.Z < kvadr2.E.Z) ? kvadr1.E.Z : kvadr2.E.Z;
					
					if(!(maxStartZ > minEndZ)) intZAffirmative = true;
					
					if(intXAffirmative & intYAffirmative & intZAffirmative)
					{
						// The overlap's origin is the larger start on each axis, and its size is
						// the distance from there to the smaller end.
						Kvadr prunik = new Kvadr(maxStartX, maxStartY, maxStartZ, minEndX-maxStartX, minEndY-maxStartY, minEndZ-maxStartZ);
						Pruniky.Add(prunik);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Axis-aligned cuboid: A is the low corner (startX, startY, startZ), B, C and D complete the
	/// face at startZ, and E to H repeat that face at endZ, with B, C, F, G at endX and C, D, G, H
	/// at endY.
	/// </summary>
	public class Kvadr
	{
		/// <summary>
		/// Input holds all six construction values. LctnStart and OriLoca are set to one shared
		/// array, and so are SzzStart and OriginalSize, so writing an element through either name
		/// changes both; ResetMe rebuilds the corners from LctnStart and SzzStart.
		/// </summary>
		public		int[] Input;
		public		int[] LctnStart;
		public		int[] OriLoca;
		public		int[] SzzStart;
		public		int[] OriginalSize;
		
		public		Color CuboidColor;
		
		/// <summary>
		/// Each instance gets its own eight corner objects, and the constructor overwrites these
		/// unit-cube starting values. The faces and edges hold references to these same objects, so
		/// changing a corner's X, Y or Z moves every face and edge built on it.
		/// </summary>
		private		Point3d _A = new Point3d('A',0,0,0);
		private		Point3d _B = new Point3d('B',1,0,0);
		private		Point3d _C = new Point3d('C',1,1,0);
		private		Point3d _D = new Point3d('D',0,1,0);
		private		Point3d _E = new Point3d('E',0,0,1);
		private		Point3d _F = new Point3d('F',1,0,1);
		private		Point3d _G = new Point3d('G',1,1,1);
		private		Point3d _H = new Point3d('H',0,1,1);
		
		/// <summary>
		/// Assigning a new Point3d replaces only the field; AllPoints, the face arrays and the
		/// edges keep the object they were built with. The methods in this class change coordinates
		/// instead of assigning.
		/// </summary>
		public		Point3d A
		{
			get{ return _A;}
			set{ _A = value;}
		}
		
		public		Point3d B
		{
			get{ return _B;}
			set{ _B = value;}
		}
		
		public		Point3d C
		{
			get{ return _C;}
			set{ _C = value;}
		}
		
		public		Point3d D
		{
			get{ return _D;}
			set{ _D = value;}
		}
		
		public		Point3d E
		{
			get{ return _E;}
			set{ _E = value;}
		}
		
		public		Point3d F
		{
			get{ return _F;}
			set{ _F = value;}
		}
		
		public		Point3d G
		{
			get{ return _G;}
			set{ _G = value;}
		}
		
		public		Point3d H
		{
			get{ return _H;}
			set{ _H = value;}
		}

		
		/// <summary>
		/// AllPoints lists the corners each tick moves; each face array groups the four corners of
		/// one side.
		/// </summary>
		public		Point3d[] AllPoints;
		public		Point3d[] FrontPoints;
		public		Point3d[] BackPoints;
		public		Point3d[] LeftPoints;
		public		Point3d[] RightPoints;
		public		Point3d[] TopPoints;
		public		Point3d[] BttmPoints;
		
		/// <summary>
		/// The three edges meeting at E (back bottom, back left and the bottom-left pillar) are
		/// flagged invisible and drawn dashed. With Z projected up and to the right, E is the
		/// back-bottom-left corner that the front, top and right faces hide.
		/// </summary>
		public		Cara BackBottomEdge;
		public		Cara BackRightEdge;
		public		Cara BackTopEdge;
		public		Cara BackLeftEdge;
		public		Cara[] BackLines;
		
		public		Cara BottomLeftPillar;
		public		Cara BottomRightPillar;
		public		Cara TopRightPillar;
		public		Cara TopLeftPillar;		
		public		Cara[] MiddleLines;
		
		public		Cara FrontBottomEdge;
		public		Cara FrontRightEdge;
		public		Cara FrontTopEdge;
		public		Cara FrontLeftEdge;
		public		Cara[] FrontLines;
		
		public		List<Kvadr> Pohyby = new List<Kvadr>();
		/// <summary>
		/// Boxes that PodrizniSe cuts away from this cuboid; SubKvadry receives the resulting
		/// pieces.
		/// </summary>
		public		List<Kvadr> Pruniky = new List<Kvadr>();
		public		List<Kvadr> SubKvadry = new List<Kvadr>();
		public		List<Kvadr> Conjunctions = new List<Kvadr>();
		public		bool Selected = false;
		
		/// <summary>
		/// Target corners of the move in progress, set by ReceiveMove and copied onto the real
		/// corners on the move's last tick.
		/// </summary>
		private 	Point3d tA;
		private 	Point3d tB;
		private 	Point3d tC;
		private 	Point3d tD;
		private 	Point3d tE;
		private 	Point3d tF;
		private 	Point3d tG;
		private 	Point3d tH;

		/// <summary>
		/// Faces split into the three the projection shows (front, top, right) and the three it
		/// hides (left, bottom, back).
		/// </summary>
		public		List<Point3d[]> VsblSides = new List<Point3d[]>();
		public		List<Point3d[]> NVsblSides = new List<Point3d[]>();
		
		/// <summary>
		/// Ticks left in the current move; Ticker_Tick divides the remaining distance by it and
		/// counts it down.
		/// </summary>
		private		int moveTickDuration = 100;
		public		bool isMoving = false;
		
		
		/// <summary>
		/// Sizes are added to the start, so with non-negative sizes A is the minimum corner and G
		/// the maximum, which the overlap tests rely on.
		/// </summary>
		public Kvadr(int aX, int aY, int aZ, int blockWidth, int blockHeihgt, int blockDepth)
		{
			int[] inpt = {aX, aY, aZ, blockWidth, blockHeihgt, blockDepth};
			Input = inpt;
			
			int[] a = {aX, aY, aZ};
			LctnStart = OriLoca = a;
			
			int[] b = {blockWidth, blockHeihgt, blockDepth};
			SzzStart = OriginalSize = b;
			
			int startX = aX;
			int endX = aX + blockWidth;
			
			int startY = aY;
			int endY = aY + blockHeihgt;
			
			int startZ =  aZ;
			int endZ = aZ + blockDepth;
			
			A.X = startX;
			A.Y = startY;
			A.Z = startZ;
			
			B.X = endX;
			B.Y = startY;
			B.Z = startZ;
			
			C.X = endX;
			C.Y = endY;
			C.Z = startZ;
			
			D.X = startX;
			D.Y = endY;
			D.Z = startZ;
			
			E.X = startX;
			E.Y = startY;
			E.Z = endZ;
			
			F.X = endX;
			F.Y = startY;
			F.Z = endZ;
			
			G.X = endX;
			G.Y = endY;
			G.Z = endZ;
			
			H.X = startX;
			H.Y = endY;
			H.Z = endZ;
			
			// These arrays and the edges below reference the private fields, whose coordinates the
			// assignments above set through the properties.
			AllPoints = new Point3d[]{_A, _B, _C, _D, _E, _F, _G, _H};
			FrontPoints = new Point3d[]{_A, _B, _C, _D};
			BackPoints = new Point3d[]{_E, _F, _G, _H};
			LeftPoints = new Point3d[]{_E, _A, _D, _H};
			RightPoints = new Point3d[]{_C, _B, _F, _G};
			TopPoints = new Point3d[]{_D, _C, _G, _H};
			BttmPoints = new Point3d[]{_A, _B, _F, _E};
			
			//predna, horna, prava
			
			VsblSides.Add(FrontPoints);
			VsblSides.Add(TopPoints);
			VsblSides.Add(RightPoints);
			
			NVsblSides.Add(LeftPoints);
			NVsblSides.Add(BttmPoints);
			NVsblSides.Add(BackPoints);
			
			
			BackBottomEdge = new Cara(_E, _F, true);
			BackRightEdge = new Cara(_F, _G);
			BackTopEdge = new Cara(_G, _H);
			BackLeftEdge = new Cara(_H, _E, true);
			BackLines = new Cara[]{BackBottomEdge, BackRightEdge, BackTopEdge, BackLeftEdge};
			
			BottomLeftPillar = new Cara(_E, _A, true);
			BottomRightPillar = new Cara(_F, _B);
			TopRightPillar = new Cara(_G, _C);
			TopLeftPillar = new Cara(_H, _D);
			MiddleLines = new Cara[]{BottomLeftPillar, BottomRightPillar, TopRightPillar, TopLeftPillar};

			FrontBottomEdge = new Cara(_A, _B);
			FrontRightEdge = new Cara(_B, _C);
			FrontTopEdge = new Cara(_C, _D);
			FrontLeftEdge = new Cara(_D, _A);
			FrontLines = new Cara[]{FrontBottomEdge,FrontRightEdge,FrontTopEdge,FrontLeftEdge};
			
		}
		
		/// <summary>
		/// The first cuboid (empty Kvadry list) gets a fixed colour and later ones get a random
		/// one. Random.Next's upper bound is exclusive, so each channel stays at or below 254.
		/// </summary>
		public void RndClr()
		{
			if(AppState.Canvas.Kvadry.Count > 0)
			{
				Random rnd = new Random();
				CuboidColor = Color.FromArgb(rnd.Next(50,255),rnd.Next(0,255),rnd.Next(25,255));
			}else
			{
				CuboidColor = Color.FromArgb(95,55,95);
			}
		}
		
		
		/// <summary>
		/// Starts from one copy of this cuboid and keeps splitting whichever piece jePotrebaRiznout
		/// reports as overlapping a box in Pruniky. Each split cuts along one face of that box,
		/// tried in the order top Y, bottom Y, left X, right X, front Z, back Z, and a piece that
		/// lies inside the box on every axis is dropped. Because the overlap test counts touching,
		/// the piece moved away from the box starts one past its edge, or ends one before it. With
		/// Pruniky empty, SubKvadry ends as the single copy.
		/// </summary>
		public void PodrizniSe()
		{
			SubKvadry.Clear();
			SubKvadry.Add(new Kvadr(this.A.X, this.A.Y, this.A.Z, this.B.X - this.A.X, this.D.Y - this.A.Y, this.E.Z - this.A.Z));
			
			Kvadr proPrunik;
			Kvadr proPrekazka;
			
			// The list changes only after jePotrebaRiznout returns, and each pass rescans from the
			// start, so no enumeration is running during the edits. Example on Y: piece 0..10
			// against box 3..6 splits into 7..10 and 0..6; the 0..6 part then splits into 3..6 and
			// 0..2, and 3..6 goes on to the X and Z cuts.
			while(jePotrebaRiznout(out proPrunik, out proPrekazka))
			{
				if(proPrunik.D.Y < proPrekazka.D.Y)
				{
					int newStartY = proPrunik.D.Y + 1;
					Kvadr novyKvadrNahore = new Kvadr(proPrekazka.A.X, newStartY, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - newStartY, proPrekazka.E.Z - proPrekazka.A.Z);
					Kvadr novyKvadrDole = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrunik.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrNahore);
					SubKvadry.Add(novyKvadrDole);
				}else if (proPrunik.A.Y > proPrekazka.A.Y)
				{
					int newEndY = proPrunik.A.Y - 1;
					Kvadr novyKvadrNahore = new Kvadr(proPrekazka.A.X, proPrunik.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrunik.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					Kvadr novyKvadrDole = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, newEndY - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrNahore);
					SubKvadry.Add(novyKvadrDole);
				}else if (proPrunik.A.X > proPrekazka.A.X)
				{
					int newEndX = proPrunik.A.X - 1;
					Kvadr novyKvadrLeft = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, newEndX - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					Kvadr novyKvadrRight = new Kvadr(proPrunik.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrunik.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrLeft);
					SubKvadry.Add(novyKvadrRight);
				}else if (proPrunik.B.X < proPrekazka.B.X)
				{
					int newStartX = proPrunik.B.X + 1;
					Kvadr novyKvadrLeft = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrunik.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					Kvadr novyKvadrRight = new Kvadr(newStartX, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - newStartX, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrekazka.A.Z);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrLeft);
					SubKvadry.Add(novyKvadrRight);
				}else if (proPrunik.A.Z > proPrekazka.A.Z)
				{
					int newEndZ = proPrunik.A.Z - 1;
					Kvadr novyKvadrFront = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, newEndZ - proPrekazka.A.Z);
					Kvadr novyKvadrBack = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrunik.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - proPrunik.A.Z);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrFront);
					SubKvadry.Add(novyKvadrBack);
				}else if (proPrunik.E.Z < proPrekazka.E.Z)
				{
					int newStartZ = proPrunik.E.Z + 1;
					Kvadr novyKvadrFront = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, proPrekazka.A.Z, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrunik.E.Z - proPrekazka.A.Z);
					Kvadr novyKvadrBack = new Kvadr(proPrekazka.A.X, proPrekazka.A.Y, newStartZ, proPrekazka.B.X - proPrekazka.A.X, proPrekazka.D.Y - proPrekazka.A.Y, proPrekazka.E.Z - newStartZ);
					SubKvadry.Remove(proPrekazka);
					SubKvadry.Add(novyKvadrFront);
					SubKvadry.Add(novyKvadrBack);
				}else
				{
					// The piece lies within the box on all three axes, so none of it is kept.
					SubKvadry.Remove(proPrekazka);
				}
			}
		}
		
		/// <summary>
		/// Returns the first pair whose closed ranges overlap on all three axes, scanning the
		/// Pruniky boxes in the outer loop and the pieces in the inner one, with the same test as
		/// IntersectBlocks. Both outputs are null when no pair overlaps.
		/// </summary>
		private bool jePotrebaRiznout(out Kvadr prunik, out Kvadr prekazka)
		{
			foreach(Kvadr k in Pruniky)
			{
				foreach(Kvadr s in SubKvadry)
				{
					bool intXAffirmative = false;
					bool intYAffirmative = false;
					bool intZAffirmative = false;
					
					//prunik rozmeru X
					int maxStartX = (k.A.X > s.A.X) ? k.A.X : s.A.X;
					int minEndX = (k.B.X < s.B.X) ? k.B.X : s.B.X;
					
					if(!(maxStartX > minEndX)) intXAffirmative = true;
					
					//prunik rozmeru Y
					int maxStartY = (k.A.Y > s.A.Y) ? k.A.Y : s.A.Y;
					int minEndY = (k.D.Y < s.D.Y) ? k.D.Y : s.D.Y;
					
					if(!(maxStartY > minEndY)) intYAffirmative = true;
					
					
					//prunik rozmeru Z
					int maxStartZ = (k.A.Z > s.A.Z) ? k.A.Z : s.A.Z;
					int minEndZ = (k.E.Z < s.E.Z) ? k.E.Z : s.E.Z;
					
					if(!(maxStartZ > minEndZ)) intZAffirmative = true;
					
					if(intXAffirmative & intYAffirmative & intZAffirmative)
					{
						prunik = k;
						prekazka = s;
						return true;
					}
				}
			}
			prunik = null;
			prekazka = null;
			return false;
		}
		
		/// <summary>
		/// Adds the delta to all eight corners to get the targets, adds this cuboid to
		/// AppState.Canvas.Pohyby and starts the shared timer if it is idle; the corners themselves
		/// change only in Ticker_Tick. moveDuration is the number of stepping ticks before the
		/// final snap.
		/// </summary>
		public void ReceiveMove(Move3d e, int moveDuration = 100)
		{
			
			tA = new Point3d(' ',A.X + e.DeltaX, A.Y + e.DeltaY, A.Z + e.DeltaZ);
			tB = new Point3d(' ',B.X + e.DeltaX, B.Y + e.DeltaY, B.Z + e.DeltaZ);
			tC = new Point3d(' ',C.X + e.DeltaX, C.Y + e.DeltaY, C.Z + e.DeltaZ);
			tD = new Point3d(' ',D.X + e.DeltaX, D.Y + e.DeltaY, D.Z + e.DeltaZ);
			
			tE = new Point3d(' ',E.X + e.DeltaX, E.Y + e.DeltaY, E.Z + e.DeltaZ);
			tF = new Point3d(' ',F.X + e.DeltaX, F.Y + e.DeltaY, F.Z + e.DeltaZ);
			tG = new Point3d(' ',G.X + e.DeltaX, G.Y + e.DeltaY, G.Z + e.DeltaZ);
			tH = new Point3d(' ',H.X + e.DeltaX, H.Y + e.DeltaY, H.Z + e.DeltaZ);
			
			moveTickDuration = moveDuration;
			
			AppState.Canvas.Pohyby.Add(this);
			isMoving = true;
			if(!AppState.Ticker.Enabled) AppState.Ticker.Start();
		}
		
		
		//Funkcia, ktora sa vykona po kazdom Ticku z Timeru
		public void Ticker_Tick()
		{
			// Each step is A's remaining distance divided by the remaining ticks, in integer
			// division, applied to every corner because a translation moves them all alike. A
			// 100-unit X move over 100 ticks steps 1 per tick. A 50-unit move gives 50/100 = 0,
			// stays still until 50 ticks remain, then steps 1 each tick. Negative distances
			// truncate toward zero in the same way.
			if(moveTickDuration > 0)
			{
				int deltaX = (tA.X - A.X) / moveTickDuration;
				int deltaY = (tA.Y - A.Y) / moveTickDuration;
				int deltaZ = (tA.Z - A.Z) / moveTickDuration;

				foreach(Point3d P3D in AllPoints)
				{
					P3D.X += deltaX;
					P3D.Y += deltaY;
					P3D.Z += deltaZ;
				}
				moveTickDuration --;
			}else
			{
				// One tick after the counted ones, the exact targets are copied, covering any
				// remainder the integer steps left, and isMoving is cleared so the panel drops
				// this cuboid.
				A.X = tA.X;
				A.Y = tA.Y;
				A.Z = tA.Z;
				
				B.X = tB.X;
				B.Y = tB.Y;
				B.Z = tB.Z;
				
				C.X = tC.X;
				C.Y = tC.Y;
				C.Z = tC.Z;
				
				D.X = tD.X;
				D.Y = tD.Y;
				D.Z = tD.Z;
				
				E.X = tE.X;
				E.Y = tE.Y;
				E.Z = tE.Z;
				
				F.X = tF.X;
				F.Y = tF.Y;
				F.Z = tF.Z;
				
				G.X = tG.X;
				G.Y = tG.Y;
				G.Z = tG.Z;
				
				H.X = tH.X;
				H.Y = tH.Y;
				H.Z = tH.Z;
				
				isMoving = false;
			}
		}
		
		/// <summary>
		/// Replaces this cuboid in AppState.Canvas.Kvadry with a new one of the given geometry and
		/// the same colour, appended at the end of the list. It then sets the canvas's view flags
		/// and calls its IntersectBlocks and Refresh. The remaining steps give this removed
		/// instance the same geometry, clearing VsblSides and NVsblSides so they keep three faces
		/// each.
		/// </summary>
		public void RcrateMe(int aX, int aY, int aZ, int blockWidth, int blockHeihgt, int blockDepth)
		{
			Kvadr upgrKvadr = new Kvadr(aX, aY, aZ, blockWidth, blockHeihgt, blockDepth);
			upgrKvadr.CuboidColor = this.CuboidColor;
			AppState.Canvas.Kvadry.Add(upgrKvadr);
			AppState.Canvas.Axis = "Rslt3D";
			AppState.Canvas.Kvadry.Remove(this);
			AppState.Canvas.MainBlockSwitch = true;
			AppState.Canvas.SubBlockSwitch = false;
			AppState.Canvas.IntersectSwitch = false;
			AppState.Canvas.ConjuctionSwitch = false;
			AppState.Canvas.IntersectBlocks();
			AppState.Canvas.Refresh();

			int[] inpt = {aX, aY, aZ, blockWidth, blockHeihgt, blockDepth};
			Input = inpt;
			
			int[] a = {aX, aY, aZ};
			LctnStart = OriLoca = a;
			
			int[] b = {blockWidth, blockHeihgt, blockDepth};
			SzzStart = OriginalSize = b;
			
			int startX = aX;
			int endX = aX + blockWidth;
			
			int startY = aY;
			int endY = aY + blockHeihgt;
			
			int startZ =  aZ;
			int endZ = aZ + blockDepth;
			
			A.X = startX;
			A.Y = startY;
			A.Z = startZ;
			
			B.X = endX;
			B.Y = startY;
			B.Z = startZ;
			
			C.X = endX;
			C.Y = endY;
			C.Z = startZ;
			
			D.X = startX;
			D.Y = endY;
			D.Z = startZ;
			
			E.X = startX;
			E.Y = startY;
			E.Z = endZ;
			
			F.X = endX;
			F.Y = startY;
			F.Z = endZ;
			
			G.X = endX;
			G.Y = endY;
			G.Z = endZ;
			
			H.X = startX;
			H.Y = endY;
			H.Z = endZ;
			
			AllPoints = new Point3d[]{_A, _B, _C, _D, _E, _F, _G, _H};
			FrontPoints = new Point3d[]{_A, _B, _C, _D};
			BackPoints = new Point3d[]{_E, _F, _G, _H};
			LeftPoints = new Point3d[]{_E, _A, _D, _H};
			RightPoints = new Point3d[]{_C, _B, _F, _G};
			TopPoints = new Point3d[]{_D, _C, _G, _H};
			BttmPoints = new Point3d[]{_A, _B, _F, _E};
			
			//predna, horna, prava
			
			VsblSides.Clear();
			VsblSides.Add(FrontPoints);
			VsblSides.Add(TopPoints);
			VsblSides.Add(RightPoints);
			
			NVsblSides.Clear();
			NVsblSides.Add(LeftPoints);
			NVsblSides.Add(BttmPoints);
			NVsblSides.Add(BackPoints);
			
			BackBottomEdge = new Cara(_E, _F, true);
			BackRightEdge = new Cara(_F, _G);
			BackTopEdge = new Cara(_G, _H);
			BackLeftEdge = new Cara(_H, _E, true);
			BackLines = new Cara[]{BackBottomEdge, BackRightEdge, BackTopEdge, BackLeftEdge};
			
			BottomLeftPillar = new Cara(_E, _A, true);
			BottomRightPillar = new Cara(_F, _B);
			TopRightPillar = new Cara(_G, _C);
			TopLeftPillar = new Cara(_H, _D);
			MiddleLines = new Cara[]{BottomLeftPillar, BottomRightPillar, TopRightPillar, TopLeftPillar};

			FrontBottomEdge = new Cara(_A, _B);
			FrontRightEdge = new Cara(_B, _C);
			FrontTopEdge = new Cara(_C, _D);
			FrontLeftEdge = new Cara(_D, _A);
			FrontLines = new Cara[]{FrontBottomEdge,FrontRightEdge,FrontTopEdge,FrontLeftEdge};
		}
		
		/// <summary>
		/// Rewrites this cuboid's geometry in place without touching any list. The corner objects
		/// stay the same, so anything holding them sees the new coordinates, while the face arrays,
		/// edge objects and stored start values are rebuilt. The side lists are cleared before
		/// refilling so repeated calls do not grow them.
		/// </summary>
		public void PdateMe(int aX, int aY, int aZ, int blockWidth, int blockHeihgt, int blockDepth)
		{
		
			int[] inpt = {aX, aY, aZ, blockWidth, blockHeihgt, blockDepth};
			Input = inpt;
			
			int[] a = {aX, aY, aZ};
			LctnStart = OriLoca = a;
			
			int[] b = {blockWidth, blockHeihgt, blockDepth};
			SzzStart = OriginalSize = b;
			
			int startX = aX;
			int endX = aX + blockWidth;
			
			int startY = aY;
			int endY = aY + blockHeihgt;
			
			int startZ =  aZ;
			int endZ = aZ + blockDepth;
			
			A.X = startX;
			A.Y = startY;
			A.Z = startZ;
			
			B.X = endX;
			B.Y = startY;
			B.Z = startZ;
			
			C.X = endX;
			C.Y = endY;
			C.Z = startZ;
			
			D.X = startX;
			D.Y = endY;
			D.Z = startZ;
			
			E.X = startX;
			E.Y = startY;
			E.Z = endZ;
			
			F.X = endX;
			F.Y = startY;
			F.Z = endZ;
			
			G.X = endX;
			G.Y = endY;
			G.Z = endZ;
			
			H.X = startX;
			H.Y = endY;
			H.Z = endZ;
			
			AllPoints = new Point3d[]{_A, _B, _C, _D, _E, _F, _G, _H};
			FrontPoints = new Point3d[]{_A, _B, _C, _D};
			BackPoints = new Point3d[]{_E, _F, _G, _H};
			LeftPoints = new Point3d[]{_E, _A, _D, _H};
			RightPoints = new Point3d[]{_C, _B, _F, _G};
			TopPoints = new Point3d[]{_D, _C, _G, _H};
			BttmPoints = new Point3d[]{_A, _B, _F, _E};
			
			//predna, horna, prava
			
			VsblSides.Clear();
			VsblSides.Add(FrontPoints);
			VsblSides.Add(TopPoints);
			VsblSides.Add(RightPoints);
			
			NVsblSides.Clear();
			NVsblSides.Add(LeftPoints);
			NVsblSides.Add(BttmPoints);
			NVsblSides.Add(BackPoints);
			
			BackBottomEdge = new Cara(_E, _F, true);
			BackRightEdge = new Cara(_F, _G);
			BackTopEdge = new Cara(_G, _H);
			BackLeftEdge = new Cara(_H, _E, true);
			BackLines = new Cara[]{BackBottomEdge, BackRightEdge, BackTopEdge, BackLeftEdge};
			
			BottomLeftPillar = new Cara(_E, _A, true);
			BottomRightPillar = new Cara(_F, _B);
			TopRightPillar = new Cara(_G, _C);
			TopLeftPillar = new Cara(_H, _D);
			MiddleLines = new Cara[]{BottomLeftPillar, BottomRightPillar, TopRightPillar, TopLeftPillar};

			FrontBottomEdge = new Cara(_A, _B);
			FrontRightEdge = new Cara(_B, _C);
			FrontTopEdge = new Cara(_C, _D);
			FrontLeftEdge = new Cara(_D, _A);
			FrontLines = new Cara[]{FrontBottomEdge,FrontRightEdge,FrontTopEdge,FrontLeftEdge};
		}
		
		/// <summary>
		/// Restores the corners from the start location and size last stored by the constructor,
		/// RcrateMe or PdateMe, undoing moves. It leaves the targets and isMoving unchanged, so if
		/// a move is running, the next tick carries on toward the earlier target from the reset
		/// position.
		/// </summary>
		public void ResetMe()
		{
			int startX = LctnStart[0];
			int endX = LctnStart[0] + SzzStart[0];
			
			int startY = LctnStart[1];
			int endY = LctnStart[1] + SzzStart[1];
			
			int startZ =  LctnStart[2];
			int endZ = LctnStart[2] + SzzStart[2];
			
			A.X = startX;
			A.Y = startY;
			A.Z = startZ;
			
			B.X = endX;
			B.Y = startY;
			B.Z = startZ;
			
			C.X = endX;
			C.Y = endY;
			C.Z = startZ;
			
			D.X = startX;
			D.Y = endY;
			D.Z = startZ;
			
			E.X = startX;
			E.Y = startY;
			E.Z = endZ;
			
			F.X = endX;
			F.Y = startY;
			F.Z = endZ;
			
			G.X = endX;
			G.Y = endY;
			G.Z = endZ;
			
			H.X = startX;
			H.Y = endY;
			H.Z = endZ;
		}
	}
	
	/// <summary>
	/// One edge between two corner references; because it stores the objects, it follows the
	/// corners as they move. Invisible selects the dashed pen in the paint handler.
	/// </summary>
	public class Cara
	{
		private Point3d start;
		private Point3d end;
		
		public Point3d Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}
		
		public Point3d End
		{
			get
			{
				return end;
			}
			set
			{
				end = value;
			}
		}
		private		bool invisible = false;
		public		bool Invisible
		{
			get
			{
				return invisible;
			}
			set
			{
				invisible = value;
			}
		}
		
		public Cara (Point3d startingPoint, Point3d endPoint, bool isInvisible = false)
		{
			start = startingPoint;
			end = endPoint;
			invisible = isInvisible;
		}
	}
	
	/// <summary>
	/// Mutable integer 3D point; the name character is stored but To2d does not use it.
	/// </summary>
	public class Point3d
	{
		private char pointName = 'A';
		
		public char PointName
		{
			get
			{
				return pointName;
			}
			set
			{
				pointName = value;
			}
		}
		
		private int x;
		
		public int X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
		
		private int y;
		
		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}
		
		private int z = 0;
		
		public int Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}
		
		public Point3d(char pointNameChar, int xInt, int yInt, int zInt)
		{
			pointName = pointNameChar;
			x = xInt;
			y = yInt;
			z = zInt;
		}
		
		/// <summary>
		/// Oblique projection: Z shifts the point right and up by z × FlatZ × 3/4 (about 0.53 z). Y
		/// is flipped against AppState.Canvas.Height because screen Y grows downward, and that
		/// height is used whichever control draws. Example with height 300: (100, 50, 40) gives an
		/// offset of 21.2, so x becomes 121 and y becomes 300 − 71.2 = 228.8, cast down to 228.
		/// </summary>
		public Point To2d
		{
			get
			{
				double xNew = x + (z*AppState.FlatZ * (3d/4));
				double yNew = AppState.Canvas.Height - (y + (z*AppState.FlatZ * (3d/4)));
				return new Point((int)xNew, (int)yNew);
			}
		}
	}
	
	/// <summary>
	/// Same fields and projection as Point3d, kept as a separate type.
	/// </summary>
	public class PointToMove
	{
		private char pointName = 'A';
		
		public char PointName
		{
			get
			{
				return pointName;
			}
			set
			{
				pointName = value;
			}
		}
		
		private int x;
		
		public int X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}
		
		private int y;
		
		public int Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}
		
		private int z = 0;
		
		public int Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}
		
		public PointToMove(char pointNameChar, int xInt, int yInt, int zInt)
		{
			pointName = pointNameChar;
			x = xInt;
			y = yInt;
			z = zInt;
		}
		
		public Point To2d
		{
			get
			{
				double xNew = x + (z*AppState.FlatZ * (3d/4));
				double yNew = AppState.Canvas.Height - (y + (z*AppState.FlatZ * (3d/4)));
				return new Point((int)xNew, (int)yNew);
			}
		}
	}
	
	
	
	/// <summary>
	/// Process-wide state used by the drawing code: the canvas whose Height and Pohyby the points
	/// and moves use, the Z projection factor, and the one timer that drives every animation.
	/// </summary>
	internal static class AppState
	{
		public static DesignCanvas Canvas;
		public static HeaderPanel	Header;
		
		/// <summary>
		/// 1/√2 ≈ 0.707, scaled by 3/4 in To2d.
		/// </summary>
		public static 	double FlatZ = 1d/Math.Sqrt(2);
		public static	System.Windows.Forms.Timer Ticker = new System.Windows.Forms.Timer();
	}
	
	/// <summary>
	/// Form that calls BringToFront when it is constructed.
	/// </summary>
	public class FrontForm : Form
	{
		public FrontForm()
		{
			this.BringToFront();
		}
	}
}
