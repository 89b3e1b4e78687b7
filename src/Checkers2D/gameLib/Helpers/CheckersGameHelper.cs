/*
 * Draws the game state over the board, starting with every piece. While bIsPlayerOnePass or
 * bIsPlayerTwo is set, it then frames in coral every piece that can move, marks the chosen piece's
 * destination cells, and puts a black frame on the chosen piece. Later frames are drawn over
 * earlier ones, so the chosen piece's black frame covers its coral one.
 */
using System.Drawing;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib.Helpers
{
    internal class CheckersGameHelper
    {
        private const byte CELLS_DIMENSION = 8;

        public static void draw(Graphics g, CheckersGame checkersGame)
        {
            drawCheckers(g, checkersGame);
            if(checkersGame != null && (checkersGame.bIsPlayerOnePass || checkersGame.bIsPlayerTwo))
            {
                drawCheckersGridsThatCanPass(g, checkersGame);
                drawChoosenCheckerPasses(g, checkersGame);
                drawChoosenChecker(g, checkersGame);
            }
        }

        private static void drawChoosenChecker(Graphics g, CheckersGame checkersGame)
        {
            if (checkersGame == null)
                return;
            Checker checker = checkersGame.getChoosenChecker();
            if (checker == null)
                return;
            CheckersHelper.drawGrid(g, checker.x, checker.y, Color.Black);
        }

        private static void drawCheckers(Graphics g, CheckersGame checkersGame)
        {
            if (checkersGame == null)
                return;
            CheckersBoard cb = checkersGame.getCheckersBoard();
            if (cb == null)
                return;
            // Every cell is visited; CheckersHelper.draw returns on a null piece, so empty cells
            // draw nothing.
            for (int row = 0; row < CELLS_DIMENSION; row++)
                for (int col = 0; col < CELLS_DIMENSION; col++)
                    CheckersHelper.draw(g, cb.checkers[row][col]);
        }

        private static void drawCheckersGridsThatCanPass(Graphics g, CheckersGame checkersGame)
        {
            if (checkersGame == null)
                return;
            Checker[] checkersThatCanPass = checkersGame.getCheckersThatCanPass();
            if (checkersThatCanPass == null)
                return;
            for (int i = 0; i < checkersThatCanPass.Length; i++)
                CheckersHelper.drawGrid(g, checkersThatCanPass[i], Color.Coral);
        }

        private static void drawChoosenCheckerPasses(Graphics g, CheckersGame checkersGame)
        {
            if (checkersGame == null)
                return;
            // When the chosen piece has pass-through cells, those and the ordinary destinations
            // are both pink; otherwise the destinations are blue.
            if (drawCheckerPasses(g, checkersGame.getChoosenCheckerPassesThrougth(), Color.Pink))
            {
                drawCheckerPasses(g, checkersGame.getChoosenCheckerPasses(), Color.Pink);
            }
            else
            {
                drawCheckerPasses(g, checkersGame.getChoosenCheckerPasses(), Color.Blue);
            }
        }

        private static bool drawCheckerPasses(Graphics g, byte[] passes, Color color)
        {
            if (g == null || passes == null)
                return false;
            // Returns true only if at least one cell was drawn, so an empty array counts the same
            // as null.
            bool bRet = false;
            for (int i = 0; i < passes.Length; i++)
            {
                // Each pass is one byte holding row*8 + col; 19 decodes to column 3, row 2.
                CheckersHelper.drawGrid(g, passes[i] % CELLS_DIMENSION, passes[i] / CELLS_DIMENSION, color);
                bRet = true;
            }
            return bRet;
        }
    }
}
