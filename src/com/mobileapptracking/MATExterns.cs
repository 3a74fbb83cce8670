/*
 * Declares an empty class with no members in this namespace.
 */
namespace com.mobileapptracking
{
    class MATExterns
    {
    }
}
