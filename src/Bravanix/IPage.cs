/*
 * Declares a contract for objects that show a page picked by an integer index.
 */
namespace Bravanix
{
    public interface IPage
    {
        void ShowPage(int index);
    }
}
