/*
 * Checks the rule engine directly on hand-built boards, with no window: forced captures, jump
 * chains, crowning, the computer's choice of move and move scores. Each test makes a fresh
 * CheckersBoard, and TestForm.Arrange empties it and places only the listed pieces. A Checker
 * takes its side, then x (column), then y (row); white moves forward toward lower rows and black
 * toward higher rows.
 */
using System.Linq;
using System.Threading;
using Checkers2D.gameLib.Checkers;
using Checkers2D.gameLib.Helpers;
using Xunit;

namespace Checkers2D.Tests
{
    public class RulesTests
    {
        private const byte W = Checker.WHITE;
        private const byte B = Checker.BLACK;

        [Fact]
        public void ACaptureForcesTheSideToCapture()
        {
            var cb = new CheckersBoard();
            var taker = new Checker(W, 2, 5);
            // Only the white piece at (2,5) has a capture, over (3,4) to (4,3); the white piece at
            // (6,5) has only quiet moves.
            TestForm.Arrange(cb, taker, new Checker(B, 3, 4), new Checker(W, 6, 5));

            // Every piece returned must be the taker, the other white piece may not move, and no
            // simple move may be offered.
            Assert.All(CheckersLogic.getCheckersThatCanPass(cb, W), c => Assert.Same(taker, c));
            Assert.False(CheckersLogic.isCheckerCanPass(cb, cb.getChecker(6, 5)));
            Assert.DoesNotContain(CheckersLogic.getCheckersPasses(cb, W), p => CheckerPass.TYPE_SIMPLE == p.type);
        }

        [Fact]
        public void AChainOfJumpsTakesEveryPieceItJumps()
        {
            var cb = new CheckersBoard();
            // White jumps from (1,6) over (2,5) to (3,4), then over (4,3) to (5,2).
            var white = new Checker(W, 1, 6);
            // From (3,4) the chain branches: to (1,2) over (2,3), and to (5,2) over (4,3).
            TestForm.Arrange(cb, white, new Checker(B, 2, 5), new Checker(B, 4, 3), new Checker(B, 2, 3));

            CheckerPass pass = CheckersLogic.getCheckerPass(cb, white, 5, 2);
            // The final leg keeps its earlier legs in cpsPrev, and here the only earlier leg ends
            // in column 3.
            Assert.Equal(new[] { 3 }, pass.cpsPrev.Cast<CheckerPass>().Select(p => p.xTo));
            cb.pass(pass);
            Assert.Same(white, cb.getChecker(5, 2));
            // Two black pieces are taken, and (2,3) on the other branch stays, leaving one.
            Assert.Equal(1, CheckersLogic.getLastCheckersNum(cb, B));
        }

        [Fact]
        public void AChainRoundARingOfPiecesTakesEachPieceOnce()
        {
            var cb = new CheckersBoard();
            // Jumps go (7,6) to (5,4), then (3,2), (1,4), (3,6) and back to (5,4), so the chain
            // closes a ring of five pieces.
            TestForm.Arrange(cb, new Checker(W, 7, 6), new Checker(B, 6, 5),
                new Checker(B, 4, 3), new Checker(B, 4, 5), new Checker(B, 2, 5), new Checker(B, 2, 3));

            CheckerPass[] passes = null;
            // The search runs on a background thread with a 10-second join. A search that never
            // ends then fails the test, and the run can still exit.
            var search = new Thread(() => passes = CheckersLogic.getCheckersPasses(cb, W)) { IsBackground = true };
            search.Start();
            Assert.True(search.Join(10000), "the capture search does not end");
            Assert.Equal(5, passes.Max(p => p.getHitedEnemyCheckers()));
        }

        [Fact]
        public void ABackwardChainDoesNotForceACapture()
        {
            var cb = new CheckersBoard();
            var white = new Checker(W, 2, 3);
            // From (2,3), white can jump backward over (3,4) to (4,5) and then over (5,6) to
            // (6,7).
            TestForm.Arrange(cb, white, new Checker(W, 0, 5), new Checker(B, 3, 4), new Checker(B, 5, 6));

            // The other white piece can still move, so this capture does not lock out other moves,
            // yet the chain is still playable and takes both black pieces.
            Assert.True(CheckersLogic.isCheckerCanPass(cb, cb.getChecker(0, 5)));
            cb.pass(CheckersLogic.getCheckerPass(cb, white, 6, 7));
            Assert.Equal(0, CheckersLogic.getLastCheckersNum(cb, B));
        }

