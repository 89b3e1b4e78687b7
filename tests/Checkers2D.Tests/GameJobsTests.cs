/*
 * Drives a real game window with key presses and mouse clicks, then checks the menu, the turns,
 * the end-of-game states and what gets drawn. Each test builds a fresh TestForm, so every test
 * starts on the main menu. Helpers use reflection to read private fields and methods of the game
 * and its menus: the selected item, item rectangles and the message rectangle. Progress is read
 * back from form.Game.currState and from the CheckersGame and CheckersBoard the form holds.
 * Parallel test runs are turned off because CheckersBoardHelper keeps static layout state, which
 * both the tests and TestForm.CellCentre use.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Checkers2D.gameLib;
using Checkers2D.gameLib.Checkers;
using Checkers2D.gameLib.Common;
using Checkers2D.gameLib.Helpers;
using Chess.gameLib.helpers;
using Chess2D.gameLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Checkers2D.Tests
{
    public class GameJobsTests
    {
        /// <summary>
        /// Short aliases for the two side codes, used to build pieces and to count them.
        /// </summary>
        private const byte W = Checker.WHITE;
        private const byte B = Checker.BLACK;

        /// <summary>
        /// Calls the menu's private getItemRect, so clicks and pixel checks use exactly the area
        /// the menu itself uses for that item.
        /// </summary>
        private static Rectangle ItemRect(TestForm form, int item)
        {
            GameMenu menu = TestForm.Field<GameMenu>(form.Game, "gameMenu");
            MethodInfo m = typeof(GameMenu).GetMethod("getItemRect", BindingFlags.NonPublic | BindingFlags.Instance);
            return (Rectangle)m.Invoke(menu, new object[] { item });
        }

        /// <summary>
        /// Reads the private selectedItem field of the game's menu, which arrows and first clicks
        /// change.
        /// </summary>
        private static int SelectedItem(TestForm form)
        {
            return TestForm.Field<int>(TestForm.Field<GameMenu>(form.Game, "gameMenu"), "selectedItem");
        }

        /// <summary>
        /// Asks the end-of-game menu for its rectangle for the current game status, the area a
        /// click must hit to leave the game.
        /// </summary>
        private static Rectangle MessageRect(TestForm form)
        {
            LevelEndedMenu menu = TestForm.Field<LevelEndedMenu>(form.Game, "levelEndedMenu");
            return menu.getSelectedItemRect(form.Checkers.getGameStatus());
        }

        /// <summary>
        /// Counts one side's pieces in a single row by scanning every column; getChecker takes the
        /// column first.
        /// </summary>
        private static int Count(CheckersBoard cb, byte ally, int row)
        {
            int n = 0;
            for (int col = 0; col < CheckersBoard.DIMENSION; col++)
                if (cb.getChecker(col, row) != null && cb.getChecker(col, row).typeAlly == ally)
                    n++;
            return n;
        }

        [Fact]
        public void Start_OpensOnTheMainMenuAndDrawsIt()
        {
            var form = new TestForm();
            Assert.Equal(Game.MAIN_MENU, form.Game.currState);

            Bitmap shot = form.Draw();
            // The reference background is the top-left pixel of the menu image, and it is compared
            // with screen pixel (10,10).
            Color background = new Bitmap(Tile.createImage(GameMenu.GAME_MENU_FILENAME)).GetPixel(0, 0);
            Assert.Equal(background.ToArgb(), shot.GetPixel(10, 10).ToArgb());
            // Each listed index must show at least one pixel that differs from the background
            // inside its rectangle.
            foreach (int item in new[] { 0, 1, 2, 5, 7, 8 })
            {
                Rectangle r = ItemRect(form, item);
                bool text = false;
                // The rectangle is inset by 2 pixels on each side, so only pixels inside the item
                // count, not its edge.
                for (int x = r.X + 2; x < r.Right - 2; x++)
                    for (int y = r.Y + 2; y < r.Bottom - 2; y++)
                        text |= shot.GetPixel(x, y).ToArgb() != background.ToArgb();
                Assert.True(text, "no text for item " + item);
            }
            // The midpoint of the START_NEW_GAME rectangle's top edge must be LightSteelBlue,
            // which marks it as the item selected at start.
            Rectangle box = ItemRect(form, GameMenu.START_NEW_GAME);
            Assert.Equal(Color.LightSteelBlue.ToArgb(), shot.GetPixel(box.X + box.Width / 2, box.Y).ToArgb());
        }

        [Fact]
        public void Board_StaysSquareInAWideOrTallArea_AndDrawsNoPiecesWithoutAGame()
        {
            // In a 412x212 area the expected values imply 25-pixel cells with the board's left
            // edge at x=112, so x = 112+7*25+1 = 288 lies just inside column 7.
            CheckersBoardHelper.init(new Rectangle(0, 0, 412, 212));
            Assert.Equal(new Point(7, 0), CheckersBoardHelper.getCellsPosition(112 + 7 * 25 + 1, 13));
            // In a 212x412 area the same layout moves to the y axis with the top edge at 37, so y
            // = 37+175+1 = 213 lies in row 7.
            CheckersBoardHelper.init(new Rectangle(0, 0, 212, 412));
            Assert.Equal(new Point(0, 7), CheckersBoardHelper.getCellsPosition(13, 37 + 7 * 25 + 1));

            // Drawing with no game must simply return; the test fails only if this call throws.
            CheckersGameHelper.draw(Graphics.FromImage(new Bitmap(10, 10)), null);
        }

        [Fact]
        public void MainMenu_ArrowsSkipInactiveItemsAndStopAtTheEnds()
        {
            var form = new TestForm();
            // Up on the first item keeps the selection there.
            form.Press(Keys.Up);
            Assert.Equal(GameMenu.START_NEW_GAME, SelectedItem(form));
            // Each Down jumps straight to the next named item, skipping the indexes in between;
            // the repeated EXIT shows that Down on the last item stays put.
            int[] expected = { GameMenu.TWO_PLAYERS, GameMenu.DIFFICULTY, GameMenu.STYLE, GameMenu.ABOUT, GameMenu.EXIT, GameMenu.EXIT };
            foreach (int item in expected)
            {
                form.Press(Keys.Down);
                Assert.Equal(item, SelectedItem(form));
            }
            // From EXIT, two Ups pass ABOUT and land on STYLE.
            form.Press(Keys.Up);
            form.Press(Keys.Up);
            Assert.Equal(GameMenu.STYLE, SelectedItem(form));
        }

        [Fact]
        public void MainMenu_ChoosingItemsStartsGamesOrDoesNothing()
        {
            var form = new TestForm();
            // Two Downs reach DIFFICULTY, and Enter there leaves the state at the main menu.
            form.Press(Keys.Down);
            form.Press(Keys.Down);
            form.Press(Keys.Enter);
            Assert.Equal(Game.MAIN_MENU, form.Game.currState); // Difficulty
            form.Press(Keys.Down);
            form.Press(Keys.Enter);
            Assert.Equal(Game.MAIN_MENU, form.Game.currState); // Style

            // The first click on an item only selects it; a second click on the selected item
            // starts the two-player game.
            Rectangle twoPlayers = ItemRect(form, GameMenu.TWO_PLAYERS);
            Point p = new Point(twoPlayers.X + 5, twoPlayers.Y + 5);
            form.ClickAt(p);
            Assert.Equal(GameMenu.TWO_PLAYERS, SelectedItem(form));
            Assert.Equal(Game.MAIN_MENU, form.Game.currState);
            form.ClickAt(p);
            Assert.Equal(Game.TWO_PLAYERS, form.Game.currState);
            Assert.True(form.Checkers.bIsPlayerTwo);

            // Backspace returns to the menu with TWO_PLAYERS still selected, so one Up reaches
            // START_NEW_GAME and Enter starts a game against the computer.
            form.Press(Keys.Back);
            form.Press(Keys.Up);
            form.Press(Keys.Enter);
            Assert.Equal(Game.CHECKERS_GAME, form.Game.currState);
            Assert.False(form.Checkers.bIsPlayerTwo);
        }

        [Fact]
        public void GameAgainstComputer_ClicksChooseAndMoveWhite_ComputerAnswersOnTick()
        {
            var form = new TestForm();
            // Enter at start opens a game against the computer, because START_NEW_GAME is
            // selected.
            form.Press(Keys.Enter);
            CheckersGame game = form.Checkers;
            CheckersBoard cb = game.getCheckersBoard();
            Checker piece = cb.getChecker(2, 5);

            form.ClickCell(2, 5);
            Assert.Same(piece, game.getChoosenChecker());
            // A click off the board and a click two rows away both leave the chosen piece chosen
            // and in place.
            form.ClickAt(new Point(0, 0));
            form.ClickCell(2, 3);
            Assert.Same(piece, game.getChoosenChecker());
            Assert.Same(piece, cb.getChecker(2, 5));

            // A one-cell diagonal step to an empty cell moves the chosen piece.
            form.ClickCell(3, 4);
            Assert.Null(cb.getChecker(2, 5));
            Assert.Same(piece, cb.getChecker(3, 4));
            Assert.False(game.bIsPlayerOnePass);

            form.ClickCell(1, 2); // the computer's turn: clicks are ignored
            Assert.Null(game.getChoosenChecker());
            // continueGame must make the computer's reply and return true; afterwards exactly one
            // black piece stands in row 3.
            Assert.True(form.Game.continueGame());
            Assert.True(game.bIsPlayerOnePass);
            Assert.Equal(1, Count(cb, B, 3));
            Assert.Equal(Game.CHECKERS_GAME, form.Game.currState);
        }

        [Fact]
        public void TwoPlayers_TurnsAlternateBetweenWhiteAndBlack()
        {
            var form = new TestForm();
            // Down then Enter selects and starts the two-player game.
            form.Press(Keys.Down);
            form.Press(Keys.Enter);
            CheckersGame game = form.Checkers;
            CheckersBoard cb = game.getCheckersBoard();

            form.ClickCell(2, 5);
            form.ClickCell(3, 4);
            form.ClickCell(4, 5); // white again: not its turn
            Assert.Null(game.getChoosenChecker());
            // In two-player mode continueGame makes no move and returns false.
            Assert.False(form.Game.continueGame());

            // Black then moves forward, toward higher rows, from (7,2) to (6,3); after that white
            // may choose again.
            form.ClickCell(7, 2);
            form.ClickCell(6, 3);
            Assert.Equal(B, cb.getChecker(6, 3).typeAlly);
            Assert.True(game.bIsPlayerOnePass);
            form.ClickCell(4, 5);
            Assert.Same(cb.getChecker(4, 5), game.getChoosenChecker());
        }

        [Fact]
        public void EndOfGame_TakingTheLastPieceShowsTheMessageAndAClickReturnsToTheMenu()
        {
            var form = new TestForm();
            form.Press(Keys.Down);
            form.Press(Keys.Enter);
            // One white and one black piece on neighbouring diagonal cells, so white has a single
            // jump that takes the last black piece.
            TestForm.Arrange(form.Checkers.getCheckersBoard(), new Checker(W, 2, 5), new Checker(B, 3, 4));

            form.ClickCell(2, 5);
            // The jump from (2,5) over (3,4) lands on (4,3).
            form.ClickCell(4, 3);
            Assert.Equal(Game.GAMES_ENDED, form.Game.currState);
            Assert.Equal(CheckersGame.PLAYER1_WIN_P2, form.Checkers.getGameStatus());

            Bitmap shot = form.Draw();
            Rectangle message = MessageRect(form);
            Point centre = new Point(message.X + message.Width / 2, message.Y + message.Height / 2);
            // The midpoint of the message's top edge must be LightSteelBlue.
            Assert.Equal(Color.LightSteelBlue.ToArgb(), shot.GetPixel(centre.X, message.Y).ToArgb());
            Point piece = form.CellCentre(4, 3);
            // The board is still drawn around the message: the centre of the cell white landed on
            // is white.
            Assert.Equal(Color.White.ToArgb(), shot.GetPixel(piece.X, piece.Y).ToArgb());

            // A click outside the message leaves the game in the ended state.
            form.ClickAt(new Point(1, 1));
            Assert.Equal(Game.GAMES_ENDED, form.Game.currState);
            form.ClickAt(centre);
            Assert.Equal(Game.MAIN_MENU, form.Game.currState);
        }

        [Fact]
        public void EndOfGame_ASideLeftWithoutAMoveEndsTheGame()
        {
            var form = new TestForm();
            form.Press(Keys.Down);
            form.Press(Keys.Enter);
            // Black at (0,3) sits on the edge. Its one forward cell (1,4) is taken, and the cell
            // behind it, (2,5), is taken too, so black can neither step nor jump.
            TestForm.Arrange(form.Checkers.getCheckersBoard(),
                new Checker(B, 0, 3), new Checker(W, 1, 4), new Checker(W, 2, 5), new Checker(W, 5, 6));

            // The white move from (5,6) to (4,5) leaves black with no move, and the expected
            // result is NOBODY_WIN.
            form.ClickCell(5, 6);
            form.ClickCell(4, 5);
            Assert.Equal(Game.GAMES_ENDED, form.Game.currState);
            Assert.Equal(CheckersGame.NOBODY_WIN, form.Checkers.getGameStatus());
        }

        [Fact]
        public void EndOfGame_TheDemoLimitEndsTheGameAfterTwentyMoves_EnterReturnsAndANewGameStartsAfresh()
        {
            var form = new TestForm();
            form.Press(Keys.Enter);
            CheckersGame game = form.Checkers;
            int moves = 0;
            while (Game.CHECKERS_GAME == form.Game.currState)
            {
                // Always plays the first movable piece and its first target, so the game runs the
                // same way each time.
                Checker piece = game.getCheckersThatCanPass()[0];
                form.ClickCell(piece.x, piece.y);
                byte target = game.getChoosenCheckerPasses()[0];
                // Targets are single cell numbers, row*8+col; for example 29 gives column 29%8 = 5
                // and row 29/8 = 3.
                form.ClickCell(target % 8, target / 8);
                moves++;
                // The computer's reply counts as a move only if the game is still running and
                // continueGame reports that a move was made.
                if (Game.CHECKERS_GAME == form.Game.currState && form.Game.continueGame())
                    moves++;
            }
            // The demo limit must end the game after exactly 20 moves in total, counting both
            // sides.
            Assert.Equal(20, moves);
            Assert.Equal(Game.GAMES_ENDED, form.Game.currState);
            Assert.Equal(CheckersGame.GAME_DEMO_ENDED, game.getGameStatus());

            // Enter on the end screen goes back to the menu. Enter again must build a new
            // CheckersGame with a full board of 12 pieces per side.
            form.Press(Keys.Enter);
            Assert.Equal(Game.MAIN_MENU, form.Game.currState);
            form.Press(Keys.Enter);
            Assert.Equal(Game.CHECKERS_GAME, form.Game.currState);
            Assert.NotSame(game, form.Checkers);
            Assert.Equal(CheckersGame.GAME, form.Checkers.getGameStatus());
            Assert.Equal(12, CheckersLogic.getLastCheckersNum(form.Checkers.getCheckersBoard(), W));
            Assert.Equal(12, CheckersLogic.getLastCheckersNum(form.Checkers.getCheckersBoard(), B));
        }

        [Theory]
        [InlineData(Keys.Back)]
        [InlineData(Keys.Menu | Keys.Alt)]
        public void BackspaceAndAlt_ReturnToTheMainMenu(Keys key)
        {
            var form = new TestForm();
            form.Press(Keys.Enter);
            form.Press(key);
            Assert.Equal(Game.MAIN_MENU, form.Game.currState);
        }

        [Fact]
        public void Exit_ClosesTheWindow()
        {
            var form = new TestForm();
            // Five Downs from START_NEW_GAME reach EXIT, following the order checked in the arrow
            // test.
            for (int i = 0; i < 5; i++)
                form.Press(Keys.Down);
            form.Press(Keys.Enter);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ArrowsDuringAGame_MoveTheChoiceToTheNearestMovablePieceThatWay()
        {
            var form = new TestForm();
            form.Press(Keys.Enter);
            CheckersBoard cb = form.Checkers.getCheckersBoard();
            // After choosing (4,5), Left selects (2,5). Two more Lefts go to (0,5) and then stay
            // there, because no piece lies further left.
            form.ClickCell(4, 5);
            form.Press(Keys.Left);
            Assert.Same(cb.getChecker(2, 5), form.Checkers.getChoosenChecker());
            form.Press(Keys.Left);
            form.Press(Keys.Left);
            Assert.Same(cb.getChecker(0, 5), form.Checkers.getChoosenChecker());
        }
    }
}
