/*
 * Holds the 8x8 grid of pieces as rows of columns, so a cell is reached as checkers[y][x] while
 * every public method takes x then y. A new board gets the starting layout. The copy constructor
 * deep-copies another board, so moves tried on the copy leave the source untouched. moveTo and
 * pass keep each piece's own x and y equal to the cell that holds it, and crown pieces that reach
 * the far row.
 */
using System.Drawing;
using Checkers2D.gameLib.Helpers;

namespace Checkers2D.gameLib.Checkers
{
    internal class CheckersBoard
    {
        public const byte DIMENSION = 8;

        public const byte TOP = 1;
        public const byte BOTTOM = 2;
        public Checker[][] checkers = new Checker[DIMENSION][];

        public CheckersBoard(CheckersBoard cb)
        {
            init();
            cb.copyTo(this);
        }

        public CheckersBoard()
        {
            init();
            loadInitialAll();
        }

        private void init()
        {
            // Every row must be allocated before copyTo or loadInitial write into it.
            for (int row = 0; row < checkers.Length; row++)
            {
                checkers[row] = new Checker[DIMENSION];
            }
        }

        public void copyTo(CheckersBoard cb)
        {
            for (int row = 0; row < DIMENSION; row++)
            {
                for (int col = 0; col < DIMENSION; col++)
                {
                    if (checkers[row][col] != null)
                    {
                        // A fresh Checker per cell keeps the two boards from sharing piece
                        // objects.
                        cb.checkers[row][col] = new Checker(checkers[row][col]);
                    }
                    else
                    {
                        cb.checkers[row][col] = null;
                    }
                }
            }
        }

        public Checker getChecker(Point pt)
        {
            return getChecker(pt.X, pt.Y);
        }

        public Checker getChecker(int cellX, int cellY)
        {
            // Out-of-range cells read as empty rather than throwing.
            if (cellX < 0 || cellX >= DIMENSION || cellY < 0 || cellY >= DIMENSION)
                return null;
            return checkers[cellY][cellX];
        }

        public void drop(int cellX, int cellY)
        {
            if (cellX < 0 || cellX >= DIMENSION || cellY < 0 || cellY >= DIMENSION) 
                return;
            checkers[cellY][cellX] = null;
        }

        public void pass(CheckerPass checkerPass)
        {
            // Captured pieces are removed after the move, using the coordinates stored in each of
            // them.
            moveTo(checkerPass.checker, (byte) checkerPass.xTo, (byte) checkerPass.yTo);
            Checker[] arr = checkerPass.getDefeatedCheckers();
            for (int i = 0; i < arr.Length; i++)
            {
                checkers[arr[i].y][arr[i].x] = null;
            }
        }

        public void moveTo(Checker checker, byte x, byte y)
        {
            if (checker == null)
                return;
            // The old cell is cleared before the new one is set, so a move onto the same cell
            // still leaves the piece in place.
            checkers[checker.y][checker.x] = null;
            checker.setPosition(x, y);
            checkers[y][x] = checker;
            // White is crowned on row 0 and black on row 7; nothing here removes a crown.
            if (Checker.WHITE == checker.typeAlly)
            {
                if (y == 0)
                    checker.bIsQueen = true;
            }
            else
            {
                if (y == DIMENSION - 1)
                    checker.bIsQueen = true;
            }
        }

        public void loadInitialAll()
        {
            clearAll();
            loadInitial(Checker.BLACK, TOP);
            loadInitial(Checker.WHITE, BOTTOM);
        }

        private void clearAll()
        {
            for (int row = 0; row < DIMENSION; row++)
            {
                for (int col = 0; col < DIMENSION; col++)
                {
                    checkers[row][col] = null;
                }
            }
        }

        private void loadInitial(byte allyType, byte where)
        {
            int row0 = Checker.BLACK == allyType ? 0 : DIMENSION - 3;
            // Black fills rows 0-2 and white fills rows 5-7, 12 pieces each. The first column is
            // (row+1)%2, so row 0 starts at column 1 and row 1 at column 0. This puts every piece
            // on a cell where row+col is odd, the cells CheckersBoardHelper draws with the dark
            // texture.
            for (int row = row0; row < row0 + 3; row++)
                for (int col = (row + 1) % 2; col < DIMENSION; col += 2)
                    checkers[row][col] = new Checker(allyType, (byte)col, (byte)row);
        }

        private void loadInitialTest(byte allyType, byte where)
        {
            int row0 = Checker.BLACK == allyType ? 0 : DIMENSION - 3;
            for (int row = row0+1; row < row0 + 3; row++)
            {
                int col = (row + 1) % 2;
                checkers[row][col] = new Checker(allyType, (byte)col, (byte)row);
            }
        }
    }
}
