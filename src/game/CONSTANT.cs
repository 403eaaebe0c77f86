/*
 * Game-wide constants; the arrays, indexed by side value, give each side's opponent and the
 * opponent's layer bit.
 */
namespace game
{
    public static class CONSTANT
    {
        public const int FPS = 25;

        public const int ALL_MASK = -1;
        public const int NONE_LAYER_MASK = (1 << 2);

        public static readonly SIDE[] OPP_SIDES = { SIDE.DOWN, SIDE.UP, SIDE.NONE };
        public static readonly int[] OPP_LAYER_MASK = { (1 << 1), (1 << 0), 0 };
    }
}
