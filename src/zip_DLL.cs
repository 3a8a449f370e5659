/*
 * Declares a delegate that takes a selected path string and returns a bool.
 */
namespace selvalin
{
	public delegate bool ShowNewButtonHandler(string selectedPath);
}
