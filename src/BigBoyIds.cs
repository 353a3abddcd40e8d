/*
 * Declares the string-keyed prototype IDs for two locomotives, their research nodes, one fuel
 * station and two tenders, all as shared read-only values. BigBoyMod registers and looks up its
 * prototypes under these values.
 */
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Research;

namespace BigBoy;

public static class BigBoyIds {
    /// <summary>
    /// The string, not the field name, is the prototype key, and the two can differ: this field
    /// maps to "LocomotiveBigBoyT2".
    /// </summary>
    public static readonly DynamicEntityProto.ID LocomotiveBigBoy =
        new DynamicEntityProto.ID("LocomotiveBigBoyT2");

    public static readonly ResearchNodeProto.ID ResearchBigBoy =
        new ResearchNodeProto.ID("ResearchBigBoyT2");

    public static readonly DynamicEntityProto.ID LocomotiveBigBoy4014 =
        new DynamicEntityProto.ID("LocomotiveBigBoy4014");

    public static readonly ResearchNodeProto.ID ResearchBigBoy4014 =
        new ResearchNodeProto.ID("ResearchBigBoy4014");

    public static readonly StaticEntityProto.ID StationFuelBigBoy4014 =
        new StaticEntityProto.ID("StationFuelBigBoy4014");

    public static readonly DynamicEntityProto.ID TenderBigBoyCoal =
        new DynamicEntityProto.ID("TenderBigBoyCoal");

    public static readonly DynamicEntityProto.ID TenderBigBoyOil =
        new DynamicEntityProto.ID("TenderBigBoyOil");
}
