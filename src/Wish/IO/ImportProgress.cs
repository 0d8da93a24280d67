/*
 * Defines a void callback signature that receives one integer position value.
 */
namespace Wish.IO
{
    public delegate void ImportProgress(int position);
}
