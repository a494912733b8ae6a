/*
 * Keys for sorting settlers in the summary, valued 0 to 4 in declared order.
 */
namespace ElleLia.VF.Settlement.Summary.Data {
    public enum SettlerSortingType {
        Name,
        Home,
        Profession,
        Health,
        Happiness
    }
}
