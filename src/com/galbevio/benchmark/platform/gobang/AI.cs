/*
 * Chooses a move on a gobang board and checks a color for five in a line. operate visits every
 * empty cell row by row and puts its row and column in the shared static fields i and t. It then
 * runs four pattern scans on that cell. Each scan that matches sets temp to a fixed grade and
 * calls changeXY, which copies i and t into xy when temp beats max. Grades rise from -3 for a
 * single neighbouring piece to 4 for four in a line, with each own pattern one point above the
 * same opponent pattern, so the returned xy is the first cell, in row-major order, holding the
 * highest grade. judge is separate and only reports whether the given color already has five in a
 * line.
 */
using UnityEngine;

namespace com.galbevio.benchmark.platform.gobang
{
    /// <summary>
    /// Here is the whole AI code.
    /// Every empty grid is graded by the pieces surrounding it
    /// and the grid with the best grade is chosen.
    /// </summary>
    internal class AI
    {
        /// <summary>
        /// Grade of the pattern just matched. Every scan sets it right before calling changeXY, so
        /// its starting value is never compared.
        /// </summary>
        internal static int temp = -99;
        /// <summary>
        /// Highest grade seen so far in the current operate call. operate resets it to -99, which
        /// is below the lowest grade a scan can set (-3), so the first match on any cell always
        /// records that cell.
        /// </summary>
        internal static int max = -99;

        // Here is the changeXY method.
        // It changes the x, y paramaters to fit the grade table.
        private static int i, t;
        /// <summary>
        /// i and t are the row and column of the cell being graded, shared by operate, the scans
        /// and changeXY instead of being passed. xy holds the best cell as {row, column} and starts
        /// at {9, 9}, the middle index of a 19 by 19 board.
        /// </summary>
        private static int[] xy = { 9, 9 };
        /// <summary>
        /// The comparison is strict, so ties keep the earlier cell: if (2,3) and (7,8) both reach
        /// grade 2, xy stays (2,3), because operate reaches row 2 first.
        /// </summary>
        private static void changeXY()
        {
            if (max < temp)
            {
                // Row goes in xy[0] and column in xy[1], matching the [row, column] indexing the
                // scans use.
                xy[0] = i;
                xy[1] = t;
                // Raising max here is what makes any later equal grade lose.
                max = temp;
            }
        }

        /// <summary>
        /// The most important parameter.
        /// The size of the cheesboard used by every search.
        /// </summary>
        public static int maxSize = 19;

        #region **** Overlook method

