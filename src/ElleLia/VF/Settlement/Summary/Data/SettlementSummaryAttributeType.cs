/*
 * Enumerates the attribute kinds the settlement summary reports; members take implicit values 0 to
 * 16 in declared order, so reordering shifts each one's number.
 */
namespace ElleLia.VF.Settlement.Summary.Data {
    public enum SettlementSummaryAttributeType {
        Gender,
        Strength,
        Intelligence,
        Perception,
        Agility,
        Endurance,
        Happiness,
        House,
        Faith,
        Health,
        Profession,
        Protection,
        Food,
        Fuel,
        Water,
        Meds,
        Clothing
    }
}
