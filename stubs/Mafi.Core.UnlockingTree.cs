// Plain stand-in for the host game's modding API (namespace Mafi.Core.UnlockingTree). Not the game.
using Mafi.Core.Prototypes;

namespace Mafi.Core.UnlockingTree;

/// <summary>A research node's unit that unlocks a proto.</summary>
public sealed class ProtoWithIconUnlock {
    public ProtoWithIconUnlock(Proto proto) {
        Proto = proto;
    }

    public Proto Proto { get; }
}
