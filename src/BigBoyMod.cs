/*
 * Builds and registers two steam locomotive prototypes, a heavy-oil fuel station, and a coal and
 * an oil tender wagon in the prototype database, then registers research data. Each locomotive
 * copies size, colour, build-menu order and sounds from the base "LocomotiveT2Steam" prototype.
 * Each tender copies the same graphics fields from its own locomotive, so the locomotives must
 * already be in the database when the tenders look them up. The 4000 burns coal and pairs with the
 * coal tender. The 4014 burns heavy oil and pairs with the oil tender and the fuel station.
 */
using Mafi;
using Mafi.Base;
using Mafi.Base.Prototypes.Trains;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory;
using Mafi.Core.Mods;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using Mafi.Curves;

namespace BigBoy;

public sealed class BigBoyMod : DataOnlyMod {
    public BigBoyMod(ModManifest manifest) : base(manifest) { }

    public override void RegisterPrototypes(ProtoRegistrator registrator) {
        RegisterBigBoyLoco(registrator);
        RegisterBigBoy4014Loco(registrator);
        // If the station's track trajectory cannot be built, this call only logs and returns, so
        // the tenders below still register.
        RegisterBigBoy4014FuelStation(registrator);
        // Must run after RegisterBigBoyLoco, because the tender reads that locomotive's graphics
        // through GetOrThrow.
        RegisterBigBoyCoalTender(registrator);
        // Must run after RegisterBigBoy4014Loco for the same reason.
        RegisterBigBoyOilTender(registrator);
        // Research data is registered last, once every vehicle and station prototype is already in
        // the database.
        registrator.RegisterDataWithInterface<IResearchNodesData>();
    }

