/*
 * Checks that the mod registers its prototypes with the expected fuels, costs, graphics, tender
 * couplings, fuel station and research nodes. Each test builds a fresh prototype database through
 * Load, which registers base game data before the mod. The last test leaves the base data out to
 * see registration fail. AssertCosts holds the cost figures both locomotives share, and only their
 * maintenance differs.
 */
using System;
using System.Linq;
using BigBoy;
using Mafi;
using Mafi.Base;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Trains;
using Xunit;

namespace BigBoy.Tests;

public class BigBoyModTests {
    /// <summary>Loads the mod onto the base data, as the example and the game do.</summary>
    private static ProtosDb Load() {
        // A new registrator per call keeps tests independent. Base data goes in first because the
        // mod reads the base steam locomotive, as the final test shows.
        var registrator = new ProtoRegistrator();
        BaseGameData.Register(registrator);
        new BigBoyMod(new ModManifest("BigBoy", "1.0")).RegisterPrototypes(registrator);
        return registrator.PrototypesDb;
    }

    private static void AssertCosts(EntityCosts costs, int maintenance) {
        // Assert.Equal compares sequences element by element, so vehicle parts must be listed
        // before steel.
        Assert.Equal(new[] { "VehicleParts3 x200", "Steel x200" }, costs.Products.Select(p => p.ToString()));
        Assert.Equal(2, costs.Workers);
        Assert.Equal(2, costs.MaintenanceTier);
        // Maintenance is compared as a fixed-point value, so the int argument is converted with
        // ToFix32, e.g. 20 for the coal locomotive and 18 for the oil one.
        Assert.Equal(maintenance.ToFix32(), costs.Maintenance);
    }

    [Fact]
    public void CoalLocomotiveRunsOnCoalWithTheBaseSteamLocoGraphics() {
        ProtosDb db = Load();
        var loco = db.GetOrThrow<LocomotiveProto>(BigBoyIds.LocomotiveBigBoy);
        // The base tier-2 steam locomotive is the reference, and the mod's locomotive must match
        // its size, colour, menu order and all six sound specs.
        var t2 = db.GetOrThrow<LocomotiveProto>(new Mafi.Core.Entities.Dynamic.DynamicEntityProto.ID("LocomotiveT2Steam"));

        Assert.Equal("LocomotiveBigBoyT2", loco.Id.Value);
        AssertCosts(loco.Costs, 20);
        Assert.Equal(Ids.Products.Coal, loco.FuelTank.Product.Id);
        Assert.Equal(128.Quantity(), loco.FuelTank.Capacity);
        Assert.Equal(t2.Graphics.CarWidthMeters, loco.Graphics.CarWidthMeters);
        Assert.Equal(t2.Graphics.CarHeightMeters, loco.Graphics.CarHeightMeters);
        Assert.Equal(t2.Graphics.DefaultColor, loco.Graphics.DefaultColor);
        Assert.Equal(t2.Graphics.OrderInBuildMenu, loco.Graphics.OrderInBuildMenu);
        // Packing the sound specs into arrays checks them in one assertion, with pairs matched by
        // position.
        Assert.Equal(
            new[] { t2.Graphics.MotionSoundSpec, t2.Graphics.BrakingSoundSpec, t2.Graphics.StoppedSoundSpec,
                t2.Graphics.EngineIdleSoundSpec, t2.Graphics.EngineMovingSoundSpec, t2.Graphics.HornSoundSpec },
            new[] { loco.Graphics.MotionSoundSpec, loco.Graphics.BrakingSoundSpec, loco.Graphics.StoppedSoundSpec,
                loco.Graphics.EngineIdleSoundSpec, loco.Graphics.EngineMovingSoundSpec, loco.Graphics.HornSoundSpec });
    }

    [Fact]
    public void OilLocomotiveBurnsHeavyOilLongerAndCostsLessUpkeep() {
        var loco = Load().GetOrThrow<LocomotiveProto>(BigBoyIds.LocomotiveBigBoy4014);

        AssertCosts(loco.Costs, 18);
        Assert.Equal(Ids.Products.HeavyOil, loco.FuelTank.Product.Id);
        Assert.Equal(128.Quantity(), loco.FuelTank.Capacity);
        // Pollution ratio and duration per fill are checked only for the oil locomotive.
        Assert.Equal(80.Percent(), loco.FuelTank.PollutionRatio);
        Assert.Equal(10.Minutes(), loco.FuelTank.DurationPerFill);
    }

