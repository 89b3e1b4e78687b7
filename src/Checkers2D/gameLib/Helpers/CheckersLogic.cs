/*
 * Generates and filters legal checkers moves on an 8x8 board, reports game status, and scores a
 * candidate move by how exposed its landing square is. getComplicatedPasses recursively follows
 * capture chains and records each jump as its own CheckerPass. getSimplePasses adds one-square
 * steps. The filters check whether any piece of the side has a capture reached by a forward first
 * jump, and keep either the capture passes or the plain steps and backward-chain endings. The
 * lookup methods match a target square against the filtered list by cell index y*8+x, and the
 * scoring methods read the board before the move and, in some cases, a copy after it.
 */
using System;
using System.Drawing;
using Checkers2D.gameLib;
using Checkers2D.gameLib.Checkers;
using Checkers2D.gameLib.Helpers;
using Chess.gameLib.helpers;
using System.Windows.Forms;

namespace Checkers2D.gameLib.Helpers {
    static class CheckersLogic {
        /// <summary>
        /// Board side length. Rows index checkers[y] and columns [x], both 0 to 7, and a cell index
        /// is y*8+x, so 0 to 63.
        /// </summary>
        public const byte CELLS_DIMENSION=8;
        /// <summary>
        /// Codes returned by gameStatus: GAME while both sides have pieces and the side asked about
        /// has a pass, NOTHING when both have pieces but it has no pass, WIN when only it has
        /// pieces, MATE when it has none.
        /// </summary>
        public const byte GAME=1;
        public const byte NOTHING=2;
        public const byte WIN=3;
        public const byte MATE=4;

        /// <summary>
        /// Adds one entry per filtered pass, so a checker with three possible passes appears three
        /// times, in board-scan order.
        /// </summary>
        public static Checker[] getCheckersThatCanPass(CheckersBoard cb, byte checkersAlly){
            CheckerPass[] cps = getCheckersPasses(cb,checkersAlly);
            System.Collections.ArrayList alCheckers = new System.Collections.ArrayList(cps.Length);
            for (int i=0;i<cps.Length;i++){
                alCheckers.Add(cps[i].checker);
            }
            return (Checker[])alCheckers.ToArray(typeof(Checker));
        }

