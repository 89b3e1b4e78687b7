/*
 * Hosts the game in a Windows Forms window. Key presses and mouse clicks are passed to the Game
 * object, and each is followed by Invalidate so the next Paint redraws everything. Paint renders
 * into a private bitmap cleared to white, then copies that bitmap to the screen in one DrawImage
 * call. A timer ticking every 500 ms asks the game whether to advance and repaints only when it
 * says yes. InitializeComponent runs before the Game is built, and the Game receives this form.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Checkers2D.gameLib;

namespace Checkers2D
{    
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Off-screen buffer, created on the first Paint with the client size at that moment and
        /// reused after that.
        /// </summary>
        private Bitmap backBuffer;
        private Game game;

        private System.ComponentModel.IContainer components;

        public Form1()
        {
            InitializeComponent();
            game = new Game(this);
        }

        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (backBuffer == null)
            {
                backBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }
            
            // The whole frame is drawn here first and only then shown, so the visible surface is
            // never left cleared between steps.
            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                g.Clear(Color.White);
                game.draw(g);
            }
            e.Graphics.DrawImage(backBuffer, 0, 0);
        }

        private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            game.mouseDown(e.X, e.Y);
            this.Invalidate();
        }

        private void Form1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Arrow keys, Enter and the two menu keys map one-to-one onto game calls; any other key is
        /// ignored and causes no repaint.
        /// </summary>
        private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {               
                case Keys.Left:
                    game.keyLeftPushed();
                    this.Invalidate();
                    break;
                case Keys.Right:
                    game.keyRightPushed();
                    this.Invalidate();
                    break;
                case Keys.Up:
                    game.keyUpPushed();
                    this.Invalidate();
                    break;
                case Keys.Down:
                    game.keyDownPushed();
                    this.Invalidate();
                    break;
                case Keys.Enter:
                    game.keyEnterPushed();
                    this.Invalidate();
                    break;
                // Both the Alt key (Windows Forms cannot tell the right one from the left here) and
                // Backspace leave for the main menu.
                case Keys.Menu:
                    game.mainMenu();
                    this.Invalidate();
                    break;
                case Keys.Back:
                    game.mainMenu();
                    this.Invalidate();
                    break;
            }

        }

        private void Form1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {

        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // The result of continueGame decides whether anything changed; false skips the
            // repaint.
            if (game.continueGame())
                this.Invalidate();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MainMenu mainMenu1;

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer1.Enabled = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Checkers2D";
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion        
    }
}
