using System;

namespace Calsaria.Support
{
    public static class ConsoleUtils
    {
        /// <summary>
        /// Clears the line from startPosition to the right edge and sets the cursor back to the beginning of the line. Negative startPosition makes the method ignore the position.
        /// </summary>
        /// <param name="startPosition"></param>
        public static void ClearLine(int startPosition)
        {
            if (startPosition >= 0) Console.CursorLeft = startPosition;
            // Spaces are written until the cursor wraps to column 0 of the next row. Moving up one
            // row then leaves the cursor at the start of the cleared row.
            do
            {
                Console.Write(' ');
            } while (Console.CursorLeft != 0);
            Console.CursorTop--;
        }

        public static void ClearLine()
        {
            ClearLine(0);
        }

        /// <summary>
        /// Updates a progress bar on a single line. It always print from current cursor position till the end of line.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="progressMax"></param>
        /// <param name="cursorStartPosition">Fistr char to print it to. Negative to ignore position.</param>
        public static void ProgressBar(double progress, double progressMax, int cursorStartPosition)
        {
            int row = Console.CursorTop;
            if (cursorStartPosition < 0) cursorStartPosition = Console.CursorLeft;
            // Two columns are kept for the brackets. With width 80 and start 0, the bar has 78
            // cells, and progress 50 of 100 draws 39 '#'.
            int ProgressBarSize = Console.WindowWidth - cursorStartPosition - 2;
            int progressPosition = (int)(ProgressBarSize * progress / progressMax);

            // Cursor to the left
            Console.CursorLeft = cursorStartPosition;
            Console.Write('[');

            // Write progress bar
            while (progressPosition-- > 0) Console.Write('#');
            while (Console.CursorLeft < Console.WindowWidth - 1) Console.Write(' ');
            Console.Write(']');

            //Reset cursor row
            Console.CursorTop = row;
        }

        public static void ProgressBar(double progress, double progressMax) => ProgressBar(progress, progressMax, -1);
    }
}
