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
