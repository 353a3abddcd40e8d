// Plain stand-in for the host game's modding API (namespace Mafi.Core.Trains): the train protos
// with their constructors as src/ calls them. Arguments that nothing reads are accepted, not
// stored. Not the game.
using System;
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Animations;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Entities.Static.Layout;
using Mafi.Core.Factory;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Curves;

namespace Mafi.Core.Trains;

public sealed class LocomotiveFuelTankProto {
    public LocomotiveFuelTankProto(Proto.ID id, ProductProto product, ProductProto pollutionProduct,
            Percent pollutionRatio, Quantity capacity, Duration durationPerFill, Duration refuelDuration,
            Quantity fuelPerUse, Upoints upointsA, Upoints upointsB, ProductProto water, Quantity waterPerUse) {
        Id = id;
        Product = product;
        PollutionRatio = pollutionRatio;
        Capacity = capacity;
        DurationPerFill = durationPerFill;
    }

    public Proto.ID Id { get; }

    public ProductProto Product { get; }

    public Percent PollutionRatio { get; }

    public Quantity Capacity { get; }

    public Duration DurationPerFill { get; }
}

public sealed class LocomotiveProto : DynamicEntityProto {
    public LocomotiveProto(ID id, Str strings, EntityCosts costs, LocomotiveFuelTankProto fuelTank,
            RelTile1i length, Fix32 widthMeters, Fix32 heightMeters, Fix32 maxSpeedKmh, Fix32 mass, Fix32 weight,
            Fix32 tractiveForce, Fix32 rollingResistance, Fix32 a, Fix32 b, Fix32 c, Fix32 d, MechPower power,
            Fix32 brakingForce, Duration duration, Percent efficiency, Gfx graphics, int tier, bool flagA,
            bool flagB, int index, ImmutableArray<ID> idsA, ImmutableArray<ID> idsB) : base(id, strings, costs) {
        FuelTank = fuelTank;
        Graphics = graphics;
    }

    public LocomotiveFuelTankProto FuelTank { get; }

    public Gfx Graphics { get; }

    public sealed class Gfx {
        public Gfx(string prefabPath, float carWidthMeters, float carHeightMeters, float scale,
                ColorRgba defaultColor, float orderInBuildMenu, string iconPath, string frontBogie,
                string rearBogie, string frontCoupler, string rearCoupler, string boneA, string boneB,
                float offsetA, float offsetB, string wheelPrefix, VehicleExhaustParticlesSpec exhaust,
                bool flagA, bool flagB, float valueA, float valueB, Percent percent, string path,
                LocoSoundSpecs sounds) {
            CarWidthMeters = carWidthMeters;
            CarHeightMeters = carHeightMeters;
            DefaultColor = defaultColor;
            OrderInBuildMenu = orderInBuildMenu;
            Sounds = sounds;
        }

        public float CarWidthMeters { get; }

        public float CarHeightMeters { get; }

        public ColorRgba DefaultColor { get; }

        public float OrderInBuildMenu { get; }

        public LocoSoundSpecs Sounds { get; }

        public string MotionSoundSpec => Sounds.Motion;

        public string BrakingSoundSpec => Sounds.Braking;

        public string StoppedSoundSpec => Sounds.Stopped;

        public string EngineIdleSoundSpec => Sounds.EngineIdle;

        public string EngineMovingSoundSpec => Sounds.EngineMoving;

        public string HornSoundSpec => Sounds.Horn;
    }
}

public sealed class TenderWagonProto : DynamicEntityProto {
    public TenderWagonProto(ID id, Str strings, EntityCosts costs, LocomotiveFuelTankProto fuelTank,
            RelTile1i length, Fix32 widthMeters, Fix32 heightMeters, RelTile1f maxLength, Fix32 mass,
            Fix32 weight, Fix32 maxSpeed, Fix32 rollingResistance, Fix32 a, Fix32 b, Fix32 c, Fix32 d,
            MechPower power, Fix32 brakingForce, Duration duration, Gfx graphics, int tier, bool flagA,
            bool flagB, ImmutableArray<ID> allowedCouplings, ImmutableArray<ID> ids) : base(id, strings, costs) {
        FuelTank = fuelTank;
        Graphics = graphics;
        AllowedCouplings = allowedCouplings;
    }

    public LocomotiveFuelTankProto FuelTank { get; }

    public Gfx Graphics { get; }

    /// <summary>The cars that this one may be coupled behind.</summary>
    public ImmutableArray<ID> AllowedCouplings { get; }

