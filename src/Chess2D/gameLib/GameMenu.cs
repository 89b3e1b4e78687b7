/*
 * Draws a title-screen menu over a background image scaled to destRect and turns mouse clicks and
 * cursor keys into game actions. Inactive items are left out of layout, hit-testing and cursor
 * movement, and an item's row is its position among the active items. A click selects an item, and
 * a second click on the selected item runs it as cursorEnter does. Only New Game, Two Players,
 * About and Exit have actions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Chess.gameLib.helpers;

namespace Chess2D.gameLib {
    class GameMenu {

        /// <summary>
        /// Item indices; each must match the position of its entry in itemsName and itemsActivated.
        /// </summary>
        public const Int32 NUM_ITEMS=9;
        public const Int32 START_NEW_GAME=0;
        public const Int32 TWO_PLAYERS=1;
        public const Int32 DIFFICULTY=2;
        public const Int32 SHOW_HELP=3;
        public const Int32 PLAYER=4;
        public const Int32 STYLE=5;
        public const Int32 SOUND=6;
        public const Int32 ABOUT=7;
        public const Int32 EXIT=8;
        public const String GAME_MENU_FILENAME="game_menu.gif";
        public const String GAME_TITLE="Checkers2D";
        public const String GAME_STUDIO_TITLE="Author: Jordan Sample \nBluefield Labs\\Bluefield Labs";
        public const String GAME_ABOUT_INFO="Checkers2D. \nAuthor: Jordan Sample \nBluefield Labs\\Bluefield Labs";
        
        private Tile imgMenu;
        private Rectangle destRect;
        private Checkers2D.gameLib.Game game;
        private Int32 selectedItem;
        String[] itemsName=new String[] {
            " New Game ",
            "Two Players",
            "Difficulty" ,
            "Help" ,
            "Player" ,
            "Style",
            "Sound",
            "About",
            "Exit",
        };
        /// <summary>
        /// False entries (Help, Player, Sound) are neither drawn nor reachable by mouse or cursor.
        /// </summary>
        bool[] itemsActivated=new bool[] {
            true,
            true,
            true,
            false,
            false,
            true,
            false,
            true,
            true,
        };
        public GameMenu(Rectangle destRect,Checkers2D.gameLib.Game game) {
            this.destRect=destRect;
            this.game=game;
            load();
        }
        private void load() {
            Image image=Tile.createImage(GameMenu.GAME_MENU_FILENAME);
            imgMenu=new Tile(image,new Rectangle(0,0,image.Width,image.Height),destRect.Width,destRect.Height);
        }
        /// <summary>
        /// Returns the index of the active item under (x,y), or -1 outside the menu or in the gap
        /// between rows, which are 20 high on a 30-pixel pitch.
        /// </summary>
        private Int32 itemIndex(Int32 x,Int32 y) {
            Point p=new Point(x,y);
            Rectangle rMenu=getMenuRect();
            if (!rMenu.Contains(p))
                return -1;
            for (Int32 i=0;i<itemsName.Length;i++) {
                if (itemsActivated[i]) {
                    if (getItemRect(i).Contains(p))
                        return i;
                }
            }
                
            return -1;
        }
        /// <summary>
        /// A click on the already selected item runs it, and a click off any active item changes
        /// nothing.
        /// </summary>
        public void mouseDown(Int32 x,Int32 y) {
            Int32 item=itemIndex(x,y);
            if (0<=item) {
                if (selectedItem==item) {
                    cursorEnter();
                    return;
                }
                selectedItem=item;
            }
        }
        /// <summary>
        /// Moves to the nearest active item above and stays put at the top. Example: from Style
        /// (5), Player and Help are inactive, so it goes to Difficulty (2).
        /// </summary>
        public void cursorUp() {
            for (Int32 i=selectedItem;i>0;i--) {
                if (itemsActivated[i-1]) {
                    selectedItem=i-1;
                    return;
                }
            }
        }
        /// <summary>
        /// Example: from Difficulty (2) it skips Help and Player and lands on Style (5).
        /// </summary>
        public void cursorDown() {
            for (Int32 i=selectedItem;i<NUM_ITEMS-1;i++) {
                if (itemsActivated[i+1]) {
                    selectedItem=i+1;
                    return;
                }
            }
        }
        public void cursorEnter() {
            selectItem();
        }
        /// <summary>
        /// Items without a case, such as Difficulty and Style, do nothing.
        /// </summary>
        public void selectItem() {
            switch (selectedItem) {
                case START_NEW_GAME:
                    game.startGame(Checkers2D.gameLib.Game.CHECKERS_GAME);
                    break;
                case TWO_PLAYERS:
                    game.startGame(Checkers2D.gameLib.Game.TWO_PLAYERS);
                    break;
                case EXIT:
                    game.close();
                    break;
                case ABOUT:
                    MessageBox.Show(GAME_ABOUT_INFO);
                    break;
            }
        }

        /// <summary>
        /// Counts the active items before the given index, which gives its row; for example, Style
        /// (5) has items 0, 1 and 2 active before it, so its row is 3.
        /// </summary>
        private Int32 indexItemsActivated(Int32 selectedItem) {
            Int32 iIndex=0;
            for (Int32 i=0;i<selectedItem;i++) {
                if (itemsActivated[i])
                    iIndex = iIndex+1;
            }
            return iIndex;
        }
        private Int32 numItemsActivated() {
            return indexItemsActivated(itemsName.Length);
        }
        private Rectangle getMenuRect() {
            Int32 x=destRect.X+destRect.Width/2-50;
            // With 6 active items the menu starts 72 pixels above the vertical centre and is 180
            // pixels high.
            Int32 y=destRect.Y+destRect.Height/2-numItemsActivated()*12;
            Rectangle rMenu=new Rectangle(x,y,
                90,
                numItemsActivated()*30);
            return rMenu;
        }
        private Rectangle getItemRect(Int32 itemIndex) {
            Rectangle rMenu=getMenuRect();
            Rectangle r=new Rectangle(rMenu.X,rMenu.Y+indexItemsActivated(itemIndex)*30,
                                      90,
                                     20);
            return r;
        }
        public void drawBackground(Graphics g) {
            imgMenu.draw(g,0,0);
        }
        public void draw(Graphics g) {
            imgMenu.draw(g,0,0);

            Int32 i=0;
            while (i<itemsName.Length) {
                if (itemsActivated[i]) {
                Rectangle r=getItemRect(i);
                drawItem(g,r.X,r.Y,itemsName[i]);
                }
                i++;
            }
            // selectedItem starts at 0 and is only set to active items, so the highlight always
            // sits on a drawn row.
            Rectangle rs=getItemRect(selectedItem);
            using (Pen pen=new Pen(Color.LightSteelBlue,1)) g.DrawRectangle(pen,rs);

        }
        /// <summary>
        /// The text box is 170 pixels wide, wider than the 90-pixel hit rectangle; the font and
        /// brush are created and disposed on each call.
        /// </summary>
        public static void drawItem(Graphics g,Int32 x,Int32 y,String text) {
            Int32 size=10;
            Font fText=new Font(FontFamily.GenericSansSerif,size,FontStyle.Regular);
            Rectangle rText=new Rectangle(x,y,size*17,20);
            SolidBrush br=new SolidBrush(Color.LightPink);
            g.DrawString(text,fText,br,rText);
            fText.Dispose();
            br.Dispose();
        }

    }
}
