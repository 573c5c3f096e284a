/*
 * Splits a message parameter into its low and high words; names the mouse actions on the drawn
 * title-bar buttons.
 */
namespace jaldemex.util
{
    public class RenderHelper
    {
        public static int LOWORD(int value)
        {
            return (short)(value & 0xFFFF);
        }

        public static int HIWORD(int value)
        {
            return (short)((value >> 16) & 0xFFFF);
        }
    }

    public enum MouseOperate
    {
        Move,
        Down,
        Up,
        Leave
    }
}