    public sealed class Gfx {
        public Gfx(string prefabPath, float carWidthMeters, float carHeightMeters, float scale,
                ColorRgba defaultColor, float orderInBuildMenu, string iconPath, string frontBogie,
                string rearBogie, string frontCoupler, string rearCoupler, string boneA, string boneB,
                float offsetA, float offsetB, string wheelPrefix, Option<VehicleExhaustParticlesSpec> exhaust,
                TrainCarSoundSpecs sounds, string pathA, string pathB, LoosePileTextureParams pileTexture) {
            OrderInBuildMenu = orderInBuildMenu;
        }

        public float OrderInBuildMenu { get; }
    }
}

public sealed class TrainStationFuelProto : StaticEntityProto {
    private readonly List<(ProductQuantity Fuel, ProductQuantity Water)> m_fuels =
        new List<(ProductQuantity Fuel, ProductQuantity Water)>();

    public TrainStationFuelProto(ID id, Str strings, EntityLayout layout, EntityCosts costs,
            TrainTrackTrajectoryData trajectory, Duration duration, Electricity power,
            ImmutableArray<AnimationParams> animations, Gfx graphics, RelTile1f? length, Duration? refuelDuration,
            Upoints? upoints, bool flagA, bool flagB, bool flagC) : base(id, strings) {
        Layout = layout;
        Trajectory = trajectory;
    }

    public EntityLayout Layout { get; }

    public TrainTrackTrajectoryData Trajectory { get; }

    /// <summary>Each fuel the station serves, with the water served beside it.</summary>
    public IReadOnlyList<(ProductQuantity Fuel, ProductQuantity Water)> Fuels => m_fuels;

    public void AddFuel(ProductQuantity fuel, ProductQuantity water, ProductQuantity? extra) {
        m_fuels.Add((fuel, water));
    }

    public sealed class Gfx {
        public Gfx(ImmutableArray<string> railPrefabs, string signPrefab, float signOffset,
                ImmutableArray<Proto.ID> categories, TrainTrackTiesGfx ties, string prefabPath, string iconPath,
                bool flagA, bool flagB, string path, ImmutableArray<string> paths) { }
    }
}

public sealed class TrainTrackTrajectoryData {
    private TrainTrackTrajectoryData(CubicBezierCurve2f curve) {
        Curve = curve;
    }

    public CubicBezierCurve2f Curve { get; }

    /// <summary>
    /// Builds the track along the curve; its layout is one row of tiles as long as the curve
    /// spans. Fails when no layout parser is given.
    /// </summary>
    public static bool TryCreateFromCurve(int anchorSpacing, CubicBezierCurve2f curve, bool flag,
            Option<IEntityLayoutParser> layoutParser, out TrainTrackTrajectoryData data, out EntityLayout layout,
            out string error, ThicknessTilesF thicknessA, ThicknessTilesF thicknessB, TrainTrackGradeFactor gradeA,
            TrainTrackGradeFactor gradeB, Percent? percentA, Percent? percentB, RelTile2f offset, RelTile2f offsetB,
            ThicknessTilesI? thickness, bool flagA, RelTile1f length, bool flagB, bool flagC) {
        data = null;
        layout = null;
        if (!layoutParser.HasValue) {
            error = "No layout parser to build the track's layout.";
            return false;
        }
        double[] xs = curve.ControlPoints.Select(p => p.X.ToDouble()).ToArray();
        int tiles = (int)Math.Ceiling(xs.Max() - xs.Min());
        layout = layoutParser.Value.ParseLayoutOrThrow(string.Concat(Enumerable.Repeat("[1]", tiles)));
        data = new TrainTrackTrajectoryData(curve);
        error = "";
        return true;
    }
}

public struct TrainTrackGradeFactor { }

public struct TrainTrackTiesGfx { }

public enum SoundFalloff { }

public sealed class VehicleExhaustParticlesSpec {
    public VehicleExhaustParticlesSpec(string[] smokestacks, float a, float b, float c, float d, float e) { }
}

public sealed class LocoSoundSpecs {
    public LocoSoundSpecs(string motion, string braking, string stopped, string engineIdle, string engineMoving,
            string horn) {
        Motion = motion;
        Braking = braking;
        Stopped = stopped;
        EngineIdle = engineIdle;
        EngineMoving = engineMoving;
        Horn = horn;
    }

    public string Motion { get; }

    public string Braking { get; }

    public string Stopped { get; }

    public string EngineIdle { get; }

    public string EngineMoving { get; }

    public string Horn { get; }
}

public sealed class TrainCarSoundSpecs { }
