/*
 * Lets tests act on a Form1 by calling its protected OnKeyDown, OnMouseDown and OnPaint directly,
 * and reads private game state through reflection. Clicks on cells are placed using
 * CheckersBoardHelper, so they follow the board layout for the form's current client size.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Checkers2D.gameLib;
using Checkers2D.gameLib.Checkers;
using Checkers2D.gameLib.Helpers;

namespace Checkers2D.Tests
{
    /// <summary>
    /// A real, unshown Form1 driven through the event raisers that Windows Forms itself calls.
    /// </summary>
    internal class TestForm : Form1
    {
        /// <summary>
        /// Walks up the base types until one declares a private instance field with this name,
        /// since GetField does not return private fields of base classes; if no type has it, the
        /// walk ends in an exception.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public Game Game { get { return Field<Game>(this, "game"); } }
        public CheckersGame Checkers { get { return Field<CheckersGame>(Game, "checkersGame"); } }

        public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        /// <summary>
        /// Left button, one click and no wheel movement, at client coordinates.
        /// </summary>
        public void ClickAt(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        public void ClickCell(int col, int row) { ClickAt(CellCentre(col, row)); }

        /// <summary>
        /// Paints into an off-screen bitmap the size of the client area, so pixels can be read
        /// without showing the window.
        /// </summary>
        public Bitmap Draw()
        {
            Bitmap bmp = new Bitmap(ClientSize.Width, ClientSize.Height);
            OnPaint(new PaintEventArgs(Graphics.FromImage(bmp), ClientRectangle));
            return bmp;
        }

        /// <summary>
        /// Scans every client pixel and joins those that map to the cell into one bounding box,
        /// then returns its centre. For example, a cell covering x 288 to 312 gives x 300; a cell
        /// with no pixels gives (0,0).
        /// </summary>
        public Point CellCentre(int col, int row)
        {
            Rectangle cell = Rectangle.Empty;
            for (int y = 0; y < ClientSize.Height; y++)
                for (int x = 0; x < ClientSize.Width; x++)
                    if (CheckersBoardHelper.getCellsPosition(x, y) == new Point(col, row))
                        cell = cell.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(cell, new Rectangle(x, y, 1, 1));
            return new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
        }

        /// <summary>Empties the board, then puts the given pieces on it.</summary>
        public static void Arrange(CheckersBoard cb, params Checker[] pieces)
        {
            for (int row = 0; row < CheckersBoard.DIMENSION; row++)
                for (int col = 0; col < CheckersBoard.DIMENSION; col++)
                    cb.checkers[row][col] = null;
            // Each piece goes to checkers[y][x]; if two pieces share a cell, the later one
            // replaces the earlier.
            foreach (Checker c in pieces)
                cb.checkers[c.y][c.x] = c;
        }
    }
}
