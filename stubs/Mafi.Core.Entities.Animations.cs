// Plain stand-in for the host game's modding API (namespace Mafi.Core.Entities.Animations). Not the game.
namespace Mafi.Core.Entities.Animations;

public abstract class AnimationParams { }

public sealed class LoopAnimationParams : AnimationParams {
    public LoopAnimationParams(Percent speed, bool reversed, string soundPath) { }
}
