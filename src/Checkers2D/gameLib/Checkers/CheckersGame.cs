/*
 * Runs one checkers match between player one and either a second human or the computer. It holds
 * the board, the turn flag, the selected checker and the match status. Board clicks arrive through
 * setChoosenCheckerOrPassTo, which either selects a movable checker or moves the selected one, and
 * arrow keys shift the selection through KeyboardProcess. Each move goes through playerPass,
 * player2Pass or computerPass, which apply it to the board, flip the turn flag, clear the
 * selection and then call correctStatus. Rule checks come from CheckersLogic, and the computer's
 * choice of move comes from CheckersIntelli.
 */
using Checkers2D.gameLib.Common;
using Checkers2D.gameLib.Helpers;
using System.Drawing;
using System.Windows.Forms;
using Ally = Checkers2D.gameLib.Checkers.Checker;

namespace Checkers2D.gameLib.Checkers
{
    class CheckersGame
    {
        /// <summary>
        /// These two values are what the constructor's bIsPlayerTwo argument takes: false means the
        /// opponent is the computer, true means a second human.
        /// </summary>
        public const bool PLAYER_COMPUTER = false;
        public const bool PLAYER_TWO = true;

        /// <summary>
        /// GAME means the match is still running, and every other code is a final state. Once the
        /// status leaves GAME, checkStatus makes passTo refuse further moves.
        /// </summary>
        public const byte GAME = 1;
        public const byte NOBODY_WIN = 2;
        public const byte PLAYER1_WIN_COMP = 3;
        public const byte PLAYER1_WIN_P2 = 4;
        public const byte PLAYER2_WIN = 5;
        public const byte COMPUTER_WIN = 6;
        public const byte GAME_DEMO_ENDED = 7;
        /// <summary>
        /// Limit on the number of correctStatus calls, which is one per half-move.
        /// </summary>
        private const int MAX_DEMO_PASSES = 20;

        CheckersBoard checkersBoard = new CheckersBoard();

        public bool bIsPlayerTwo;
        /// <summary>
        /// True means it is player one's turn, and its starting value makes player one move first.
        /// </summary>
        public bool bIsPlayerOnePass = true;
        /// <summary>
        /// Nothing in this class changes it, so player one always plays white here.
        /// </summary>
        private bool bIsPlayerOneWhite = true;
        /// <summary>
        /// Null until a click selects a checker, and reset to null after every move.
        /// </summary>
        private Checker choosenChecker;

        byte gameStatus = GAME;

        /// <summary>
        /// Counts calls to correctStatus, checked against MAX_DEMO_PASSES.
        /// </summary>
        private int numDemoPasses = 0;

        public CheckersGame(bool bIsPlayerTwo)
        {
            this.bIsPlayerTwo = bIsPlayerTwo;
        }

        /// <summary>
        /// With bIsPlayerOneWhite true, this gives WHITE on player one's turn and BLACK on the
        /// other side's turn.
        /// </summary>
        private byte getCurrAlly()
        {
            if(bIsPlayerOnePass && bIsPlayerOneWhite)
            {
                return Ally.WHITE;
            }
            else
            {
                return Ally.BLACK;
            }
        }

        /// <summary>
        /// Возвращает текущее состояние партии
        /// </summary>
        public byte getGameStatus()
        {
            return gameStatus;
        }

        /// <summary>
        /// Нажатие клавиши "влево"
        /// </summary>
        public bool keyLeftPushed()
        {
            if (null == choosenChecker)
            {
                return false;
            }

            // The key handlers return true whenever a checker is selected, even when
            // KeyboardProcess hands back the same checker, and the result becomes the new
            // selection.
            choosenChecker = KeyboardProcess.keyLeftPushed(getCheckersBoard(), choosenChecker);
            return true;
        }

        /// <summary>
        /// Нажатие клавиши "вправо"
        /// </summary>
        public bool keyRightPushed()
        {
            if (null == choosenChecker)
            { 
                return false;
            }

            // Same contract as the left key.
            choosenChecker = KeyboardProcess.keyRightPushed(getCheckersBoard(), choosenChecker);
            return true;
        }

        /// <summary>
        /// Нажатие клавиши "вверх"
        /// </summary>
        public bool keyUpPushed()
        {
            if (null == choosenChecker)
            { 
                return false;
            }

            choosenChecker = KeyboardProcess.keyUpPushed(getCheckersBoard(), choosenChecker);
            return true;
        }

        /// <summary>
        /// Нажатие клавиши "вниз"
        /// </summary>
        public bool keyDownPushed()
        {
            if (null == choosenChecker)
            { 
                return false;
            }

            choosenChecker = KeyboardProcess.keyDownPushed(getCheckersBoard(), choosenChecker);
            return true;
        }

