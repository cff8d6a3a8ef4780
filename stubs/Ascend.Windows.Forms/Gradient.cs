// Stand-in for Ascend.Windows.Forms (GradientCaption, GradientPanel, GradientNavigationButton,
// Ascend.CornerRadius, RenderMode), a gradient control library that no package registry serves:
// plain Windows Forms controls that paint a two-colour gradient, with the members the program sets.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ascend
{
    public struct CornerRadius
    {
        public int All;
        public CornerRadius(int all) { All = all; }
    }
}

namespace Ascend.Windows.Forms
{
    public enum RenderMode { Gradient, Advanced }

    static class GradientPainter
    {
        public static void Fill(Graphics g, Rectangle r, Color high, Color low, int radius)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(r, high, low, LinearGradientMode.Vertical))
            {
                if (radius <= 0) { g.FillRectangle(brush, r); return; }
                int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddArc(r.X, r.Y, d, d, 180, 90);
                    path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
                    path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
                    path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
                    path.CloseFigure();
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(brush, path);
                }
            }
        }

        public static void Text(Graphics g, Control c, Rectangle r, ContentAlignment align)
        {
            TextFormatFlags f = TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
            string a = align.ToString();
            f |= a.StartsWith("Top") ? TextFormatFlags.Top : a.StartsWith("Bottom") ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            f |= a.EndsWith("Left") ? TextFormatFlags.Left : a.EndsWith("Right") ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter;
            TextRenderer.DrawText(g, c.Text, c.Font, r, c.Enabled ? c.ForeColor : SystemColors.GrayText, f);
        }
    }

    // A caption bar: gradient background with its text.
    public class GradientCaption : Control
    {
        public Color GradientHighColor { get; set; } = Color.White;
        public Color GradientLowColor { get; set; } = Color.FromArgb(72, 159, 255);
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;

        public GradientCaption()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(150, 24);
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            GradientPainter.Fill(e.Graphics, ClientRectangle, GradientHighColor, GradientLowColor, 0);
            Rectangle r = ClientRectangle;
            r.Inflate(-4, 0);
            GradientPainter.Text(e.Graphics, this, r, TextAlign);
        }
    }

    // A panel with a gradient background.
    public class GradientPanel : Panel
    {
        public Color GradientHighColor { get; set; } = Color.White;
        public Color GradientLowColor { get; set; } = Color.FromArgb(200, 225, 255);

        public GradientPanel() { SetStyle(ControlStyles.ResizeRedraw, true); }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            GradientPainter.Fill(e.Graphics, ClientRectangle, GradientHighColor, GradientLowColor, 0);
        }
    }

    // A rounded gradient button; it shows the active colours while pressed or hovered, and keeps
    // them after a click when StayActiveAfterClick is set.
    public class GradientNavigationButton : Control
    {
        bool hot, active;

        public Color GradientHighColor { get; set; } = Color.White;
        public Color GradientLowColor { get; set; } = Color.FromArgb(72, 159, 255);
        public Color ActiveGradientHighColor { get; set; } = Color.White;
        public Color ActiveGradientLowColor { get; set; } = Color.FromArgb(255, 200, 80);
        public CornerRadius CornerRadius { get; set; }
        // Advanced mode lightens the low colour by this factor.
        public float LowColorLuminance { get; set; } = 1F;
        public RenderMode RenderMode { get; set; }
        public bool StayActiveAfterClick { get; set; }
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;

        public GradientNavigationButton()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        protected override void OnMouseEnter(EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }
        protected override void OnClick(EventArgs e) { active = StayActiveAfterClick; Invalidate(); base.OnClick(e); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool on = Enabled && (hot || active);
            Color high = on ? ActiveGradientHighColor : GradientHighColor;
            Color low = on ? ActiveGradientLowColor : GradientLowColor;
            if (RenderMode == RenderMode.Advanced && LowColorLuminance > 1F)
                low = ControlPaint.Light(low, Math.Min(1F, (LowColorLuminance - 1F) / 4F));
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            GradientPainter.Fill(e.Graphics, r, high, low, CornerRadius.All);
            GradientPainter.Text(e.Graphics, this, r, TextAlign);
        }
    }
}
