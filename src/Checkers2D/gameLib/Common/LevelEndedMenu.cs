/*
 * Shows the end-of-game message as one boxed item in the middle of its rectangle and returns to
 * the main menu when that item is clicked. The game status byte from CheckersGame picks the text.
 * A status with no matching case yields an empty string: draw skips it, and it gives a zero-width
 * box that no click can hit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Chess.gameLib;
using Chess2D.gameLib;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib.Common
{
    internal class LevelEndedMenu
    {
        public  const string PLAYER1_WIN_COMP = " Congratulations! You Win! ";
        public  const string PLAYER1_WIN_P2 = " Player One Win! ";
        public  const string PLAYER2_WIN = " Player Two Win! ";
        public  const string COMPUTER_WIN = " Sorry! But, You Mate! ";
        public  const string NOBODY_WIN = " Nobody Wins! ";
        public  const string GAME_DEMO_ENDED = " Please, buy full version! ";
    
        private Rectangle destRect;
        private Game game;

        public LevelEndedMenu(Rectangle destRect, Game game)
        {
            this.destRect = destRect;
            this.game = game;
        }

        public void cursorEnter()
        {
            game.mainMenu();
        }

        private string getStatusString(byte gameStatus)
        {
            string statusString = "";
            switch (gameStatus)
            {
                case CheckersGame.NOBODY_WIN:
                    statusString = NOBODY_WIN;
                    break;
                case CheckersGame.PLAYER1_WIN_COMP:
                    statusString = PLAYER1_WIN_COMP;
                    break;
                case CheckersGame.PLAYER1_WIN_P2:
                    statusString = PLAYER1_WIN_P2;
                    break;
                case CheckersGame.PLAYER2_WIN:
                    statusString = PLAYER2_WIN;
                    break;
                case CheckersGame.COMPUTER_WIN:
                    statusString = COMPUTER_WIN;
                    break;
                case 7:
                    statusString = GAME_DEMO_ENDED;
                    break;
            }
            return statusString;
        }

        public void mouseDown(int x, int y, byte gameStatus)
        {
            if (getSelectedItemRect(gameStatus).Contains(new Point(x, y)))
                cursorEnter();
        }

        public Rectangle getSelectedItemRect(byte gameStatus)
        {
            string text = getStatusString(gameStatus);
            // Text width is estimated at 6 pixels per character, so the box is text.Length*6 wide
            // and starts half that width left of the centre. " Nobody Wins! " has 14 characters,
            // giving an 84-pixel box from centre minus 42. The box is 20 pixels tall, with its top
            // 15 pixels above the centre.
            int cursorX = destRect.X + destRect.Width / 2 - text.Length * 3;
            int cursorY = destRect.Y + destRect.Height / 2 - 15;
            Rectangle rect = new Rectangle(cursorX, cursorY, text.Length * 6, 20);
            return rect;
        }

        public void draw(Graphics g, byte gameStatus)
        {
            string text = getStatusString(gameStatus);
            if (text.Length == 0)
                return;
            Rectangle rect = getSelectedItemRect(gameStatus);
            // The frame uses the same rectangle that mouseDown tests for hits.
            GameMenu.drawItem(g, rect.X, rect.Y, text);
            using (Pen pen = new Pen(Color.LightSteelBlue, 1)) g.DrawRectangle(pen, rect);
        }
    }
}
