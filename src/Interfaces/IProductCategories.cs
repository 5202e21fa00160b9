/*
 * Contract for a source that exposes the full sequence of product categories.
 */
using Web1.Models;

namespace Web1.Interfaces
{
    public interface IProductCategories
    {
        IEnumerable<Categories> AllCategories { get; }
    }
}
