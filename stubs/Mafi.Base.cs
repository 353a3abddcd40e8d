// Plain stand-in for the host game's modding API (namespace Mafi.Base): the base game's IDs, the
// cost builder, and BaseGameData, which registers just the base protos that the mod looks up.
// Not the game.
using System.Collections.Generic;
using System.Linq;
using Mafi.Base.Prototypes.Trains;
using Mafi.Collections.ImmutableCollections;
using Mafi.Core.Entities;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Trains;

namespace Mafi.Base;

public static class Ids {
    public static class Products {
        public static readonly ProductProto.ID Coal = new ProductProto.ID("Coal");
        public static readonly ProductProto.ID Water = new ProductProto.ID("Water");
        public static readonly ProductProto.ID PollutedAir = new ProductProto.ID("PollutedAir");
        public static readonly ProductProto.ID HeavyOil = new ProductProto.ID("HeavyOil");
        public static readonly ProductProto.ID VehicleParts3 = new ProductProto.ID("VehicleParts3");
        public static readonly ProductProto.ID Steel = new ProductProto.ID("Steel");
    }

    public static class Research {
        public static readonly ResearchNodeProto.ID HydrogenLocomotiveT2 = new ResearchNodeProto.ID("HydrogenLocomotiveT2");
        public static readonly ResearchNodeProto.ID DieselLocomotiveT2 = new ResearchNodeProto.ID("DieselLocomotiveT2");
        public static readonly ResearchNodeProto.ID ResearchLab4 = new ResearchNodeProto.ID("ResearchLab4");
    }

    public static class Trains {
        /// <summary>One tank ID for each vehicle and fuel pair.</summary>
        public static Proto.ID GetFuelTankId(DynamicEntityProto.ID vehicle, ProductProto.ID fuel) =>
            new Proto.ID(vehicle.Value + "_" + fuel.Value + "Tank");
    }

    public static class ToolbarCategories {
        public static readonly Proto.ID Trains_Structures = new Proto.ID("Trains_Structures");
    }
}

public static class Costs {
    public static EntityCostsTpl Build => new EntityCostsTpl();
}

/// <summary>Collects an entity's costs by product ID until MapToEntityCosts looks the products up.</summary>
public sealed class EntityCostsTpl {
    private readonly List<(int Quantity, ProductProto.ID Product)> m_products = new List<(int, ProductProto.ID)>();
    private int m_workers;
    private int m_maintenanceTier;
    private Fix32 m_maintenance;

    public EntityCostsTpl Product(int quantity, ProductProto.ID product) {
        m_products.Add((quantity, product));
        return this;
    }

    public EntityCostsTpl Steel(int quantity) => Product(quantity, Ids.Products.Steel);

    public EntityCostsTpl Workers(int workers) {
        m_workers = workers;
        return this;
    }

    public EntityCostsTpl Priority(int priority) => this;

    public EntityCostsTpl MaintenanceT1(Fix32 perMonth) => Maintenance(1, perMonth);

    public EntityCostsTpl MaintenanceT2(Fix32 perMonth) => Maintenance(2, perMonth);

    private EntityCostsTpl Maintenance(int tier, Fix32 perMonth) {
        m_maintenanceTier = tier;
        m_maintenance = perMonth;
        return this;
    }

    public EntityCosts MapToEntityCosts(ProtoRegistrator registrator) {
        ProductQuantity[] products = m_products
            .Select(p => registrator.PrototypesDb.GetOrThrow<ProductProto>(p.Product).WithQuantity(new Quantity(p.Quantity)))
            .ToArray();
        return new EntityCosts(ImmutableArray.Create(products), m_workers, m_maintenanceTier, m_maintenance);
    }
}

public static class BaseGameData {
    /// <summary>
    /// Registers the base protos that the mod looks up: six products, three research nodes and the
    /// tier-2 steam locomotive whose graphics the mod copies.
    /// </summary>
    public static void Register(ProtoRegistrator registrator) {
        ProtosDb db = registrator.PrototypesDb;
        foreach (ProductProto.ID id in new[] { Ids.Products.Coal, Ids.Products.Water, Ids.Products.PollutedAir,
                Ids.Products.HeavyOil, Ids.Products.VehicleParts3, Ids.Products.Steel }) {
            db.Add(new ProductProto(id, Proto.CreateStr(id, id.Value)));
        }
        foreach (ResearchNodeProto.ID id in new[] { Ids.Research.HydrogenLocomotiveT2,
                Ids.Research.DieselLocomotiveT2, Ids.Research.ResearchLab4 }) {
            registrator.ResearchNodeProtoBuilder.Start(id.Value, id, 100).BuildAndAdd();
        }

        var steamId = new DynamicEntityProto.ID("LocomotiveT2Steam");
        var tank = new LocomotiveFuelTankProto(Ids.Trains.GetFuelTankId(steamId, Ids.Products.Coal),
            db.GetOrThrow<ProductProto>(Ids.Products.Coal), db.GetOrThrow<ProductProto>(Ids.Products.PollutedAir),
            LocomotivesData.COAL_POLLUTION_RATIO, 60.Quantity(), 8.Minutes(), 5.Minutes(), Quantity.One,
            1.Upoints(), 1.Upoints(), db.GetOrThrow<ProductProto>(Ids.Products.Water), Quantity.One);
        var sounds = new LocoSoundSpecs("Assets/Base/Trains/Audio/Steam-Motion.ogg",
            "Assets/Base/Trains/Audio/Steam-Braking.ogg", "Assets/Base/Trains/Audio/Steam-Stopped.ogg",
            "Assets/Base/Trains/Audio/Steam-Idle.ogg", "Assets/Base/Trains/Audio/Steam-Moving.ogg",
            "Assets/Base/Trains/Audio/Steam-Horn.ogg");
        var gfx = new LocomotiveProto.Gfx("Assets/Base/Trains/LocomotiveT2Steam.prefab", 3.2f, 4.6f, 1f,
            new ColorRgba(40, 40, 40), 12f, "Assets/Base/Trains/Icons/LocomotiveT2Steam.png", "FrontBogie",
            "RearBogie", "FrontCoupler", "RearCoupler", "", "", 0f, 0f, "wheel_",
            new VehicleExhaustParticlesSpec(new[] { "Smokestack" }, 1f, 1f, 1f, 1f, 1f), true, false, 0f, 1f,
            default(Percent), "", sounds);
        db.Add(new LocomotiveProto(steamId, Proto.CreateStr(steamId, "Steam locomotive T2"),
            Costs.Build.Product(100, Ids.Products.VehicleParts3).Workers(2).MapToEntityCosts(registrator), tank,
            10.Tiles(), 3.0.Meters(), 4.0.Meters(), 80.Kmh(), 200.ToFix32(), 220.ToFix32(), 1000.ToFix32(),
            LocomotivesData.ROLLING_RESISTANCE_C_T2, 1.ToFix32(), 1.ToFix32(), 1.ToFix32(), 1.ToFix32(),
            2000.KwMech(), 1000.ToFix32(), 60.Seconds(), Percent.Hundred, gfx, 1, false, false, 0,
            default(ImmutableArray<DynamicEntityProto.ID>), default(ImmutableArray<DynamicEntityProto.ID>)));
    }
}
