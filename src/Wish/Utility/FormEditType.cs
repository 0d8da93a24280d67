/*
 * Lists two modes, New and Edit; New comes first, so it is the default value.
 */
namespace Wish.Utility
{
    public enum FormEditType
    {
        New,
        Edit,
    }
}
