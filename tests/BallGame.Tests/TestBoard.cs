using System.Reflection;
using Xunit;

// The game keeps its state in static classes (Globals, SaveData, Textures), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BallGame.Tests
{
    /// <summary>
    /// Writes a board into a BoardHelper from eight rows of eight characters: '0' to '7' are the
    /// plain colours, 'a' to 'd' the special gems 8 to 11.
    /// </summary>
    static class TestBoard
    {
        // No row or column of three and no possible move: each cell differs from all its neighbours.
        public static readonly string[] plain = {
            "01010101", "23232323", "01010101", "23232323",
            "01010101", "23232323", "01010101", "23232323" };

        public static int[,] cells(BoardHelper board)
        {
            return (int[,])typeof(BoardHelper).GetField("board", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board);
        }

        public static void fill(BoardHelper board, params string[] rows)
        {
            int[,] b = cells(board);
            for (int row = 0; row < 8; row++)
                for (int column = 0; column < 8; column++)
                {
                    char c = rows[row][column];
                    b[column, row] = c >= 'a' ? c - 'a' + 8 : c - '0';
                }
        }

        /// <summary>
        /// A board as Game joins it: stats, effects and text effects set, then initBoard.
        /// </summary>
        public static BoardHelper make(PlayerStats ps, params string[] rows)
        {
            BoardHelper board = new BoardHelper();
            board.setPlayerStats(ps, new TextEffectMan(), new EffectMan());
            board.initBoard();
            fill(board, rows);
            return board;
        }

        public static object field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }
}
