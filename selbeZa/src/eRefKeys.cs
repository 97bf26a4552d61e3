/*
 * Kinds of the RefKey attribute (refType): rk_none (0) is a property without a reference list,
 * the value getRefTypeAttribute gives a property that has no RefKey.
 */
namespace selbeZa
{
    public enum eRefKeys
    {
        rk_none = 0
    }
}
