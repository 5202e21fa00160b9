/*
 * Supplies a fixed in-memory catalogue of two products, links each one to a category from
 * MockCategories, and finds products by id.
 */
using Web1.Interfaces;
using Web1.Models;

namespace Web1.Mocks
{
    public class MockProducts : IAllProducts
    {
        /// <summary>
        /// Category source: the first product takes its last category and the second product takes
        /// its first.
        /// </summary>
        private readonly IProductCategories _categoryProduct = new MockCategories();
        public IEnumerable<Products> AllProducts {
            get
            {
                // Each read builds new product and category objects, so changes made to a returned
                // product are gone on the next read.
                return new List<Products>
                {
                    new Products {
                        Id = 1,
                        Name = "Смарагд",
                        Weight = 1,
                        ShortDescription = "Туя.",
                        LongDescription = "Трёхлетнее дерево",
                        ProductPicture = "",
                        Price = 600,
                        IsFavourite = false,
                        Available = 10,
                        Category = _categoryProduct.AllCategories.Last()
                    },
                    new Products
                    {
                        Id = 2,
                        Name = "Красавица",
                        Weight = 2,
                        ShortDescription = "Груша.",
                        LongDescription = "Трёхлетнее дерево",
                        ProductPicture = "",
                        Price = 1000,
                        IsFavourite = false,
                        Available = 20,
                        Category = _categoryProduct.AllCategories.First()
                    }
                };
            }
        }
        /// <summary>
        /// Plain auto-property with no initial value; it stays null until a caller assigns it.
        /// </summary>
        public IEnumerable<Products> FavProducts { get; set; }

        public Products GetObjectProduct(int productId)
        {
            // Throws InvalidOperationException when no product has the id (for example 3); ids 1
            // and 2 resolve.
            return AllProducts.First(p => p.Id == productId);
        }
    }
}
