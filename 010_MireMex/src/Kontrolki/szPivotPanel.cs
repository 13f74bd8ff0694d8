/*
 * Shows szPivotPanelElement controls in a row or column with a hand-drawn scrollbar, and lets the
 * user reorder them, move them between panels, or add new ones by dragging tree nodes that carry a
 * WymiarNode. Scrolling is done by hand: ScrollPrev and ScrollNext shift every child by a delta
 * and keep the total shift in scrollCurrent, while UstalWartosciScroll derives scrollTotal and
 * scrollMax from child sizes and RozmiescKontrolki lays the children out with no offset. The mouse
 * handlers set hover and drag state, and OnPaint reads that state to draw the arrows, the thumb
 * and a dotted drop marker at dragXY. The drag handlers ask the OnAllowDrop subscriber whether a
 * drop is allowed. On drop they call DodajKontrolke and UsunKontrolke, which lay the children out
 * again and raise OnItemsReorganized. GetPivotPanelValues walks the children in order to build a
 * tree with one level per child.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Lib;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Struktura.Wymiary;
using MireMex.Dialogs;

namespace MireMex.Kontrolki
{
	/// <summary>
	/// Several members (GetPivotPanelValues, MiaraElement, ModelElement) cast every child in
	/// Controls to szPivotPanelElement, so only such elements may be added, or those casts throw.
	/// </summary>
	public class szPivotPanel: System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Typ wskaŸnika v. kierunek umieszczania elementów
		/// </summary>
		public enum PanelOrientation
		{
			/// <summary>
			/// Umieszczanie elementów w kierunku poziomym
			/// </summary>
			Horizontal,
			/// <summary>
			/// Umieszczanie elementów w kierunku pionowym 
			/// </summary>
			Vertical
		}

		/// <summary>
		/// Miejsce w którym znajduje siê mysz
		/// </summary>
		public enum ButtonHovered
		{
			/// <summary>
			/// No arrow and no thumb is under the cursor, so the scroll timer does nothing.
			/// </summary>
			None,
			/// <summary>
			/// Strza³ka w górê
			/// </summary>
			Top,
			/// <summary>
			/// Strza³ka w dó³
			/// </summary>
			Bottom,
			/// <summary>
			/// Strza³ka w lewo
			/// </summary>
			Left,
			/// <summary>
			/// Strza³ka w prawo
			/// </summary>
			Right,
			/// <summary>
			/// Pasek przewijania w poziomie
			/// </summary>
			ScrollHorizontal,
			/// <summary>
			/// Pasek przewijania w pionie
			/// </summary>
			ScrollVertical
		}

		/// <summary>
		/// Return true to allow dropping item at insertion slot index (0 to Controls.Count). Any
		/// text placed in error is shown in the drag tooltip; null hides the tooltip.
		/// </summary>
		public delegate bool OnAllowDropDelegate(object sender, object item, int index, out string error);

		/// <summary>
		/// Created in OnDragEnter and closed, disposed and set to null in OnDragLeave, so it exists
		/// only while a drag is over the panel.
		/// </summary>
		private DragToolTip dragToolTip;

		/// <summary>
		/// Raised after the set or order of elements changes through a drop, DodajKontrolke or
		/// UsunKontrolke with notification, or a checkbox change inside an element.
		/// </summary>
		public delegate void OnItemsReorganizedDelegate();

		/// <summary>
		/// Passed to DodajKontrolke and UsunKontrolke during drops; it must be set before a drop
		/// that adds an element, because the notifying overloads clear its ListaMapowan.
		/// </summary>
		private MireMex.Model.Model model;

		/// <summary>
		/// Delegat szPivotPanel.OnAllowDrop 
		/// </summary>
		public event OnAllowDropDelegate OnAllowDrop;

		/// <summary>
		/// Delegat szPivotPanel.OnItemsReorganized
		/// </summary>
		public event OnItemsReorganizedDelegate OnItemsReorganized;

		/// <summary>
		/// Obiekt modelu biznesowego
		/// </summary>
		public MireMex.Model.Model Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
			}
		}

		/// <summary>
		/// Kierunek umieszczania elementów w szPivotPanel
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public PanelOrientation Orientation
		{
			// The setter only stores the value; children keep their positions and scroll limits
			// until RozmiescKontrolki and UstalWartosciScroll run again.
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}

		/// <summary>
		/// Runs every 10 ms while a mouse button is held (enabled in OnMouseDown, disabled in
		/// OnMouseUp); each tick scrolls one step if an arrow is hovered.
		/// </summary>
		private System.Windows.Forms.Timer scrollTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Stays between -scrollMax and 0: ScrollPrev moves it down toward -scrollMax, ScrollNext
		/// moves it back up to 0.
		/// </summary>
		private int scrollCurrent = 0; //< Przesuniêcie wzglêdem kontrolek w tym panelu
		private int scrollDelta = 5; //< O ilê punktów nale¿y przesun¹æ kontrolki w szPivotPanel
		/// <summary>
		/// Zero means all children fit, and then no scrollbar is drawn or hit-tested.
		/// </summary>
		private int scrollMax = 0; //< Maksymalne wznaczenie przesuniêcia kontrolek w szPivotPanel
		/// <summary>
		/// Starts at 4 and adds each child's size plus marginBetweenControls along the orientation;
		/// see UstalWartosciScroll.
		/// </summary>
		private int scrollTotal = 0; //< Suma wielko na wszsytkimach komponentach szPivotPanel

		private ButtonHovered scrollButtonHovered = ButtonHovered.None; //< Informacja o tym czy któraœ ze strza³ek, scrolla nie jest aktualnie catchniêty
		private PanelOrientation orientation = PanelOrientation.Horizontal; //< Kierunek umieszczania elementów w szPivotPanel

        /// <summary>
        /// -1 means no drag is over the panel, so OnPaint draws no drop marker and
        /// CalculateNewControlIndex would return 0.
        /// </summary>
        private int dragXY = -1; //< Wskazuje gdzie aktualnie wyœwietlana jest kreska wskaŸnika    
		/// <summary>
		/// Mouse coordinate from the previous move while a button is held; -1 when no button is
		/// down.
		/// </summary>
		private int scrollXY = -1; //< Miejsce rozpoczêcia przewijania scrolla
		private int marginBetweenControls = 5; //< Odleg³oœæ pomiêdzy kontrolkami
        private System.ComponentModel.IContainer components = null;

		public szPivotPanel()
		{
            // Overrides the Horizontal field initializer, so a new panel starts vertical.
            orientation = PanelOrientation.Vertical;
            this.BackColor = Color.FromArgb(210,223,240);
            this.DoubleBuffered = true;
			
			this.AllowDrop =true;
			
			// The timer stays disabled until a mouse press; the Tick handler is attached once
			// here.
			scrollTimer.Interval=10;
			scrollTimer.Enabled = false;
			scrollTimer.Tick +=new EventHandler(this.scrollTimer_Tick);

            InitializeComponent();

            MenadzerJezykow.Instance.ApplyForControl(this);
		}

		/// <summary>
		/// The arrow pointing toward the start (Left or Top) calls ScrollNext, which moves content
		/// back toward offset 0; the other arrow calls ScrollPrev.
		/// </summary>
		private void scrollTimer_Tick(object sender, System.EventArgs e)
		{
			if (scrollButtonHovered != ButtonHovered.None)
                switch (orientation)
                {
                    case PanelOrientation.Horizontal:
                        if (scrollButtonHovered == ButtonHovered.Left)
                            ScrollNext();
                        if (scrollButtonHovered == ButtonHovered.Right)
                            ScrollPrev();
                        break;
                    case PanelOrientation.Vertical:
                        if (scrollButtonHovered == ButtonHovered.Top)
                            ScrollNext();
                        if (scrollButtonHovered == ButtonHovered.Bottom)
                            ScrollPrev();
                        break;
                }
		}

		/// <summary>
		/// Przesuwanie do w³aœciwoœci szPivotPanel
		/// Przesuwanie o wartoœc okrelon¹ przez scrollDelta
		/// </summary>
		public void ScrollPrev()
		{
			ScrollPrev(this.scrollDelta);
		}

		/// <summary>
		/// Przesuwanie do w³aœciwoœci szPivotPanel
		/// Przesuwanie o wartoœc przekazan¹ jako parametr 
		/// </summary>
		/// <param name="scrollDelta">Wartoœc przesuniêcia</param>
        public void ScrollPrev(int scrollDelta)
		{
			// Clamps the step to the room left before the end. Example: scrollMax 30,
			// scrollCurrent -28, step 5 gives a remaining room of 2, so delta is 2 and
			// scrollCurrent ends at -30.
			int delta = this.scrollMax - Math.Abs(this.scrollCurrent) > scrollDelta ? scrollDelta : this.scrollMax - Math.Abs(this.scrollCurrent);

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    foreach (Control c in this.Controls)
                        c.Left -= delta;
                    break;
                case PanelOrientation.Vertical:
                    foreach (Control c in this.Controls)
                        c.Top -= delta;
                    break;
            }

			// Children are moved before scrollCurrent is updated, and the two must always change
			// by the same delta or positions and the thumb drift apart.
			this.scrollCurrent -= delta;
		}

		/// <summary>
		/// Przesuwanie do w³aœciwoœci szPivotPanel
		/// Przesuwanie o wartoœc okrelon¹ przez scrollDelta
		/// </summary>
		public void ScrollNext()
		{
			this.ScrollNext(this.scrollDelta);
		}

		/// <summary>
		/// Przesuwanie do w³aœciwoœci szPivotPanel
		/// Przesuwanie o wartoœc przekazan¹ jako parametr 
		/// </summary>
		/// <param name="scrollDelta">Wartoœc przesuniêcia</param>
        public void ScrollNext(int scrollDelta)
		{
			// Clamps the step so scrollCurrent never passes 0. Example: scrollCurrent -3 with step
			// 5 gives delta 3, and scrollCurrent ends at 0.
			int delta = this.scrollCurrent < -scrollDelta ? scrollDelta : Math.Abs(this.scrollCurrent);

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    foreach (Control c in this.Controls)
                        c.Left += delta;
                    break;
                case PanelOrientation.Vertical:
                    foreach (Control c in this.Controls)
                        c.Top += delta;
                    break;
            }

			this.scrollCurrent += delta;
		}

		/// <summary>
		/// Oblicza po³o¿enie scrolla
		/// </summary>
		/// <returns></returns>
		public Rectangle ObliczPolozenieScrolla()
		{
            // Returns the thumb rectangle in client coordinates. Callers in this class call it
            // only when scrollMax is not 0, which also keeps the division by scrollMax from
            // failing.
            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    // The track spans Width minus two 12-pixel arrow areas and one separator
                    // pixel. Thumb length is the track minus the part proportional to
                    // scrollMax/scrollTotal.
                    int c = this.Width - 12 - 12 - 1; //12 - rozmiar strza³ek 1 - lewy separtor
			        int sw = c - c * this.scrollMax/this.scrollTotal;
			        // Integer math runs left to right with truncation. Example: c 200, scrollTotal
			        // 400, scrollMax 175, scrollCurrent -50 gives 200*175/400 = 87, so the thumb
			        // is 113 wide; 87*-50/175 = -24, so x = 12 + 24 = 36.
			        int x = 12 - (c * this.scrollMax/this.scrollTotal * this.scrollCurrent/this.scrollMax);
			        return new Rectangle(x, this.Height - 12, sw, 8);
                case PanelOrientation.Vertical:
                    int y = this.Height - 12 - 12 - 1;
			        int h = y - y * this.scrollMax/this.scrollTotal;
			        // Same proportion as the horizontal case, applied to Height; the thumb is 8
			        // wide and sits in the strip 12 pixels from the right edge.
			        int s = (y * this.scrollMax/this.scrollTotal * this.scrollCurrent/this.scrollMax);
			        return new Rectangle(this.Width - 12, 12 -s, 8, h);
                default:
                    return new Rectangle();
            }
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
		
			//Sprawdza czy mysz nie jest na strza³kach
			scrollButtonHovered = ButtonHovered.None;

			// Hit-tests the 8x8 arrow boxes and then the thumb. A thumb hit set later wins over an
			// arrow hit set earlier.
			if (scrollMax !=0)
                switch (orientation)
                {
                    case PanelOrientation.Horizontal:
                        if (e.X > 3 && e.X < 12)
                            if (e.Y > this.Height - 12 && e.Y < this.Height - 12 + 8)
                                scrollButtonHovered = ButtonHovered.Left;
                        if (e.X > this.Width - 12 && e.X < this.Width - 12 + 8)
                            if (e.Y > this.Height - 12 && e.Y < this.Height - 12 + 8)
                                scrollButtonHovered = ButtonHovered.Right;
                        if (this.ObliczPolozenieScrolla().Contains(e.Location))
                            scrollButtonHovered = ButtonHovered.ScrollHorizontal;
                        break;
                    case PanelOrientation.Vertical:
                        if (e.X > this.Width - 12 && e.X < this.Width - 12 + 8)
                            if (e.Y > 3 && e.Y < 12)
                                scrollButtonHovered = ButtonHovered.Top;
                        if (e.X > this.Width - 12 && e.X < this.Width - 12 + 8)
                            if (e.Y > this.Height - 12 && e.Y < this.Height - 12 + 8)
                                scrollButtonHovered = ButtonHovered.Bottom;
                        if (this.ObliczPolozenieScrolla().Contains(e.Location))
                            scrollButtonHovered = ButtonHovered.ScrollVertical;
                        break;
                }

			// A press anywhere in the panel sets scrollXY, so dragging the mouse with a button
			// held scrolls the content in proportion to the movement.
			if (scrollXY != -1)
			{
				// value is the thumb's share of the track, so mouse pixels are divided by it to
				// get content pixels. Example: scrollMax/scrollTotal 0.5 makes value 0.5, and a
				// 10-pixel move scrolls 20 pixels. The value != 0 check avoids dividing by zero.
				double value = 1 - 1D*this.scrollMax/this.scrollTotal;
				if (value != 0)
                    switch (orientation)
                    {
                        case PanelOrientation.Horizontal:
                            if (e.X > scrollXY)
                                this.ScrollPrev(Convert.ToInt32(Math.Round((e.X - scrollXY) / value)));
                            if (e.X < scrollXY)
                                this.ScrollNext(Convert.ToInt32(Math.Round((scrollXY - e.X) / value)));
                            scrollXY = e.X;
                            break;
                        case PanelOrientation.Vertical:
                            if (e.Y > scrollXY)
                                this.ScrollPrev(Convert.ToInt32(Math.Ceiling((e.Y - scrollXY) / value)));
                            if (e.Y < scrollXY)
                                this.ScrollNext(Convert.ToInt32(Math.Ceiling((scrollXY - e.Y) / value)));
                            scrollXY = e.Y;
                            break;
                    }
			}
			
			// Repaints on every move so the hover highlight follows the cursor.
			this.Invalidate();
		}

		/// <summary>
		/// Funkcja reaguje na opuszczenie kontrolki przez mysz
		/// </summary>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clears the hover so the timer stops scrolling once the cursor leaves, even if the
			// button is still held.
			scrollButtonHovered = ButtonHovered.None;
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Starts the repeat timer for any press; it only scrolls if an arrow is hovered.
			scrollTimer.Enabled = true;
            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    scrollXY = e.X;
                    break;
                case PanelOrientation.Vertical:
                    scrollXY = e.Y;
                    break;
            }
		}
		
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			scrollTimer.Enabled = false;
			// Ends thumb dragging; OnMouseMove ignores movement while scrollXY is -1.
			scrollXY = -1;
		}

		/// <summary>
		/// Draws in this order: scrollbar (only when scrollMax is not 0), border lines with the
		/// four corner pixels set apart, then the dotted drop marker while dragXY is not -1.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			//Deklaracja zmiennych lokalnych
			Pen p = new Pen(Color.FromArgb(101, 147, 206));
			Brush b = new SolidBrush(Color.FromArgb(101, 147, 206));
			
			if (scrollMax!=0)
			{
				
                switch (orientation)
                {
                    case PanelOrientation.Horizontal:

                        //Rysuje strza³kê w lewo
                        e.Graphics.DrawRectangle(p, new Rectangle(3, this.Height - 12, 8, 8));
                        // A hovered arrow gets a white fill inside its outline before the arrow
                        // lines are drawn on top.
                        if (scrollButtonHovered == ButtonHovered.Left)
                            e.Graphics.FillRectangle(Brushes.White, new Rectangle(4, this.Height - 11, 7, 7));
                        e.Graphics.DrawLine(p, new Point(8, this.Height - 5), new Point(8, this.Height - 11));
                        e.Graphics.DrawLine(p, new Point(7, this.Height - 6), new Point(7, this.Height - 10));
                        e.Graphics.DrawLine(p, new Point(6, this.Height - 7), new Point(6, this.Height - 9));
                        e.Graphics.DrawLine(p, new Point(5, this.Height - 8), new Point(6, this.Height - 8));

                        //Rysuje strza³kê w prawo
                        e.Graphics.DrawRectangle(p, new Rectangle(this.Width - 12, this.Height - 12, 8, 8));
                        if (scrollButtonHovered == ButtonHovered.Right)
                            e.Graphics.FillRectangle(Brushes.White, new Rectangle(this.Width - 11, this.Height - 11, 7, 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 9, this.Height - 11), new Point(this.Width - 9, this.Height - 5));
                        e.Graphics.DrawLine(p, new Point(this.Width - 8, this.Height - 10), new Point(this.Width - 8, this.Height - 6));
                        e.Graphics.DrawLine(p, new Point(this.Width - 7, this.Height - 9), new Point(this.Width - 7, this.Height - 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 6, this.Height - 8), new Point(this.Width - 7, this.Height - 8));

                        //Rysuje pasek przewijania
                        e.Graphics.DrawRectangle(p, new Rectangle(12, this.Height - 12, this.Width - 12 - 12 - 1, 8));
                        // Uses the same rectangle that OnMouseMove hit-tests, so the highlight and
                        // the hit area match.
                        Rectangle hbp = ObliczPolozenieScrolla();
                        e.Graphics.DrawRectangle(p, hbp);

                        // The fill is inset by one pixel so the outline stays visible.
                        if (scrollButtonHovered == ButtonHovered.ScrollHorizontal)
                            e.Graphics.FillRectangle(Brushes.White, hbp.Left + 1, hbp.Top + 1, hbp.Width - 1, hbp.Height - 1);
                        else
                            e.Graphics.FillRectangle(b, hbp.Left + 1, hbp.Top + 1, hbp.Width - 1, hbp.Height - 1);

                        break;
                    case PanelOrientation.Vertical:

                        //Rysuje strza³kê w górê
                        e.Graphics.DrawRectangle(p, new Rectangle(this.Width - 12, 3, 8, 8));
                        if (scrollButtonHovered == ButtonHovered.Top)
                            e.Graphics.FillRectangle(Brushes.White, new Rectangle(this.Width - 11, 4, 7, 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 11, 8), new Point(this.Width - 5, 8));
                        e.Graphics.DrawLine(p, new Point(this.Width - 10, 7), new Point(this.Width - 6, 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 9, 6), new Point(this.Width - 7, 6));
                        e.Graphics.DrawLine(p, new Point(this.Width - 8, 5), new Point(this.Width - 8, 6));

                        //Rysuje strza³kê w dó³
                        e.Graphics.DrawRectangle(p, new Rectangle(this.Width - 12, this.Height - 12, 8, 8));
                        if (scrollButtonHovered == ButtonHovered.Bottom)
                            e.Graphics.FillRectangle(Brushes.White, new Rectangle(this.Width - 11, this.Height - 11, 7, 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 11, this.Height - 9), new Point(this.Width - 5, this.Height - 9));
                        e.Graphics.DrawLine(p, new Point(this.Width - 10, this.Height - 8), new Point(this.Width - 6, this.Height - 8));
                        e.Graphics.DrawLine(p, new Point(this.Width - 9, this.Height - 7), new Point(this.Width - 7, this.Height - 7));
                        e.Graphics.DrawLine(p, new Point(this.Width - 8, this.Height - 6), new Point(this.Width - 8, this.Height - 7));

                        //Rysuje pasek przewijania
                        e.Graphics.DrawRectangle(p, new Rectangle(this.Width - 12, 12, 8, this.Height - 12 - 12 - 1));
                        Rectangle vbp = ObliczPolozenieScrolla();
                        if (scrollButtonHovered == ButtonHovered.ScrollVertical)
                            e.Graphics.FillRectangle(Brushes.White, vbp.Left + 1, vbp.Top + 1, vbp.Width - 1, vbp.Height - 1);
                        else
                            e.Graphics.FillRectangle(b, vbp.Left + 1, vbp.Top + 1, vbp.Width - 1, vbp.Height - 1);

                        break;
                }
			}

			// The four edge lines stop 2 pixels short of each corner; the short lines below fill
			// the corner pixels to give a rounded look.
			e.Graphics.DrawLine(p, new Point(2, 0), new Point(this.Width - 3, 0));
			e.Graphics.DrawLine(p, new Point(2, this.Height - 1), new Point(this.Width - 3, this.Height - 1));
			e.Graphics.DrawLine(p, new Point(0, 2), new Point(0, this.Height - 3));
			e.Graphics.DrawLine(p, new Point(this.Width - 1, 2), new Point(this.Width - 1, this.Height - 3));

			//Rogi
			e.Graphics.DrawLine(p, new PointF(1, 1), new PointF(1.49f, 1.49f));
			e.Graphics.DrawLine(p, new PointF(this.Width - 2, 1), new PointF(this.Width - 2 + 0.49f, 1.49f));
			e.Graphics.DrawLine(p, new PointF(1, this.Height - 2), new PointF(1.49f, this.Height - 2 + 0.49f));
			e.Graphics.DrawLine(p, new PointF(this.Width - 2, this.Height - 2), new PointF(this.Width - 2 + 0.49f, this.Height - 2 + 0.49f));

			if (dragXY != -1)
			{
				//Kreska pokazuj¹ca grani w miejscu w którym nastepuje upuszczenie elementu
				int	x = Convert.ToInt32(Math.Round((double)marginBetweenControls / 2)) + 1;
				// Adds the full size plus margin of each child whose midpoint lies before the
				// pointer, matching the count in CalculateNewControlIndex (including its +20
				// vertical offset), so the marker sits at the slot a drop would use.
				if (this.Controls.Count != 0)
                {
                    switch (orientation)
                    {
                        case PanelOrientation.Horizontal:
                            foreach (Control c in this.Controls)
                                if (c.Left + c.Width / 2 < dragXY)
                                    x = x + c.Width + marginBetweenControls;
                            break;
                        case PanelOrientation.Vertical:
                            foreach (Control c in this.Controls)
                                if (c.Top + c.Height / 2 + 20 < dragXY)
                                    x = x + c.Height + marginBetweenControls;
                            break;
                    }
                }
				// Sizes are summed from the unscrolled layout, so the current scroll offset is
				// added to put the marker in client coordinates.
				x = x + this.scrollCurrent;
				p.DashStyle =  System.Drawing.Drawing2D.DashStyle.Dot;
				p.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                switch (orientation)
                {
                    case PanelOrientation.Horizontal:
                        // Three adjacent dotted lines make the marker 3 pixels thick.
                        e.Graphics.DrawLine(p, new Point(x, 1), new Point(x, this.Height - 2));
                        e.Graphics.DrawLine(p, new Point(x - 1, 1), new Point(x - 1, this.Height - 2));
                        e.Graphics.DrawLine(p, new Point(x + 1, 1), new Point(x + 1, this.Height - 2));
                        break;
                    case PanelOrientation.Vertical:
                        e.Graphics.DrawLine(p, new Point(1, x), new Point(this.Width - 2, x));
                        e.Graphics.DrawLine(p, new Point(1, x - 1), new Point(this.Width - 2, x - 1));
                        e.Graphics.DrawLine(p, new Point(1, x + 1), new Point(this.Width - 2, x + 1));
                        break;
                }
			}
			p.Dispose();
			e.ClipRectangle.Inflate(new Size(-1,-1));
		}

		protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
		{
			// DragEventArgs gives screen coordinates; the tooltip uses them as they are, while
			// dragXY needs client coordinates.
			Point point = this.PointToClient(new Point(drgevent.X, drgevent.Y));
			dragToolTip = new DragToolTip();
			dragToolTip.SetLocation(drgevent.X, drgevent.Y);

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    dragXY = point.X;
                    break;
                case PanelOrientation.Vertical:
                    dragXY = point.Y;
                    break;
            }
			// Move is a first guess; OnDragOver replaces it with Copy, Move or None once it has
			// checked the data.
			drgevent.Effect = DragDropEffects.Move;
			this.Invalidate();
		}

		protected override void OnDragLeave(System.EventArgs e)
		{
			if (dragToolTip != null)
			{
				dragToolTip.Close();
				dragToolTip.Dispose();
				dragToolTip = null;
			}
			// Resetting dragXY and repainting removes the drop marker.
			dragXY = -1;
			this.Invalidate();
		}

		protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
		{
			Point point = this.PointToClient(new Point(drgevent.X, drgevent.Y));

			if (dragToolTip != null)
				dragToolTip.SetLocation(drgevent.X, drgevent.Y);

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    dragXY = point.X;
                    break;
                case PanelOrientation.Vertical:
                    dragXY = point.Y;
                    break;
            }
			this.Invalidate();

			// Each drag event re-evaluates the allowed effect for the current slot, because
			// OnAllowDrop receives CalculateNewControlIndex, which changes as the pointer moves.
			foreach (string format in drgevent.Data.GetFormats())
			{
				if (format == "Aga.Controls.Tree.TreeNodeAdv[]")
				{
					Aga.Controls.Tree.TreeNodeAdv[] nodes = (Aga.Controls.Tree.TreeNodeAdv[])drgevent.Data.GetData("Aga.Controls.Tree.TreeNodeAdv[]");

					// Only a drag of exactly one tree node whose Tag is a WymiarNode is handled;
					// other node drags leave Effect unchanged here.
					if (nodes.Length == 1 && nodes[0].Tag is WymiarNode)
					{
						string error = null;
						bool result = true;

						// With no OnAllowDrop subscriber, result stays true and error stays null,
						// so the drop is allowed and the tooltip is hidden.
						if (this.OnAllowDrop != null)
							result = result && this.OnAllowDrop(this, nodes[0], CalculateNewControlIndex(), out error);

						// A tree node makes a new element, so the effect is Copy; an existing
						// element is moved, so its effect is Move.
						if (result == true)
							drgevent.Effect = DragDropEffects.Copy;
						else
                        {
                            drgevent.Effect = DragDropEffects.None;
                        }
                        
                        if (dragToolTip != null)
						{
							if (error == null)
								dragToolTip.Hide();
							else
							{
								dragToolTip.SetText(error);
								dragToolTip.Show();
							}
						}
						
					}
				}
				// Element drags are checked the same way, with the dragged element itself passed
				// as the item.
				if (format == "MireMex.Kontrolki.szPivotPanelElement")
				{
					szPivotPanelElement element = (szPivotPanelElement)drgevent.Data.GetData("MireMex.Kontrolki.szPivotPanelElement");
					if (element != null)
					{
						string error = null;
						bool result = true;

						if (this.OnAllowDrop != null)
							result = result && this.OnAllowDrop(this, element, CalculateNewControlIndex(), out error);

						if (result == true)
							drgevent.Effect = DragDropEffects.Move;
						else
							drgevent.Effect = DragDropEffects.None;

						if (dragToolTip != null)
						{
							if (error == null)
								dragToolTip.Hide();
							else
							{
								dragToolTip.SetText(error);
								dragToolTip.Show();
							}
						}

					}
				}
			}
			
		}

		protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
		{
			// Any exception during the drop is logged and shown to the user through the language
			// manager's BladOpuszczania message instead of being passed on to the drag-and-drop
			// caller.
			try
			{
			foreach (string format in drgevent.Data.GetFormats())
			{
				if (format == "MireMex.Kontrolki.szPivotPanelElement")
				{
					szPivotPanelElement element = (szPivotPanelElement)drgevent.Data.GetData("MireMex.Kontrolki.szPivotPanelElement");
					// An element that is already a child of this panel is reordered; any other
					// element comes from another panel and is moved here.
					if (this.Controls.Contains(element))
					{
						int newControlIndex = CalculateNewControlIndex();

						// Slots equal to the element's own index or the one after it leave it
						// where it is, so nothing changes. Example: with A,B,C,D, dragging B
						// (index 1) to slot 1 or 2 does nothing.
						if (newControlIndex != this.Controls.IndexOf(element) && newControlIndex != this.Controls.IndexOf(element) + 1)
						{
							// Moving later subtracts one because the element's own slot
							// disappears. Example: dragging A (index 0) to slot 3 calls
							// SetChildIndex(A, 2) and gives B,C,A,D.
							if (newControlIndex < this.Controls.IndexOf(element))
								this.Controls.SetChildIndex(element, newControlIndex);
							else
								this.Controls.SetChildIndex(element, newControlIndex - 1);
							// RozmiescKontrolki places children with no offset, so scrollCurrent
							// is zeroed first to keep it consistent with the new positions.
							this.scrollCurrent = 0;
							this.RozmiescKontrolki();

                            if (this.OnItemsReorganized != null)
                                this.OnItemsReorganized();
						}
					}
					else
					{
                        // Computed before any removal, and adjusted below if a removal shifts the
                        // slots.
                        int index = CalculateNewControlIndex();
                        //jeœli kontrolka jest miar¹ lub modelem
                        //upewnic siê czy druga zosta³a dodana
                        if (element.IsMiara || element.IsModel)
                        {
                            // When a Miara element arrives, the Model element already here goes
                            // back to the source panel at the Miara's index, and the reverse for a
                            // Model element, so the two swap panels instead of ending up in the
                            // same one.
                            if (element.IsMiara)
                            {
                                szPivotPanelElement model = ModelElement;
                                if (model != null)
                                {
                                    // Removing a child that sits before the target slot shifts the
                                    // slot down by one. Example: target 3 with the Model at index
                                    // 1 gives 2.
                                    if (this.Controls.IndexOf(model) < index)
                                        index--;
                                    // The swap calls pass false so that only the final
                                    // DodajKontrolke below clears ListaMapowan and raises
                                    // OnItemsReorganized, once.
                                    this.UsunKontrolke(this.model, model, false);
                                    element.Panel.DodajKontrolke(this.model, element.Panel.Controls.IndexOf(element), model, false);
                                }
                            }
                            else
                            {
                                szPivotPanelElement miara = MiaraElement;
                                if (miara != null)
                                {
                                    if (this.Controls.IndexOf(miara) < index)
                                        index--;
                                    this.UsunKontrolke(this.model, miara, false);
                                    element.Panel.DodajKontrolke(this.model, element.Panel.Controls.IndexOf(element), miara, false);
                                }
                            }
                        }

                        // The source panel is not notified; this panel's final insert carries the
                        // single notification.
                        element.Panel.UsunKontrolke(this.model, element, false);
                        this.DodajKontrolke(this.model, index, element);
					}
				}
				else if (format == "Aga.Controls.Tree.TreeNodeAdv[]")
				{
					Aga.Controls.Tree.TreeNodeAdv[] nodes = (Aga.Controls.Tree.TreeNodeAdv[])drgevent.Data.GetData("Aga.Controls.Tree.TreeNodeAdv[]");
					if (nodes.Length == 1 && nodes[0].Tag is WymiarNode)
					{
						WymiarNode node = (WymiarNode)nodes[0].Tag;
                        
						// Tree-node drops always create a new ppetWymiar element named after the
						// node.
						szPivotPanelElement element = new szPivotPanelElement(szPivotPanelElement.PivotPanelElementType.ppetWymiar, node.Nazwa, node);
						this.DodajKontrolke(this.model, this.CalculateNewControlIndex(), element);
					}
				}
			}
			// Clears the tooltip and the drop marker as leaving the panel does.
			OnDragLeave(EventArgs.Empty);
			}catch(Exception ex)
			{
                // The same localized message is both logged and shown to the user.
                Log.Add(this.GetType(), Lib.LogObjects.Kategoria.błąd, MenadzerJezykow.Instance.GetMsg(this, "BladOpuszczania"), ex);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladOpuszczania"), ex);
			}
		}

		/// <summary>
		/// Returns the insertion slot from 0 to Controls.Count by counting children whose midpoint
		/// lies before dragXY. It depends on Controls order matching on-screen order, which
		/// RozmiescKontrolki keeps. Example: vertical children at Top 6, 41 and 76 with height 30
		/// give thresholds 41, 76 and 111 (midpoint plus 20), so dragXY 80 returns 2.
		/// </summary>
		public int CalculateNewControlIndex()
		{
			int sum = 0;
			if (this.Controls.Count != 0)
                switch (orientation)
                {
                    case PanelOrientation.Horizontal:
                        foreach (Control c in this.Controls)
                            if (c.Left + c.Width / 2 < dragXY)
                                sum++;
                        break;
                    case PanelOrientation.Vertical:
                        foreach (Control c in this.Controls)
                            if (c.Top + c.Height / 2 + 20 < dragXY)
                                sum++;
                        break;
                }
			return sum;
		}

	

		/// <summary>
		/// Obs³uga zdarzenia zmiany wielkoœci kontrolki
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			// A size change alters the visible length, so scroll limits are recalculated and the
			// scrollbar redrawn.
			base.OnResize(e);
			UstalWartosciScroll();
			this.Invalidate();
		}

		/// <summary>
		/// Attached to each element in DodajKontrolke and detached in UsunKontrolke, so an element
		/// change raises this panel's OnItemsReorganized.
		/// </summary>
		private void me_OnCheckBoxSelectedIndexChanged()
		{
			if (this.OnItemsReorganized!=null) OnItemsReorganized();
		}

		/// <summary>
		/// Builds the tree depth-first: child index is the tree level, each value from that child
		/// becomes a node, and recursion fills the next level under it. GetValues receives the
		/// parent node, so one level's values may depend on the path above. With no children, or
		/// past the last index, the parent is returned unchanged.
		/// </summary>
		private Tree GetPivotPanelValues(Tree parentNode, int index)
		{
			if (parentNode == null)
				parentNode = new Tree(null, null);
			if (Controls.Count == 0)
				return parentNode;
			else
				if (index > Controls.Count - 1)
				return parentNode;
			else
			{
				// Recursion depth equals Controls.Count. Node count multiplies across levels: 3
				// values, each with 4 values below, give 12 leaves.
				szPivotPanelElement item = (szPivotPanelElement)Controls[index];
				List<object> values = item.GetValues(parentNode);

				foreach (object value in values)
				{
					Tree treeNode;
					if (value is ModelBiznesowyObiekt)
					{
						ModelBiznesowyObiekt wymiar = ((ModelBiznesowyObiekt)value);
						string spaces = "";

						// One tab is added for each ancestor in the ObiektNadrzedny chain, so an
						// object with two ancestors is shown as two tabs followed by its Wartosc.
						while (wymiar.ObiektNadrzedny != null)
						{
							spaces = spaces + "\t";
							wymiar = wymiar.ObiektNadrzedny;
						}
						// ModelBiznesowyObiekt and WartoscAtrybutuWymiaru nodes keep the source
						// object; other values keep only their ToString text.
						treeNode = new Tree(spaces + ((ModelBiznesowyObiekt)value).Wartosc, item, ((ModelBiznesowyObiekt)value));
					}
					else
						if (value is WartoscAtrybutuWymiaru)
						treeNode = new Tree(((WartoscAtrybutuWymiaru)value).Wartosc, item, ((WartoscAtrybutuWymiaru)value));
					else
		
						treeNode = new Tree(value.ToString(), item);

					parentNode.AddChild(treeNode);
					GetPivotPanelValues(treeNode, index + 1);
				}
				return parentNode;
			}
		}


		public Tree GetPivotPanelValues()
		{
			// Entry point; it starts from a new root Tree(null, null) at the first child.
			return GetPivotPanelValues(null, 0);
		}

		/// <summary>
		/// Ustawia wartoœci scroll
		/// </summary>
		public void UstalWartosciScroll()
		{
			int c = 0;
			// The starting 4 accounts for space outside the children; each child adds its size
			// plus one margin.
			scrollTotal = 4;

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    c = this.Width;
			        foreach(Control cl in Controls)
				        scrollTotal += cl.Width + this.marginBetweenControls;
                    break;
                case PanelOrientation.Vertical:
                    c = this.Height;
                    foreach (Control cl in Controls)
                        scrollTotal += cl.Height + this.marginBetweenControls;
                    break;
            }
            

			// Example: Height 100 with three 30-pixel children and margin 5 gives a scrollTotal of
			// 4 + 105 = 109, so scrollMax is 9. If the content fits, scrollMax is 0 and no
			// scrollbar is shown.
			if (c > this.scrollTotal)
				scrollMax = 0;
			else
				scrollMax = scrollTotal - c;

			// When the offset no longer fits (for example after growing the panel), the layout is
			// reset and then scrolled to the new end: ScrollPrev(scrollMax) sets scrollCurrent to
			// -scrollMax. With scrollMax 0 that call moves nothing.
			if (Math.Abs(scrollCurrent) > scrollMax)
			{
				scrollCurrent = 0;
				RozmiescKontrolki();
				ScrollPrev(scrollMax);
			}
		}

		/// <summary>
		/// Ustawia po³o¿enia kontrolek w szPivotPanel
		/// </summary>
		public void RozmiescKontrolki()
		{
			// Places children from offset margin+1 with no scroll offset, so each caller in this
			// file zeroes scrollCurrent before calling it.
			int x = marginBetweenControls + 1;

            switch (orientation)
            {
                case PanelOrientation.Horizontal:
                    foreach (Control cl in Controls)
                    {
                        cl.Top = 3;
                        cl.Left = x;
                        // Horizontal layout forces each element to 70 pixels wide and caps its
                        // height to leave 6 pixels of border and the 12-pixel scrollbar strip.
                        cl.Width = 70;
                        cl.Height = Math.Min(cl.Height, this.Height - 6 - 12);
                        x += cl.Width + this.marginBetweenControls;
                    }
                    break;
                case PanelOrientation.Vertical:
                    foreach (Control cl in Controls)
                    {
                        cl.Top = x;
                        cl.Left = 3;
                        // Vertical layout keeps element heights and caps widths in the same way,
                        // leaving room for the scrollbar strip on the right.
                        cl.Width = Math.Min(cl.Width, this.Width - 6 - 12);
                        x += cl.Height + this.marginBetweenControls;
                    }
                    break;
            }
		}

		/// <summary>
		/// Wstawia kontrolkê w odopwiednie miejsce szPivotPanel
		/// </summary>
		/// <param name="index">Miejsce wstawienia</param>
		/// <param name="element">Wstawiana kontrolka</param>
		/// <param name="powiadomOReorganizacji">W³asnoœc steruj¹ca tym czy
		/// metoda ma powiadomiæ o zmianie w obiekcie szPivotPanel</param>
		public void DodajKontrolke(MireMex.Model.Model model, int index, szPivotPanelElement element, bool powiadomOReorganizacji)
		{
			this.Controls.Add(element);
			// Adding appends the element at the end, so SetChildIndex then moves it to the
			// requested slot; this order sets both layout order and tree level.
			this.Controls.SetChildIndex(element, index);

		

			element.RefreshFilter();
			// Adding the same element again without removing it first would attach this handler a
			// second time.
			element.OnCheckBoxSelectedIndexChanged+=new szPivotPanelElement.OnCheckBoxSelectedIndexChangedDelegate(me_OnCheckBoxSelectedIndexChanged);
			// The flag on the WymiarNode is set true here and false in UsunKontrolke, so it shows
			// whether the node is placed in a pivot panel.
			if(element.IsWymiarNode) element.AsWymiarNode.NalezyDoTabeliPrzestawnej = true;
			// Zeroed before the relayout for the same reason as in the drop handler;
			// UstalWartosciScroll must run after RozmiescKontrolki so it measures the new sizes.
			scrollCurrent = 0;
			RozmiescKontrolki();
			UstalWartosciScroll();

			// The mapping list of the passed model, not the Model property, is cleared, and only
			// when notifying, before subscribers are told.
			if (powiadomOReorganizacji)
				model.ListaMapowan.Clear();

			if (this.OnItemsReorganized != null && powiadomOReorganizacji)
				OnItemsReorganized();
		}

		/// <summary>
		/// Wstawia kontrolkê w odopwiednie miejsce szPivotPanel
		/// </summary>
		/// <param name="index">Miejsce wstawienia</param>
		/// <param name="element">Wstawiana kontrolka</param>
		public void DodajKontrolke(MireMex.Model.Model model, int index, szPivotPanelElement element)
		{
			// The notifying overload: it clears the model's mapping list and raises
			// OnItemsReorganized.
			DodajKontrolke(model, index, element, true);
		}

		/// <summary>
		/// Metoda usuwaj¹ca kontrolke z szPivotPanel
		/// </summary>
		/// <param name="element">Usuwana kontrolka</param>
		/// <param name="powiadomOReorganizacji">W³asnoœc steruj¹ca tym czy
		/// metoda ma powiadomiæ o zmianie w obiekcie szPivotPanel</param>
		public void UsunKontrolke(MireMex.Model.Model model, szPivotPanelElement element, bool powiadomOReorganizacji)
		{
			// Removing an element that is not a child does nothing: no unsubscription, no flag
			// change and no notification.
			if (!this.Controls.Contains(element))
				return;
			// A new delegate built for the same instance and method compares equal to the one
			// added in DodajKontrolke, so this detaches that handler.
			element.OnCheckBoxSelectedIndexChanged-=new szPivotPanelElement.OnCheckBoxSelectedIndexChangedDelegate(me_OnCheckBoxSelectedIndexChanged);
			if(element.IsWymiarNode) element.AsWymiarNode.NalezyDoTabeliPrzestawnej = false;
			this.Controls.Remove(element);
			// Layout and scroll limits are rebuilt after removal, as in DodajKontrolke.
			scrollCurrent = 0;
			RozmiescKontrolki();
			UstalWartosciScroll();

			if (powiadomOReorganizacji)
				model.ListaMapowan.Clear();

			if (this.OnItemsReorganized != null && powiadomOReorganizacji)
				OnItemsReorganized();
		}

		/// <summary>
		/// Metoda usuwaj¹ca kontrolke z szPivotPanel
		/// </summary>
		/// <param name="element">Usuwana kontrolka</param>
		public void UsunKontrolke(MireMex.Model.Model model, szPivotPanelElement element)
		{
			// Notifying overload, the counterpart of the three-argument DodajKontrolke.
			UsunKontrolke(model, element, true);
		}


		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // szPivotPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "szPivotPanel";
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Returns the first child whose IsMiara is true, or null; OnDragDrop uses it to find the
		/// element to swap out.
		/// </summary>
		public szPivotPanelElement MiaraElement
		{
			get{
				foreach(Control c in this.Controls)
					if(((szPivotPanelElement)c).IsMiara) 
					return (szPivotPanelElement)c;
				return null;
			}
		}
		
		/// <summary>
		/// Returns the first child whose IsModel is true, or null; used like MiaraElement for the
		/// reverse swap.
		/// </summary>
		public szPivotPanelElement ModelElement
		{
			get{
				foreach(Control c in this.Controls)
					if(((szPivotPanelElement)c).IsModel) 
					return (szPivotPanelElement)c;
				return null;
			}
		}
		#endregion
		
	}
}
