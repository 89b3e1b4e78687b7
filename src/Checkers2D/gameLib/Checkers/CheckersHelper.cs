/*
 * Draws pieces and cell highlights onto the board rectangle that CheckersBoardHelper.init hands
 * over, and init must run first. It loads one sprite sheet and cuts its left half into the white
 * piece and its right half into the black one, scaling both to one cell. It also builds a color
 * key from the sheet's top-left pixel so that color is drawn transparent. Every drawing method
 * finds a cell's pixels as the board origin plus the cell index times the cell size.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Chess.gameLib;
using Chess.gameLib.helpers;

namespace Checkers2D.gameLib.Checkers
{
    internal static class CheckersHelper
    {
        private const byte CELLS_DIMENSION = 8;
        private const string IMAGE_CHECKERS = "image_checkers.gif";
        private static Tile checkerWhite;
        private static Tile checkerBlack;
        private static Rectangle destRectBoard;
        private static ImageAttributes attr;

        public static void init(Rectangle destRectBoard)
        {
            CheckersHelper.destRectBoard = destRectBoard;
            Image img = Tile.createImage(IMAGE_CHECKERS);
            Bitmap bmpImage = new Bitmap(img);
            attr = new ImageAttributes();
            attr.SetColorKey(bmpImage.GetPixel(0,0), bmpImage.GetPixel(0,0));
            bmpImage.Dispose();

            // Cell size in pixels; a 400-pixel board gives 50 by 50 cells.
            int width = destRectBoard.Width / CELLS_DIMENSION;
            int height = destRectBoard.Height / CELLS_DIMENSION;

            Rectangle rect = new Rectangle(0, 0, img.Width/2, img.Height);
            checkerWhite = new Tile(img, rect, width, height);
            rect = new Rectangle(img.Width / 2, 0, img.Width / 2, img.Height);
            checkerBlack = new Tile(img, rect, width, height);
        }

        public static void draw(Graphics g, Checker checker)
        {
            if (g == null || checker == null)
                return;

            int width = destRectBoard.Width / CELLS_DIMENSION;
            int height = destRectBoard.Height / CELLS_DIMENSION;

            int x0 = destRectBoard.X + checker.x * width;
            int y0 = destRectBoard.Y + checker.y * height;

            // Pieces of any other typeAlly are not drawn.
            if (Checker.WHITE == checker.typeAlly)
            {
                checkerWhite.drawAlpha(g, x0, y0, attr);
            }
            else if (Checker.BLACK == checker.typeAlly)
            {
                checkerBlack.drawAlpha(g, x0, y0, attr);                    
            }
        }

        public static void drawGrid(Graphics g, int x, int y, Color color)
        {
            if (g == null)
                return;

            int width = destRectBoard.Width / CELLS_DIMENSION;
            int height = destRectBoard.Height / CELLS_DIMENSION;

            int x0 = destRectBoard.X + x * width;
            int y0 = destRectBoard.Y + y * height;

            // The white tile is used only for its cell-sized width and height, which both tiles
            // share.
            checkerWhite.drawGrid(g, x0, y0, color);
        }

        public static void drawGrid(Graphics g, Checker checker, Color color)
        {
            if (checker == null)
                return;

            drawGrid(g, checker.x, checker.y, color);
        }
    }
}