        /// <summary>
        /// Устанавливаем фишку перемещения цели ходов
        /// </summary>
        public bool setChoosenCheckerOrPassTo(Point pt)
        {
            // Against the computer, clicks made during the computer's turn are ignored, while with
            // a human second player clicks work on both turns.
            if(!(bIsPlayerOnePass || bIsPlayerTwo))
            { 
                return false;
            }

            // Looked up before the move test, and left unused when the click turns into a move.
            var checker = getCheckersBoard().getChecker(pt);

            // The move test runs first, so clicking a legal target moves the piece instead of
            // reselecting; with nothing selected the test is false. Example: with a white checker
            // selected, clicking a legal empty square moves it and returns true, while clicking
            // another movable white checker selects that checker and returns false.
            if (isCheckerCanPass(choosenChecker, pt))
            {
                passTo(choosenChecker, pt);
                return true;
            }
            else if (isCheckerCanPass(checker))
            {
                choosenChecker = checker;
            }

            return false;
        }

        private bool checkStatus()
        {
            // Any status other than GAME counts as finished.
            if (GAME != gameStatus)
            {
                return false;
            }

            return true;
        }

        private void passTo(Checker checker, Point pt)
        {
            if(null == checker)
            {
                return;
            }

            if(!checkStatus())
            {
                return;
            }

            // Dispatches by turn, and the computer branch ignores checker and pt.
            if (bIsPlayerOnePass)
            {
                playerPass(checker, pt.X, pt.Y);
            }
            else
            {
                if (bIsPlayerTwo)
                {
                    player2Pass(checker, pt.X, pt.Y);
                }
                else
                {
                    computerPass();
                }
            }
        }

        private void correctStatus(byte currPlayer)
        {
            // The turn flag has already been flipped by the caller, so getCurrAlly here names the
            // side about to move, not the side that just moved. The status is taken for that side.
            var sideStatus = CheckersLogic.gameStatus(
                getCheckersBoard(), getCurrAlly());

            // MATE ends the game in favour of the code passed in by the caller. NOTHING ends it as
            // a draw. Any other value leaves the status unchanged.
            if(CheckersLogic.MATE == sideStatus)
            {
                gameStatus = currPlayer;
            }
            else
            if (CheckersLogic.NOTHING == sideStatus)
            {
                gameStatus = NOBODY_WIN;
            }

            // Incremented on every call, including the computer's no-move case.
            this.numDemoPasses++;

            // This overrides any win or draw just set. For example, the twentieth call ends with
            // GAME_DEMO_ENDED even if the same call found MATE.
            if( MAX_DEMO_PASSES <= this.numDemoPasses )
            {
                gameStatus = GAME_DEMO_ENDED;
            }
        }

        public bool playerPass(Checker checker, int x, int y)
        {
            if(!bIsPlayerOnePass)
            {
                return false;
            }

            // The move is not checked here; setChoosenCheckerOrPassTo has already checked it with
            // isCheckerCanPass. CheckersLogic.getCheckerPass builds the pass from the checker and
            // target, and the board applies it.
            getCheckersBoard().pass(CheckersLogic.getCheckerPass(getCheckersBoard(), checker, x, y));
            bIsPlayerOnePass = false;
            choosenChecker = null;

            // The winner code depends on whether the opponent is human or the computer.
            correctStatus(bIsPlayerTwo? PLAYER1_WIN_P2 : PLAYER1_WIN_COMP);

            return true;
        }

        public bool player2Pass(Checker checker, int x, int y)
        {
            // Mirrors playerPass: this only acts while it is not player one's turn.
            if (bIsPlayerOnePass)
            {
                return false;
            }

            getCheckersBoard().pass(CheckersLogic.getCheckerPass(getCheckersBoard(), checker, x, y));
            bIsPlayerOnePass = true;
            choosenChecker = null;

            correctStatus(PLAYER2_WIN);

            return true;
        }

        public bool computerPass()
        {
            if (bIsPlayerOnePass)
            {
                return false;
            }

            // Asks for candidate passes for the side to move and applies only the first one.
            var passes = CheckersIntelli.getComputerPass(getCheckersBoard(), getCurrAlly());
            
            if (null != passes && passes.Length > 0)
            {
                getCheckersBoard().pass(passes[0]);
            }
            else
            {
                // With no pass available the turn flag is not flipped, so correctStatus judges the
                // computer's own side, and a MATE result there gives PLAYER1_WIN_COMP.
                correctStatus(PLAYER1_WIN_COMP);

                return false;
            }

            bIsPlayerOnePass = true;
            choosenChecker = null;

            // The turn has already flipped, so the status is judged for player one's side, and
            // MATE there gives COMPUTER_WIN.
            correctStatus(COMPUTER_WIN);

            return true;
        }

