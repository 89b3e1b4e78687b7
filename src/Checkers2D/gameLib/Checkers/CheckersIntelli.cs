/*
 * Chooses the computer's move. getComputerPass fetches every pass for one side from CheckersLogic
 * and checks once whether any of them is a forward hit. It then scores each pass and keeps the
 * best one. A score comes from 100 per captured checker, from CheckersLogic's hit result, or from
 * the change in a 64-entry position table.
 */
using Checkers2D.gameLib.Helpers;

namespace Checkers2D.gameLib.Checkers
{
	internal static class CheckersIntelli
	{
		/// <summary>
		/// Each table has one byte per cell, stored row by row and read as VALUES[y*CELLS_DIMENSION
		/// + x]; queens of both sides share VALUES_QUEEN.
		/// </summary>
		private static byte[] VALUES_BLACK = {0,15,0,15,0,15,0,15,
												 25,0,22,0,20,0,22,0,
												 0,45,0,40,0,42,0,50,
												 60,0,55,0,55,0,57,0,
												 0,67,0,65,0,67,0,70,
												 80,0,75,0,75,0,75,0,
												 0,85,0,85,0,85,0,90,
												 100,0,100,0,100,0,100,0 };

		private static byte[] VALUES_WHITE = {100,0,100,0,100,0,100,0,
											  0,85,0,85,0,85,0,90,
											  80,0,75,0,75,0,75,0,
											  0,67,0,65,0,67,0,70,
											  60,0,55,0,55,0,57,0,
											  0,45,0,40,0,42,0,50,
											  25,0,22,0,20,0,22,0,
											  0,15,0,15,0,15,0,15 };

		private static byte[] VALUES_QUEEN = { 0,15,0,15,0,15,0,15,
											   45,0,40,0,42,0,50,0,
											   0,80,0,75,0,75,0,75,
											   67,0,65,0,67,0,70,0,
											   0,100,0,100,0,100,0,100,
											   80,0,75,0,75,0,75,0,
											   0,45,0,40,0,42,0,50,
											   15,0,15,0,15,0,15,0 };

		public const byte CELLS_DIMENSION = 8;

		/// <summary>
		/// for pass without hiting neither forward hits exist
		/// </summary>
		private static int getCheckerPassValuationNoHiting(CheckerPass pass)
		{
			// Example: a black non-queen moving from (1,0), value 15, to (0,1), value 25, scores
			// 25 - 15 = 10; an off-board target scores -100 minus the start value.
			return getCheckerSituatedValuation(pass.checker, pass.xTo, pass.yTo) - 
				getCheckerSituatedValuation(pass.checker, pass.xPrev, pass.yPrev);
		}

		/// <summary>
		/// vrati hodnotu policka pro dany figurku podle jeji pozice
		/// </summary>
		private static int getCheckerSituatedValuation(Checker checker, int x, int y)
		{
			if(null == checker)
				return -100;

			if(checker.bIsQueen)
				return getCheckerSituatedValuation(x, y, VALUES_QUEEN);
			else return getCheckerSituatedValuation(x, y, (Checker.WHITE == checker.typeAlly ? VALUES_WHITE : VALUES_BLACK));
		}

		private static int getCheckerSituatedValuation(int x, int y, byte[] VALUES)
		{
			// The bounds check must come first, because x=8,y=0 would otherwise read index 8, a
			// cell in the next row.
			if(!CheckersLogic.cellExist(x, y))
				return -100;

			return VALUES[y*CELLS_DIMENSION + x];
		}

		private static int getCheckersHitingResultAfterPass(CheckerPass pass)
		{
			return CheckersLogic.getCheckersHitingAfterPassNormal(pass.checkersBoard, pass);
		}

		private static int getCheckerPassValuation(CheckerPass pass, bool bIsForwardHitsExist)
		{
			// Through passes score -1, so any pass scoring 0 or more beats them.
			if(CheckerPass.TYPE_THROUGTH == pass.type)
				return -1;

			// With a forward hit present, simple passes score -1 and ended passes score 100 per
			// defeated checker, e.g. two captures give 200.
			if(bIsForwardHitsExist)
			{
				if(CheckerPass.TYPE_SIMPLE == pass.type)
					return -1;
				else return pass.getHitedEnemyCheckers()*100;
			}
			else // for check for low valued passes
			{
				// Here no pass is ended or through, because isForwardHitExist would otherwise have
				// returned true; a backward hit still earns 100 per capture.
				if(CheckerPass.TYPE_ENDED_BACK == pass.type)
					return pass.getHitedEnemyCheckers()*100;
			}

			int hitingValuation = getCheckersHitingResultAfterPass(pass);
			// Only a zero hit result falls back to the positional score.
			if(0 == hitingValuation)
				return getCheckerPassValuationNoHiting(pass);
			else return hitingValuation;
		}

		public static bool isForwardHitExist(CheckerPass[] checkersPasses)
		{
			for(int i=0; i<checkersPasses.Length; i++)
				if(CheckerPass.TYPE_ENDED == checkersPasses[i].type || CheckerPass.TYPE_THROUGTH == checkersPasses[i].type)
					return true;

			return false;
		}

		public static CheckerPass[] getComputerPass(CheckersBoard checkersBoard, byte ally)
		{
			CheckerPass[] checkerPasses = CheckersLogic.getCheckersPasses(checkersBoard, ally);
			// When a side has no passes the method returns null, not an empty array.
			if(checkerPasses == null || checkerPasses.Length == 0)
				return null; 

			bool bIsForwardHitsExist = isForwardHitExist(checkerPasses);
			CheckerPass chosenOne = checkerPasses[0];
			int maxVal = getCheckerPassValuation(chosenOne, bIsForwardHitsExist);
			for(int i=1; i<checkerPasses.Length; i++)
			{
				int curVal = getCheckerPassValuation(checkerPasses[i], bIsForwardHitsExist);
				// Strict > keeps the earliest pass when scores are equal.
				if(curVal > maxVal)
				{
					chosenOne = checkerPasses[i];
					maxVal = curVal;
				}
			}

			return new CheckerPass[]{chosenOne};
		}
	}
}
