// Plain stand-in for the host game's modding API (namespace Mafi.Base.Prototypes.Trains): the base
// game's train constants, with stand-in values. Not the game.
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Trains;

namespace Mafi.Base.Prototypes.Trains;

public static class LocomotivesData {
    public static readonly Percent COAL_POLLUTION_RATIO = new Percent(100);

    public static readonly Fix32 ROLLING_RESISTANCE_C_T2 = Fix32.FromDouble(0.002);

    public static TrainCarSoundSpecs CreateWagonSounds(SoundFalloff falloff, string rollingSound, string brakingSound,
            string stoppingSound) => new TrainCarSoundSpecs();
}

public static class TrainTracksData {
    public static readonly ImmutableArray<string> TRACK_RAIL_ONLY_PREFABS =
        ImmutableArray.Create("Assets/Base/Trains/Tracks/RailOnly.prefab");
}