    [Fact]
    public void FuelStationServesHeavyOilAndWaterOnAStraightTrack() {
        var station = Load().GetOrThrow<TrainStationFuelProto>(BigBoyIds.StationFuelBigBoy4014);

        Assert.Equal((5, 7), (station.Layout.Width, station.Layout.Height));
        // The last control point is at x 5, y 0, so the track ends at the far edge of the 5-wide
        // layout with no sideways offset.
        Assert.Equal(new Vector2f(5.ToFix32(), 0.ToFix32()), station.Trajectory.Curve.ControlPoints.Last());
        // Assert.Single fails unless exactly one fuel pair is listed, and it returns that pair so
        // it can be deconstructed into fuel and water.
        var (fuel, water) = Assert.Single(station.Fuels);
        Assert.Equal("HeavyOil x150", fuel.ToString());
        Assert.Equal("Water x150", water.ToString());
    }

    [Fact]
    public void TendersFollowTheirLocomotiveInTheMenuAndCoupleOnlyBehindIt() {
        ProtosDb db = Load();
        var cases = new[] {
            (BigBoyIds.TenderBigBoyCoal, BigBoyIds.LocomotiveBigBoy, Ids.Products.Coal),
            (BigBoyIds.TenderBigBoyOil, BigBoyIds.LocomotiveBigBoy4014, Ids.Products.HeavyOil),
        };
        foreach (var (tenderId, locoId, fuel) in cases) {
            var tender = db.GetOrThrow<TenderWagonProto>(tenderId);
            var loco = db.GetOrThrow<LocomotiveProto>(locoId);
            Assert.Equal(fuel, tender.FuelTank.Product.Id);
            Assert.Equal(126.Quantity(), tender.FuelTank.Capacity);
            // A tender sits half a step after its locomotive in the build menu, e.g. menu order n
            // becomes n + 0.5.
            Assert.Equal(loco.Graphics.OrderInBuildMenu + 0.5f, tender.Graphics.OrderInBuildMenu);
            // Couplings are compared in order, with the locomotive first and then the tender
            // itself.
            Assert.Equal(new[] { locoId, tenderId }, tender.AllowedCouplings);
        }
    }

    [Fact]
    public void ResearchNodesUnlockTheModsProtosAtTheirFinalGridPositions() {
        ProtosDb db = Load();
        var coal = db.GetOrThrow<ResearchNodeProto>(BigBoyIds.ResearchBigBoy);
        var oil = db.GetOrThrow<ResearchNodeProto>(BigBoyIds.ResearchBigBoy4014);

        Assert.Equal(208, coal.Cost);
        // Both nodes are at row -9, and the columns 132 and 136 put the oil node four columns
        // right of the coal node.
        Assert.Equal(new Vector2i(132, -9), coal.GridPosition);
        Assert.Equal(new[] { "HydrogenLocomotiveT2", "DieselLocomotiveT2" }, coal.Parents.Select(p => p.Id.Value));
        Assert.Empty(coal.RequiredProtos);
        Assert.Equal(new[] { "LocomotiveBigBoyT2", "TenderBigBoyCoal" }, coal.Units.Select(u => u.Proto.Id.Value));

        Assert.Equal(280, oil.Cost);
        Assert.Equal(new Vector2i(136, -9), oil.GridPosition);
        Assert.Equal(new[] { "ResearchLab4" }, oil.Parents.Select(p => p.Id.Value));
        // The oil node's tree parent is ResearchLab4, but it also requires the coal node's
        // research.
        Assert.Equal(new[] { BigBoyIds.ResearchBigBoy }, oil.RequiredProtos);
        Assert.Equal(new[] { "LocomotiveBigBoy4014", "StationFuelBigBoy4014", "TenderBigBoyOil" },
            oil.Units.Select(u => u.Proto.Id.Value));
    }

    [Fact]
    public void RegistrationWithoutTheBaseSteamLocoThrowsNamingIt() {
        var mod = new BigBoyMod(new ModManifest("BigBoy", "1.0"));

        // An empty registrator has no base steam locomotive, so registration must throw, and the
        // message must name the missing id.
        var error = Assert.Throws<InvalidOperationException>(() => mod.RegisterPrototypes(new ProtoRegistrator()));
        Assert.Contains("LocomotiveT2Steam", error.Message);
    }
}
