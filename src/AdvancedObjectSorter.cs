/*
 * Sorts the selected shapes into reading groups. Sort breaks apart and ungroups the
 * selection, sorts it top first and derives padding from the average height. It then alternates
 * GroupTest and NextAi until every shape has a group number. All working state lives in fields, so
 * GroupTest depends on Sort having filled LetterSR, Larray and Padding. Each group gets a
 * padded rectangle, and the group's shapes are appended in order to FinalSR. At the end the
 * rectangles are deleted and the shapes are sent to back in that order.
 */
using Corel.Interop.VGCore;

namespace LaserTool
{
	public class AdvancedObjectSorter
	{
		private ShapeRange LetterSR;
		private int LetterCount;
		/// <summary>
		/// One row per shape, zero-based. Column 0 holds the group number (0 means ungrouped) and
		/// column 1 holds "V" or "H". Shape ranges are one-based, hence the i + 1 and Bi - 1
		/// offsets.
		/// </summary>
		private object[,] Larray;
		private bool LettersLeft;
		private int Ai;
		private int Bi;
		private double AX;
		private double AY;
		private double AH;
		private double AW;
		private double BX;
		private double BY;
		private double BH;
		private double BW;
		private double GX;
		private double GY;
		private double GH;
		private double GW;
		private double AvHeight;
		private double Padding;
		private ShapeRange GrBoxSR;
		private ShapeRange FinalSR;
		private Shape GS;
		private int GroupCount;
		private Application corelApp;

		public AdvancedObjectSorter(Application corelApp)
		{
			this.corelApp = corelApp;
			Larray = new object[0, 0];
		}

		public void Sort()
		{
			// Sizes and positions below are read in the ruler's horizontal units.
			corelApp.ActiveDocument.Unit = corelApp.ActiveDocument.Rulers.HUnits;
			corelApp.ActiveDocument.ReferencePoint = cdrReferencePoint.cdrBottomLeft;
			ShapeRange selection = CorelAppExtension.GetActiveSelectionRange(corelApp);
			selection.BreakApart();
			selection.UngroupAll();
			TopSort(ref selection);
			LetterSR = selection;
			LetterCount = LetterSR.Shapes.Count;
			// With nothing selected there is nothing to group or average.
			if (LetterCount == 0)
			{
				return;
			}
			for (int i = 1; i <= LetterCount; i++)
			{
				AvHeight += LetterSR[i].SizeHeight;
			}
			AvHeight /= LetterCount;
			// With an average height of 10, Padding is 1.5, so each group rectangle extends 0.375
			// left, right and below, and 0.75 above.
			Padding = AvHeight * 0.15;
			Larray = new object[LetterCount, 2];
			for (int i = 0; i < LetterCount; i++)
			{
				Larray[i, 0] = 0;
				Larray[i, 1] = "V";
			}
			Ai = 1;
			Bi = 1;
			GroupCount = 1;
			LettersLeft = true;
			while (LettersLeft)
			{
				GroupTest();
				NextAi();
				GroupCount++;
			}
			GrBoxSR.Delete();
			// Each OrderToBack puts its shape behind all others, so the last shape in FinalSR ends
			// up backmost.
			foreach (Shape shape in FinalSR)
			{
				shape.OrderToBack();
			}
			GrBoxSR = null;
			FinalSR = null;
			GS = null;
			LetterSR = null;
			Larray = null;
			corelApp.ActiveWindow.Refresh();
			corelApp.Application.Refresh();
		}

		/// <summary>
		/// Finds the first shape that is not yet assigned to a group.
		/// </summary>
		private void NextAi()
		{
			LettersLeft = false;
			for (int i = 0; i < LetterCount; i++)
			{
				if ((int)Larray[i, 0] == 0)
				{
					Ai = i + 1;
					LettersLeft = true;
					break;
				}
			}
		}

		/// <summary>
		/// Sort Method.
		/// </summary>
		/// <param name="SRToSort"></param>
		private void LeftSort(ref ShapeRange SRToSort)
		{
			SRToSort.Sort("@shape1.left < @shape2.Left");
		}

		/// <summary>
		/// Sort Method.
		/// </summary>
		/// <param name="SRToSort"></param>
		private void TopSort(ref ShapeRange SRToSort)
		{
			SRToSort.Sort("@shape1.top > @shape2.top");
		}

