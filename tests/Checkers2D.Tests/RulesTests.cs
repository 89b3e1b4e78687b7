using System.Linq;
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
            TestForm.Arrange(cb, taker, new Checker(B, 3, 4), new Checker(W, 6, 5));

            Assert.All(CheckersLogic.getCheckersThatCanPass(cb, W), c => Assert.Same(taker, c));
            Assert.False(CheckersLogic.isCheckerCanPass(cb, cb.getChecker(6, 5)));
            Assert.DoesNotContain(CheckersLogic.getCheckersPasses(cb, W), p => CheckerPass.TYPE_SIMPLE == p.type);
        }

        [Fact]
        public void AChainOfJumpsTakesEveryPieceItJumps()
        {
            var cb = new CheckersBoard();
            var white = new Checker(W, 1, 6);
            TestForm.Arrange(cb, white, new Checker(B, 2, 5), new Checker(B, 4, 3));

            cb.pass(CheckersLogic.getCheckerPass(cb, white, 5, 2));
            Assert.Same(white, cb.getChecker(5, 2));
            Assert.Equal(0, CheckersLogic.getLastCheckersNum(cb, B));
        }

        [Fact]
        public void APieceIsCrownedOnTheFarRowAndThenMovesBackwards()
        {
            var cb = new CheckersBoard();
            var white = new Checker(W, 1, 1);
            var black = new Checker(B, 6, 6);
            TestForm.Arrange(cb, white, black);
            Assert.False(CheckersLogic.isCheckerCanPass(cb, white, 2, 2));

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
    }
}
