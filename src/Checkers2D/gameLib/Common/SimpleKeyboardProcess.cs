/*
 * Moves a cursor over the 8x8 cells with the arrow methods, clamped to 0..7 and starting at cell
 * (3,3). Two Enter presses make a move: the first fixes a piece that CheckersGame says can move,
 * and the second submits that piece and the cursor cell to CheckersGame.
 */
using System.Drawing;
using System.Windows.Forms;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib.Common
{
    internal class SimpleKeyboardProcess
    {
        private bool bIsFigureSelected = false;
        public const int CELL_DIMENSION = 8;
        CheckersGame checkersGame;

        private int x = CELL_DIMENSION/2-1;
        private int y = CELL_DIMENSION/2-1;
        private Point ptFigurePos = new Point();

        public SimpleKeyboardProcess(CheckersGame checkersGame)
        {
            this.checkersGame = checkersGame;
        }

        public void left()
        {
            if (x > 0)
                x--;
        }

        public void right()
        {
            if (x < CELL_DIMENSION - 1)
                x++;
        }

        public void up()
        {
            if (y > 0)
                y--;
        }

        public void down()
        {
            if (y < CELL_DIMENSION - 1)
                y++;
        }

        public void enter()
        {
            if (!bIsFigureSelected)
            {
                if (checkersGame.isCheckerCanPass(new Point(x,y)))
                {
                    ptFigurePos.X = x;
                    ptFigurePos.Y = y;
                    bIsFigureSelected = true;
                }
            }
            else
            {
                // An invalid destination also cancels the selection, so the next Enter starts
                // again by picking a piece.
                if (checkersGame.isCheckerCanPass(ptFigurePos, new Point(x, y)))
                {
                    checkersGame.setChoosenCheckerOrPassTo(ptFigurePos);
                    checkersGame.setChoosenCheckerOrPassTo(new Point(x, y));
                }
                bIsFigureSelected = false;
            }
        }
    }
}
