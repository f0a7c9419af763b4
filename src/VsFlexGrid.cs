/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Utilities.ControlUtils
{
    public class VsFlexGrid
    {
        public VsFlexGrid()
        {
        }
    }
}