        [Fact]
        public void APieceIsCrownedOnTheFarRowAndThenMovesBackwards()
        {
            var cb = new CheckersBoard();
            var white = new Checker(W, 1, 1);
            var black = new Checker(B, 6, 6);
            TestForm.Arrange(cb, white, black);
            // An uncrowned white piece may not step backward, toward higher rows.
            Assert.False(CheckersLogic.isCheckerCanPass(cb, white, 2, 2));

            // Each piece reaches its far row, row 0 for white and row 7 for black, and is crowned;
            // it may then step back the way it came.
            cb.pass(CheckersLogic.getCheckerPass(cb, white, 0, 0));
            cb.pass(CheckersLogic.getCheckerPass(cb, black, 7, 7));
            Assert.True(white.bIsQueen);
            Assert.True(black.bIsQueen);
            Assert.True(CheckersLogic.isCheckerCanPass(cb, white, 1, 1));
            Assert.True(CheckersLogic.isCheckerCanPass(cb, black, 6, 6));
        }

        [Fact]
        public void TheComputerPrefersACapture()
        {
            var cb = new CheckersBoard();
            // The quiet moves of (6,1) come first in the list, so only their lower score leaves them.
            TestForm.Arrange(cb, new Checker(B, 6, 1), new Checker(B, 3, 4), new Checker(W, 2, 3));

            CheckerPass chosen = CheckersIntelli.getComputerPass(cb, B).Single();
            Assert.Equal(1, chosen.xTo);
            Assert.Equal(2, chosen.yTo);
            Assert.Equal(1, chosen.getHitedEnemyCheckers());
        }

        [Fact]
        public void TheComputerMovesAQueenToTheBestDarkSquare()
        {
            var cb = new CheckersBoard();
            TestForm.Arrange(cb, new Checker(B, 2, 5) { bIsQueen = true }, new Checker(W, 6, 1));

            CheckerPass chosen = CheckersIntelli.getComputerPass(cb, B).Single();
            Assert.Equal(1, chosen.xTo);
            Assert.Equal(4, chosen.yTo);
        }

        [Fact]
        public void MoveScoresWeighEveryAdjacentEnemy()
        {
            var cb = new CheckersBoard();
            var mover = new Checker(W, 3, 6);
            // The step is built before Arrange, so it refers to the same mover object that Arrange
            // puts on the board.
            var step = new CheckerPass(cb, mover, 3, 6, 4, 5, CheckerPass.TYPE_SIMPLE);
            // (5,4) is covered by (2,5), which cannot be jumped in turn: (1,4) behind it is taken.
            TestForm.Arrange(cb, mover, new Checker(B, 5, 4), new Checker(W, 2, 5), new Checker(W, 1, 4));
            Assert.Equal(10, CheckersLogic.getCheckersHitingAfterPassSimple3(cb, step));

            // A second enemy, (3,4), has no cover.
            cb.checkers[4][3] = new Checker(B, 3, 4);
            Assert.Equal(-10, CheckersLogic.getCheckersHitingAfterPassNovice(cb, step));
            Assert.Equal(-10, CheckersLogic.getCheckersHitingAfterPassSimple2(cb, step));
            Assert.Equal(-10, CheckersLogic.getCheckersHitingAfterPassSimple3(cb, step));

            // Standing on (4,5), the piece could take (5,6) if it were the enemy's.
            TestForm.Arrange(cb, mover, new Checker(B, 5, 4), new Checker(W, 2, 7), new Checker(W, 5, 6));
            Assert.Equal(-10, CheckersLogic.getCheckersHitingAfterPassSimple2(cb, step));
            // Scoring must leave the mover's side unchanged.
            Assert.Equal(W, mover.typeAlly);
        }
    }
}