        /// <summary>
        /// Получем выделенную фишку
        /// </summary>
        public Checker getChoosenChecker()
        {
            return choosenChecker;
        }

        /// <summary>
        /// Текущее состояние доски
        /// </summary>
        public CheckersBoard getCheckersBoard()
        {
            return checkersBoard;
        }

        /// <summary>
        /// Получаем фишки которые можно переместить
        /// </summary>
        public Checker[] getCheckersThatCanPass()
        {
            return CheckersLogic.getCheckersThatCanPass(getCheckersBoard(), getCurrAlly());
        }

        /// <summary>
        /// Получаем ходы выделенной фишки
        /// </summary>
        public byte[] getChoosenCheckerPasses()
        {
            // Takes the selected checker's filtered passes, captures included, and turns them into
            // bytes with getCheckerPasses.
            return CheckersLogic.getCheckerPasses(
                CheckersLogic.getCheckerFilteredPassesWithThrougth(getCheckersBoard(), choosenChecker));
        }

        /// <summary>
        /// Ходы выделенной фишки, при которых выбиваются фишки соперника
        /// </summary>
        public byte[] getChoosenCheckerPassesThrougth()
        {
            // Same chain as getChoosenCheckerPasses, with getCheckerPassesThrougth keeping only
            // the capturing passes.
            return CheckersLogic.getCheckerPasses(
                CheckersLogic.getCheckerPassesThrougth(
                    CheckersLogic.getCheckerFilteredPassesWithThrougth(getCheckersBoard(), choosenChecker)
                ));
        }

        public Checker getChecker(Point pt)
        {
            // The board is indexed by row Y first, then column X, with no range check here.
            return getCheckersBoard().checkers[pt.Y][pt.X];
        }

        /// <summary>
        /// Проверяем, можем ли мы ходить фишкой
        /// </summary>
        public bool isCheckerCanPass(Point ptPos, Point ptTo)
        {
            // Looks up the checker standing at ptPos and tests whether it may move to ptTo.
            return isCheckerCanPass(getCheckersBoard().checkers[ptPos.Y][ptPos.X], ptTo);
        }

        /// <summary>
        /// Проверяем, можем ли мы ходить фишкой
        /// </summary>
        public bool isCheckerCanPass(Point pt)
        {
            return isCheckerCanPass(getCheckersBoard().checkers[pt.Y][pt.X]);
        }

        /// <summary>
        /// Проверяем, можем ли мы ходить фишкой
        /// </summary>
        private bool isCheckerCanPass(Checker checker)
        {
            if (null == checker)
            {
                return false;
            }

            // Ownership rule: on player one's turn the checker must have player one's colour, and
            // otherwise the opposite colour; CheckersLogic must also report that it has a move.
            if (bIsPlayerOnePass)
            {
                if (((bIsPlayerOneWhite && Ally.WHITE == checker.typeAlly) ||
                    (!bIsPlayerOneWhite && Ally.BLACK == checker.typeAlly)) &&
                    CheckersLogic.isCheckerCanPass(getCheckersBoard(), checker))
                {
                    return true;
                }
            }
            else
            {
                if (((bIsPlayerOneWhite && Ally.BLACK == checker.typeAlly) ||
                    (!bIsPlayerOneWhite && Ally.WHITE == checker.typeAlly)) &&
                    CheckersLogic.isCheckerCanPass(getCheckersBoard(), checker))
                {
                    return true;
                }
            }

            return false;
        }

        private bool isCheckerCanPass(Checker checker, Point pt)
        {
            return isCheckerCanPass(checker, pt.X, pt.Y);
        }


        /// <summary>
        /// Same ownership rule as the single-argument overload, but CheckersLogic is asked about
        /// the move to (x, y) in particular.
        /// </summary>
        private bool isCheckerCanPass(Checker checker, int x, int y)
        {
            if (null == checker)
            {
                return false;
            }

            if (bIsPlayerOnePass)
            {
                if (((bIsPlayerOneWhite && Ally.WHITE == checker.typeAlly) ||
                    (!bIsPlayerOneWhite && Ally.BLACK == checker.typeAlly)) &&
                    CheckersLogic.isCheckerCanPass(getCheckersBoard(), checker, x, y))
                {
                    return true;
                }
            }
            else
            {
                if (((bIsPlayerOneWhite && Ally.BLACK == checker.typeAlly) ||
                    (!bIsPlayerOneWhite && Ally.WHITE == checker.typeAlly)) &&
                    CheckersLogic.isCheckerCanPass(getCheckersBoard(), checker, x, y))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
