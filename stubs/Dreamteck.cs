// Stand-in for Dreamteck.Splines: an empty namespace. Four screens name it and use none of its types; the
// marker lets `using Dreamteck.Splines;` resolve.
namespace Dreamteck.Splines
{
    internal class Marker
    {
    }
}
