/*
 * Picks the next piece for a keyboard selection among the pieces of one side that CheckersLogic
 * reports as able to move. Each arrow method collects those pieces lying strictly to one side of
 * the current piece, by column for left and right and by row for up and down. It then returns the
 * closest one by squared distance. When nothing qualifies, the current piece itself comes back, so
 * the selection stays put. keyEnterPushed steps a two-flag state through three stages: nothing
 * chosen, piece chosen, pass chosen, then back to nothing.
 */
using System.Collections;
using System.Windows.Forms;
using Checkers2D.gameLib.Checkers;
using Checkers2D.gameLib.Helpers;

namespace Checkers2D.gameLib.Common
{
    internal class KeyboardProcess
    {
        private static Checker checkerCurr;
        /// <summary>
        /// Both flags are static, so their stage is shared by all instances and persists between
        /// calls.
        /// </summary>
        private static bool bIsCheckerCurrSelect = false;
        private static bool bIsCheckerCurrPassSelect = false;

        public void leftPushed()
        {

        }

        public void rightPushed()
        {

        }

        public void upPushed()
        {

        }

        public void downPushed()
        {

        }

        public void enterPushed()
        {

        }

        /// <summary>
        /// Squared Euclidean distance in cells; squaring skips the square root and keeps the
        /// ordering. Pieces at (2,3) and (5,7) give 9 + 16 = 25.
        /// </summary>
        private static int getRadiusSq(Checker chk1, Checker chk2)
        {
            int dx = chk1.x - chk2.x;
            int dy = chk1.y - chk2.y;
            return dx * dx + dy * dy;
        }

        private static Checker getNearestChecker(Checker checker, Checker[] checkers)
        {
            // With no candidate the given piece itself is returned.
            Checker ret = checker;
            // 128 exceeds the largest possible squared distance on an 8x8 board, 7*7 + 7*7 = 98,
            // so any first candidate replaces this start value.
            int radMinSq = 128;
            for (int i = 0; i < checkers.Length; i++)
            {
                int radSq = getRadiusSq(checker, checkers[i]);
                // Strict less-than keeps the earlier candidate on a tie.
                if (radSq < radMinSq)
                {
                    ret = checkers[i];
                    radMinSq = radSq;
                }
            }
            return ret;
        }

        private static Checker[] getCheckersLeft(int x0, Checker[] checkers)
        {
            ArrayList arr = new ArrayList();
            int x;
            // Columns are scanned from x0-1 outward to 0. For each column, only the first piece in
            // the array with that column is taken and the inner loop then breaks, so at most one
            // piece per column is collected. With pieces at columns 1, 1 and 4 and x0 = 5, the
            // result holds the piece at 4 and the first of the two at 1.
            for (x = x0 - 1; x >= 0; x--)
            {
                for (int index = 0; index < checkers.Length; index++)
                {
                    bool bIsCheckerFinded = false;
                    if (x == checkers[index].x)
                    {
                        arr.Add(checkers[index]);
                        bIsCheckerFinded = true;
                    }
                    if (bIsCheckerFinded)
                        break;
                }
            }

            Checker[] checkersLeft = (Checker[])arr.ToArray(typeof(Checker));
            return checkersLeft;
        }

        private static Checker[] getCheckersRight(int x0, Checker[] checkers)
        {
            ArrayList arr = new ArrayList();
            int x;
            // Mirror of the left scan: columns x0+1 up to 7, at most one piece per column.
            for (x = x0 + 1; x < SimpleKeyboardProcess.CELL_DIMENSION; x++)
            {
                for (int index = 0; index < checkers.Length; index++)
                {
                    bool bIsCheckerFinded = false;
                    if (x == checkers[index].x)
                    {
                        arr.Add(checkers[index]);
                        bIsCheckerFinded = true;
                    }
                    if (bIsCheckerFinded)
                        break;
                }
            }

            Checker[] checkersRight = (Checker[])arr.ToArray(typeof(Checker));
            return checkersRight;
        }

        private static Checker[] getCheckersUp(int y0, Checker[] checkers)
        {
            ArrayList arr = new ArrayList();
            int y;
            // Rows above y0 are scanned upward, with at most one piece per row, chosen by array
            // order.
            for (y = y0 - 1; y >= 0; y--)
            {
                for (int index = 0; index < checkers.Length; index++)
                {
                    bool bIsCheckerFinded = false;
                    if (y == checkers[index].y)
                    {
                        arr.Add(checkers[index]);
                        bIsCheckerFinded = true;
                    }
                    if (bIsCheckerFinded)
                        break;
                }
            }

            Checker[] checkersUp = (Checker[])arr.ToArray(typeof(Checker));
            return checkersUp;
        }

        private static Checker[] getCheckersDown(int y0, Checker[] checkers)
        {
            ArrayList arr = new ArrayList();
            int y;
            // Rows below y0, down to row 7, with at most one piece per row.
            for (y = y0 + 1; y < SimpleKeyboardProcess.CELL_DIMENSION; y++)
            {
                for (int index = 0; index < checkers.Length; index++)
                {
                    bool bIsCheckerFinded = false;
                    if (y == checkers[index].y)
                    {
                        arr.Add(checkers[index]);
                        bIsCheckerFinded = true;
                    }
                    if (bIsCheckerFinded)
                        break;
                }
            }

            Checker[] checkersDown = (Checker[])arr.ToArray(typeof(Checker));
            return checkersDown;
        }

        /// <summary>
        /// With no movable piece to the left, the given piece is returned.
        /// </summary>
        public static Checker keyLeftPushed(CheckersBoard cb, Checker checker)
        {
            Checker[] checkersThatCanPass = CheckersLogic.getCheckersThatCanPass(cb, checker.typeAlly);
            Checker[] checkersLeft = getCheckersLeft(checker.x, checkersThatCanPass);
            Checker checkerNearest = getNearestChecker(checker, checkersLeft);
            return checkerNearest;
        }

        public static Checker keyRightPushed(CheckersBoard cb, Checker checker)
        {
            Checker[] checkersThatCanPass = CheckersLogic.getCheckersThatCanPass(cb, checker.typeAlly);
            Checker[] checkersRight = getCheckersRight(checker.x, checkersThatCanPass);
            Checker checkerNearest = getNearestChecker(checker, checkersRight);
            return checkerNearest;
        }

        public static Checker keyUpPushed(CheckersBoard cb, Checker checker)
        {
            Checker[] checkersThatCanPass = CheckersLogic.getCheckersThatCanPass(cb, checker.typeAlly);
            Checker[] checkersUp = getCheckersUp(checker.y, checkersThatCanPass);
            Checker checkerNearest = getNearestChecker(checker, checkersUp);
            return checkerNearest;
        }

        public static Checker keyDownPushed(CheckersBoard cb, Checker checker)
        {
            Checker[] checkersThatCanPass = CheckersLogic.getCheckersThatCanPass(cb, checker.typeAlly);
            Checker[] checkersDown = getCheckersDown(checker.y, checkersThatCanPass);
            Checker checkerNearest = getNearestChecker(checker, checkersDown);
            return checkerNearest;
        }

        public static void keyEnterPushed()
        {
            // Successive presses cycle through three stages: both flags false, then select true,
            // then both true, then both false again.
            if (bIsCheckerCurrSelect)
            {
                if (bIsCheckerCurrPassSelect)
                {
                    bIsCheckerCurrSelect = false;
                    bIsCheckerCurrPassSelect = false;
                }
                else
                    bIsCheckerCurrPassSelect = true;
            }
            else
                bIsCheckerCurrSelect = true;
        }
    }
}
