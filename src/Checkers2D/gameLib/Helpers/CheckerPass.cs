/*
 * Describes one move, holding its board, the moving checker, the start and target cells, a type
 * code and the captured checkers. Copies of this struct share the same ArrayList instances.
 */
using System.Collections;
using Checkers2D.gameLib.Checkers;

namespace Checkers2D.gameLib.Helpers
{
	internal struct CheckerPass
	{
		public const byte TYPE_SIMPLE = 0;
		public const byte TYPE_ENDED = 1; // this is hit situation
		public const byte TYPE_THROUGTH = 2;
		public const byte TYPE_ENDED_BACK = 3; // backward situation, low valued hit

		public CheckersBoard checkersBoard;
		public Checker checker;
		public int xPrev, yPrev, xTo, yTo;
		public byte type;

		/// <summary>
		/// The list must hold only Checker objects, or ArrayList.ToArray in getDefeatedCheckers
		/// throws InvalidCastException.
		/// </summary>
		public ArrayList defeatedCheckers;

		public bool bIsQueen;
		public ArrayList cpsPrev; // used only for queen'a passes creation
		
		public CheckerPass(CheckersBoard cb, Checker checker, int xPrev, int yPrev, int xTo, int yTo, byte type)
		{
			this.checkersBoard = cb;

			this.checker = checker;
			this.xPrev = xPrev;
			this.yPrev = yPrev;
			this.xTo = xTo;
			this.yTo = yTo;
			this.type = type;

			defeatedCheckers = new ArrayList();

			// checker must not be null; the queen flag is captured here, so later changes to the
			// checker are not reflected.
			bIsQueen = checker.bIsQueen;
			cpsPrev = new ArrayList();
		}

		public Checker[] getDefeatedCheckers()
		{
			return (Checker[])(defeatedCheckers.ToArray(typeof(Checker)));
		}

		public int getHitedEnemyCheckers()
		{
			return defeatedCheckers.Count;
		}

		public CheckersBoard getCheckersBoardAfterPass()
		{
			CheckersBoard returnCheckersBoard = new CheckersBoard(checkersBoard);
			// Moves the piece at checkers[yPrev][xPrev] on the new board, not this.checker, so
			// arrays are indexed by row then column.
			returnCheckersBoard.moveTo(returnCheckersBoard.checkers[yPrev][xPrev], (byte)xTo, (byte)yTo);
			return returnCheckersBoard;
		}
	}
}
