/*
 * Registers two research nodes that unlock the mod's steam locomotives and the prototypes that go
 * with them. It first fetches base-game research nodes and the mod's locomotive, tender and
 * fuel-station prototypes with GetOrThrow, so registration fails if any of them is missing from
 * the prototype database. The coal-fired node sits under both tier-2 locomotive nodes. The
 * oil-fired node sits under research lab 4 and also names the first node's id as required.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Trains;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Trains;
using Mafi.Core.UnlockingTree;

namespace BigBoy;

public class BigBoyResearchData : IResearchNodesData, IModData {

  public void RegisterData(ProtoRegistrator registrator) {
    
    // Because these lookups throw instead of returning null, this method has to run after the base
    // game and the mod's own prototypes are registered.
    ResearchNodeProto hydrogen = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.HydrogenLocomotiveT2);
    ResearchNodeProto diesel   = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.DieselLocomotiveT2);
    ResearchNodeProto lab4 = registrator.PrototypesDb.GetOrThrow<ResearchNodeProto>(Ids.Research.ResearchLab4);

    LocomotiveProto bb = registrator.PrototypesDb.GetOrThrow<LocomotiveProto>(BigBoyIds.LocomotiveBigBoy);
    LocomotiveProto bb4014 = registrator.PrototypesDb.GetOrThrow<LocomotiveProto>(BigBoyIds.LocomotiveBigBoy4014);

    TrainStationFuelProto bbFuel4014 = registrator.PrototypesDb.GetOrThrow<TrainStationFuelProto>(BigBoyIds.StationFuelBigBoy4014);

    TenderWagonProto bbTender = registrator.PrototypesDb.GetOrThrow<TenderWagonProto>(BigBoyIds.TenderBigBoyCoal);
    TenderWagonProto bbTender4014 = registrator.PrototypesDb.GetOrThrow<TenderWagonProto>(BigBoyIds.TenderBigBoyOil);

    ResearchNodeProto bbNode = registrator.ResearchNodeProtoBuilder
        .Start("Union Pacific Big Boy 4000", BigBoyIds.ResearchBigBoy, 208)
        .Description("Unlocks the Union Pacific Big Boy 4000 locomotive. Runs on coal and water. Uses a standard coal fuel module.")
        .AddParents(hydrogen, diesel)
        .SetGridPosition(new Vector2i(132, 0)) // position in the tree
        .AddUnit(new ProtoWithIconUnlock(bb))
        .AddUnit(new ProtoWithIconUnlock(bbTender))
        .AddIcon(bb)
        .AddIcon(bbTender)
        .BuildAndAdd();
    // Overwrites the (132, 0) passed to the builder, so the node ends up at (132, -9).
    bbNode.GridPosition = new Vector2i(132, -9);

    ResearchNodeProto bbNode4014 = registrator.ResearchNodeProtoBuilder
        .Start("Union Pacific Big Boy 4014", BigBoyIds.ResearchBigBoy4014, 280)
        .Description("Unlocks the Union Pacific Big Boy 4014 — the oil-fired evolution of the 4000. Runs on heavy oil and water. Requires a dedicated heavy oil + water fuel station.")
        .AddParents(lab4)
        .AddRequiredProto(BigBoyIds.ResearchBigBoy)
        .SetGridPosition(new Vector2i(136, 0)) // position in the tree
        .AddUnit(new ProtoWithIconUnlock(bb4014))
        .AddUnit(new ProtoWithIconUnlock(bbFuel4014))
        .AddUnit(new ProtoWithIconUnlock(bbTender4014))
        .AddIcon(bb4014)
        .AddIcon(bbTender4014)
        .BuildAndAdd();
    // Same override as the first node: the final position is (136, -9), not (136, 0).
    bbNode4014.GridPosition = new Vector2i(136, -9);
  }
}
