/*
 * Contract for a product catalogue: all products, a settable set of favourites, and lookup by id.
 */
using Web1.Models;

namespace Web1.Interfaces
{
    public interface IAllProducts
    {
        IEnumerable<Products> AllProducts { get; }
        IEnumerable<Products> FavProducts { get; set; }

        public Products GetObjectProduct(int productId);
    }
}
