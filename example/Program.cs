// Does the host game's part: loads the mod onto the base data, as the game would, and prints one
// line for each proto that the mod registered.
using System;
using System.Linq;
using BigBoy;
using Mafi.Base;
using Mafi.Core.Mods;
using Mafi.Core.Prototypes;
using Mafi.Core.Research;
using Mafi.Core.Trains;

// Base protos go in first so that the mod's lookups by ID can find them, because GetOrThrow throws
// for any ID that is not registered yet.
var registrator = new ProtoRegistrator();
BaseGameData.Register(registrator);
// The count is taken before the mod registers anything, so skipping this many entries of the
// insertion-ordered list leaves only the mod's protos.
int baseCount = registrator.PrototypesDb.All.Count;
// Any exception from registration, such as a lookup of a missing proto, is reported and ends the
// run with exit code 1 before anything is printed.
try {
    new BigBoyMod(new ModManifest("BigBoy", "1.0")).RegisterPrototypes(registrator);
}
catch (Exception e) {
    Console.Error.WriteLine("Registration failed: " + e.Message);
    return 1;
}

foreach (Proto proto in registrator.PrototypesDb.All.Skip(baseCount)) {
    // Each mod proto prints its ID, its name and the fields of its kind; a proto of any other kind
    // prints only its type name.
    Console.WriteLine($"{proto.Id} \"{proto.Strings.Name}\": " + proto switch {
        LocomotiveProto loco => $"{Tank(loco.FuelTank)}, build-menu order {loco.Graphics.OrderInBuildMenu}",
        TenderWagonProto tender => $"{Tank(tender.FuelTank)}, build-menu order {tender.Graphics.OrderInBuildMenu}"
            + $", couples behind {string.Join(" or ", tender.AllowedCouplings)}",
        TrainStationFuelProto station => $"layout {station.Layout.Width}x{station.Layout.Height} tiles, serves "
            + string.Join(", ", station.Fuels.Select(f => $"{f.Fuel} + {f.Water}")),
        ResearchNodeProto node => $"cost {node.Cost}, grid ({node.GridPosition.X}, {node.GridPosition.Y})"
            + $", parents {string.Join(", ", node.Parents.Select(p => p.Id))}"
            + $", requires {(node.RequiredProtos.Count == 0 ? "none" : string.Join(", ", node.RequiredProtos))}"
            + $", unlocks {string.Join(", ", node.Units.Select(u => u.Proto.Id))}",
        _ => proto.GetType().Name,
    });
}
return 0;

// DurationPerFill prints in minutes through Duration.ToString; for example, 8.Minutes() is 4800
// ticks, and 4800 / 10 / 60 prints as "8 min".
static string Tank(LocomotiveFuelTankProto tank) =>
    $"{tank.Product.Id} tank {tank.Capacity}, pollution {tank.PollutionRatio}, {tank.DurationPerFill} a fill";
