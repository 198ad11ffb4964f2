using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// BeginInit/EndInit on a grid (DataGridView implements ISupportInitialize explicitly).
    /// </summary>
    internal static class DataGridViewInitialization
    {
        public static void BeginInit(this DataGridView grid)
        {
            ((ISupportInitialize)grid).BeginInit();
        }

        public static void EndInit(this DataGridView grid)
        {
            ((ISupportInitialize)grid).EndInit();
        }
    }
}
