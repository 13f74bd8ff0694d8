/*
 * A WinForms panel that draws a thin button strip along one edge and can shrink down to that strip
 * and grow back, either by clicking the strip or by dragging it to resize. CollapseDirection
 * chooses which edge carries the strip and which axis changes size. For Down and Right the panel
 * also moves, so its far edge stays in place. The mouse handlers share the drag flag, the drag
 * points and the collapsed flag, and pass them to SetCollapsed or change Height/Width directly.
 * OnResize and the setters keep a collapsed panel pinned to the minimum size, while expandedSize
 * holds the size to restore and is updated on collapse and when a drag ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using MireMex;


namespace MireMex.Kontrolki
{
    class CollapsiblePanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Which way a single arrow glyph points; kept apart from CollapseDirectionEnum because
        /// Drag mode draws arrows facing both ways on one strip.
        /// </summary>
        private enum ArrowDirection { Up, Down, Left, Right };

        /// <summary>
        /// Up keeps the top edge fixed with the strip at the bottom, and Down keeps the bottom edge
        /// fixed with the strip at the top. Left puts the strip on the right and shrinks toward the
        /// left edge; Right puts it on the left and keeps the right edge fixed.
        /// </summary>
        public enum CollapseDirectionEnum { Up, Down, Left, Right }
        private CollapseDirectionEnum collapseDirection = CollapseDirectionEnum.Up;
        public CollapseDirectionEnum CollapseDirection
        {
            get { return collapseDirection; }
            set { SetCollapseDirection(value); }
        }    

        /// <summary>
        /// Switch toggles on a click over the strip; Drag also lets the strip be dragged to resize,
        /// and a click without movement still toggles.
        /// </summary>
        public enum CollapseTypeEnum { Switch, Drag }
        private CollapseTypeEnum collapseType = CollapseTypeEnum.Switch;
        public CollapseTypeEnum CollapseType
        {
            get { return collapseType; }
            set { 
                collapseType = value; 
                // Repaint because the arrow glyphs differ between the two types.
                Invalidate(); 
            }
        }

        /// <summary>
        /// Thickness in pixels of the button strip; painting, hit testing and the smallest allowed
        /// collapsed size (buttonThick + 1) all derive from it.
        /// </summary>
        private int buttonThick = 9;        
        
        /// <summary>
        /// Extent along the collapse axis while collapsed, and the floor a drag may not reach;
        /// SetMinimumSize keeps it at least buttonThick + 1, which is also its starting value.
        /// </summary>
        private int minimumSize = 10;
        public int MinimumCollapsedSize
        {
            get { return minimumSize; }
            set { SetMinimumSize(value); }
        }

        /// <summary>
        /// Extent to restore when expanding; captured from the current size on collapse and when a
        /// drag ends on an expanded panel.
        /// </summary>
        private int expandedSize = 200;
        public int ExpandedSize
        {
            get { return expandedSize; }
            set { SetExpandedSize(value); }
        }

        private int minimumExpandedSize = 100;
        public int MinimumExpandedSize
        {
            get { return minimumExpandedSize; }
            set
            {
                minimumExpandedSize = value;
                // Raises the stored expanded size so it does not sit below the new minimum.
                if (minimumExpandedSize > expandedSize)
                    SetExpandedSize(value);
            }
        }

        /// <summary>
        /// Below this extent a click on the strip always expands instead of toggling; see
        /// OnMouseClick.
        /// </summary>
        private int allwaysExpandBelowSize = 14;
        public int AllwaysExpandBelowSize
        {
            get { return allwaysExpandBelowSize; }
            set { allwaysExpandBelowSize = value; }
        }

        private bool collapsed = false;
        public bool Collapsed
        {
            get { return collapsed; }
            // Programmatic changes pass click = false, so every child's visibility is set directly
            // and hiddenControls is not consulted.
            set { SetCollapsed(value, false); }
        }

        private bool drag = false;
        /// <summary>
        /// Both are client coordinates; OnMouseClick compares them to tell a plain click from a
        /// drag.
        /// </summary>
        private Point dragStartPosition = new Point();
        private Point dragLastPosition = new Point();

        /// <summary>
        /// Set while dragging Down or Right, where the panel itself moves under the cursor, so the
        /// next position is only taken as the new reference.
        /// </summary>
        private bool skipMouseMove = false;

        /// <summary>
        /// Children that were already invisible when a click hid everything, so a later
        /// click-expand leaves them hidden.
        /// </summary>
        private List<Control> hiddenControls = new List<Control>();

        public CollapsiblePanel()
        {
            // Starts square at the default expanded size, 200 by 200.
            Size = new Size(this.expandedSize, this.expandedSize);
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
        }

        private void DrawButton(PaintEventArgs e, CollapseDirectionEnum collapseDirection, int x, int y, int w, int h)
        {
            // LinearGradientBrush rejects a rectangle with zero width or height, so both are kept
            // at least 1.
            w = Math.Max(1, w);
            h = Math.Max(1, h);

            LinearGradientBrush brush = null;
            // The gradient runs across the strip's thickness and is mirrored between opposite
            // directions.
            switch (collapseDirection)
            {
                case CollapseDirectionEnum.Up:
                    brush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.FromArgb(223, 237, 255), Color.FromArgb(196, 222, 255), LinearGradientMode.Vertical);
                    break;
                case CollapseDirectionEnum.Down:
                    brush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.FromArgb(196, 222, 255), Color.FromArgb(223, 237, 255), LinearGradientMode.Vertical);
                    break;
                case CollapseDirectionEnum.Left:
                    brush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.FromArgb(223, 237, 255), Color.FromArgb(196, 222, 255), LinearGradientMode.Horizontal);
                    break;
                case CollapseDirectionEnum.Right:
                    brush = new LinearGradientBrush(new Rectangle(x, y, w, h), Color.FromArgb(196, 222, 255), Color.FromArgb(223, 237, 255), LinearGradientMode.Horizontal);
                    break;
            }

            Pen pen = new Pen(Color.FromArgb(101, 147, 207));
            // DrawRectangle covers w + 1 by h + 1 pixels, which is why OnPaint passes sizes
            // reduced by one.
            e.Graphics.FillRectangle(brush, x, y, w, h);
            e.Graphics.DrawRectangle(pen, x, y, w, h);
            brush.Dispose();
            pen.Dispose();

            // The two arrows are placed 6 pixels either side of the strip's centre, along its
            // length.
            int cx = w / 2;
            int cy = h / 2;

            switch (collapseDirection)
            {
                case CollapseDirectionEnum.Up:
                    // Drag mode shows one arrow each way to signal resizing; Switch mode points
                    // both arrows the way a click will move the edge, e.g. Up while expanded and
                    // Down while collapsed.
                    if (collapseType == CollapseTypeEnum.Drag)
                    {
                        DrawArrow(e.Graphics, x + cx - 6, y + cy, ArrowDirection.Up);
                        DrawArrow(e.Graphics, x + cx + 6, y + cy, ArrowDirection.Down);
                    } else {
                        DrawArrow(e.Graphics, x + cx - 6, y + cy, collapsed ? ArrowDirection.Down : ArrowDirection.Up);
                        DrawArrow(e.Graphics, x + cx + 6, y + cy, collapsed ? ArrowDirection.Down : ArrowDirection.Up);
                    }
                    break;
                case CollapseDirectionEnum.Down:
                    if (collapseType == CollapseTypeEnum.Drag)
                    {
                        DrawArrow(e.Graphics, x + cx - 6, y + cy, ArrowDirection.Up);
                        DrawArrow(e.Graphics, x + cx + 6, y + cy, ArrowDirection.Down);
                    } else {
                        DrawArrow(e.Graphics, x + cx - 6, y + cy, collapsed ? ArrowDirection.Up : ArrowDirection.Down);
                        DrawArrow(e.Graphics, x + cx + 6, y + cy, collapsed ? ArrowDirection.Up : ArrowDirection.Down);
                    }                 
                    break;
                case CollapseDirectionEnum.Left:
                    if (collapseType == CollapseTypeEnum.Drag)
                    {
                        DrawArrow(e.Graphics, x + cx, y + cy - 6, ArrowDirection.Left);
                        DrawArrow(e.Graphics, x + cx, y + cy + 6, ArrowDirection.Right);
                    } else {
                        DrawArrow(e.Graphics, x + cx, y + cy - 6, collapsed ? ArrowDirection.Right : ArrowDirection.Left);
                        DrawArrow(e.Graphics, x + cx, y + cy + 6, collapsed ? ArrowDirection.Right : ArrowDirection.Left);
                    }                    
                    break;
                case CollapseDirectionEnum.Right:
                    if (collapseType == CollapseTypeEnum.Drag)
                    {
                        DrawArrow(e.Graphics, x + cx, y + cy - 6, ArrowDirection.Left);
                        DrawArrow(e.Graphics, x + cx, y + cy + 6, ArrowDirection.Right);
                    } else {
                        DrawArrow(e.Graphics, x + cx, y + cy - 6, collapsed ? ArrowDirection.Left : ArrowDirection.Right);
                        DrawArrow(e.Graphics, x + cx, y + cy + 6, collapsed ? ArrowDirection.Left : ArrowDirection.Right);
                    }                    
                    break;
            }
        }

        /// <summary>
        /// Draws a triangle about 9 pixels across, centred near (x, y): four gray rows narrow
        /// toward the tip, then a blue line on one slanted edge and a light line on the other for a
        /// bevelled look.
        /// </summary>
        private void DrawArrow(Graphics g, int x, int y, ArrowDirection direction)
        {
            Pen p1 = new Pen(Color.FromArgb(101, 147, 207));
            Pen p2 = new Pen(Color.FromArgb(128, 128, 128));
            Pen p3 = new Pen(Color.FromArgb(227, 239, 255));

            switch (direction)
            {
                case ArrowDirection.Up:
                    g.DrawLine(p2, x - 3, y + 2, x + 3, y + 2);
                    g.DrawLine(p2, x - 2, y + 1, x + 2, y + 1);
                    g.DrawLine(p2, x - 1, y, x + 1, y);
                    g.DrawLine(p2, x - 1, y - 1, x + 1, y - 1);
                    g.DrawLine(p1, x - 4, y + 2, x - 1, y - 1);
                    g.DrawLine(p3, x + 4, y + 2, x + 1, y - 1);
                    break;
                case ArrowDirection.Down:
                    g.DrawLine(p2, x - 3, y - 1, x + 3, y - 1);
                    g.DrawLine(p2, x - 2, y, x + 2, y);
                    g.DrawLine(p2, x - 1, y + 1, x + 1, y + 1);
                    g.DrawLine(p2, x - 1, y + 2, x + 1, y + 2);
                    g.DrawLine(p1, x - 4, y - 1, x - 1, y + 2);
                    g.DrawLine(p3, x + 4, y - 1, x + 1, y + 2);
                    break;
                case ArrowDirection.Left:
                    g.DrawLine(p2, x - 1, y - 1, x - 1, y + 1);
                    g.DrawLine(p2, x, y - 1, x, y + 1);
                    g.DrawLine(p2, x + 1, y - 2, x + 1, y + 2);
                    g.DrawLine(p2, x + 2, y - 3, x + 2, y + 3);
                    g.DrawLine(p1, x - 1, y - 1, x + 2, y - 4);
                    g.DrawLine(p3, x - 1, y + 1, x + 2, y + 4);
                    break;
                case ArrowDirection.Right:
                    g.DrawLine(p2, x - 1, y - 3, x - 1, y + 3);
                    g.DrawLine(p2, x, y - 2, x, y + 2);
                    g.DrawLine(p2, x + 1, y - 1, x + 1, y + 1);
                    g.DrawLine(p2, x + 2, y - 1, x + 2, y + 1);
                    g.DrawLine(p1, x - 1, y - 4, x + 2, y - 1);
                    g.DrawLine(p3, x - 1, y + 4, x + 2, y + 1);
                    break;
            }
            p1.Dispose();
            p2.Dispose();
            p3.Dispose();
        }

        /// <summary>
        /// The strip sits along the edge given by CollapseDirection, one pixel in from the far side
        /// so its outline stays inside the client area; e.g. for Up with Height 200 it spans y 190
        /// to 199.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            switch (collapseDirection)
            {
                case CollapseDirectionEnum.Up:
                    DrawButton(e, collapseDirection, 0, this.Height - buttonThick - 1, this.Width - 1, buttonThick);
                    break;
                case CollapseDirectionEnum.Down:
                    DrawButton(e, collapseDirection, 0, 0, this.Width - 1, buttonThick);
                    break;
                case CollapseDirectionEnum.Left:
                    DrawButton(e, collapseDirection, this.Width - buttonThick - 1, 0, buttonThick, this.Height - 1);
                    break;
                case CollapseDirectionEnum.Right:
                    DrawButton(e, collapseDirection, 0, 0, buttonThick, this.Height - 1);
                    break;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While dragging, each move changes the extent by the difference from the previous
            // position, not from the drag start.
            if (drag)
            {
                if (skipMouseMove)
                {
                    dragLastPosition = new Point(e.X, e.Y);
                    skipMouseMove = false;
                    return;
                }

                if (dragLastPosition.X != e.X || dragLastPosition.Y != e.Y)
                {
                    // Dragging a collapsed panel expands it implicitly, and every child is shown
                    // regardless of hiddenControls.
                    if (this.collapsed)
                    {
                        this.collapsed = false;
                        foreach (Control control in this.Controls)
                            control.Visible = true;
                    }

                    int distanceY = e.Y - dragLastPosition.Y;
                    int distanceX = e.X - dragLastPosition.X;
                    switch (collapseDirection)
                    {
                        case CollapseDirectionEnum.Up:
                            // Moving the mouse from y 195 to y 205 grows Height by 10; a change is
                            // applied only if the result stays above minimumSize.
                            if (distanceY != 0 && Height + distanceY > minimumSize)
                                Height += distanceY;
                            break;
                        case CollapseDirectionEnum.Down:
                            skipMouseMove = true; //bugfix: skipnięcie jednego OnMouseMove, ponieważ po Move ustawiamy nową wartość dragLastPosition (linijka za ifem)
                            // Dragging the top strip down by d moves Top down by d and shrinks
                            // Height by d, so the bottom edge stays fixed.
                            if (distanceY != 0 && Height - distanceY > minimumSize)
                                SetBounds(Left, Top + distanceY, Width, Height - distanceY);
                            break;
                        case CollapseDirectionEnum.Left:
                            if (distanceX != 0 && Width + distanceX > minimumSize)
                                Width += distanceX;
                            break;
                        case CollapseDirectionEnum.Right:
                            // As for Down: moving Left shifts the client coordinates, so the next
                            // reported position is only recorded as the new reference.
                            skipMouseMove = true; 
                            if (distanceX != 0 && Width - distanceX > minimumSize)
                                SetBounds(Left + distanceX, Top, Width - distanceX, Height);
                            break;
                    }
                    dragLastPosition = new Point(e.X, e.Y);
                }
            } else {
                // Not dragging: only the hover cursor changes.
                if (MouseOverButton(e.X, e.Y))
                {
                    switch (collapseDirection)
                    {
                        case CollapseDirectionEnum.Up:
                        case CollapseDirectionEnum.Down:
                            // Switch shows a hand; Drag shows a resize cursor along the collapse
                            // axis.
                            Cursor = (collapseType == CollapseTypeEnum.Switch ? Cursors.Hand : Cursors.SizeNS);
                            break;
                        case CollapseDirectionEnum.Left:
                        case CollapseDirectionEnum.Right:
                            Cursor = (collapseType == CollapseTypeEnum.Switch ? Cursors.Hand : Cursors.SizeWE);
                            break;
                    }
                }
                else
                    Cursor = Cursors.Default;
            }
            base.OnMouseMove(e);
        }
         
        protected override void OnMouseLeave(System.EventArgs e)
        {
            // Clears any hover cursor set by OnMouseMove.
            Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the Drag type starts a drag here; Switch acts in OnMouseClick.
            if (MouseOverButton(e.X, e.Y))
                if (collapseType == CollapseTypeEnum.Drag)
                    StartDrag(e.X, e.Y);

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends any drag; runs on every mouse-up, including when no drag was started.
            drag = false;
            dragStartPosition = new Point();
            dragLastPosition = new Point();
            // Keeps the result of a drag inside the parent. For Down and Right, a negative Top or
            // Left is pulled back to 0 and the overshoot is taken off the size: Top -20 with
            // Height 220 becomes Top 0, Height 200. For Up and Left, the size is capped at the
            // parent's size. An expanded panel then keeps its final size as expandedSize.
            switch (collapseDirection)
            {
                case CollapseDirectionEnum.Down:
                    if (Top < 0)
                    {
                        Height += Top;
                        Top = 0;
                    }
                    if (!this.Collapsed)
                        this.expandedSize = this.Height;
                    break;
                case CollapseDirectionEnum.Up:
                    if (Height > Parent.Height)
                        Height = Parent.Height;
                    if (!this.Collapsed)
                        this.expandedSize = this.Height;
                    break;
                case CollapseDirectionEnum.Right:
                    if (Left < 0)
                    {
                        Width += Left;
                        Left = 0;
                    }
                    if (!this.Collapsed)
                        this.expandedSize = this.Width;
                    break;
                case CollapseDirectionEnum.Left:
                    if (Width > Parent.Width)
                        Width = Parent.Width;
                    if (!this.Collapsed)
                        this.expandedSize = this.Width;
                    break;
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // WinForms raises MouseClick before MouseUp, so drag still reflects a drag started in
            // OnMouseDown.
            if (MouseOverButton(e.X, e.Y))
            {
                // The new collapsed value is true only when the panel is expanded and its extent
                // is at least allwaysExpandBelowSize. For example, an expanded panel only 12
                // pixels high gets false and is expanded to its stored size instead of collapsing.
                int size = 0;
                switch (this.CollapseDirection)
                {
                    case CollapseDirectionEnum.Up:
                    case CollapseDirectionEnum.Down:
                        size = Height;
                        break;
                    case CollapseDirectionEnum.Left:
                    case CollapseDirectionEnum.Right:
                        size = Width;
                        break;
                }

                if (drag)
                {
                    // A drag that never changed dragLastPosition counts as a click; any recorded
                    // movement suppresses the toggle.
                    if (dragStartPosition.X == dragLastPosition.X && dragStartPosition.Y == dragLastPosition.Y)
                        SetCollapsed(size >= allwaysExpandBelowSize && !collapsed, true);
                }
                else
                    SetCollapsed(size >= allwaysExpandBelowSize && !collapsed, true);
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Keeps a collapsed panel at minimumSize along its axis when layout or docking resizes
            // it.
            if (collapsed)
            {
                switch (this.CollapseDirection)
                {
                    case CollapseDirectionEnum.Up:
                    case CollapseDirectionEnum.Down:
                        this.Height = minimumSize;
                        break;
                    case CollapseDirectionEnum.Left:
                    case CollapseDirectionEnum.Right:
                        this.Width = minimumSize;
                        break;
                }
            }
            // The strip's position depends on the size, so the panel is repainted.
            Invalidate();
        }

        private void SetCollapseDirection(CollapseDirectionEnum value)
        {
            collapseDirection = value;
            // Only the new axis is pinned; the other axis keeps whatever size it had.
            if (collapsed)
            {
                switch (this.CollapseDirection)
                {
                    case CollapseDirectionEnum.Up:
                    case CollapseDirectionEnum.Down:
                        this.Height = minimumSize;
                        break;
                    case CollapseDirectionEnum.Left:
                    case CollapseDirectionEnum.Right:
                        this.Width = minimumSize;
                        break;
                }
            }
            Invalidate();
        }

        /// <summary>
        /// minimumExpandedSize is not applied here; SetCollapsed enforces that floor when
        /// expanding.
        /// </summary>
        private void SetExpandedSize(int value)
        {
            this.expandedSize = value;
            if (!this.Collapsed)
            {
                switch (this.CollapseDirection)
                {
                    case CollapseDirectionEnum.Up:
                    case CollapseDirectionEnum.Down:
                        this.Height = expandedSize;
                        break;
                    case CollapseDirectionEnum.Left:
                    case CollapseDirectionEnum.Right:
                        this.Width = expandedSize;
                        break;
                }
            }
            Invalidate();
        }

        private void SetMinimumSize(int value)
        {
            // Values below buttonThick + 1, i.e. 10, are raised so a collapsed panel can still
            // hold the strip; the current extent is grown if it is now smaller, never shrunk.
            minimumSize = value < buttonThick + 1 ? buttonThick + 1 : value;
            switch (this.CollapseDirection)
            {
                case CollapseDirectionEnum.Up :
                case CollapseDirectionEnum.Down:
                    this.Height = this.Height < minimumSize ? minimumSize : this.Height;
                    break;
                case CollapseDirectionEnum.Left:
                case CollapseDirectionEnum.Right:
                    this.Width = this.Width < minimumSize ? minimumSize : this.Width;
                    break;
            }
            Invalidate();
        }

        private void SetCollapsed(bool value, bool click)
        {
            // collapsed is set before resizing so that OnResize, which pins a collapsed panel to
            // minimumSize, does not undo an expand.
            collapsed = value;

            // Children are hidden only when collapsing to the smallest size, buttonThick + 1,
            // where just the strip fits; with a larger minimumSize they stay visible while
            // collapsed.
            bool show = minimumSize != buttonThick + 1 || !collapsed;
            if (click)
            {
                if (!show)
                {
                    // Children that are already invisible are remembered before everything is
                    // hidden, so expanding can tell them apart.
                    foreach (Control control in Controls)
                    {
                        if (!control.Visible)
                            hiddenControls.Add(control);
                        control.Visible = false;
                    }
                }
                else
                {
                    // Controls remembered as hidden are dropped from the list and left invisible;
                    // all others are shown.
                    foreach (Control control in Controls)
                    {
                        if (hiddenControls.Contains(control))
                            hiddenControls.Remove(control);
                        else
                            control.Visible = true;
                    }
                }
            } else {
                // The programmatic path sets every child to show, so a child hidden before
                // collapsing becomes visible again on expand.
                foreach (Control control in Controls)
                {
                    control.Visible = show;
                }
            }

            switch (this.CollapseDirection)
            {
                case CollapseDirectionEnum.Up :
                    // The current size is saved before Height changes, and never below
                    // minimumExpandedSize.
                    if (collapsed)
                        this.expandedSize = Math.Max(this.Height, minimumExpandedSize);
                    this.Height = collapsed ? minimumSize : Math.Max(expandedSize, minimumExpandedSize);
                    break;

                case CollapseDirectionEnum.Down:
                    if (collapsed)
                        this.expandedSize = Math.Max(this.Height, minimumExpandedSize);
                    // Without docking, Top shifts by the size change so the bottom edge stays put:
                    // Top 50 with Height 200 collapsing to 10 gives Top 240, and expanding back to
                    // 200 returns Top to 50.
                    if (Dock == DockStyle.None)
                        Top = Top + (collapsed ? (Height - minimumSize) : (Height - Math.Max(expandedSize, minimumExpandedSize)));
                    this.Height = collapsed ? minimumSize : Math.Max(expandedSize, minimumExpandedSize);
                    break;

                case CollapseDirectionEnum.Left:
                    if (collapsed)
                        this.expandedSize = Math.Max(this.Width, minimumExpandedSize);
                    this.Width = collapsed ? minimumSize : Math.Max(expandedSize, minimumExpandedSize);
                    break;

                case CollapseDirectionEnum.Right:
                    if (collapsed)
                        this.expandedSize = Math.Max(this.Width, minimumExpandedSize);
                    // Same as Down, horizontally: Left moves so the right edge stays fixed.
                    if (Dock == DockStyle.None)
                        Left = Left + (collapsed ? (Width - minimumSize) : (Width - Math.Max(expandedSize, minimumExpandedSize)));
                    this.Width = collapsed ? minimumSize : Math.Max(expandedSize, minimumExpandedSize);
                    break;
            }
            Invalidate();
        }

        private void StartDrag(int x, int y)
        {
            drag = true;
            dragStartPosition = new Point(x, y);
            dragLastPosition = dragStartPosition;
        }

        /// <summary>
        /// Hit test against the strip's edge; for Up with Height 200, y from 191 upward counts, and
        /// for Down, y from 0 to 9.
        /// </summary>
        private bool MouseOverButton( int x, int y)
        {
            switch (this.CollapseDirection)
            {
                case CollapseDirectionEnum.Up:
                    return y >= (this.Height - buttonThick);
                case CollapseDirectionEnum.Down:
                    return y <= buttonThick ;
                case CollapseDirectionEnum.Left:
                    return x >= (this.Width - buttonThick);
                case CollapseDirectionEnum.Right:
                    return x <= buttonThick;
            }
            // Reached only for a value outside the enum.
            return false;
        }
    }
}
