/*
 * Defines a void callback that receives a success flag and the content as a string.
 */
namespace Wish.Utility
{
    public delegate void AsynchHttpResponseHandler(bool success, string content);
}
