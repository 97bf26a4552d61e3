/*
 * Icon numbers of the steady gradually varied flow checks (the literals of their selneNor twins).
 */
namespace selbeZa
{
    public static class iIcons
    {
        public const int sezCollCirc = 76;
        public const int sezRet = 1051;
    }
}
