/*
 * Declares an empty class whose constructor does nothing and which holds no state.
 */
namespace DALDETIA
{
    public class NaviPlaceholder
    {
        public NaviPlaceholder()
        {

        }
    }
}