        /// <summary>
        /// First surrounding include.
        /// This method overlook every grid if it's surrounded 
        /// by an opposite one.
        /// </summary>
        private static void lookFor1(string[,] cheesboard, string nowCheese)
        {
            // Overlook the direction right
            if (t + 1 < maxSize && cheesboard[i, t + 1] != null)
            {
                // A single piece next to the cell: own color grades -2 and opponent -3. Both beat
                // the -99 start, so once any piece is on the board the chosen cell always touches
                // one, and an own neighbour outranks an opponent one.
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    // A match does not return; the remaining directions are still checked, and
                    // only a higher grade moves xy.
                    temp = -2;
                    changeXY();
                }
                else
                {
                    // Any non-null value that is not nowCheese counts as the opponent, whatever
                    // string it holds.
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction left
            if (t - 1 >= 0 && cheesboard[i, t - 1] != null)
            {
                // Left mirrors right. In every direction the bound test comes first, and && stops
                // there, so no index outside 0 to maxSize - 1 is read.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 1 < maxSize && cheesboard[i + 1, t] != null)
            {
                // Down and up change only the row, so only i is range-tested.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 1 >= 0 && cheesboard[i - 1, t] != null)
            {
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 1 >= 0 && t - 1 >= 0 && cheesboard[i - 1, t - 1] != null)
            {
                // Diagonals move both indices, so both are range-tested before the lookup.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 1 < maxSize && t + 1 < maxSize && cheesboard[i + 1, t + 1] != null)
            {
                // Down right grades the same way: (i + 1, t + 1) decides the color.
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 1 >= 0 && t + 1 < maxSize && cheesboard[i - 1, t + 1] != null)
            {
                // The two anti-diagonal neighbours, up right and down left, complete the eight
                // directions.
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 1 < maxSize && t - 1 >= 0 && cheesboard[i + 1, t - 1] != null)
            {
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = -2;
                    changeXY();
                }
                else
                {
                    temp = -3;
                    changeXY();
                }
            }
        }

        /// <summary>
        /// Second surrounding include.
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        private static void lookFor2(string[,] cheesboard, string nowCheese)
        {
            // Right: equal pieces at t + 1 and t + 2 form a pair pointing at this cell; own pair
            // grades 0, opponent pair -1. Only t + 1 is tested for null, since t + 2 must equal
            // it. Example: own pieces at (4,6) and (4,7) give the empty cell (4,5) grade 0.
            if (t + 2 < maxSize && cheesboard[i, t + 1] != null && cheesboard[i, t + 1] == cheesboard[i, t + 2])
            {
                // == on strings compares their text, so the board cells and nowCheese only need to
                // hold equal values, not the same instance.
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction left
            if (t - 2 >= 0 && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t - 2])
            {
                // Left: the mirror of the right check, reading t - 1 and t - 2.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 2 < maxSize && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t])
            {
                // Down: pair at rows i + 1 and i + 2 in the same column.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 2 >= 0 && cheesboard[i - 1, t] != null && cheesboard[i - 1, t] == cheesboard[i - 2, t])
            {
                // Up: pair at rows i - 1 and i - 2.
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 2 >= 0 && t - 2 >= 0 && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2])
            {
                // Up left: pair at (i - 1, t - 1) and (i - 2, t - 2); both indices need room for
                // two steps.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 2 < maxSize && t + 2 < maxSize && cheesboard[i + 1, t + 1] != null && cheesboard[i + 1, t + 1] == cheesboard[i + 2, t + 2])
            {
                // Down right: pair at (i + 1, t + 1) and (i + 2, t + 2).
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 2 >= 0 && t + 2 < maxSize && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2])
            {
                // Up right: pair at (i - 1, t + 1) and (i - 2, t + 2).
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 2 < maxSize && t - 2 >= 0 && cheesboard[i + 1, t - 1] != null && cheesboard[i + 1, t - 1] == cheesboard[i + 2, t - 2])
            {
                // Down left: pair at (i + 1, t - 1) and (i + 2, t - 2).
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }

            #region **** Here is the 'interval one place's arrangement
            // you need to add them one by one
            // Overlook the direction right
            if (t + 1 < maxSize && t - 1 >= 0 && cheesboard[i, t + 1] != null && cheesboard[i, t + 1] == cheesboard[i, t - 1])
            {
                // Split pair: the cell lies between two equal pieces. Own pieces at (5,4) and
                // (5,6) around the empty (5,5) grade 0, the same as a straight pair, since filling
                // the gap also makes three in a row.
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 1 < maxSize && i - 1 >= 0 && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i - 1, t])
            {
                // Vertical split pair: pieces above and below the cell.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction right down
            if (i - 1 >= 0 && t - 1 >= 0 && i + 1 < maxSize && t + 1 < maxSize && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i + 1, t + 1])
            {
                // Main-diagonal split pair; it reads both sides, so all four bounds are tested.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            // Overlook the direction right up
            if (i - 1 >= 0 && t + 1 < maxSize && i + 1 < maxSize && t - 1 >= 0 && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i + 1, t - 1])
            {
                // Anti-diagonal split pair: (i - 1, t + 1) and (i + 1, t - 1).
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 0;
                    changeXY();
                }
                else
                {
                    temp = -1;
                    changeXY();
                }
            }
            #endregion

        }

        /// <summary>
        /// Third surrounding include.
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        private static void lookFor3(string[,] cheesboard, string nowCheese)
        {
            // Right: three equal pieces at t + 1 to t + 3. An own three grades 2 at once. An
            // opponent three grades 1 only when t + 4 is on the board and empty, so a three
            // already closed at its far end, or running into the edge, adds nothing here.
            if (t + 3 < maxSize && cheesboard[i, t + 1] != null && cheesboard[i, t + 1] == cheesboard[i, t + 2] && cheesboard[i, t + 2] == cheesboard[i, t + 3])
            {
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    // 2 puts extending an own three above every pair and every opponent three.
                    temp = 2;
                    changeXY();
                }
                else if (t + 4 < maxSize && cheesboard[i, t + 4] == null)
                {
                    // 1 ranks an open opponent three above any pair but below an own three.
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction left
            if (t - 3 >= 0 && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t - 2] && cheesboard[i, t - 2] == cheesboard[i, t - 3])
            {
                // Left: three pieces at t - 1 to t - 3; the opponent case needs t - 4 on the board
                // and empty.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t - 4 >= 0 && cheesboard[i, t - 4] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 3 < maxSize && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t] && cheesboard[i + 2, t] == cheesboard[i + 3, t])
            {
                // Down: three pieces in rows i + 1 to i + 3; opponent case needs row i + 4 empty.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i + 4 < maxSize && cheesboard[i + 4, t] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 3 >= 0 && cheesboard[i - 1, t] != null && cheesboard[i - 1, t] == cheesboard[i - 2, t] && cheesboard[i - 2, t] == cheesboard[i - 3, t])
            {
                // Up: rows i - 1 to i - 3; opponent case needs row i - 4 empty.
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i - 4 >= 0 && cheesboard[i - 4, t] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 3 >= 0 && t - 3 >= 0 && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2] && cheesboard[i - 2, t - 2] == cheesboard[i - 3, t - 3])
            {
                // Up left: the far-end cell (i - 4, t - 4) must be on the board in both indices
                // and empty for an opponent grade.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i - 4 >= 0 && t - 4 >= 0 && cheesboard[i - 4, t - 4] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 3 < maxSize && t + 3 < maxSize && cheesboard[i + 1, t + 1] != null && cheesboard[i + 1, t + 1] == cheesboard[i + 2, t + 2] && cheesboard[i + 2, t + 2] == cheesboard[i + 3, t + 3])
            {
                // Down right: opponent case needs (i + 4, t + 4) empty.
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i + 4 < maxSize && t + 4 < maxSize && cheesboard[i + 4, t + 4] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 3 >= 0 && t + 3 < maxSize && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2] && cheesboard[i - 2, t + 2] == cheesboard[i - 3, t + 3])
            {
                // Up right: opponent case needs (i - 4, t + 4) empty.
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i - 4 >= 0 && t + 4 < maxSize && cheesboard[i - 4, t + 4] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 3 < maxSize && t - 3 >= 0 && cheesboard[i + 1, t - 1] != null && cheesboard[i + 1, t - 1] == cheesboard[i + 2, t - 2] && cheesboard[i + 2, t - 2] == cheesboard[i + 3, t - 3])
            {
                // Down left: opponent case needs (i + 4, t - 4) empty.
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i + 4 < maxSize && t - 4 >= 0 && cheesboard[i + 4, t - 4] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }

            #region **** Here to be the 'interval one, two, three...' part.
            // Overlook the direction right
            if (t + 2 < maxSize && t - 1 >= 0 && cheesboard[i, t + 1] != null && cheesboard[i, t + 1] == cheesboard[i, t + 2] && cheesboard[i, t + 1] == cheesboard[i, t - 1])
            {
                // Split three: pieces at t - 1, t + 1 and t + 2 are equal, so filling this cell
                // makes four. The opponent case needs t + 3 empty; for example, with t = 4 and
                // opponent pieces at columns 3, 5 and 6, the grade is 1 only if column 7 is empty.
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t + 3 < maxSize && cheesboard[i, t + 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction left
            if (t - 2 >= 0 && t + 1 < maxSize && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t - 2] && cheesboard[i, t - 1] == cheesboard[i, t + 1])
            {
                // Split three, two on the left: pieces at t - 2, t - 1 and t + 1; the opponent
                // case needs t - 3 empty.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t - 3 >= 0 && cheesboard[i, t - 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 2 < maxSize && i - 1 >= 0 && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t] && cheesboard[i + 1, t] == cheesboard[i - 1, t])
            {
                // Vertical split with two below: rows i - 1, i + 1, i + 2; opponent case needs row
                // i + 3 empty.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i + 3 < maxSize && cheesboard[i + 3, t] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 2 >= 0 && i + 1 < maxSize && cheesboard[i - 1, t] != null && cheesboard[i - 1, t] == cheesboard[i - 2, t] && cheesboard[i - 1, t] == cheesboard[i + 1, t])
            {
                // Vertical split with two above: rows i - 2, i - 1, i + 1; opponent case needs row
                // i - 3 empty.
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (i - 3 >= 0 && cheesboard[i - 3, t] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 2 >= 0 && t - 2 >= 0 && i + 1 < maxSize && t + 1 < maxSize && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2] && cheesboard[i - 1, t - 1] == cheesboard[i + 1, t + 1])
            {
                // Main-diagonal split with two up-left pieces; the opponent case checks (i - 3, t
                // - 3).
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t - 3 >= 0 && i - 3 >= 0 && cheesboard[i - 3, t - 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 2 < maxSize && t + 2 < maxSize && i - 1 >= 0 && t - 1 >= 0 && cheesboard[i + 1, t + 1] != null && cheesboard[i + 1, t + 1] == cheesboard[i + 2, t + 2] && cheesboard[i + 1, t + 1] == cheesboard[i - 1, t - 1])
            {
                // Main-diagonal split with two down-right pieces; the opponent case checks (i + 3,
                // t + 3).
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t + 3 < maxSize && i + 3 < maxSize && cheesboard[i + 3, t + 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 2 >= 0 && t + 2 < maxSize && i + 1 < maxSize && t - 1 >= 0 && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2] && cheesboard[i - 1, t + 1] == cheesboard[i + 1, t - 1])
            {
                // Anti-diagonal split with two up-right pieces; the opponent case checks (i - 3, t
                // + 3).
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t + 3 < maxSize && i - 3 >= 0 && cheesboard[i - 3, t + 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 2 < maxSize && t - 2 >= 0 && i - 1 >= 0 && t + 1 < maxSize && cheesboard[i + 1, t - 1] != null && cheesboard[i + 1, t - 1] == cheesboard[i + 2, t - 2] && cheesboard[i + 1, t - 1] == cheesboard[i - 1, t + 1])
            {
                // Anti-diagonal split with two down-left pieces; the opponent case checks (i + 3,
                // t - 3).
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = 2;
                    changeXY();
                }
                else if (t - 3 >= 0 && i + 3 < maxSize && cheesboard[i + 3, t - 3] == null)
                {
                    temp = 1;
                    changeXY();
                }
            }
            #endregion
        }

        /// <summary>
        /// Fourth surrounding include.
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        private static void lookFor4(string[,] cheesboard, string nowCheese)
        {
            // Right: four equal pieces at t + 1 to t + 4. Own grades 4, the top grade, since this
            // cell makes five. Opponent grades 3 with no open-end test, so blocking an opponent
            // four (3) outranks extending an own three (2).
            if (t + 4 < maxSize && cheesboard[i, t + 1] != null && cheesboard[i, t + 1] == cheesboard[i, t + 2] && cheesboard[i, t + 2] == cheesboard[i, t + 3] && cheesboard[i, t + 3] == cheesboard[i, t + 4])
            {
                if (cheesboard[i, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Left: four pieces at t - 1 to t - 4.
            if (t - 4 >= 0 && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t - 2] && cheesboard[i, t - 2] == cheesboard[i, t - 3] && cheesboard[i, t - 3] == cheesboard[i, t - 4])
            {
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 4 < maxSize && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t] && cheesboard[i + 2, t] == cheesboard[i + 3, t] && cheesboard[i + 3, t] == cheesboard[i + 4, t])
            {
                // Down: four pieces in rows i + 1 to i + 4.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 4 >= 0 && cheesboard[i - 1, t] != null && cheesboard[i - 1, t] == cheesboard[i - 2, t] && cheesboard[i - 2, t] == cheesboard[i - 3, t] && cheesboard[i - 3, t] == cheesboard[i - 4, t])
            {
                // Up: rows i - 1 to i - 4.
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 4 >= 0 && t - 4 >= 0 && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2] && cheesboard[i - 2, t - 2] == cheesboard[i - 3, t - 3] && cheesboard[i - 3, t - 3] == cheesboard[i - 4, t - 4])
            {
                // Up left: (i - 1, t - 1) through (i - 4, t - 4).
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 4 < maxSize && t + 4 < maxSize && cheesboard[i + 1, t + 1] != null && cheesboard[i + 1, t + 1] == cheesboard[i + 2, t + 2] && cheesboard[i + 2, t + 2] == cheesboard[i + 3, t + 3] && cheesboard[i + 3, t + 3] == cheesboard[i + 4, t + 4])
            {
                // Down right: (i + 1, t + 1) through (i + 4, t + 4).
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 4 >= 0 && t + 4 < maxSize && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2] && cheesboard[i - 2, t + 2] == cheesboard[i - 3, t + 3] && cheesboard[i - 3, t + 3] == cheesboard[i - 4, t + 4])
            {
                // Up right: (i - 1, t + 1) through (i - 4, t + 4).
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 4 < maxSize && t - 4 >= 0 && cheesboard[i + 1, t - 1] != null && cheesboard[i + 1, t - 1] == cheesboard[i + 2, t - 2] && cheesboard[i + 2, t - 2] == cheesboard[i + 3, t - 3] && cheesboard[i + 3, t - 3] == cheesboard[i + 4, t - 4])
            {
                // Down left: (i + 1, t - 1) through (i + 4, t - 4).
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }

            #region **** Here is the 'interval one,two,three,four...' part
            // Overlook the direction right
            if (t + 3 < maxSize && t - 1 >= 0 && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t + 1] && cheesboard[i, t - 1] == cheesboard[i, t + 2] && cheesboard[i, t - 1] == cheesboard[i, t + 3])
            {
                // Split four, one left and three right: t - 1, t + 1, t + 2 and t + 3 are equal,
                // so this cell completes five. Example: own pieces at columns 2, 4, 5, 6 grade the
                // empty column 3 as 4.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction left
            if (t - 3 >= 0 && t + 1 < maxSize && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t - 2] && cheesboard[i, t - 1] == cheesboard[i, t - 3] && cheesboard[i, t - 1] == cheesboard[i, t + 1])
            {
                // Split four, three left and one right: t - 3, t - 2, t - 1 and t + 1.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 3 < maxSize && i - 1 >= 0 && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t] && cheesboard[i + 1, t] == cheesboard[i + 3, t] && cheesboard[i + 1, t] == cheesboard[i - 1, t])
            {
                // Vertical split four: one above, three below (rows i - 1, i + 1 to i + 3).
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up
            if (i - 3 >= 0 && i + 1 < maxSize && cheesboard[i - 1, t] != null && cheesboard[i - 1, t] == cheesboard[i - 2, t] && cheesboard[i - 1, t] == cheesboard[i - 3, t] && cheesboard[i - 1, t] == cheesboard[i + 1, t])
            {
                // Vertical split four: three above, one below (rows i - 3 to i - 1, i + 1).
                if (cheesboard[i - 1, t] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 3 >= 0 && t - 3 >= 0 && i + 1 < maxSize && t + 1 < maxSize && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2] && cheesboard[i - 1, t - 1] == cheesboard[i - 3, t - 3] && cheesboard[i - 1, t - 1] == cheesboard[i + 1, t + 1])
            {
                // Main diagonal, three up-left and one down-right.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down right
            if (i + 3 < maxSize && t + 3 < maxSize && t - 1 >= 0 && i - 1 >= 0 && cheesboard[i + 1, t + 1] != null && cheesboard[i + 1, t + 1] == cheesboard[i + 2, t + 2] && cheesboard[i + 1, t + 1] == cheesboard[i + 3, t + 3] && cheesboard[i + 1, t + 1] == cheesboard[i - 1, t - 1])
            {
                // Main diagonal, three down-right and one up-left.
                if (cheesboard[i + 1, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 3 >= 0 && t + 3 < maxSize && t - 1 >= 0 && i + 1 < maxSize && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2] && cheesboard[i - 1, t + 1] == cheesboard[i - 3, t + 3] && cheesboard[i - 1, t + 1] == cheesboard[i + 1, t - 1])
            {
                // Anti-diagonal, three up-right and one down-left.
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down left
            if (i + 3 < maxSize && t - 3 >= 0 && i - 1 >= 0 && t + 1 < maxSize && cheesboard[i + 1, t - 1] != null && cheesboard[i + 1, t - 1] == cheesboard[i + 2, t - 2] && cheesboard[i + 1, t - 1] == cheesboard[i + 3, t - 3] && cheesboard[i + 1, t - 1] == cheesboard[i - 1, t + 1])
            {
                // Anti-diagonal, three down-left and one up-right.
                if (cheesboard[i + 1, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction right
            if (t + 2 < maxSize && t - 2 >= 0 && cheesboard[i, t - 1] != null && cheesboard[i, t - 1] == cheesboard[i, t + 1] && cheesboard[i, t - 1] == cheesboard[i, t + 2] && cheesboard[i, t - 1] == cheesboard[i, t - 2])
            {
                // Two and two: t - 2, t - 1, t + 1 and t + 2 are equal. With t = 5 and own pieces
                // at columns 3, 4, 6 and 7, the cell grades 4.
                if (cheesboard[i, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction down
            if (i + 2 < maxSize && i - 2 >= 0 && cheesboard[i + 1, t] != null && cheesboard[i + 1, t] == cheesboard[i + 2, t] && cheesboard[i + 1, t] == cheesboard[i - 2, t] && cheesboard[i + 1, t] == cheesboard[i - 1, t])
            {
                // Vertical two and two: rows i - 2, i - 1, i + 1 and i + 2.
                if (cheesboard[i + 1, t] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up left
            if (i - 2 >= 0 && t - 2 >= 0 && i + 2 < maxSize && t + 2 < maxSize && cheesboard[i - 1, t - 1] != null && cheesboard[i - 1, t - 1] == cheesboard[i - 2, t - 2] && cheesboard[i - 1, t - 1] == cheesboard[i + 2, t + 2] && cheesboard[i - 1, t - 1] == cheesboard[i + 1, t + 1])
            {
                // Main-diagonal two and two, two steps each way from the cell.
                if (cheesboard[i - 1, t - 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            // Overlook the direction up right
            if (i - 2 >= 0 && t + 2 < maxSize && t - 2 >= 0 && i + 2 < maxSize && cheesboard[i - 1, t + 1] != null && cheesboard[i - 1, t + 1] == cheesboard[i - 2, t + 2] && cheesboard[i - 1, t + 1] == cheesboard[i + 2, t - 2] && cheesboard[i - 1, t + 1] == cheesboard[i + 1, t - 1])
            {
                // Anti-diagonal two and two: (i - 1, t + 1), (i - 2, t + 2), (i + 1, t - 1) and (i
                // + 2, t - 2).
                if (cheesboard[i - 1, t + 1] == nowCheese)
                {
                    temp = 4;
                    changeXY();
                }
                else
                {
                    temp = 3;
                    changeXY();
                }
            }
            #endregion
        }

        /// <summary>
        /// Fifth surrounding include.
        /// Special occasion:If nextone is same color as mine
        /// To find something like two blank surround 3 pieces
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        private static void loookFor2x3(string[,] cheesboard, string nowCheese)
        {
            // a: t + 1 is empty, then own pieces at t + 2 and t + 3. b is the same shape to the
            // left. d and k need two empties before the own pair, so they reach one step further.
            bool a = cheesboard[i, t + 1] == null && cheesboard[i, t + 2] == nowCheese && cheesboard[i, t + 3] == nowCheese;
            bool b = cheesboard[i, t - 1] == null && cheesboard[i, t - 2] == nowCheese && cheesboard[i, t - 3] == nowCheese;
            bool d = cheesboard[i, t + 1] == null && cheesboard[i, t + 2] == null && cheesboard[i, t + 3] == nowCheese && cheesboard[i, t + 4] == nowCheese;
            bool k = cheesboard[i, t - 1] == null && cheesboard[i, t - 2] == null && cheesboard[i, t - 3] == nowCheese && cheesboard[i, t - 4] == nowCheese;
            // Overlook the direction down
            bool p = cheesboard[i + 1, t] == null && cheesboard[i + 2, t] == nowCheese && cheesboard[i + 3, t] == nowCheese;
            // p, q, s and w repeat the four shapes along the column, x, y, z and @as along the
            // main diagonal, and by, cb, db and @do along the other diagonal.
            bool q = cheesboard[i - 1, t] == null && cheesboard[i - 2, t] == nowCheese && cheesboard[i - 3, t] == nowCheese;
            bool s = cheesboard[i + 1, t] == null && cheesboard[i + 2, t] == null && cheesboard[i + 3, t] == nowCheese && cheesboard[i + 4, t] == nowCheese;
            bool w = cheesboard[i - 1, t] == null && cheesboard[i - 2, t] == null && cheesboard[i - 3, t] == nowCheese && cheesboard[i - 4, t] == nowCheese;
            // Overlook the direction up left
            bool x = cheesboard[i + 1, t + 1] == null && cheesboard[i + 2, t + 2] == nowCheese && cheesboard[i + 3, t + 3] == nowCheese;
            bool y = cheesboard[i - 1, t - 1] == null && cheesboard[i - 2, t - 2] == nowCheese && cheesboard[i - 3, t - 3] == nowCheese;
            bool z = cheesboard[i + 1, t + 1] == null && cheesboard[i + 2, t + 2] == null && cheesboard[i + 3, t + 3] == nowCheese && cheesboard[i + 4, t + 4] == nowCheese;
            bool @as = cheesboard[i - 1, t - 1] == null && cheesboard[i - 2, t - 2] == null && cheesboard[i - 3, t - 3] == nowCheese && cheesboard[i - 4, t - 4] == nowCheese;
            // Overlook the direction up right
            bool by = cheesboard[i - 1, t + 1] == null && cheesboard[i - 2, t + 2] == nowCheese && cheesboard[i - 3, t + 3] == nowCheese;
            bool cb = cheesboard[i + 1, t - 1] == null && cheesboard[i + 2, t - 2] == nowCheese && cheesboard[i + 3, t - 3] == nowCheese;
            bool db = cheesboard[i - 1, t + 1] == null && cheesboard[i - 2, t + 2] == null && cheesboard[i - 3, t + 3] == nowCheese && cheesboard[i - 4, t + 4] == nowCheese;
            bool @do = cheesboard[i + 1, t - 1] == null && cheesboard[i + 2, t - 2] == null && cheesboard[i + 3, t - 3] == nowCheese && cheesboard[i + 4, t - 4] == nowCheese;

            // && binds tighter than ||, so this is three alternatives, each needing a together
            // with b, d or k, plus its own column bounds.
            if (t + 3 < maxSize && t - 3 > 0 && a && b || (t + 3 < maxSize && a && d || t + 3 < maxSize && t - 4 > 0 && a && k))
            {
                // Any of these shapes grades 4, the same as a four in a line.
                temp = 4;
                changeXY();
            }
        }

        #endregion

        /// <summary>
        /// Operation method to do choice.
        /// Four parts, return the bestchoice.
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        /// <returns></returns>
        internal static int[] operate(string[,] cheesboard, string nowCheese)
        {
            // Both are reset before the scan so max starts below every grade. xy is not reset:
            // when no empty cell touches any piece, as on an empty board, the returned cell is the
            // one left from the last call, or {9, 9} on the first call.
            temp = -99;
            max = -99;
            // The loop variables are the static i and t, which the scans and changeXY read, so
            // each scan sees the current cell without parameters.
            for (i = 0; i < maxSize; i++)
            {
                for (t = 0; t < maxSize; t++)
                {
                    // Only empty cells are graded.
                    if (cheesboard[i, t] == null)
                    {
                        // A cell's grade is the highest of its matches, not their sum, so one own
                        // four (4) beats any number of pairs. The scans all grade the same cell,
                        // so their order does not change which cell wins.
                        lookFor1(cheesboard, nowCheese);
                        lookFor2(cheesboard, nowCheese);
                        lookFor3(cheesboard, nowCheese);
                        lookFor4(cheesboard, nowCheese);
                    }
                }
            }
            // The static xy array itself is returned, so a caller that keeps the reference sees
            // its values change at the next operate call.
            return xy;
        }

        /// <summary>
        /// Here is the special way to determine anyone is winning.
        /// </summary>
        /// <param name="cheesboard"></param>
        /// <param name="nowCheese"></param>
        /// <returns>Whether anyone is winning.</returns>
        public static bool judge(string[,] cheesboard, string nowCheese)
        {

            // These locals hide the static i and t, so calling judge does not touch the indices
            // operate relies on. Each five in a line is found from its first cell in row-major
            // order, so four directions cover every line.
            for (int i = 0; i < maxSize; i++)
            {
                // The bound tests come first in each check, so no lookup reaches past maxSize - 1.
                for (int t = 0; t < maxSize; t++)
                {
                    // Downright direction to be same
                    if (i + 4 < maxSize && t + 4 < maxSize && cheesboard[i, t] == nowCheese && cheesboard[i + 1, t + 1] == nowCheese
                        && cheesboard[i + 2, t + 2] == nowCheese && cheesboard[i + 3, t + 3] == nowCheese && cheesboard[i + 4, t + 4] == nowCheese)       
                    {
                        // Returns at the first five found; the rest of the board is not read.
                        return true;
                    }
                    // Down direction to be same
                    if (i + 4 < maxSize && cheesboard[i, t] == nowCheese && cheesboard[i + 1, t] == nowCheese
                        && cheesboard[i + 2, t] == nowCheese && cheesboard[i + 3, t] == nowCheese && cheesboard[i + 4, t] == nowCheese)
                    {
                        // Down: five in one column, rows i to i + 4.
                        return true;
                    }
                    // Right direction to be same 
                    if (t + 4 < maxSize && cheesboard[i, t] == nowCheese && cheesboard[i, t + 1] == nowCheese
                        && cheesboard[i, t + 2] == nowCheese && cheesboard[i, t + 3] == nowCheese && cheesboard[i, t + 4] == nowCheese)
                    {
                        // Right: five in one row, columns t to t + 4.
                        return true;
                    }
                    // Up right direction to be same 
                    if (i + 4 < maxSize && t - 4 >= 0 && cheesboard[i, t] == nowCheese && cheesboard[i + 1, t - 1] == nowCheese
                        && cheesboard[i + 2, t - 2] == nowCheese && cheesboard[i + 3, t - 3] == nowCheese && cheesboard[i + 4, t - 4] == nowCheese)
                    {
                        // Reads (i + 1, t - 1) onward, the diagonal the down-right check misses.
                        // For example, from (0,4) it reads (1,3), (2,2), (3,1) and (4,0).
                        return true;
                    }
                }
            }
            // false means nowCheese has no five in a line. The other color is not checked, so each
            // color needs its own call.
            return false;
        }
    }
}
