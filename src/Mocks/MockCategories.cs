/*
 * Supplies a fixed in-memory list of two categories, so no database is needed.
 */
using Web1.Interfaces;
using Web1.Models;

namespace Web1.Mocks
{
    public class MockCategories : IProductCategories
    {
        public IEnumerable<Categories> AllCategories {
            get {
                // A new list is built on each read, so callers get fresh instances, and Id stays 0
                // for both categories.
                return new List<Categories>
                {
                    new Categories
                    { CategoryName = "Плодовые деревья", CategoryDescription = "Яблони, груши, вишни."},
                    new Categories
                    { CategoryName = "Хвойные деревья", CategoryDescription = "Ёлки, туи, можжевельники."}
                };
            }
        }
    }
}
