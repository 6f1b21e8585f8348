/*
 * Integer frame type constants; FRAME_NONE is -1, below the others (0 to 2).
 */
namespace Tinterr
{
    static class Const
    {
        public const int FRAME_NONE = -1;
        public const int FRAME_KEY = 0;
        public const int FRAME_PART = 1;
        public const int FRAME_BLENDED = 2;
    }
}
