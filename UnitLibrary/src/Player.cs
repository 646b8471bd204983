/*
 * A unit with no members of its own beyond Unit's.
 */
namespace UnitLibrary
{
    public class Player : Unit
    {
    }
}
