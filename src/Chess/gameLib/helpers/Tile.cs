/*
 * A rectangular part of an image drawn scaled to a fixed width and height, plus outline helpers.
 * Images come from resources embedded in the executing assembly under the name prefix IMAGE_PATH,
 * so a filename must match an embedded resource. The constructors taking only a filename use the
 * whole image as the source, and the one-argument form also keeps its natural size.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace Chess.gameLib.helpers
{
    internal class Tile
    {
        public const string GAME_TITLE = "Checkers2D";
        public const string IMAGE_FOLDER = "images";
        /// <summary>
        /// Gives "Checkers2D.images.", so "cell_white.gif" is looked up as
        /// "Checkers2D.images.cell_white.gif".
        /// </summary>
        public const string IMAGE_PATH = "Checkers2D." + IMAGE_FOLDER + ".";

        public Image img;
        public Rectangle srcRect;
        public int width;
        public int height;

        public Tile(Image img, Rectangle srcRect, int width, int height)
        {
            this.img =img;
            this.srcRect = srcRect;
            this.width = width;
            this.height = height;
        }

        public Tile(string filename, Rectangle srcRect, int width, int height)
        {
            img = createImage(filename);
            this.srcRect = srcRect;
            this.width = width;
            this.height = height;
        }


        public Tile(string filename, int width, int height)
        {
            img = createImage(filename);
            srcRect = new Rectangle(0, 0, img.Width, img.Height);
            this.width = width;
            this.height = height;
        }

        public Tile(string filename)
        {
            img = createImage(filename);
            srcRect = new Rectangle(0, 0, img.Width, img.Height);
            width = img.Width;
            height = img.Height;
        }
        
        public static Image createImage(string filename)
        {
            Assembly thisExe = Assembly.GetExecutingAssembly();			
            Image image = new Bitmap(thisExe.GetManifestResourceStream(IMAGE_PATH + filename));
            return image; 
        }

        public void draw(Graphics g, int x, int y)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            g.DrawImage(img, rect, srcRect, GraphicsUnit.Pixel);
        }

        public void drawAlpha(Graphics g, int x, int y, ImageAttributes attr)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            // The attributes carry the color key set by CheckersHelper, so pixels of the keyed
            // color are left out of the drawing.
            g.DrawImage(img, rect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, attr);
        }

        public void drawGrid(Graphics g, int x, int y, Color color)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            // A 2-pixel pen for cell highlights; the static overload below uses 1 pixel for the
            // board border.
            using (Pen pen = new Pen(color, 2)) g.DrawRectangle(pen, rect);
        }

        public static void drawGrid(Graphics g, Rectangle destRect, Color color)
        {
            using (Pen pen = new Pen(color, 1)) g.DrawRectangle(pen, destRect);
        }
    }
}