    /// <summary>
    /// Registers the coal-burning Big Boy 4000 under BigBoyIds.LocomotiveBigBoy, the ID that
    /// RegisterBigBoyCoalTender later fetches.
    /// </summary>
    private static void RegisterBigBoyLoco(ProtoRegistrator registrator) {
        ProtosDb protosDb = registrator.PrototypesDb;
        // Only the Graphics of this base steam locomotive are read. GetOrThrow makes registration
        // stop here if that prototype is absent.
        var t2 = protosDb.GetOrThrow<LocomotiveProto>(
            new DynamicEntityProto.ID("LocomotiveT2Steam"));
        // Costs 200 VehicleParts3, 200 steel and 2 workers, with T2 maintenance of 20. The 4014 is
        // identical except for maintenance of 18.
        EntityCosts costs = Costs.Build
            .Product(200, Ids.Products.VehicleParts3)
            .Steel(200)
            .Workers(2)
            .Priority(0)
            .MaintenanceT2(20.ToFix32())
            .MapToEntityCosts(registrator);
        // The tank ID combines the locomotive ID with the fuel product, so this tank and the coal
        // tender's tank get distinct IDs although both burn coal. Water is the second consumed
        // product. Compared with the 4014 tank, this one uses COAL_POLLUTION_RATIO instead of 80%,
        // 8 instead of 10 minutes, and 0.05 instead of 0.04 Upoints.
        var defaultFuelTank = new LocomotiveFuelTankProto(
            Ids.Trains.GetFuelTankId(BigBoyIds.LocomotiveBigBoy, Ids.Products.Coal)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Coal)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.PollutedAir)
            , LocomotivesData.COAL_POLLUTION_RATIO
            , 128.Quantity()
            , 8.Minutes()
            , 5.Minutes()
            , Quantity.One
            , 0.05.Upoints()
            , 2.Upoints()
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Water)
            , Quantity.One
        );
        const int maxSpeedKmh = 130;
        const int mass = 316;
        const int weight = 345;
        // The constructor is positional. The 4014 call repeats every numeric and graphics argument
        // here, differing only in ID, name, costs, fuel tank and prefab path, so shared numbers
        // must be changed in both places.
        var bigBoyProto = new LocomotiveProto(BigBoyIds.LocomotiveBigBoy,
            Proto.CreateStr(BigBoyIds.LocomotiveBigBoy, "Union Pacific Big Boy 4000"),
            costs, defaultFuelTank,
            13.Tiles(), 5.0.Meters(), 3.0.Meters(), maxSpeedKmh.Kmh(),
            mass.ToFix32(), weight.ToFix32(),
            1800.ToFix32(),
            LocomotivesData.ROLLING_RESISTANCE_C_T2,
            11.ToFix32(), 4.ToFix32(), 12.ToFix32(), 11.ToFix32(),
            5220.KwMech(), 1600.ToFix32(),
            90.Seconds(), Percent.Hundred,
            new LocomotiveProto.Gfx("Assets/Big Boy/bigboy_engine_4000.prefab",
                t2.Graphics.CarWidthMeters, t2.Graphics.CarHeightMeters,
                0.9264f, t2.Graphics.DefaultColor, t2.Graphics.OrderInBuildMenu,
                "Assets/Big Boy/Icons/bigboy_loco_icon.png",
                "FrontBogie", "RearBogie",
                "FrontCoupler", "RearCoupler",
                "", "", 0f, 0f, "wheel_",
                new VehicleExhaustParticlesSpec(
                    new[] { "Smokestack1", "Smokestack2" },
                    50f, 40f, 130f, 6f, 10f),
                true, false,
                0.25f,
                1.0f,
                default(Percent), "",
                new LocoSoundSpecs(t2.Graphics.MotionSoundSpec,
                    t2.Graphics.BrakingSoundSpec,
                    t2.Graphics.StoppedSoundSpec,
                    t2.Graphics.EngineIdleSoundSpec,
                    t2.Graphics.EngineMovingSoundSpec,
                    t2.Graphics.HornSoundSpec)),
            1,
            false,
            false,
            0,
            default(ImmutableArray<DynamicEntityProto.ID>),
            default(ImmutableArray<DynamicEntityProto.ID>));
        registrator.PrototypesDb.Add(bigBoyProto);
    }

    /// <summary>
    /// Registers the heavy-oil Big Boy 4014 under BigBoyIds.LocomotiveBigBoy4014, which
    /// RegisterBigBoyOilTender later fetches.
    /// </summary>
    private static void RegisterBigBoy4014Loco(ProtoRegistrator registrator) {
        ProtosDb protosDb = registrator.PrototypesDb;
        var t2 = protosDb.GetOrThrow<LocomotiveProto>(
            new DynamicEntityProto.ID("LocomotiveT2Steam"));
        EntityCosts costs = Costs.Build
            .Product(200, Ids.Products.VehicleParts3)
            .Steel(200)
            .Workers(2)
            .Priority(0)
            .MaintenanceT2(18.ToFix32())
            .MapToEntityCosts(registrator);

        // The literal 80% takes the slot that the coal tank fills with COAL_POLLUTION_RATIO. The
        // burn time is 10 minutes against the coal tank's 8, and the Upoints value is 0.04 against
        // 0.05.
        var defaultFuelTankOil = new LocomotiveFuelTankProto(
            Ids.Trains.GetFuelTankId(BigBoyIds.LocomotiveBigBoy4014, Ids.Products.HeavyOil)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.HeavyOil)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.PollutedAir)
            , 80.Percent()
            , 128.Quantity()
            , 10.Minutes()
            , 5.Minutes()
            , Quantity.One
            , 0.04.Upoints()
            , 2.Upoints()
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Water)
            , Quantity.One
        );

        const int maxSpeedKmh = 130;
        const int mass = 316;
        const int weight = 345;
        // Speed 130 km/h, mass 316 and weight 345 match the 4000 exactly. Only the prefab path,
        // bigboy_engine.prefab instead of bigboy_engine_4000.prefab, tells the two apart visually.
        var bigBoy4014Proto = new LocomotiveProto(BigBoyIds.LocomotiveBigBoy4014,
            Proto.CreateStr(BigBoyIds.LocomotiveBigBoy4014, "Union Pacific Big Boy 4014"),
            costs, defaultFuelTankOil,
            13.Tiles(), 5.0.Meters(), 3.0.Meters(), maxSpeedKmh.Kmh(),
            mass.ToFix32(), weight.ToFix32(),
            1800.ToFix32(),
            LocomotivesData.ROLLING_RESISTANCE_C_T2,
            11.ToFix32(), 4.ToFix32(), 12.ToFix32(), 11.ToFix32(),
            5220.KwMech(), 1600.ToFix32(),
            90.Seconds(), Percent.Hundred,
            new LocomotiveProto.Gfx("Assets/Big Boy/bigboy_engine.prefab",
                t2.Graphics.CarWidthMeters, t2.Graphics.CarHeightMeters,
                0.9264f, t2.Graphics.DefaultColor, t2.Graphics.OrderInBuildMenu,
                "Assets/Big Boy/Icons/bigboy_loco_icon.png",
                "FrontBogie", "RearBogie",
                "FrontCoupler", "RearCoupler",
                "", "", 0f, 0f, "wheel_",
                new VehicleExhaustParticlesSpec(
                    new[] { "Smokestack1", "Smokestack2" },
                    50f, 40f, 130f, 6f, 10f),
                true, false,
                0.25f,
                1.0f,
                default(Percent), "",
                new LocoSoundSpecs(t2.Graphics.MotionSoundSpec,
                    t2.Graphics.BrakingSoundSpec,
                    t2.Graphics.StoppedSoundSpec,
                    t2.Graphics.EngineIdleSoundSpec,
                    t2.Graphics.EngineMovingSoundSpec,
                    t2.Graphics.HornSoundSpec)),
            1,
            false,
            false,
            0,
            default(ImmutableArray<DynamicEntityProto.ID>),
            default(ImmutableArray<DynamicEntityProto.ID>));
        registrator.PrototypesDb.Add(bigBoy4014Proto);
    }

    // Big Boy 4014 oil refresh station.
    private static void RegisterBigBoy4014FuelStation(ProtoRegistrator registrator) {
        ProtosDb protosDb = registrator.PrototypesDb;

        // All four control points lie on y = 0 from x 0 to 5, so the cubic Bezier is a straight
        // run five units long, the same count as the five columns of the tile layout below.
        var geometryCurve = new CubicBezierCurve2f(
            ImmutableArray.Create(
                new Vector2f(0.ToFix32(), 0.ToFix32()),
                new Vector2f(2.ToFix32(), 0.ToFix32()),
                new Vector2f(3.ToFix32(), 0.ToFix32()),
                new Vector2f(5.ToFix32(), 0.ToFix32())));

        const int trajectoryDataAnchorSpacing = 0;

        // On success, trajectoryData feeds the station prototype. On failure, the error text is
        // logged and the method returns before anything is added, leaving the station out of the
        // database while the rest of the mod loads. Apart from the two false flags and the (0, -2)
        // offset, every optional argument is left at its default.
        if (!TrainTrackTrajectoryData.TryCreateFromCurve(
                trajectoryDataAnchorSpacing,
                geometryCurve,
                false,
                registrator.LayoutParser.SomeOption<IEntityLayoutParser>(),
                out TrainTrackTrajectoryData trajectoryData,
                out EntityLayout layout,
                out string error,
                default(ThicknessTilesF),
                default(ThicknessTilesF),
                default(TrainTrackGradeFactor),
                default(TrainTrackGradeFactor),
                default(Percent?),
                default(Percent?),
                new RelTile2f(0.ToFix32(), (-2).ToFix32()),
                default(RelTile2f),
                default(ThicknessTilesI?),
                false,
                default(RelTile1f),
                false,
                false)) {
            Log.Error("BigBoyMod: Failed to create 4014 fuel station trajectory: " + error);
            return;
        }

        // Tile sequence: 5 columns x 8 rows.
        EntityLayout tileLayout =
            registrator.LayoutParser.ParseLayoutOrThrow(
                "   vA@   vB@   ",
                "[5][5][5][5][5]",
                "[5][5][5][5][5]",
                "[5][5][5][5][5]",
                "[5][5][5][5][5]",
                "[5][5][5][5][5]",
                "[4][4][4][4][4]",
                "[4][4][4][4][4]");

        // A cheaper build than the locomotives: 10 VehicleParts3, 20 steel and 2 workers, with T1
        // rather than T2 maintenance of 5.
        var costs = Costs.Build
            .Product(10, Ids.Products.VehicleParts3)
            .Steel(20)
            .Workers(2)
            .Priority(0)
            .MaintenanceT1(5.ToFix32())
            .MapToEntityCosts(registrator);
        // Reuses the base game's rail-only track prefabs and fuel station prefab, and files the
        // station under the Trains_Structures toolbar category. Only the icon comes from the mod.
        var gfx = new TrainStationFuelProto.Gfx(
            TrainTracksData.TRACK_RAIL_ONLY_PREFABS,
            "sign", 0.5f,
            registrator.GetCategoryToArray(
                Ids.ToolbarCategories.Trains_Structures, false, 120),
            default(TrainTrackTiesGfx),
            "Assets/Base/Trains/Stations/StationFuel.prefab",
            "Assets/Big Boy/Icons/bigboy_station_icon.png",
            false, false, null,
            default(ImmutableArray<string>));

        // Built from the parsed tileLayout rather than the layout returned with the trajectory.
        // The remaining arguments are 3 ticks, 50 kW and a single loop animation at 100%.
        var station = new TrainStationFuelProto(
            BigBoyIds.StationFuelBigBoy4014,
            Proto.CreateStr(BigBoyIds.StationFuelBigBoy4014,
                "Big Boy 4014 Fuel Station"),
            tileLayout,
            costs,
            trajectoryData,
            3.Ticks(),
            50.Kw(),
            ImmutableArray.Create<AnimationParams>(
                new LoopAnimationParams(Percent.Hundred, false, null)),
            gfx,
            default(RelTile1f?),
            default(Duration?),
            default(Upoints?),
            false, false, false);

        // Attaches the fuel offer to the prototype object before it is added: 150 heavy oil and
        // 150 water. These are the same two products that the 4014 and oil tender tanks consume.
        station.AddFuel(
            protosDb.GetOrThrow<ProductProto>(Ids.Products.HeavyOil).WithQuantity(150.Quantity()),
            protosDb.GetOrThrow<ProductProto>(Ids.Products.Water).WithQuantity(150.Quantity()),
            null);

        protosDb.Add(station);
    }

    /// <summary>
    /// Registers the coal tender and sizes its graphics from the Big Boy 4000, which must already
    /// be registered.
    /// </summary>
    private static void RegisterBigBoyCoalTender(ProtoRegistrator registrator) {
        ProtosDb protosDb = registrator.PrototypesDb;
        var loco = protosDb.GetOrThrow<LocomotiveProto>(
            BigBoyIds.LocomotiveBigBoy);

        // Carries 126 coal against the locomotive's 128, with a 10-minute duration. Duration.Zero
        // fills the slot where the locomotive tank has 5 minutes.
        var defaultFuelTank = new LocomotiveFuelTankProto(
            Ids.Trains.GetFuelTankId(BigBoyIds.TenderBigBoyCoal, Ids.Products.Coal)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Coal)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.PollutedAir)
            , LocomotivesData.COAL_POLLUTION_RATIO
            , 126.Quantity()
            , 10.Minutes()
            , Duration.Zero
            , Quantity.One
            , 0.05.Upoints()
            , 2.Upoints()
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Water)
            , Quantity.One
        );

        // Costs only parts and steel (80 and 100), with no workers and no maintenance entry,
        // unlike the locomotives.
        EntityCosts costs = Costs.Build
            .Product(80, Ids.Products.VehicleParts3)
            .Steel(100)
            .Priority(0)
            .MapToEntityCosts(registrator);

        // The tender builds its sounds from base wagon audio with falloff 40 instead of borrowing
        // the locomotive's engine and horn sounds.
        TrainCarSoundSpecs tenderSounds = LocomotivesData.CreateWagonSounds(
            (SoundFalloff)40,
            "Assets/Base/Trains/Audio/Shared-WheelRollingNoise01.ogg",
            "Assets/Base/Trains/Audio/Shared-BrakingSqueal01.ogg",
            "Assets/Base/Trains/Audio/Shared-AirBrakePuff01.ogg");

        // Width, height and colour follow the locomotive. The menu order is the locomotive's value
        // plus 0.5, so the two never share one value. A scale of 0.6101 replaces the locomotive's
        // 0.9264, and only a front bogie is named, the rear name being empty.
        var gfx = new TenderWagonProto.Gfx(
            "Assets/Big Boy/bigboy_tender.prefab"
            , loco.Graphics.CarWidthMeters, loco.Graphics.CarHeightMeters
            , 0.6101f
            , loco.Graphics.DefaultColor, loco.Graphics.OrderInBuildMenu + 0.5f
            , "Assets/Big Boy/Icons/bigboy_tender_icon.png"
            , "FrontBogie", ""
            , "FrontCoupler", "RearCoupler", "", ""
            , 0.0f, 0.0f, "wheel"
            , default(Option<VehicleExhaustParticlesSpec>)
            , tenderSounds
            , "", ""
            , default(LoosePileTextureParams));

        // Seven tiles long against the locomotive's 13. MechPower.Zero and Fix32.Zero replace the
        // locomotive's 5220 kW and 1600, so the tender adds no pulling power. The first ID array
        // lists the Big Boy 4000 and this tender's own ID, matching the description that it goes
        // behind either.
        var tender = new TenderWagonProto(
            BigBoyIds.TenderBigBoyCoal,
            Proto.CreateStr(BigBoyIds.TenderBigBoyCoal,
                "Big Boy Coal Tender",
                "Auxiliary tender carrying extra coal and water for the Big Boy 4000. " +
                "Must be placed directly behind a Big Boy locomotive or another Big Boy tender."),
            costs,
            defaultFuelTank,
            7.Tiles(),
            5.0.Meters(),
            2.5.Meters(),
            RelTile1f.MaxValue,
            26.ToFix32(), 44.ToFix32(), 130.ToFix32(),
            LocomotivesData.ROLLING_RESISTANCE_C_T2,
            5.ToFix32(), 4.ToFix32(), 6.ToFix32(), 4.ToFix32(),
            MechPower.Zero, Fix32.Zero,
            30.Seconds(),
            gfx,
            1,
            false,
            false,
            ImmutableArray.Create(
                BigBoyIds.LocomotiveBigBoy, BigBoyIds.TenderBigBoyCoal),
            default(ImmutableArray<DynamicEntityProto.ID>));

        protosDb.Add(tender);
    }

    /// <summary>
    /// Mirrors RegisterBigBoyCoalTender, but reads the 4014's graphics, burns heavy oil and uses
    /// its own prefab and icon.
    /// </summary>
    private static void RegisterBigBoyOilTender(ProtoRegistrator registrator) {
        ProtosDb protosDb = registrator.PrototypesDb;
        var loco = protosDb.GetOrThrow<LocomotiveProto>(
            BigBoyIds.LocomotiveBigBoy4014);

        // Carries 126 heavy oil with a 12-minute duration, against the 4014 tank's 128 and 10
        // minutes. The 80% and 0.04 Upoints match the 4014 tank.
        var defaultFuelTank = new LocomotiveFuelTankProto(
            Ids.Trains.GetFuelTankId(BigBoyIds.TenderBigBoyOil, Ids.Products.HeavyOil)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.HeavyOil)
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.PollutedAir)
            , 80.Percent()
            , 126.Quantity()
            , 12.Minutes()
            , Duration.Zero
            , Quantity.One
            , 0.04.Upoints()
            , 2.Upoints()
            , protosDb.GetOrThrow<ProductProto>(Ids.Products.Water)
            , Quantity.One
        );

        EntityCosts costs = Costs.Build
            .Product(80, Ids.Products.VehicleParts3)
            .Steel(100)
            .Priority(0)
            .MapToEntityCosts(registrator);

        TrainCarSoundSpecs tenderSounds = LocomotivesData.CreateWagonSounds(
            (SoundFalloff)40,
            "Assets/Base/Trains/Audio/Shared-WheelRollingNoise01.ogg",
            "Assets/Base/Trains/Audio/Shared-BrakingSqueal01.ogg",
            "Assets/Base/Trains/Audio/Shared-AirBrakePuff01.ogg");

        var gfx = new TenderWagonProto.Gfx(
            "Assets/Big Boy/bigboy_tender_oil.prefab"
            , loco.Graphics.CarWidthMeters, loco.Graphics.CarHeightMeters
            , 0.6101f
            , loco.Graphics.DefaultColor, loco.Graphics.OrderInBuildMenu + 0.5f
            , "Assets/Big Boy/Icons/bigboy_tender_oil_icon.png"
            , "FrontBogie", ""
            , "FrontCoupler", "RearCoupler", "", ""
            , 0.0f, 0.0f, "wheel"
            , default(Option<VehicleExhaustParticlesSpec>)
            , tenderSounds
            , "", ""
            , default(LoosePileTextureParams));

        // The ID array lists the Big Boy 4014 and this tender's own ID. The description directs
        // refuelling to the 4014 fuel station, whose offer holds the same heavy oil and water.
        var tender = new TenderWagonProto(
            BigBoyIds.TenderBigBoyOil,
            Proto.CreateStr(BigBoyIds.TenderBigBoyOil,
                "Big Boy Oil Tender",
                "Auxiliary tender carrying extra heavy oil and water for the Big Boy 4014. " +
                "Refuels at the Big Boy 4014 Fuel Station. Must be placed directly behind a " +
                "Big Boy 4014 or another oil tender."),
            costs,
            defaultFuelTank,
            7.Tiles(),
            5.0.Meters(),
            2.5.Meters(),
            RelTile1f.MaxValue,
            26.ToFix32(), 44.ToFix32(), 130.ToFix32(),
            LocomotivesData.ROLLING_RESISTANCE_C_T2,
            5.ToFix32(), 4.ToFix32(), 6.ToFix32(), 4.ToFix32(),
            MechPower.Zero, Fix32.Zero,
            30.Seconds(),
            gfx,
            1,
            false,
            false,
            ImmutableArray.Create(
                BigBoyIds.LocomotiveBigBoy4014, BigBoyIds.TenderBigBoyOil),
            default(ImmutableArray<DynamicEntityProto.ID>));

        protosDb.Add(tender);
    }
}
