// Plain stand-in for the host game's modding API (namespace Mafi.Curves). Not the game.
using Mafi.Collections.ImmutableCollections;

namespace Mafi.Curves;

public sealed class CubicBezierCurve2f {
    public CubicBezierCurve2f(ImmutableArray<Vector2f> controlPoints) {
        ControlPoints = controlPoints;
    }

    public ImmutableArray<Vector2f> ControlPoints { get; }
}
