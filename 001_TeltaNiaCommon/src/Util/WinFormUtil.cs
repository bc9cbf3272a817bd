using System;
using System.Drawing;

namespace TeltaNia.Common.Util
{
    public class WinFormUtil
    {

        /// <summary>
        /// Same clamping as PositionChild with a start point and size, but returns the whole
        /// rectangle with its size unchanged.
        /// </summary>
        public static Rectangle ChildBounds(Rectangle _Parent, Point _ChildStartPosition, Size _ChildSize, int _MinVisibleWidth)
        {
            Rectangle childPosition = new Rectangle(_ChildStartPosition, _ChildSize);
            // A negative visible width is treated as 0.
            int minVisibleWidth = Math.Max(0, _MinVisibleWidth);

            // making sure the startingpoint is in parent area. The verti/horiz Scrollbar is included in the size
            // The child might now be overing the parent since the child is indexing between its width
            int verificationBoundries = _Parent.X;
            // Child is entirely left of the parent, apart from at most minVisibleWidth. For
            // example, parent X 0, child X -500, width 300, min 50: -500 + 300 - 50 < 0, so X
            // becomes 50.
            if (childPosition.X + _ChildSize.Width - minVisibleWidth < verificationBoundries)
            {
                childPosition.X = verificationBoundries + minVisibleWidth;
            }

            // making sure that the child is not "circling" out on the right part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.X + _Parent.Width;
            // For example, parent X 0, width 1000, child X 980, min 50: 1030 > 1000, so X becomes
            // 1000 - width - 50. The right check runs second, so it wins when the two conflict.
            if (childPosition.X + minVisibleWidth > verificationBoundries)
            {
                childPosition.X = verificationBoundries - _ChildSize.Width - minVisibleWidth;
            }

            // making sure the startingpoint is in parent area. 
            // Due to overing from the bottom part of the parent the height must be added to the position
            verificationBoundries = _Parent.Y;
            // The vertical checks use the same minimum as the horizontal ones.
            if (childPosition.Y + _ChildSize.Height - minVisibleWidth < verificationBoundries)
            {
                childPosition.Y = verificationBoundries + minVisibleWidth;
            }
            // making sure that the child is not "circling" out on the bottom part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.Y + _Parent.Height;
            if (childPosition.Y + minVisibleWidth > verificationBoundries)
            {
                childPosition.Y = verificationBoundries - _ChildSize.Height - minVisibleWidth;
            }
            return childPosition;
        }


        /// <summary>
        /// Calculates a new position for a child which is going to be placed within the space of a parent
        /// making sure that the parent age is aligned at both parent boundaries
        /// </summary>
        /// <param name="_Parent">Outer area of the parent area in which the child is going to be placed within</param>
        /// <param name="_ChildStartPosition">The left-top position for the child</param>
        /// <param name="_ChildSize">The width and height of the child window</param>
        /// <param name="_MinVisibleWidth">How much of the child window is required to be visible on the screen. Alignment will be affected</param>
        public static Point PositionChild(Rectangle _Parent, Point _ChildStartPosition, Size _ChildSize, int _MinVisibleWidth)
        {
            // Same rules as ChildBounds, but only the location is returned.
            Point childPosition = _ChildStartPosition;
            int minVisibleWidth = Math.Max(0, _MinVisibleWidth);

            // making sure the startingpoint is in parent area. The verti/horiz Scrollbar is included in the size
            // The child might now be overing the parent since the child is indexing between its width
            int verificationBoundries = _Parent.X;
            if (childPosition.X + _ChildSize.Width - minVisibleWidth < verificationBoundries)
            {
                childPosition.X = verificationBoundries + minVisibleWidth;
            }

            // making sure that the child is not "circling" out on the right part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.X + _Parent.Width;
            if (childPosition.X + minVisibleWidth > verificationBoundries)
            {
                childPosition.X = verificationBoundries - _ChildSize.Width - minVisibleWidth;
            }

            // making sure the startingpoint is in parent area. 
            // Due to overing from the bottom part of the parent the height must be added to the position
            verificationBoundries = _Parent.Y;
            if (childPosition.Y + _ChildSize.Height - minVisibleWidth < verificationBoundries)
            {
                childPosition.Y = verificationBoundries + minVisibleWidth;
            }
            // making sure that the child is not "circling" out on the bottom part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.Y + _Parent.Height;
            if (childPosition.Y + minVisibleWidth > verificationBoundries)
            {
                childPosition.Y = verificationBoundries - _ChildSize.Height - minVisibleWidth;
            }
            return childPosition;
        }


        /// <summary>
        /// Calculates a new position for a child which is going to be placed within the space of a parent
        /// making sure that the parent age is aligned at both parent boundaries
        /// </summary>
        /// <param name="_Parent">Outer area of the parent area in which the child is going to be placed within</param>
        /// <param name="_Child">Position and size of the child window</param>
        public static Point PositionChild(Rectangle _Parent, Rectangle _Child, int _MinVisibleWidth)
        {
            // This overload does not clamp _MinVisibleWidth to 0. It snaps the child flush to the
            // parent's edge instead of offsetting it by the minimum.
            Point childPosition = _Child.Location ;

            // making sure the startingpoint is in parent area. The verti/horiz Scrollbar is included in the size
            // The child might now be overing the parent since the child is indexing between its width
            int verificationBoundries = _Parent.X;
            // For example, parent X 0, child X -500, width 300, min 50: the child moves to X 0.
            if (childPosition.X + _Child.Width - _MinVisibleWidth < verificationBoundries)
            {
                childPosition.X = verificationBoundries;
            }

            // making sure that the child is not "circling" out on the right part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.X + _Parent.Width;
            if (childPosition.X + _MinVisibleWidth > verificationBoundries)
            {
                // The right edge is aligned with the parent's right edge. A child wider than the
                // parent ends up left of the parent.
                childPosition.X = verificationBoundries - _Child.Width;
            }

            // making sure the startingpoint is in parent area. 
            // Due to overing from the bottom part of the parent the height must be added to the position
            verificationBoundries = _Parent.Y;
            if (childPosition.Y + _Child.Height - _MinVisibleWidth < verificationBoundries)
            {
                childPosition.Y = verificationBoundries;
            }
            // making sure that the child is not "circling" out on the bottom part of the parent. Else the child would not bring back into view
            verificationBoundries = _Parent.Y + _Parent.Height;
            if (childPosition.Y + _MinVisibleWidth > verificationBoundries)
            {
                childPosition.Y = verificationBoundries - _Child.Height;
            }
            return childPosition;
        }

    }
}
