/*
 * Reorders the stacking of the selected shapes into a cutting sequence. The public Sort picks a
 * comparison expression for the chosen direction, or hands the Smart case to AdvancedObjectSorter.
 * The private Sort then applies that expression and restacks the shapes, and one boost session
 * wraps both steps.
 */
using Corel.Interop.VGCore;
using System;

namespace LaserTool
{
    public class ObjectSorter : ProgressNotifier
    {
        private Corel.Interop.VGCore.Application corelApp;
        public ObjectSorter(Corel.Interop.VGCore.Application corelApp)
        {
            this.corelApp = corelApp;
        }
        public void Sort(SortTypeEnum sortDirection)
        {
            CorelAppExtension.BoostStart(corelApp, sortDirection.ToString(), true);
            try
            {
                string queryExpression;

                switch (sortDirection)
                {
                    case SortTypeEnum.LeftToRightTopToBottom:
                        // Shape1 comes first when TopY*100 - LeftX is larger: TopY 5 with LeftX 2
                        // gives 498 and beats TopY 5 with LeftX 10 at 490, while the factor 100
                        // makes height outweigh horizontal position.
                        queryExpression = "@shape1.com.TopY * 100 - @shape1.com.LeftX > @shape2.com.TopY * 100 - @shape2.com.LeftX"; break;
                    case SortTypeEnum.TopToBottomLeftToRight:
                        queryExpression = "@shape1.left + (@shape1.width/2) - (@shape1.top*0.75)  < @shape2.Left+(@shape2.width/2) - (@shape2.top*0.75)"; break;
                    case SortTypeEnum.Smart:
                        new AdvancedObjectSorter(corelApp).Sort(); return;
                    default: throw new Exception(Properties.Language.SortDirectionDefaultCaseExceptionMessage);
                }

                Sort(queryExpression);
            }
            finally { CorelAppExtension.BoostFinish(corelApp, true); }

        }

        private void Sort(string queryExpression)
        {
            ShapeRange shapes = CorelAppExtension.GetActiveSelectionRange(corelApp);
            shapes.BreakApart();
            shapes.UngroupAll();

            shapes.Sort(queryExpression);

            foreach (Shape s in shapes)
            {
                // Sending each shape to the back in sorted order leaves the last shape of the
                // range at the very back.
                s.OrderToBack();
            }
        }
    }
}
