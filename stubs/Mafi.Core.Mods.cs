// Plain stand-in for the host game's modding API (namespace Mafi.Core.Mods). Not the game.
using Mafi.Core.Prototypes;

namespace Mafi.Core.Mods;

public sealed class ModManifest {
    public ModManifest(string name, string version) { }
}

public abstract class DataOnlyMod {
    protected DataOnlyMod(ModManifest manifest) { }

    public abstract void RegisterPrototypes(ProtoRegistrator registrator);
}

public interface IModData {
    void RegisterData(ProtoRegistrator registrator);
}

/// <summary>Data that adds research nodes; found by RegisterDataWithInterface.</summary>
public interface IResearchNodesData : IModData { }