		/// <summary>
		/// Collects the shapes that belong to the current group.
		/// </summary>
		private void GroupTest()
		{
			ShapeRange GrSR = corelApp.CreateShapeRange();
			LetterSR[Ai].GetBoundingBox(out AX, out AY, out AW, out AH, Align: false);
			GrSR.Add(LetterSR[Ai]);
			// 1: direction not known yet, 2: horizontal group, 3: vertical group.
			int groupType = 1;
			for (int i = 0; i < LetterCount; i++)
			{
				Bi = i + 1;
				Shape B = LetterSR[Bi];
				// Shapes that an earlier group already claimed stay in it.
				if (Bi == Ai || (int)Larray[i, 0] != 0)
				{
					continue;
				}
				B.GetBoundingBox(out BX, out BY, out BW, out BH, Align: false);
				if (groupType == 2 || groupType == 1)
				{
					// Horizontal match. If A has AY = 10 and AH = 4, then B needs BY >= 8, BY + BH
					// <= 16 and 2 <= BH <= 6.
					if (!(BY + BH > AY + AH * 1.5) && !(BY < AY - AH * 0.5) && !(BH > AH * 1.5) && !(BH < AH * 0.5))
					{
						GrSR.Add(B);
						Larray[i, 0] = GroupCount;
						groupType = 2;
						Larray[Bi - 1, 1] = "H";
						Larray[Ai - 1, 1] = "H";
					}
				}
				if (groupType == 3 || groupType == 1)
				{
					// Vertical match: both shapes must still be "V", B's width must be within
					// 75–125% of A's, and B must lie near A's column. A's box then becomes B's, so
					// the chain follows the column downward.
					if (Larray[Bi - 1, 1].ToString() == "V" && Larray[Ai - 1, 1].ToString() == "V"
						&& !(BY < AY - AH * 2.0) && !(BY + BH > AY + AH * 3.0)
						&& BX + BW < AX + AW * 1.5 && BX > AX - AW * 1.0
						&& !(BW > AW * 1.25) && !(BW < AW * 0.75))
					{
						GrSR.Add(B);
						Larray[i, 0] = GroupCount;
						groupType = 3;
						B.GetBoundingBox(out AX, out AY, out AW, out AH, Align: false);
					}
				}
			}
			// This is the same range object as GrSR, so shapes added by the containment pass below
			// are also sorted and appended to FinalSR.
			ShapeRange shapeRange = GrSR;
			shapeRange.GetBoundingBox(out GX, out GY, out GW, out GH, Align: false);
			GS = corelApp.ActiveLayer.CreateRectangle(GX - Padding * 0.25, GY + GH + Padding * 0.5, GX + GW + Padding * 0.25, GY - Padding * 0.25, 0.0, 0.0, 0.0, 0.0);
			for (int i = 0; i < LetterCount; i++)
			{
				Bi = i + 1;
				Shape shape = LetterSR[Bi];
				if ((int)Larray[i, 0] != 0 && (int)Larray[i, 0] != GroupCount)
				{
					continue;
				}
				bool flag = true;
				// A shape joins only if every node of its curve lies inside the rectangle.
				foreach (Node node in shape.DisplayCurve.Nodes)
				{
					if (!GS.DisplayCurve.IsPointInside(node.PositionX, node.PositionY))
					{
						flag = false;
					}
				}
				if (flag)
				{
					GrSR.Add(shape);
					Larray[i, 0] = GroupCount;
				}
			}
			if (groupType == 2 || groupType == 1)
			{
				LeftSort(ref shapeRange);
			}
			else
			{
				TopSort(ref shapeRange);
			}
			GS.CreateSelection();
			if (GrBoxSR != null)
			{
				GrBoxSR.AddToSelection();
			}
			// Selecting the new rectangle and re-adding the earlier boxes makes GrBoxSR collect
			// every rectangle drawn so far.
			GrBoxSR = CorelAppExtension.GetActiveSelectionRange(corelApp);
			if (FinalSR != null)
			{
				// Removing before adding moves these shapes to the end while keeping each one only
				// once.
				FinalSR.RemoveRange(shapeRange);
				FinalSR.AddRange(shapeRange);
			}
			else
			{
				FinalSR = shapeRange;
			}
		}
	}
}
