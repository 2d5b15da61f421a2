/*
 * Builds a closed rounded-rectangle outline. A square with side 2*radius is moved clockwise
 * through the rectangle's corners, starting at top-left. A 90-degree arc is added at each corner.
 * GraphicsPath joins consecutive arcs with straight edges.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace LanneZa.Mgmt
{
    public class DrawUtil
    {
        public static GraphicsPath getDrawRoundRectPath(Rectangle rect, int radius )
        {
            int int_radiusX2 = 2 * radius;
            // Example: rect (10,20,100,50) with radius 5 gives a 10x10 square at (10,20), then
            // X=110-10=100, Y=70-10=60, then X=10.
            Rectangle draw_rect = new Rectangle(rect.Location, new Size(int_radiusX2, int_radiusX2));
            GraphicsPath path = new GraphicsPath();
            // left top
            path.AddArc(draw_rect, 180, 90);                      
            // right top
            draw_rect.X = rect.Right - int_radiusX2;              
            path.AddArc(draw_rect, 270, 90);   
            // right bottom
            draw_rect.Y = rect.Bottom - int_radiusX2;             
            path.AddArc(draw_rect, 0, 90);                        
            // left bottom
            draw_rect.X = rect.Left;                              
            path.AddArc(draw_rect, 90, 90);

            // Adds the final left edge back to the starting arc.
            path.CloseFigure();
            return path;
        }
    }
}
