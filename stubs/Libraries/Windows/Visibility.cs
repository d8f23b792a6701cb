// Stand-in for WPF's System.Windows.Visibility (WPF does not run here): the library only sets
// this enum on view models for the calling program's screens.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }
}
