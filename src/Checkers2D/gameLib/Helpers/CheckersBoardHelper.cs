/*
 * Lays out and draws the board. init reserves a 12-pixel strip at the top and left of the given
 * rectangle for labels and fits the largest square into the rest. It hands that square to
 * CheckersHelper.init so pieces share the same cell grid. getCellsPosition maps a pixel to a cell,
 * and draw paints the cells, a gray border, column letters above and row numbers to the left. init
 * must run before the other methods, since they all read the static rectangles it sets.
 */
using System;
using System.Drawing;
using Chess.gameLib.helpers;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib.Helpers
{
    internal class CheckersBoardHelper
    {
        private const byte CELLS_DIMENSION = 8;

        private const string CELL_WHITE_TEXTURE_FILENAME = "cell_white.gif";
        private const string CELL_BLACK_TEXTURE_FILENAME = "cell_black.gif";

        private const byte lineTopHeight = 3 * 4;
        private const byte lineLeftWidth = 3 * 4;

        private static Tile cellWhite;
        private static Tile cellBlack;
        private static Rectangle destRect;
        private static Rectangle destRectBoard;

        public static void init(Rectangle destRect)
        {
            CheckersBoardHelper.destRect = destRect;
            destRectBoard = new Rectangle(destRect.X + lineLeftWidth, destRect.Y + lineTopHeight,
                destRect.Width - lineLeftWidth, destRect.Height - lineTopHeight);
            // The board takes the shorter side so it stays square; it is centred horizontally and
            // shifted down by an eighth of the spare height.
            int size = destRectBoard.Width < destRectBoard.Height ? destRectBoard.Width : destRectBoard.Height;
            destRectBoard = new Rectangle(destRectBoard.X + (destRectBoard.Width - size) / 2,
                destRectBoard.Y + (destRectBoard.Height - size) / CELLS_DIMENSION,
                size, size);

            // Integer division can leave a few pixels at the right and bottom that belong to no
            // full cell; a 405-pixel board gets 50-pixel cells.
            int cellWidth = destRectBoard.Width / CELLS_DIMENSION;
            int cellHeight = destRectBoard.Height / CELLS_DIMENSION;

            cellWhite = new Tile(CELL_WHITE_TEXTURE_FILENAME, cellWidth, cellHeight);
            cellBlack = new Tile(CELL_BLACK_TEXTURE_FILENAME, cellWidth, cellHeight);

            CheckersHelper.init(destRectBoard);
        }

        public static Point getCellsPosition(int x, int y)
        {
            // Pixels outside the board give (-1, -1).
            if (!destRectBoard.Contains(new Point(x, y)))
                return new Point(-1, -1);

            int cellWidth = destRectBoard.Width / CELLS_DIMENSION;
            int cellHeight = destRectBoard.Height / CELLS_DIMENSION;

            byte cellCol = (byte)((x - destRectBoard.X) / cellWidth);
            byte cellRow = (byte)((y - destRectBoard.Y) / cellHeight);

            // A click in the leftover strip is still inside the board rectangle but yields index
            // 8. With 50-pixel cells, an offset of 402 gives 402 / 50 = 8, which this check turns
            // into (-1, -1).
            if (cellCol < 0 || cellCol >= CELLS_DIMENSION || cellRow < 0 || cellRow >= CELLS_DIMENSION)
                return new Point(-1, -1);

            return new Point(cellCol, cellRow);
        }

        public static void draw(Graphics g)
        {
            drawBoard(g);
            drawTop(g);
            drawLeft(g);
        }

        private static void drawBoard(Graphics g)
        {
            drawCells(g);
            Tile.drawGrid(g, destRectBoard, Color.Gray);
        }

        private static void drawCells(Graphics g)
        {
            int cellWidth = destRectBoard.Width / CELLS_DIMENSION;
            int cellHeight = destRectBoard.Height / CELLS_DIMENSION;
            for (int row = 0; row < CELLS_DIMENSION; row++)
            {
                for (int col = 0; col < CELLS_DIMENSION; col++)
                {
                    // Cells with even row+col use the light texture; pieces placed by
                    // CheckersBoard sit on the odd ones.
                    if ((row + col) % 2 == 0)
                    {
                        cellWhite.draw(g, destRectBoard.X + col * cellWidth, destRectBoard.Y + row * cellHeight);
                    }
                    else
                    {
                        cellBlack.draw(g, destRectBoard.X + col * cellWidth, destRectBoard.Y + row * cellHeight);
                    }
                }
            }
        }

        private static void drawTop(Graphics g)
        {
            int cellWidth = destRectBoard.Width / CELLS_DIMENSION;
            int cellHeight = destRectBoard.Height / CELLS_DIMENSION;
            Font font = new Font(FontFamily.GenericSansSerif, 8F, FontStyle.Bold);
            Rectangle rect = new Rectangle(destRectBoard.Left, destRectBoard.Top - cellHeight / 2, cellWidth / 2,
                cellHeight / 2);
            SolidBrush brush = new SolidBrush(Color.Black);
            for (int col = 0; col < CELLS_DIMENSION; col++)
            {
                // Each letter sits a quarter of a cell in from its column's left edge; column 0
                // carries H and column 7 carries A.
                rect.X = destRectBoard.Left + col * cellWidth + cellWidth / 4;
                g.DrawString("HGFEDCBA".Substring(col, 1), font, brush, rect);
            }
            font.Dispose();
            brush.Dispose();
        }

        private static void drawLeft(Graphics g)
        {
            int cellWidth = destRectBoard.Width / CELLS_DIMENSION;
            int cellHeight = destRectBoard.Height / CELLS_DIMENSION;
            Font font = new Font(FontFamily.GenericSansSerif, 8F, FontStyle.Bold);
            Rectangle rect = new Rectangle(destRect.Left + (destRectBoard.Left - destRect.Left) / 4, destRectBoard.Top,
                cellWidth / 2, cellHeight / 2);
            SolidBrush brush = new SolidBrush(Color.Black);
            for (int row = 0; row < CELLS_DIMENSION; row++)
            {
                // Rows are numbered from 1 at the top to 8 at the bottom.
                rect.Y = destRectBoard.Top + row*cellHeight + cellHeight/4;
                g.DrawString("12345678".Substring(row, 1), font, brush, rect);
            }
            font.Dispose();
            brush.Dispose();
        }
    }
}