        /// <summary>
        /// Whether a forward capture exists anywhere on the side decides the filter. If one does,
        /// only capture passes (chain endings and intermediate jumps) survive and plain steps are
        /// dropped; if none does, plain steps plus backward-chain endings survive.
        /// </summary>
        public static CheckerPass[] getCheckersPasses(CheckersBoard cb, byte checkersAlly) {
            CheckerPass[] cps = getCheckersPassesUnFiltered(cb, checkersAlly);
            
            bool bIsForwardHitExist=isForwardHitExist(cps);

            System.Collections.ArrayList alPasses=getFilteredPassesWithThrougth(cps, bIsForwardHitExist);

            return (CheckerPass[])alPasses.ToArray(typeof(CheckerPass));
        }
        /// <summary>
        /// Scans rows from y=0 upward and each row from x=0, appending every ally piece's capture
        /// passes before its simple steps; returns null for a null board.
        /// </summary>
        public static CheckerPass[] getCheckersPassesUnFiltered(CheckersBoard cb, byte checkersAlly) {
            if (cb == null)
                return null;
            System.Collections.ArrayList alPasses=new System.Collections.ArrayList();

            for (byte y=0;y<CELLS_DIMENSION;y++)
                for (byte x=0;x<CELLS_DIMENSION;x++) {
                    Checker c = cb.checkers[y][x];
                    if (c != null && checkersAlly == c.typeAlly) {
                        alPasses.AddRange(getCheckerPassesNotFiltered(cb, c));
                    }
                }
            return (CheckerPass[])alPasses.ToArray(typeof(CheckerPass));
        }
        /// <summary>
        /// Filters only this checker's passes, but the forward-capture test runs over all pieces of
        /// its side, so another piece's forward capture removes this checker's simple steps.
        /// </summary>
        public static CheckerPass[] getCheckerFilteredPassesWithThrougth(CheckersBoard cb, Checker checker) {
            if (cb == null || checker == null)
                return new CheckerPass[]{};

            CheckerPass[] cps1 = getCheckerPassesNotFilteredAsArray(cb, checker);
            CheckerPass[] cps = getCheckersPassesUnFiltered(cb, checker.typeAlly);

            bool bIsForwardHitExist=isForwardHitExist(cps);

            System.Collections.ArrayList alPasses=getFilteredPassesWithThrougth(cps1, bIsForwardHitExist);

            return (CheckerPass[])alPasses.ToArray(typeof(CheckerPass));
        }
        private static System.Collections.ArrayList getFilteredPassesWithThrougth(CheckerPass[] cp,bool bIsForwardHitExist) {
            if (cp == null)
                return null;
            System.Collections.ArrayList al=new System.Collections.ArrayList();
            // With a forward capture present, intermediate TYPE_THROUGTH jumps are kept too, so
            // each hop of a chain can be matched as a target; without one, a backward chain is
            // offered only by its final jump.
            if (bIsForwardHitExist) {
                for (int i=0;i<cp.Length;i++)
                    if (CheckerPass.TYPE_ENDED == cp[i].type 
                       || CheckerPass.TYPE_ENDED_BACK == cp[i].type
                       || CheckerPass.TYPE_THROUGTH == cp[i].type
                       ) {
                        al.Add(cp[i]);
                       }
            }
            else {
                for (int i=0;i<cp.Length;i++)
                    if (cp[i].type == CheckerPass.TYPE_SIMPLE 
                        || CheckerPass.TYPE_ENDED_BACK == cp[i].type
                        ) {
                        al.Add(cp[i]);
                    }
            }
            return al;
        }
        private static System.Collections.ArrayList getFilteredPassesWithoutThrougth(CheckerPass[] cp,bool bIsForwardHitExist) {
            if (cp == null)
                return null;
            System.Collections.ArrayList al=new System.Collections.ArrayList();
            if (bIsForwardHitExist) {
                for (int i=0;i<cp.Length;i++)
                    if (CheckerPass.TYPE_ENDED == cp[i].type 
                        || CheckerPass.TYPE_ENDED_BACK == cp[i].type
                        ) {
                        al.Add(cp[i]);
                    }
            }
            else {
                for (int i=0;i<cp.Length;i++)
                    if (cp[i].type == CheckerPass.TYPE_SIMPLE 
                       || CheckerPass.TYPE_ENDED_BACK == cp[i].type
                       ) {
                        al.Add(cp[i]);
                    }
            }
            return al;
        }
        public static CheckerPass[] getCheckerPassesNotFilteredAsArray(CheckersBoard cb, Checker checker) {
            System.Collections.ArrayList alPasses = getCheckerPassesNotFiltered(cb, checker);
            CheckerPass[] cps=(CheckerPass[])alPasses.ToArray(typeof(CheckerPass));
            return cps;
        }
        public static System.Collections.ArrayList getCheckerPassesNotFiltered(CheckersBoard cb, Checker checker) {
            System.Collections.ArrayList alPasses = new System.Collections.ArrayList();
            // Captures are listed before simple steps, so lookups that take the first matching
            // target prefer a capture.
            alPasses.AddRange(getComplicatedPasses(cb, checker));
            alPasses.AddRange(getSimplePasses(cb, checker));
            return alPasses;
        }
        public static System.Collections.ArrayList getComplicatedPasses(CheckersBoard cb, Checker checker) {
            System.Collections.ArrayList alPasses = new System.Collections.ArrayList();
            if (cb==null || checker==null)
                return alPasses;

            // Each diagonal gets its own search. The forward flag is fixed by the first jump's
            // vertical direction and carried unchanged through the whole chain.
            alPasses.AddRange(getComplicatedPasses(isForwardMovement(checker, +2),null,null, cb, checker, checker.x, checker.y, checker.x-2, checker.y+2)); //left down
            alPasses.AddRange(getComplicatedPasses(isForwardMovement(checker, +2),null,null, cb, checker, checker.x, checker.y, checker.x+2, checker.y+2)); //right down
            alPasses.AddRange(getComplicatedPasses(isForwardMovement(checker, -2),null,null, cb, checker, checker.x, checker.y, checker.x-2, checker.y-2)); //left up
            alPasses.AddRange(getComplicatedPasses(isForwardMovement(checker, -2),null,null, cb, checker, checker.x, checker.y, checker.x+2, checker.y-2)); //right up

            return alPasses;
        }
        /// <summary>
        /// Queens count as forward in both directions. A WHITE piece moves forward with decreasing
        /// y and any other side with increasing y, so a non-queen white piece jumping dy=+2 is
        /// backward.
        /// </summary>
        private static bool isForwardMovement(Checker checker, int dy) {
            if (checker.bIsQueen)
                return true;
            if (Checker.WHITE==checker.typeAlly) {
                if (dy<0) {
                   return true;
                }
            }
            else {
                if (dy>0) {
                   return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: typeAlly with 3 pieces against an opponent with 0 gives WIN. typeAlly with 0
        /// pieces gives MATE whatever the opponent holds. Both sides with pieces and no filtered
        /// pass for typeAlly gives NOTHING.
        /// </summary>
        public static byte gameStatus(CheckersBoard cb,byte typeAlly) {
            int iWinerCheckerNum;
            int iLooserNum=getLastCheckersNum(cb, typeAlly);
            if (Checker.WHITE==typeAlly)
                iWinerCheckerNum=getLastCheckersNum(cb, Checker.BLACK);
            else
                iWinerCheckerNum=getLastCheckersNum(cb, Checker.WHITE);
            
            int iPassedNum=getCheckersPasses(cb, typeAlly).Length;
            if (iLooserNum>0 && iWinerCheckerNum>0) {
                if (iPassedNum>0)
                    return GAME;
                else
                    return NOTHING;
            }
            else {
                if (iLooserNum>0)
                    return WIN;
                else
                    return MATE;
            }
        }
        public static int getLastCheckersNum(CheckersBoard cb,byte typeAlly) {
            int iNum=0;
            for (int y=0;y<CELLS_DIMENSION;y++)
                for (int x=0;x<CELLS_DIMENSION;x++) {
                    if (cb.checkers[y][x]!=null && typeAlly==cb.checkers[y][x].typeAlly) {
                        iNum++;
                    }
                }
            return iNum;
        }
        /// <summary>
        /// Returns the passes for this jump and all its continuations, continuations first and this
        /// jump last. Each jump is two cells along a diagonal from (xPrev,yPrev) to (xTo,yTo) over
        /// the midpoint cell.
        /// </summary>
        public static System.Collections.ArrayList getComplicatedPasses(bool bIsForwardMove, System.Collections.ArrayList cpsPrev, System.Collections.ArrayList defeatedCheckers, CheckersBoard cb, Checker checker, int xPrev, int yPrev, int xTo, int yTo) {
            System.Collections.ArrayList alPasses = new System.Collections.ArrayList();
            if (!isComplicatedPassable(cb,checker.typeAlly,xPrev, yPrev, xTo, yTo))
                return alPasses;
            // A piece already taken earlier in this chain cannot be jumped again.
            if (defeatedCheckers!=null && defeatedCheckers.Contains(cb.checkers[(yPrev+yTo)/2][(xPrev+xTo)/2]))
                return alPasses;

            CheckerPass cp=new CheckerPass(cb, checker, xPrev, yPrev, xTo, yTo,CheckerPass.TYPE_THROUGTH);
            // alPasses is still empty here, so num is 0 and the later comparison asks whether any
            // continuation was found.
            int num=alPasses.Count;

            int dx=xTo-xPrev;
            int dy=yTo-yPrev;

            if (cpsPrev==null) {
                cpsPrev=new System.Collections.ArrayList();
            }
            // cp keeps a copy of the jumps before it. Its continuations get a new list of those
            // jumps and this one, so sibling branches never see each other's jumps.
            cp.cpsPrev.AddRange(cpsPrev);
            cpsPrev = new System.Collections.ArrayList(cp.cpsPrev);
            cpsPrev.Add(cp);

            if (defeatedCheckers!=null) {
                cp.defeatedCheckers.AddRange(defeatedCheckers);
            }
            // The midpoint piece is recorded as taken, so deeper jumps in this branch refuse to
            // jump it again.
            cp.defeatedCheckers.Add(cb.checkers[yPrev+dy/2][xPrev+dx/2]);


            // Continuations try the three diagonals other than straight back. For example, a jump
            // from (2,5) to (4,3) has dx=2, dy=-2 and next tries (2,1), (6,1) and (6,5).
            alPasses.AddRange(getComplicatedPasses(bIsForwardMove,cpsPrev,cp.defeatedCheckers,cp.checkersBoard, checker, xTo, yTo, xTo - dx, yTo + dy));
            alPasses.AddRange(getComplicatedPasses(bIsForwardMove,cpsPrev,cp.defeatedCheckers,cp.checkersBoard, checker, xTo, yTo, xTo + dx, yTo + dy));
            alPasses.AddRange(getComplicatedPasses(bIsForwardMove,cpsPrev,cp.defeatedCheckers,cp.checkersBoard, checker, xTo, yTo, xTo + dx, yTo - dy));

            // A jump with no continuation ends the chain and becomes TYPE_ENDED or TYPE_ENDED_BACK
            // according to the first jump's direction; jumps with continuations stay
            // TYPE_THROUGTH.
            if (num == alPasses.Count) {
                if (bIsForwardMove)
                    cp.type=CheckerPass.TYPE_ENDED;
                else
                    cp.type=CheckerPass.TYPE_ENDED_BACK;
            }
            alPasses.Add(cp);
            
            return alPasses;
        }
        public static System.Collections.ArrayList getSimplePasses(CheckersBoard cb, Checker checker) {
            System.Collections.ArrayList alPasses = new System.Collections.ArrayList();
            if (cb==null || checker==null)
                return alPasses;
            // WHITE steps toward row 0 and any other side toward row 7. Queens add the two
            // opposite diagonals, and every simple step is one cell.
            int dy=(Checker.WHITE==checker.typeAlly)?-1:+1;
            alPasses.AddRange(getSimplePass(cb, checker, checker.x - 1, checker.y + dy));
            alPasses.AddRange(getSimplePass(cb, checker, checker.x + 1, checker.y + dy));
            if (checker.bIsQueen) {
                alPasses.AddRange(getSimplePass(cb, checker, checker.x - 1, checker.y - dy));
                alPasses.AddRange(getSimplePass(cb, checker, checker.x + 1, checker.y - dy));
            }
            return alPasses;
        }
        /// <summary>
        /// A step is added only when the target is on the board and empty.
        /// </summary>
        public static System.Collections.ArrayList getSimplePass(CheckersBoard cb, Checker checker, int x, int y) {
            System.Collections.ArrayList alPasses = new System.Collections.ArrayList();
            if (cellBlocked(cb, x, y))
                return alPasses;
            alPasses.Add(new CheckerPass(cb, checker, checker.x , checker.y, x, y,CheckerPass.TYPE_SIMPLE));
            return alPasses;
        }

        public static bool isCheckerCanPass(CheckersBoard cb, Checker checker) {
            // True when the checker has at least one filtered pass; the filter accounts for forced
            // captures by the whole side.
            byte[] cpsb=getCheckerPasses(getCheckerFilteredPassesWithThrougth(cb, checker));
            if (cpsb == null || cpsb.Length == 0)
                return false;
            return true;
        }
        public static CheckerPass getCheckerPass(CheckersBoard cb, Checker checker,int x, int y) {
            //Следующий ход может быть трех типов
            // FORWARD,
            // FORWARD_HIT
            // BACK_HIT

            CheckerPass pass=new CheckerPass();
            // When the board or checker is null or no pass lands on (x,y), the result is the
            // CheckerPass built by the no-argument constructor.
            if (cb==null || checker==null)
                return pass;

            CheckerPass[] cps = getCheckerFilteredPassesWithThrougth(cb, checker);
            if (cps == null || cps.Length == 0)
                return pass;
            int pos=0;
            
            // Example: x=3, y=4 gives 35, and a pass matches when its yTo*8+xTo equals that.
            // Continuations precede their parent jump in the list, so when two passes share a
            // target the earlier one is returned.
            int xy = y * CELLS_DIMENSION + x;
            for (; pos < cps.Length; pos++) {
                int xyPass=cps[pos].yTo*CheckersLogic.CELLS_DIMENSION+cps[pos].xTo;
                if (xy == xyPass) {
                    return cps[pos];
                }
            }
            return pass;
        }
        /// <summary>
        /// Type 1 is a capture reached by a forward first jump, and every forward chain ends in
        /// one. Type 2 jumps occur in backward chains too, and type 3 does not count as a capture
        /// that forces play.
        /// </summary>
        public static bool isForwardHitExist(CheckerPass[] checkersPasses) {
            if (checkersPasses==null)
                return false;
            for (int i=0;i<checkersPasses.Length;i++)
                if (CheckerPass.TYPE_ENDED==checkersPasses[i].type) {
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Uses the same target matching as getCheckerPass, answering only whether any filtered
        /// pass lands on (x,y).
        /// </summary>
        public static bool isCheckerCanPass(CheckersBoard cb, Checker checker, int x, int y) {
            CheckerPass[] cps = getCheckerFilteredPassesWithThrougth(cb, checker);
            if (cps == null || cps.Length == 0)
                return false;
            int pos=0;

            int xy = y * CELLS_DIMENSION + x;
            for (; pos < cps.Length; pos++) {
                int xyPass=cps[pos].yTo*CheckersLogic.CELLS_DIMENSION+cps[pos].xTo;
                if (xy == xyPass) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Converts each pass to its target cell index; the largest, 7*8+7=63, fits in a byte.
        /// </summary>
        public static byte[] getCheckerPasses(CheckerPass[] checkerPasses) {
            byte[] cells=new byte[checkerPasses.Length];
            for (int i=0;i<checkerPasses.Length;i++)
                cells[i]=(byte)(checkerPasses[i].yTo*CELLS_DIMENSION+checkerPasses[i].xTo);
            return cells;
        }
        /// <summary>
        /// Concatenates the earlier jumps of every given pass in order. Passes from one chain share
        /// earlier jumps, so the same jump can appear more than once.
        /// </summary>
        public static CheckerPass[] getCheckerPassesThrougth(CheckerPass[] cp) {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            for (int j=0;j<cp.Length;j++)
                al.AddRange(cp[j].cpsPrev);
            return (CheckerPass[])al.ToArray(typeof(CheckerPass));
        }

        /// <summary>
        /// A jump is legal when the landing cell is on the board and empty and the jumped midpoint
        /// holds a piece of another side; for example, (2,5) to (4,3) checks (3,4).
        /// </summary>
        private static bool isComplicatedPassable(CheckersBoard cb, byte typeAlly, int xFrom, int yFrom, int xTo, int yTo) {
            if (cellBlocked(cb, xTo, yTo))
                return false;
            int dx=(xTo - xFrom) / 2;
            int dy=(yTo - yFrom) / 2;
            if (!cellEnemy(cb, typeAlly, xFrom + dx, yFrom + dy))
                return false;
            return true;
        }
        public static bool cellExist(int x, int y) {
            if (x < 0 || x >= CELLS_DIMENSION || y < 0 || y >= CELLS_DIMENSION)
                return false;
            return true;
            
        }
        /// <summary>
        /// Off-board cells count as blocked, so move generation needs no separate bounds check.
        /// </summary>
        private static bool cellBlocked(CheckersBoard cb, int x, int y) {
            if (x < 0 || x >= CELLS_DIMENSION || y < 0 || y >= CELLS_DIMENSION)
                return true;
            if (cb.checkers[y][x] != null)
                return true;
            return false;
        }
        private static bool cellEnemy(CheckersBoard cb, byte typeAlly, int x, int y) {
            if (!cellExist(x,y))
                return false;
            if (cb.checkers[y][x] != null && typeAlly != cb.checkers[y][x].typeAlly)
                return true;
            return false;
        }
        private static bool cellAlly(CheckersBoard cb, byte typeAlly, int x, int y) {
            if (!cellExist(x,y))
                return false;
            if (cb.checkers[y][x] != null && typeAlly == cb.checkers[y][x].typeAlly)
                return true;
            return false;
        }
        /// <summary>
        /// For a step from (x0,y0) to (xTo,yTo), returns the three diagonal cells at the same
        /// offset beyond the target, leaving out the one back toward the start; points may lie off
        /// the board. Example: (2,5) to (3,4) gives (4,3), (4,5) and (2,3).
        /// </summary>
        private static Point[] gen3EnemyPoint(int x0, int y0, int xTo, int yTo) {
            Point[] p= new Point[3];
            int dx = xTo - x0;
            int dy = yTo - y0;
            p[0] = new Point(xTo + dx, yTo + dy);
            p[1] = new Point(xTo + dx, yTo - dy);
            p[2] = new Point(xTo - dx, yTo + dy);
            return p;
        }
        /// <summary>
        /// Scores a move by the enemies next to its landing square, read on the board before the
        /// move: 0 with none, 10 when every such enemy is answered by cover, and -10 as soon as one
        /// is not.
        /// </summary>
        public static int getCheckersHitingAfterPassNovice(CheckersBoard cb, CheckerPass cp) {
            Point[] pUp = gen3EnemyPoint(cp.xPrev, cp.yPrev, cp.xTo, cp.yTo);
            int quality=0;
            for (int j=0;j<pUp.Length;j++) {
                if (cellEnemy(cb, cp.checker.typeAlly, pUp[j].X, pUp[j].Y)) {
                    // Each enemy must find its own cover.
                    quality=0;
                    // This is the cell behind the landing square as seen from the enemy, where
                    // that enemy would land after jumping. Its three neighbours other than the
                    // landing square are searched for a piece not of the getEnemy() side.
                    Point[] pDw = gen3EnemyPoint(cp.xTo, cp.yTo, cp.xTo+(cp.xTo-pUp[j].X), cp.yTo+(cp.yTo-pUp[j].Y));
                    for (int i=0;i<pUp.Length;i++) {
                        if (cellEnemy(cb, cp.checker.getEnemy(), pDw[i].X, pDw[i].Y)) {
                            quality=10;
                        }
                    }
                    if (quality<10) {
                        quality=-10;
                        break;
                    }
                }
            }
            return quality;
        }
        /// <summary>
        /// Gives the largest number of pieces taken by any single pass, and 0 for an empty array.
        /// </summary>
        private static int getMaxDefeatedCheckers(CheckerPass[] cps) {
            int i=0;
            for (int j=0;j<cps.Length;j++) {
                if (cps[j].defeatedCheckers.Count>i) {
                    i=cps[j].defeatedCheckers.Count;
                }
            }
            return i;
        }
        /// <summary>
        /// Like the novice score, but for each adjacent enemy it first counts how many pieces a
        /// capture from the landing square would take, scoring -10 per piece; only when that is 0
        /// does it fall back to the cover check.
        /// </summary>
        public static int getCheckersHitingAfterPassSimple2(CheckersBoard cb, CheckerPass cp) {
            Point[] pUp = gen3EnemyPoint(cp.xPrev, cp.yPrev, cp.xTo, cp.yTo);
            int quality=0;
            for (int j=0;j<pUp.Length;j++) {
                if (cellEnemy(cb, cp.checker.typeAlly, pUp[j].X, pUp[j].Y)) {
                    // On a copy of the board after the move, the moving checker is swapped to the
                    // other side for the capture search from its landing square and swapped back
                    // right after; the checker on the real board is not touched.
                    CheckersBoard chb=cp.getCheckersBoardAfterPass();
                    Checker landed=chb.checkers[cp.yTo][cp.xTo];
                    landed.typeAlly = landed.getEnemy();
                    
                    // With the side swapped, the jump search from the landing square finds
                    // captures of pieces on the mover's side, using the swapped side's forward
                    // direction.
                    System.Collections.ArrayList alPasses=getComplicatedPasses(chb,landed);

                    landed.typeAlly = landed.getEnemy();
                    // Example: a best chain taking 2 pieces gives -20. quality is overwritten for
                    // each adjacent enemy, so the last one checked decides unless a cover failure
                    // breaks out with -10.
                    int i=getMaxDefeatedCheckers((CheckerPass[])alPasses.ToArray(typeof(CheckerPass)));
                    
                    if (0<i) {
                        quality=-i*10;
                    }
                    else {
                        quality=0;
                        Point[] pDw = gen3EnemyPoint(cp.xTo, cp.yTo, cp.xTo+(cp.xTo-pUp[j].X), cp.yTo+(cp.yTo-pUp[j].Y));
                        for (int i1=0;i1<pUp.Length;i1++) {
                            if (cellEnemy(cb, cp.checker.getEnemy(), pDw[i1].X, pDw[i1].Y)) {
                                quality=10;
                            }
                        }
                        if (quality<10) {
                            quality=-10;
                            break;
                        }
                    }
                }
            }
            return quality;
        }


        /// <summary>
        /// Uses a stricter cover check: a covering piece only counts if the cell beyond it, seen
        /// from the enemy's landing cell (xTo,yTo), is blocked or off the board, and any cover
        /// piece with an open cell beyond it gives -10.
        /// </summary>
        public static int getCheckersHitingAfterPassSimple3(CheckersBoard cb, CheckerPass cp) {
            Point[] pUp = gen3EnemyPoint(cp.xPrev, cp.yPrev, cp.xTo, cp.yTo);
            int quality=0;
            for (int j=0;j<pUp.Length;j++) {
                if (cellEnemy(cb, cp.checker.typeAlly, pUp[j].X, pUp[j].Y)) {
                    // Example: landing (3,4) with the enemy at (4,3) gives dx=-1, dy=1 and enemy
                    // landing cell (2,5).
                    int dx=cp.xTo - pUp[j].X;
                    int dy=cp.yTo - pUp[j].Y;
                    int xTo=cp.xTo+dx;
                    int yTo=cp.yTo+dy;
                    Point[] pDw = gen3EnemyPoint(cp.xTo, cp.yTo, xTo, yTo);
                    quality=0;
                    for (int i1=0;i1<pUp.Length;i1++) {
                        if (cellEnemy(cb, cp.checker.getEnemy(), pDw[i1].X, pDw[i1].Y)) {
                            // This is the cell beyond the cover piece on the line from (xTo,yTo);
                            // for example, cover at (1,6) with (xTo,yTo)=(2,5) checks (0,7).
                            if (!cellBlocked(cb, pDw[i1].X+(pDw[i1].X-xTo), pDw[i1].Y+(pDw[i1].Y-yTo))) {
                                quality=-10;
                                break;
                            }
                            else 
                                quality=10;
                        }
                    }
                    if (quality<10) {
                        quality=-10;
                        break;
                    }
                }
            }
            return quality;
        }


        /// <summary>
        /// Keeps the worst capture over all adjacent enemies, scoring -10 per piece in the longest
        /// chain each enemy could start on the board after the move. If that worst is at most one
        /// piece, any cover found sets the score to 25.
        /// </summary>
        public static int getCheckersHitingAfterPassNormal(CheckersBoard cb, CheckerPass cp) {
            Point[] pUp = gen3EnemyPoint(cp.xPrev, cp.yPrev, cp.xTo, cp.yTo);
            int quality=0;
            for (int j=0;j<pUp.Length;j++) {
                if (cellEnemy(cb, cp.checker.typeAlly, pUp[j].X, pUp[j].Y)) {
                    CheckersBoard chb=cp.getCheckersBoardAfterPass();
                    System.Collections.ArrayList alPasses=getComplicatedPasses(chb,chb.checkers[pUp[j].Y][pUp[j].X]);
                    int i=getMaxDefeatedCheckers((CheckerPass[])alPasses.ToArray(typeof(CheckerPass)));

                    int quality1=-i*10;
                    if (quality1<quality) 
                        quality=quality1;
                    
                    // Example: enemy chains of 1 and 2 pieces give -20 and skip the cover check,
                    // while a worst of one piece (-10) with cover becomes 25.
                    if (quality>=-10) {
                        int dx=cp.xTo - pUp[j].X;
                        int dy=cp.yTo - pUp[j].Y;
                        int xTo=cp.xTo+dx;
                        int yTo=cp.yTo+dy;
                        Point[] pDw = gen3EnemyPoint(cp.xTo, cp.yTo, xTo, yTo);
                        for (int k=0;k<pUp.Length;k++) {
                            if (cellEnemy(cb, cp.checker.getEnemy(), pDw[k].X, pDw[k].Y)) {
                                quality=25;
                            }
                        }
                    }
                }
            }
            return quality;
        }
    }
}
