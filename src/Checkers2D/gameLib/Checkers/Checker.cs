/*
 * A single piece: its side (WHITE or BLACK), its board cell and whether it has been crowned. set
 * always clears the crown, so the copy constructor restores bIsQueen after calling it.
 */
namespace Checkers2D.gameLib.Checkers
{
    internal class Checker
    {
        public const byte WHITE = 1;
        public const byte BLACK = 2;

        public byte typeAlly;
        public byte x;
        public byte y;
        public bool bIsQueen;

        public Checker(Checker checker)
        {
            set(checker.typeAlly, checker.x, checker.y);
            bIsQueen = checker.bIsQueen;
        }

        public Checker(byte typeAlly, byte x, byte y)
        {
            set(typeAlly, x, y);
        }

        public void set(byte typeAlly, byte x, byte y)
        {
            this.typeAlly = typeAlly;
            this.x = x;
            this.y = y;
            bIsQueen = false;
        }

        public void setPosition(byte x, byte y)
        {
            this.x = x;
            this.y = y;
        }

        public byte getEnemy()
        {
            // Any typeAlly other than WHITE yields WHITE.
            return WHITE == typeAlly ? BLACK : WHITE;
        }
    }
}
