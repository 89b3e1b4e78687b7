/*
 * Routes the window's mouse, key and draw calls by currState to the main menu, the running
 * CheckersGame or the end menu. The constructor builds both menus and sets up CheckersBoardHelper
 * for the client rectangle. startGame creates the CheckersGame, and continueGame lets the computer
 * move in single-player mode. After each move endGame checks the status and switches to
 * GAMES_ENDED when play has stopped.
 */
using System.Drawing;
using Checkers2D.gameLib.Helpers;
using Checkers2D.gameLib.Common;
using Chess2D.gameLib;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib
{
	internal class Game
	{
		public const int MAIN_MENU = 1;
		public const int CHECKERS_GAME = 2;
		public const int TWO_PLAYERS = 3;
		public const int GAMES_ENDED = 4;
		public const int GAMES_DEMO_ENDED = 5;

		private GameMenu gameMenu;
		private LevelEndedMenu levelEndedMenu;

		private Rectangle destRect;

		/// <summary>
		/// Plain public int read by every handler; only values matching a case below have any
		/// effect.
		/// </summary>
		public int currState = MAIN_MENU;

		private Form1 form;

		public Game(Form1 form)
		{
			this.form = form;
			set(form.ClientSize.Width, form.ClientSize.Height);
		}

		/// <summary>
		/// Stays null until startGame is called with CHECKERS_GAME or TWO_PLAYERS, and every
		/// game-state handler and GAMES_ENDED dereference it.
		/// </summary>
		private CheckersGame checkersGame = null;

		private void set(int clientSizeWidth, int clientSizeHeight)
		{
			destRect = new Rectangle(0, 0, clientSizeWidth, clientSizeHeight);
			gameMenu = new GameMenu(destRect, this);

			levelEndedMenu = new LevelEndedMenu(destRect, this);

			CheckersBoardHelper.init(destRect);
		}

		public void startGame(int game)
		{
			// currState is set even for values that create no game, so starting with another value
			// leaves checkersGame unchanged.
			currState = game;
			switch(currState)
			{
					// new checkers game
				case CHECKERS_GAME:
					// The constructor flag is false against the computer and true for two players.
					checkersGame = new CheckersGame(false);
					break;
					// two players started
				case TWO_PLAYERS:
					checkersGame = new CheckersGame(true);
					break;
			}
		}

		/// <summary>
		/// returns true if game ended, false otherwise
		/// </summary>
		public bool continueGame()
		{
			// Only single-player mode lets the computer move; a true result from computerPass ends
			// the game with the current status.
			if(CHECKERS_GAME == currState &&
				checkersGame.computerPass()) // pocitac
			{
				endGame(checkersGame.getGameStatus());
				return true;
			}
			return false;
		}

		// return to mainMenu
		public void mainMenu()
		{
			currState = MAIN_MENU;
		}

		public void gameEndedMenu()
		{
			currState = GAMES_ENDED;
		}

		public void endGame(byte gamesStatus)
		{
			// During play, any status other than CheckersGame.GAME opens the end menu.
			if((CHECKERS_GAME == currState || TWO_PLAYERS == currState))
				if(CheckersGame.GAME != gamesStatus)
					gameEndedMenu();

			// Status 7 opens the end menu in every state.
			if(7 == gamesStatus)
				gameEndedMenu();
		}

		public void mouseDown(int x, int y)
		{
			switch(currState)
			{
				case MAIN_MENU:
					gameMenu.mouseDown(x, y);
					break;

				case CHECKERS_GAME:
					// Mouse pixels become a board cell, and the status is checked again after each
					// click.
					checkersGame.setChoosenCheckerOrPassTo(CheckersBoardHelper.getCellsPosition(x, y));
					endGame(checkersGame.getGameStatus());
					break;

				case TWO_PLAYERS:
					checkersGame.setChoosenCheckerOrPassTo(CheckersBoardHelper.getCellsPosition(x, y));
					endGame(checkersGame.getGameStatus());
					break;

				case GAMES_ENDED:
					// The end menu receives the status so it can choose its options.
					levelEndedMenu.mouseDown(x, y, checkersGame.getGameStatus());
					break;
			}
		}

		public void keyLeftPushed()
		{
			switch(currState)
			{
				case CHECKERS_GAME:
					checkersGame.keyLeftPushed();
					break;
				case TWO_PLAYERS:
					checkersGame.keyLeftPushed();
					break;
			}
		}

		public void keyRightPushed()
		{
			switch(currState)
			{
				case CHECKERS_GAME:
					checkersGame.keyRightPushed();
					break;
				case TWO_PLAYERS:
					checkersGame.keyRightPushed();
					break;
			}
		}

		public void keyUpPushed()
		{
			switch(currState)
			{
				case MAIN_MENU:
					gameMenu.cursorUp();
					break;
				case CHECKERS_GAME:
					checkersGame.keyUpPushed();
					break;
				case TWO_PLAYERS:
					checkersGame.keyUpPushed();
					break;
			}
		}

		public void keyDownPushed()
		{
			switch(currState)
			{ 
				case MAIN_MENU:
					gameMenu.cursorDown();
					break;
				case CHECKERS_GAME:
					checkersGame.keyDownPushed();
					break;
				case TWO_PLAYERS:
					checkersGame.keyDownPushed();
					break;
			}
		}

		public void keyEnterPushed()
		{
			switch(currState)
			{
				case MAIN_MENU:
					gameMenu.cursorEnter();
					break;
				case CHECKERS_GAME:
					// In game states Enter only checks the status again.
					endGame(checkersGame.getGameStatus());
					break;
				case TWO_PLAYERS:
					endGame(checkersGame.getGameStatus());
					break;
				case GAMES_ENDED:
					levelEndedMenu.cursorEnter();
					break;
			}
		}

		public void draw(Graphics g)
		{
			switch(currState)
			{
				case MAIN_MENU:
					gameMenu.draw(g);
					break;

				case CHECKERS_GAME:
					gameMenu.drawBackground(g);
					CheckersBoardHelper.draw(g);
					CheckersGameHelper.draw(g, checkersGame);
					break;

				case TWO_PLAYERS:
					gameMenu.drawBackground(g);
					CheckersBoardHelper.draw(g);
					CheckersGameHelper.draw(g, checkersGame);
					break;

				case GAMES_ENDED:
					gameMenu.drawBackground(g);
					CheckersBoardHelper.draw(g);
					// The end state draws the final board under the end menu.
					CheckersGameHelper.draw(g, checkersGame); // draws cousrsor too

					levelEndedMenu.draw(g, checkersGame.getGameStatus());
					break;
			}
		}

		public void close()
		{
			form.Close();
		}
	}
}
